/*
 * Drives the window header: its title, the minimize and close buttons, and whether close is
 * allowed. Other view models reach it only through three static EventHandler fields, which the
 * constructor fills with this instance's handlers. NavigationViewModel raises the enable and
 * disable pair as pages change. Minimize and close both record telemetry labeled by install or
 * uninstall mode before acting. In install mode, close asks for a confirmation dialog; in
 * uninstall mode it cleans up every folder and ends the process.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using ap.installer;
using Installer.Ui;

namespace ap.installer.UI.ViewModel
{
    public class InstallerHeaderViewModel : ObservableObject
    {
        public InstallerHeaderViewModel()
        {
            MinimizeBtnClick = new DelegateCommand(MinimizeClick, null);
            CloseBtnClick = new DelegateCommand(CloseClick, null);

            // The handlers go into static fields, so every header instance built so far receives
            // each request; this class removes none of them.
            HeaderActionBtnDisableRequest += DisableHeaderActionBtn;
            HeaderActionBtnEnableRequest += EnableHeaderActionBtn;

            CloseDialogRequest += ShowCloseDialog;

            // Close starts allowed; a progress page clears it through
            // HeaderActionBtnDisableRequest.
            CloseBtn = true;

            // The title is chosen once, from the mode at construction time.
            if (AppConfig.Instance().IsUnInstallationMode())
            {
                HeaderText = ErrorMessages.GetUninstallerHeaderText();
            }
            else
            {
                HeaderText = ErrorMessages.GetInstallerHeaderText();
            }
        }
        
        private static readonly TaskFactory _tfact = new TaskFactory(
           System.Threading.CancellationToken.None,
           TaskCreationOptions.None,
           TaskContinuationOptions.None,
           TaskScheduler.Default);

        private string _headerText;
        public string HeaderText
        {
            get { return _headerText; }
            set { _headerText = value; OnPropertyChanged("HeaderText"); }
        }


        /// <summary>
        /// Attached property registered under the same name with an empty-string default; its value
        /// is stored on the target object, apart from the instance HeaderText above.
        /// </summary>
        public static class HeaderTextProperty
        {
            public static readonly DependencyProperty Value = DependencyProperty.RegisterAttached(
                "HeaderText", typeof(string), typeof(HeaderTextProperty), new PropertyMetadata(String.Empty));

            public static string GetValue(DependencyObject obj)
            {
                return (string)obj.GetValue(Value);
            }

            public static void SetValue(DependencyObject obj, string value)
            {
                obj.SetValue(Value, value);
            }
        }

        /// <summary>
        /// Public backing property: assigning it directly skips the change notification that
        /// MinimizeBtnClick raises.
        /// </summary>
        public ICommand _minimizeBtnClick { get; set; }
        public ICommand MinimizeBtnClick
        {
            get { return _minimizeBtnClick; }
            set { _minimizeBtnClick = value; OnPropertyChanged("MinimizeBtnClick"); }
        }

        private ICommand _closeBtnClick;
        public ICommand CloseBtnClick
        {
            get { return _closeBtnClick; }
            set { _closeBtnClick = value; OnPropertyChanged("CloseBtnClick"); }
        }

        private bool _closeBtn;
        public bool CloseBtn
        {
            get { return _closeBtn; }
            set { _closeBtn = value; OnPropertyChanged("CloseBtn"); }
        }

        /// <summary>
        /// Never assigned here, so it holds default(Visibility), which is Visible.
        /// </summary>
        private Visibility _minimizeBtn;
        public Visibility MinimizeBtn
        {
            get { return _minimizeBtn; }
            set 
            {
                _minimizeBtn = value;
                OnPropertyChanged("MinimizeBtn"); 
            }
        }

        /// <summary>
        /// Plain static fields, not events, so invoking one that no header has filled throws
        /// NullReferenceException. A header must therefore be constructed before
        /// NavigationViewModel calls them directly.
        /// </summary>
        public static System.EventHandler CloseDialogRequest;
        public static System.EventHandler HeaderActionBtnDisableRequest;
        public static System.EventHandler HeaderActionBtnEnableRequest;
        
        public void MinimizeClick()
        {
            InstallerSession.Current().GetClientInterface();

            TelemetryRecord tDetails = new TelemetryRecord();
            tDetails.Trigger = (AppConfig.Instance().IsUnInstallationMode()) ? "UnInstallation" : "Installation";
            tDetails.Button = "Minimize_Btn";
            tDetails.Placement= (AppConfig.Instance().IsUnInstallationMode()) ? "UnInstallerHeader" : "InstallerHeader";
            tDetails.Page = (AppConfig.Instance().IsUnInstallationMode()) ? "UnInstallerStartPage" : "InstallerStartPage";

            StatusReporter reporter = new StatusReporter();
            tDetails = reporter.CreateTelemetry(tDetails);

            // Only the installer passes the minimize click on to SuccessViewModel.ActivityHandler.
            if (!AppConfig.Instance().IsUnInstallationMode())
            {
                SuccessViewModel.ActivityHandler("Minimize_Btn", null);
            }

            if (RuntimeChecks.IsSysEnv64Bit())
            {
                // On 64-bit systems the send is started from the thread pool; otherwise it starts
                // on the calling thread. Neither path waits for it.
                _ = Task.Run(() => { _ = Tracker.SendInstUnInstEventsAsync("InstallerEvent", InstallerSession.Current().GetHttpClient(), tDetails); });
            }
            else
            {
                _ = Tracker.SendInstUnInstEventsAsync("InstallerEvent", InstallerSession.Current().GetHttpClient(), tDetails);
            }
            
            
            System.Windows.Application.Current.MainWindow.WindowState = WindowState.Minimized;
        }
        
        public void CloseClick()
        {
            InstallerSession.Current().GetClientInterface();
            
            TelemetryRecord tDetails = new TelemetryRecord();
            tDetails.Trigger = (AppConfig.Instance().IsUnInstallationMode()) ? "UnInstallation" : "Installation";
            tDetails.Button = "Close_Btn";
            tDetails.Placement = (AppConfig.Instance().IsUnInstallationMode()) ? "UnInstallerHeader" : "InstallerHeader";
            tDetails.Page = (AppConfig.Instance().IsUnInstallationMode()) ? "UnInstallerStartPage" : "InstallerStartPage";

            StatusReporter reporter = new StatusReporter();
            tDetails = reporter.CreateTelemetry(tDetails);


            if (RuntimeChecks.IsSysEnv64Bit())
            {
                // The lambda only starts the send, so the StartNew task finishes as soon as the
                // send is under way, not when it completes.
                _ = _tfact.StartNew(() => { _ = Tracker.SendInstUnInstEventsAsync("InstallerEvent", InstallerSession.Current().GetHttpClient(), tDetails); });
            }
            else
            {
                _ = Tracker.SendInstUnInstEventsAsync("InstallerEvent", InstallerSession.Current().GetHttpClient(), tDetails);
            }

            // The dialog is shown by ShowCloseDialog, the handler the constructor put into
            // CloseDialogRequest.
            if (!AppConfig.Instance().IsUnInstallationMode())
            {
                CloseDialogRequest?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                new CleanupStep(CleanupStep.StepKind.CleanUpAllFolders).Perform();
                // Exits with code 0 right after cleanup, so a telemetry send still in progress may
                // be cut off.
                Environment.Exit(0);
            }
        }

        void ShowCloseDialog(object sender, EventArgs e)
        {
            var confirmWindow = new MessageWindow();
            // ShowDialog blocks until the window closes; its result isn't read here.
            confirmWindow.ShowDialog();
        }
        
        void DisableHeaderActionBtn(object sender, EventArgs e)
        {
            CloseBtn = false;
        }

        void EnableHeaderActionBtn(object sender, EventArgs e)
        {
            CloseBtn = true;
        }
    }
}
