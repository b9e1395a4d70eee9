/*
 * Code-behind for a page that opens the product page for AppConstants.productCode each time it is
 * loaded.
 */
using System.Windows;
using System.Windows.Controls;

namespace Installer.Ui
{
    public sealed partial class FinishPage : UserControl
    {
        public FinishPage()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Navigator.OpenProductPage(AppConstants.productCode);
        }
    }
}
