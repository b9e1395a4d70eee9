/*
 * Backs the page shown after a successful uninstall, matching the install success page but with
 * uninstall labels. Close and Help each build telemetry and let StatusReporter.CreateTelemetry
 * complete it. They then start the Tracker send unawaited and either close the main window or open
 * the help address.
 */
using System.Diagnostics;
using System.Windows.Input;


namespace ap.installer.UI.ViewModel
{
    public class UninstallSuccessViewModel : ObservableObject
    {
        public UninstallSuccessViewModel()
        {
            // Each switch to this page from UninstallProgressViewModel builds a new instance, so
            // the commands are wired anew.
            CloseBtnClick = new DelegateCommand(CloseClick, null);
            HelpGuideClick = new DelegateCommand(HelpClick, null);
        }

        private ICommand _closeBtnClick;
        public ICommand CloseBtnClick
        {
            get { return _closeBtnClick ; }
            set { _closeBtnClick = value; OnPropertyChanged("CloseBtnClick"); }
        }

        private ICommand _helpGuideClick;
        public ICommand HelpGuideClick
        {
            get { return _helpGuideClick; }
            set { _helpGuideClick = value; OnPropertyChanged("HelpGuideClick"); }
        }
        
        public void CloseClick()
        {
            TelemetryRecord tDetails = new TelemetryRecord();
            tDetails.Trigger = "UnInstallation";
            tDetails.Button = "Close_Btn";
            tDetails.Placement = "UnInstallationSuccessPage";
            tDetails.Page = "UnInstallationPage";

            StatusReporter reporter = new StatusReporter();
            // The send uses the record CreateTelemetry returns, not the one filled above.
            tDetails = reporter.CreateTelemetry(tDetails);

            if (RuntimeChecks.IsSysEnv64Bit())
            {
                // Not awaited, so the window close below follows at once and a failure of the send
                // goes unobserved here.
                _ = Tracker.SendInstUnInstEventsAsync("InstallerEvent", InstallerSession.Current().GetHttpClient(), tDetails);
            }
            else
            {
                _ = Tracker.SendInstUnInstEventsAsync("InstallerEvent", InstallerSession.Current().GetHttpClient(), tDetails);
            }
            System.Windows.Application.Current.MainWindow.Close();
        }
        
        public void HelpClick()
        {

            TelemetryRecord tDetails = new TelemetryRecord();
            tDetails.Trigger = "UnInstallation";
            tDetails.Button = "Help_Btn";
            tDetails.Placement = "UnInstallationSuccessPage";
            tDetails.Page = "UnInstallationPage";

            StatusReporter reporter = new StatusReporter();
            tDetails = reporter.CreateTelemetry(tDetails);


            if (RuntimeChecks.IsSysEnv64Bit())
            {
                _ = Tracker.SendInstUnInstEventsAsync("InstallerEvent", InstallerSession.Current().GetHttpClient(), tDetails);
            }
            else
            {
                _ = Tracker.SendInstUnInstEventsAsync("InstallerEvent", InstallerSession.Current().GetHttpClient(), tDetails);
            }

            // Opens the same ServiceUri18 address as the install success page; the window stays
            // open.
            Process.Start(AppConstants.ServiceUri18.ToString());
        }
    }
}
