/*
 * User control whose code-behind just loads its markup.
 */
using System.Windows.Controls;

namespace Installer.Ui
{
    public sealed partial class ProgressPanel : UserControl
    {
        public ProgressPanel()
        {
            InitializeComponent();
        }
    }
}
