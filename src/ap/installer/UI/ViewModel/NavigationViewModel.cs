/*
 * Holds the page view model the window displays. The constructor picks the first page by mode.
 * Later pages arrive by invoking the static SwitchViewModel with the new view model as sender.
 * SwitchViewHere sets the header close button for that page type and then makes the page current.
 */
using System;
using System.Windows.Controls;
using Installer.Ui;

namespace ap.installer.UI.ViewModel
{
    public class NavigationViewModel : ObservableObject
    {
        public NavigationViewModel()
        {
            if (AppConfig.Instance().IsUnInstallationMode())
            {
                SelectedViewModel = new UninstallViewModel();
            }
            else if(AppConfig.Instance().IsAutoInstallationMode())
            {
                SelectedViewModel = new InstallationProgressViewModel();
                // Needs an InstallerHeaderViewModel built beforehand, because this static field
                // stays null until one subscribes.
                InstallerHeaderViewModel.HeaderActionBtnDisableRequest(null, null);
                StatusReporter.ReportPageEvent("AutoInstallation");
            }
            else
            {
                SelectedViewModel = new SuccessViewModel();
            }

            NavigationViewModel.SwitchViewModel += SwitchViewHere;
        }

        public InstallerHeaderViewModel _installerHeaderView { get; set; }
        
        private void SwitchViewHere(object sender, EventArgs e)
        {
            // Exact type comparison: subclasses don't match, and any other page leaves the close
            // button's state unchanged.
            if (sender.GetType() == typeof(InstallationProgressViewModel) || sender.GetType() == typeof(UninstallProgressViewModel))
            {
                InstallerHeaderViewModel.HeaderActionBtnDisableRequest(null, null);
            }
            else if (sender.GetType() == typeof(InstallationSuccessViewModel) || sender.GetType() == typeof(UninstallSuccessViewModel) || sender.GetType() == typeof(InstallationErrorViewModel))
            {
                InstallerHeaderViewModel.HeaderActionBtnEnableRequest(null, null);
            }

            SelectedViewModel = sender;
        }

        private object _selectedViewModel;
        public object SelectedViewModel
        {
            get { return _selectedViewModel; }
            set { _selectedViewModel = value; OnPropertyChanged("SelectedViewModel"); }
        }

        public static EventHandler SwitchViewModel;
    }
}
