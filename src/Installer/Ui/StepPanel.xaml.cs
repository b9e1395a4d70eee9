/*
 * Code-behind for a user control, loading its markup only.
 */
using System.Windows.Controls;

namespace Installer.Ui
{
    public sealed partial class StepPanel : UserControl
    {
        public StepPanel()
        {
            InitializeComponent();
        }
    }
}
