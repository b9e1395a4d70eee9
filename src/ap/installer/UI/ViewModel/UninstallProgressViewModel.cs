/*
 * Shows uninstall progress while RunInstaller runs on a BackgroundWorker started by the
 * constructor. StatusReporter calls UpdateInstallationProgress once per progress event. Each call
 * turns the running event count into a percentage and reports it through the worker, whose
 * ProgressChanged handler updates the bound bar and text. When the worker ends, the completed
 * handler switches to the success page or the error page.
 */
using System;
using System.ComponentModel;
using System.Globalization;


namespace ap.installer.UI.ViewModel
{
    public class UninstallProgressViewModel : ObservableObject
    {
        int _actualNoOfStep;
        private int _uninstallStatus;

        private readonly BackgroundWorker _uninstallWorker;

        public UninstallProgressViewModel()
        {
            // Starting estimate of events, two per step: for example, 5 steps give 10, so each
            // event adds 10 percent.
            _actualNoOfStep = InstallerSelector.CreateSteps().Count * 2;

            _uninstallWorker = new BackgroundWorker();

            // Without this, the ReportProgress call in UpdateInstallationProgress would throw
            // InvalidOperationException.
            _uninstallWorker.WorkerReportsProgress = true;

            // Registered before the worker starts, so no early event is missed.
            StatusReporter.AddProgressListener(UpdateInstallationProgress);

            _uninstallWorker.DoWork += UninstallationWorkerDoWork;
            _uninstallWorker.ProgressChanged += UninstallationWorkerProgressChanged;
            _uninstallWorker.RunWorkerCompleted += UninstallationWorkerRunWorkerCompleted;
            _uninstallWorker.RunWorkerAsync();
        }

        private int _currentProgressPer;
        public int CurrentProgressPer
        {
            get { return _currentProgressPer; }
            set { _currentProgressPer = value; OnPropertyChanged("CurrentProgressPer"); }
        }

        private int _currentProgress;
        public int CurrentProgress
        {
            get { return _currentProgress; }
            set 
            { 
                _currentProgress = value; 
                OnPropertyChanged("CurrentProgress");
                
            }
        }

        private string _currentProgressMsg;
        public string CurrentProgressMsg
        {
            get { return _currentProgressMsg; }
            set { _currentProgressMsg = value; OnPropertyChanged("CurrentProgressMsg");  }
        }

        void UninstallationWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            CurrentProgress = 0;
            // Kept in a field for the completed handler; an exception thrown here lands in e.Error
            // instead.
            _uninstallStatus = InstallerSelector.RunInstaller(false);
        }

        void UninstallationWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Raised through the synchronization context captured when RunWorkerAsync was called.
            CurrentProgress = e.ProgressPercentage;
            CurrentProgressMsg = String.Format(CultureInfo.CurrentCulture, "{0}", e.UserState);
        }
        void UpdateInstallationProgress(int newNoOfSteps, string newMessage)
        {
            // A positive count replaces the estimate and restarts the counter and the bar from
            // zero.
            if (newNoOfSteps > 0)
            {
                _actualNoOfStep = newNoOfSteps;
                CurrentProgress = 0;
                CurrentProgressPer = 0;
            }

            CurrentProgressPer++;

            // Rounded to the nearest integer: with 3 events expected, the second call gives 200/3
            // = 66.67, reported as 67. More calls than expected push it past 100. An estimate of 0
            // makes the quotient infinite, and Convert.ToInt32 throws OverflowException.
            int per = Convert.ToInt32((CurrentProgressPer * 100.0) / _actualNoOfStep);

            CurrentProgress = per;
            _uninstallWorker.ReportProgress(per, newMessage);
        }

        /// <summary>
        /// Runs on the UI thread once the worker finishes, and picks the result page from the
        /// stored status; an exception thrown by the uninstall leads to the error page.
        /// </summary>
        void UninstallationWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null && _uninstallStatus == 0)
            {
                NavigationViewModel.SwitchViewModel(new UninstallSuccessViewModel(), null);
            }
            else
            {
                NavigationViewModel.SwitchViewModel(new InstallationErrorViewModel(InstallationErrorViewModel.ErrorKind.Uninstallation), null);
            }
        }
    }
}
