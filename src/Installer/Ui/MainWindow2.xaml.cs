using System.Windows;
using System.Windows.Input;
using ap.installer.UI.ViewModel;

namespace Installer.Ui
{
    /// <summary>
    /// Main window of the installer (uninstall mode off); the same kind of window as MainWindow3.
    /// </summary>
    public sealed partial class MainWindow2 : Window
    {
        public MainWindow2()
        {
            InitializeComponent();
            // The header is made first: in auto-install mode the navigation view model raises the
            // header's static events from its constructor.
            InstallerHeaderViewModel header = new InstallerHeaderViewModel();
            DataContext = new NavigationViewModel() { _installerHeaderView = header };
        }

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
    }
}
