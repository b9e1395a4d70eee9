using System.Windows.Controls;

namespace Installer.Ui
{
    public sealed partial class StartPage : UserControl
    {
        /// <summary>
        /// Layout only: the installer's first page (SuccessViewModel), which has no members to show.
        /// </summary>
        public StartPage()
        {
            InitializeComponent();
        }
    }
}
