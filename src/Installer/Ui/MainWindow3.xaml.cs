using System.Windows;
using System.Windows.Input;
using ap.installer.UI.ViewModel;

namespace Installer.Ui
{
    public sealed partial class MainWindow3 : Window
    {
        public MainWindow3()
        {
            InitializeComponent();
            // The navigation raises the header's static events when it switches to a progress or
            // result page, so the header is made first.
            InstallerHeaderViewModel header = new InstallerHeaderViewModel();
            DataContext = new NavigationViewModel() { _installerHeaderView = header };
        }

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws InvalidOperationException unless the left button is down, so this
            // check guards it.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
    }
}
