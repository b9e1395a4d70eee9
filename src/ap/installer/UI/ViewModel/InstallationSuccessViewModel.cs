/*
 * Backs the page shown after a successful install with a Close command and a Help command. Each
 * handler fills a TelemetryRecord with fixed labels and lets StatusReporter.CreateTelemetry finish
 * it. It then starts the Tracker send without awaiting it and either closes the main window or
 * opens the help address. When this page is switched in, NavigationViewModel re-enables the header
 * close button.
 */
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using ap.installer;


namespace ap.installer.UI.ViewModel
{
    public class InstallationSuccessViewModel : ObservableObject
    {
        public InstallationSuccessViewModel()
        {
            CloseBtnClick = new DelegateCommand(CloseClick, null);
            HelpGuideClick = new DelegateCommand(HelpClick, null);
        }
        
        private static readonly TaskFactory _tfact = new TaskFactory(
           System.Threading.CancellationToken.None,
           TaskCreationOptions.None,
           TaskContinuationOptions.None,
           TaskScheduler.Default);
        
        private ICommand _closeBtnClick;
        public ICommand CloseBtnClick
        {
            get { return _closeBtnClick; }
            // Raising the change lets a bound button pick up a replaced command.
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
            tDetails.Trigger = "Installation";
            tDetails.Button = "Close_Btn";
            tDetails.Placement = "InstallationSuccessPage";
            tDetails.Page = "StartPage";

            StatusReporter reporter = new StatusReporter();
            // The record returned by CreateTelemetry replaces the local one, so the send uses
            // whatever it returns.
            tDetails = reporter.CreateTelemetry(tDetails);

            if (RuntimeChecks.IsSysEnv64Bit())
            {
                // The task is discarded: the window closes right away, and a failure of the send
                // is not observed here.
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
            tDetails.Trigger = "Installation";
            tDetails.Button = "Help_Btn";
            tDetails.Placement = "InstallationSuccessPage";
            tDetails.Page = "StartPage";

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
            

            // Opens the address held by AppConstants.ServiceUri18 by handing its text to
            // Process.Start; the page stays open.
            Process.Start(AppConstants.ServiceUri18.ToString());
        }
    }
}
