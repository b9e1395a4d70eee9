/*
 * User control code-behind that only runs InitializeComponent.
 */
using System.Windows.Controls;

namespace Installer.Ui
{
    public sealed partial class SpacerPanel : UserControl
    {
        public SpacerPanel()
        {
            InitializeComponent();
        }
    }
}
