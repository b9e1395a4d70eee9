/*
 * Code-behind for a user control that only loads its markup.
 */
using System.Windows.Controls;

namespace Installer.Ui
{
    public sealed partial class OptionsPage : UserControl
    {
        public OptionsPage()
        {
            InitializeComponent();
        }
    }
}
