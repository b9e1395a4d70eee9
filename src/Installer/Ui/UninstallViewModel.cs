/*
 * View model for the uninstall page. The constructor binds five commands to handler methods and
 * sets the revert checkbox from InstallerSession state. The four button and link handlers share
 * one pattern: they build a TelemetryRecord with its own Button label and a shared Trigger,
 * Placement and Page, and pass it through StatusReporter.CreateTelemetry. They then send it with
 * Tracker.SendInstUnInstEventsAsync and act: navigate, open a URL or close the main window. The
 * checkbox command copies chkIsRevert into the session, so the session flag follows the bound
 * value.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using ap.installer.UI.ViewModel;
using Application = System.Windows.Application;

namespace Installer.Ui
{

    public sealed partial class UninstallViewModel : ObservableObject
    {
        #region SessionData
        /// <summary>
        /// Wires the commands and sets the revert checkbox from session state. The checkbox is
        /// shown only when IsActivated() and IsRevertOffered() both hold.
        /// </summary>
        public UninstallViewModel()
        {
            #region Button Click
            // Each command runs the method named in its first argument.
            UninstallBtnClick = new DelegateCommand(UninstallClick, null);
            EulaLinkMouseDown = new DelegateCommand(EulaLinkClick, null);
            PrivacyPolicyLinkMouseDown = new DelegateCommand(PrivacyPolicyClick, null);
            KeepMeProtectedBtnClick = new DelegateCommand(KeepProtectedClick, null);
            RevertCheckboxCheck = new DelegateCommand(RevertCheckboxAction, null);
            if (InstallerSession.IsActivated())
            {
                if (InstallerSession.Current().IsRevertOffered())
                {
                    RevertCheckboxVisibility = Visibility.Visible;
                    // The offered case starts checked and writes true to the session at once, so
                    // reverting applies even if the user never touches the box.
                    chkIsRevert = true;
                    InstallerSession.SetRevertSearchEngine(true);
                    chkIsRevertText = InstallerSession.Current().RevertText();
                }
                else
                {
                    RevertCheckboxVisibility = Visibility.Collapsed;
                    // When revert is not offered, the flag is cleared in the session as well as in
                    // the bound property.
                    chkIsRevert = false;
                    InstallerSession.SetRevertSearchEngine(false);
                }
            }
            else
            {
                // When not activated, only the visibility is set; chkIsRevert keeps its default
                // false and the session's revert flag is not written here.
                RevertCheckboxVisibility = Visibility.Collapsed;
            }
            #endregion
        }
        #endregion

        #region ParameterDefinition

        /// <summary>
        /// Backing fields for _uninstallMainView and _uninstallSuccessView, plain properties that
        /// raise no change notification.
        /// </summary>
        private MainViewModel _mainViewModel;
        private UninstallSuccessViewModel _successViewModel;
        private bool _chkIsRevert;
        private Visibility _revertCheckboxVisibility;
        private string _chkIsRevertText;
        private ICommand _uninstallBtnClick;
        private ICommand _eulaLinkMouseDown;
        private ICommand _privacyPolicyLinkMouseDown;
        private ICommand _keepMeProtectedBtnClick;
        private ICommand _revertCheckboxCheck;

        #endregion

        #region ParameterBinding

        public MainViewModel _uninstallMainView
        {
            get { return _mainViewModel; }
            set { _mainViewModel = value; }
        }

        public UninstallSuccessViewModel _uninstallSuccessView
        {
            get { return _successViewModel; }
            set { _successViewModel = value; }
        }


        /// <summary>
        /// The setter raises PropertyChanged with a name taken from StringTable so bindings
        /// refresh; each bound property below follows the same pattern.
        /// </summary>
        public bool chkIsRevert
        {
            get => _chkIsRevert;
            set
            {
                // Only the value is stored here; the session flag changes only through
                // RevertCheckboxAction or in the constructor.
                _chkIsRevert = value;

                OnPropertyChanged(StringTable.mi(1948876062));
            }
        }

        public Visibility RevertCheckboxVisibility
        {
            get => _revertCheckboxVisibility;
            set
            {
                _revertCheckboxVisibility = value;

                OnPropertyChanged(StringTable.mi(1948876040));
            }
        }

        public string chkIsRevertText
        {
            get => _chkIsRevertText;
            set
            {
                _chkIsRevertText = value;

                OnPropertyChanged(StringTable.mi(1948876073));
            }
        }

        #region Button Click
        /// <summary>
        /// Command properties are assigned in the constructor; reassigning one raises a
        /// notification so a bound control picks up the new command.
        /// </summary>
        public ICommand UninstallBtnClick
        {
            get => _uninstallBtnClick;
            set
            {
                _uninstallBtnClick = value;

                OnPropertyChanged(StringTable.mi(1948876103));
            }
        }

        public ICommand EulaLinkMouseDown
        {
            get => _eulaLinkMouseDown;
            set
            {
                _eulaLinkMouseDown = value;

                OnPropertyChanged(StringTable.mi(1948876159));
            }
        }

        public ICommand PrivacyPolicyLinkMouseDown
        {
            get => _privacyPolicyLinkMouseDown;
            set
            {
                _privacyPolicyLinkMouseDown = value;

                OnPropertyChanged(StringTable.mi(1948876439));
            }
        }

        public ICommand KeepMeProtectedBtnClick
        {
            get => _keepMeProtectedBtnClick;
            set
            {
                _keepMeProtectedBtnClick = value;

                OnPropertyChanged(StringTable.mi(1948876470));
            }
        }

        public ICommand RevertCheckboxCheck
        {
            get => _revertCheckboxCheck;
            set
            {
                _revertCheckboxCheck = value;

                OnPropertyChanged(StringTable.mi(1948876500));
            }
        }
        #endregion

        #endregion

        #region ButtonClick Event
        /// <summary>
        /// Telemetry goes out before navigation. When IsOnline() is true it runs on a background task so
        /// the UI does not wait; otherwise Tracker.SendInstUnInstEventsAsync is called on this thread.
        /// </summary>
        public void UninstallClick()
        {
            // A state object holds the record so Task.Run can call its Send method after this
            // handler has returned.
            UninstallClickState state = new UninstallClickState();
            state.Event = new TelemetryRecord() { Trigger = StringTable.mi(1948857207), Button = StringTable.mi(1948857207), Placement = StringTable.mi(1948875899), Page = StringTable.mi(1948876182) };
            StatusReporter reporter = new StatusReporter();
            // The record returned by CreateTelemetry replaces the one built above, which serves
            // only as its input.
            state.Event = reporter.CreateTelemetry(state.Event);
            if (RuntimeChecks.IsOnline())
            {
                Task.Run(state.Send);
            }
            else
            {
                // Offline, the same call as state.Send is made directly, without the state object.
                Tracker.SendInstUnInstEventsAsync(StringTable.mi(1948874816), InstallerSession.Current().GetHttpClient(), state.Event);
            }
            // In the online case navigation does not wait for the background send to finish.
            NavigationViewModel.SwitchViewModel.Invoke(new UninstallProgressViewModel(), null);
        }

        public void EulaLinkClick()
        {
            EulaLinkState state = new EulaLinkState();
            // Same telemetry steps as UninstallClick; only the Button label differs.
            state.Event = new TelemetryRecord() { Trigger = StringTable.mi(1948857207), Button = StringTable.mi(1948876494), Placement = StringTable.mi(1948875899), Page = StringTable.mi(1948876182) };
            StatusReporter reporter = new StatusReporter();
            state.Event = reporter.CreateTelemetry(state.Event);
            if (RuntimeChecks.IsOnline())
            {
                Task.Run(state.Send);
            }
            else
            {
                Tracker.SendInstUnInstEventsAsync(StringTable.mi(1948874816), InstallerSession.Current().GetHttpClient(), state.Event);
            }

            // The licence and privacy links both come from the same GetLocale() value, passed through
            // different resolvers.
            Process.Start(Logger.ResolveUrl(AppConfig.Instance().GetLocale()));
        }

        public void PrivacyPolicyClick()
        {
            PrivacyLinkState state = new PrivacyLinkState();
            // Again the shared telemetry steps, with this link's own Button label.
            state.Event = new TelemetryRecord() { Trigger = StringTable.mi(1948857207), Button = StringTable.mi(1948875714), Placement = StringTable.mi(1948875899), Page = StringTable.mi(1948876182) };
            StatusReporter reporter = new StatusReporter();
            state.Event = reporter.CreateTelemetry(state.Event);
            if (RuntimeChecks.IsOnline())
            {
                Task.Run(state.Send);
            }
            else
            {
                Tracker.SendInstUnInstEventsAsync(StringTable.mi(1948874816), InstallerSession.Current().GetHttpClient(), state.Event);
            }

            Process.Start(Logger.ResolveUrlAlternate(AppConfig.Instance().GetLocale()));
        }

        public void KeepProtectedClick()
        {
            KeepProtectedState state = new KeepProtectedState();
            // Telemetry is started before the window closes, so the online send runs on the pool
            // while the window goes away.
            state.Event = new TelemetryRecord() { Trigger = StringTable.mi(1948857207), Button = StringTable.mi(1948876531), Placement = StringTable.mi(1948875899), Page = StringTable.mi(1948876182) };
            StatusReporter reporter = new StatusReporter();
            state.Event = reporter.CreateTelemetry(state.Event);
            if (RuntimeChecks.IsOnline())
            {
                Task.Run(state.Send);
            }
            else
            {
                Tracker.SendInstUnInstEventsAsync(StringTable.mi(1948874816), InstallerSession.Current().GetHttpClient(), state.Event);
            }

            Application.Current.MainWindow.Close();
        }

        private void RevertCheckboxAction()
        {
            // Relies on chkIsRevert already holding the new checked state when the command runs,
            // since the value is read from the property.
            InstallerSession.SetRevertSearchEngine(chkIsRevert);
        }
        #endregion

        private sealed partial class PrivacyLinkState
        {
            /// <summary>
            /// Each nested state class carries one record into Task.Run; all four have the same
            /// Send body and differ only in which handler creates them.
            /// </summary>
            public TelemetryRecord Event;

            public void Send()
            {
                // The session and its HTTP client are read when Send runs, not when the click
                // happened.
                Tracker.SendInstUnInstEventsAsync(StringTable.mi(1948874816), InstallerSession.Current().GetHttpClient(), Event);
            }
        }

        private sealed partial class KeepProtectedState
        {
            public TelemetryRecord Event;

            public void Send()
            {
                Tracker.SendInstUnInstEventsAsync(StringTable.mi(1948874816), InstallerSession.Current().GetHttpClient(), Event);
            }
        }

        private sealed partial class UninstallClickState
        {
            public TelemetryRecord Event;

            public void Send()
            {
                Tracker.SendInstUnInstEventsAsync(StringTable.mi(1948874816), InstallerSession.Current().GetHttpClient(), Event);
            }
        }

        private sealed partial class EulaLinkState
        {
            public TelemetryRecord Event;

            public void Send()
            {
                Tracker.SendInstUnInstEventsAsync(StringTable.mi(1948874816), InstallerSession.Current().GetHttpClient(), Event);
            }
        }
    }
}
