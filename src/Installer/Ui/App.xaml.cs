/*
 * Entry point for the installer. Main opens an appending trace log in the temp folder, prepares
 * logging, TLS and the zip code page, and starts an Installer2. It then records the installed
 * version, reports a start event and loads configuration. After that it either hands control to
 * InstallerSelector.RunInstaller or runs this WPF application, whose OnStartup picks the window.
 * RuntimeChecks.IsOnline() is read several times and decides the offline steps, the config fetch
 * and self-update. Main returns AttemptCounter.GetCount() as the exit code, which is forced to 1
 * when any step throws.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;

namespace Installer.Ui
{
    public sealed partial class App : Application
    {
        public App()
        {
        }

        /// <summary>
        /// WPF windows need a single-threaded apartment, so the entry point is marked STAThread.
        /// </summary>
        [STAThread]
        public static int Main()
        {
            try
            {
                // The true argument makes the StreamWriter append, so lines from earlier runs in
                // the same temp file are kept.
                TextWriterTraceListener listener = new TimestampTraceListener(new StreamWriter(Path.Combine(Path.GetTempPath(), StringTable.mi(1948852473)), true));
                Trace.Listeners.Add(listener);
                // AutoFlush writes each trace line to disk at once, so the log holds everything up
                // to an abrupt end of the process.
                Trace.AutoFlush = true;
                Logger.Log(StringTable.mi(1948852247));
                GlobalExceptionHandler.RegisterHandlers();
                Logger.EnableModernTls();
                ZipHelper.SetDefaultCodePage(437);
                Logger.Log(string.Format(StringTable.mi(1948852236), ZipHelper.GetDefaultCodePage()));
                Logger.Log(StringTable.mi(1948852265));
                Installer2 installer = new Installer2();
                installer.Start();
                Logger.Log(StringTable.mi(1948852302));
                // The extra RunOfflineStep() steps run only when IsOnline() is false. The same flag gates the online
                // steps below.
                if (!RuntimeChecks.IsOnline())
                {
                    Logger.Log(StringTable.mi(1948852322));
                    installer.RunOfflineStep(StringTable.mi(1948852613));
                    installer.RunOfflineStep(StringTable.mi(1948852689));
                    installer.RunOfflineStep(StringTable.mi(1948852720));
                    Logger.Log(StringTable.mi(1948852499));
                }
                Logger.Log(StringTable.mi(1948852489));
                // The version is stored in the session record first because the details string
                // below reads it back from there.
                InstallerSession.Current().Record().productVersion(EnvironmentChecks.GetInstalledVersion());
                Logger.Log(StringTable.mi(1948852525));
                Logger.Log(StringTable.mi(1948852247));
                string details = string.Format(StringTable.mi(1948852548), InstallerSession.Current().Record().productVersion(), string.Join(StringTable.mi(1948852877), AppConfig.Instance().GetArguments()), EnvironmentChecks.GetOsVersionString());
                StatusReporter.ReportPageEvent(StringTable.mi(1948852917));
                StatusReporter.Report(StringTable.mi(1948852921), details, true, null);
                EnvironmentChecks.EnsureUsageMarkers();
                if (RuntimeChecks.IsOnline())
                {
                    EnvironmentChecks.LogCountry();
                }
                // Remote config loads in both modes; only the installer config fetch needs to be
                // online, and offline runs mark the session options offline instead.
                ConfigSync.LoadRemoteConfig();
                if (RuntimeChecks.IsOnline())
                {
                    ConfigSync.FetchInstallerConfig();
                }
                else
                {
                    InstallerSession.Options().SetOffline(true);
                }
                // Self-update is tried only when online, outside uninstall mode and while the
                // machine flag is clear; any exception from it is caught so startup carries on.
                if (RuntimeChecks.IsOnline() && !AppConfig.Instance().IsUnInstallationMode())
                {
                    try
                    {
                        if (!EnvironmentChecks.IsMachineFlagSet())
                        {
                            new SelfUpdateStep().Perform();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                bool installBlocked = ConfigHelper.IsInstallBlocked();
                // The single | evaluates every operand. The GUI is skipped when any of the three
                // config switches is set or installation is blocked, and RunInstaller is told
                // whether blocking was the reason.
                if ((AppConfig.Instance().ShouldKillAllProcesses() || AppConfig.Instance().IsDebugLoader(false) || AppConfig.Instance().IsDebugLoader()) | installBlocked)
                {
                    InstallerSelector.RunInstaller(installBlocked);
                }
                else
                {
                    App app = new App();
                    app.InitializeComponent();
                    // Run blocks until the WPF application shuts down, so Finish below executes
                    // only after the windows close.
                    app.Run();
                }
                installer.Finish();
                StatusReporter.ReportPageEvent(StringTable.mi(1948852909));
            }
            catch (Exception)
            {
                StatusReporter.ReportPageEvent(StringTable.mi(1948852946));
                // A throw anywhere in the sequence above skips Finish and gives exit code 1.
                AttemptCounter.SetCount(1);
            }
            Logger.Log(StringTable.mi(1948852934) + AttemptCounter.GetCount().ToString());
            // Main's int result becomes the process exit code.
            return AttemptCounter.GetCount();
        }

        private void OnStartup(object sender, StartupEventArgs e)
        {
            // Single-instance guard. A second copy waits 5 seconds for the other to exit, then
            // quits with code 0 if one is still running. This is skipped when IsUnInstallationMode() is true.
            if (!AppConfig.Instance().IsUnInstallationMode() && Process.GetProcessesByName(AppPaths.GetFileBaseName(Assembly.GetEntryAssembly().Location)).Length > 1)
            {
                Thread.Sleep(5000);
                // GetProcessesByName includes this process, so a count above one means another
                // process with the same file base name is still running.
                if (Process.GetProcessesByName(AppPaths.GetFileBaseName(Assembly.GetEntryAssembly().Location)).Length > 1)
                {
                    Environment.Exit(0);
                }
            }
            // IsUnInstallationMode() selects the uninstall window MainWindow3 instead of MainWindow2.
            if (AppConfig.Instance().IsUnInstallationMode())
            {
                MainWindow3 uninstallWindow = new MainWindow3();
                uninstallWindow.Show();
                return;
            }
            MainWindow2 mainWindow = new MainWindow2();
            mainWindow.Show();
        }
    }
}
