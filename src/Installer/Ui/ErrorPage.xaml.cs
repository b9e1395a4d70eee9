using System.Windows.Controls;

namespace Installer.Ui
{
    public sealed partial class ErrorPage : UserControl
    {
        /// <summary>
        /// Failure page of InstallationErrorViewModel; shows which run failed.
        /// </summary>
        public ErrorPage()
        {
            InitializeComponent();
        }
    }
}
