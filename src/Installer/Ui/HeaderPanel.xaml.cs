using System.Windows.Controls;

namespace Installer.Ui
{
    public sealed partial class HeaderPanel : UserControl
    {
        /// <summary>
        /// Header bar at the top of MainWindow2 and MainWindow3; its bindings go to
        /// InstallerHeaderViewModel.
        /// </summary>
        public HeaderPanel()
        {
            InitializeComponent();
        }
    }
}
