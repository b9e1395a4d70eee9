/*
 * Downloads a newer installer and runs it, then ends the current process. The constructor builds
 * the installer's arguments from three sources: a unique-id argument when that id is nonzero, the
 * current arguments after the first, and a /prod argument. Perform compares the installed version
 * with the version from the fetched config. Only when both exist and differ does it download into
 * a per-instance temp path, flush and close the trace listeners, run the installer and exit with
 * code 0. In every other case Perform returns normally without changing anything.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

internal sealed partial class SelfUpdateStep : DownloadStep
{
    protected string[] installerArguments;
    /// <summary>
    /// Only a path is computed here: a fixed prefix plus a random number seeded from the clock
    /// ticks. This code does not create the folder.
    /// </summary>
    internal string tempDirectory = Path.Combine(Path.GetTempPath(), StringTable.Get(1948870258) + new Random((int)DateTime.Now.Ticks).Next().ToString());
    internal SelfUpdateStep() : base(TimeSpan.FromMinutes(1.0), 2)
    {
        SelfUpdateStep.ArgumentMatcher matcher = new SelfUpdateStep.ArgumentMatcher();
        List<string> arguments = new List<string>();
        string[] appArguments = AppConfig.Instance().GetArguments();
        if (InstallerSession.Current().Record().uniqueId() != 0)
        {
            arguments.Add(string.Format("{0}={1}", StringTable.Get(1948856062), InstallerSession.Current().Record().uniqueId()));
        }
        // Starts at 1, so element 0 of the current arguments is not passed on.
        for (int index = 1; index < appArguments.Length; index++)
        {
            arguments.Add(appArguments[index]);
        }
        matcher.argumentPrefix = "/prod";
        // Finds the first argument that starts with /prod. If one exists, it is replaced with the
        // config product ID plus one; for example, ProductID "41" gives "/prod=42". A non-numeric
        // ID makes Convert.ToInt32 throw here, inside the constructor.
        int position = arguments.FindIndex(matcher.Matches);
        if (position != -1)
        {
            arguments[position] = AppendNumber(matcher.argumentPrefix + "=", Convert.ToInt32(AppConfig.Instance().ProductID()) + 1);
        }
        else
        {
            arguments.Add(string.Format("{0}={1}", matcher.argumentPrefix, StringTable.Get(1948858859)));
        }
        installerArguments = arguments.ToArray();
    }
    public string GetStepName() {
        return "update_adacleaner";
    }
    public override void Perform()
    {
        try
        {
            string url = String.Empty;
            UpdateInfo info;
            string installedVersion = EnvironmentChecks.GetInstalledVersion();
            if (installedVersion != StringTable.Get(1948845925))
            {
                info = ConfigSync.FetchInstallerConfig();
                // A null config, an empty version or an unchanged version all leave Perform with
                // nothing to do.
                if (info != null && !String.IsNullOrEmpty(info.Version) && info.Version != installedVersion)
                {
                    url = info.InstallerExe;
                    // Falls back to the primary URL when the config gives no installer link. If
                    // that is also empty, nothing is downloaded.
                    if (String.IsNullOrEmpty(url))
                    {
                        url = ConfigHelper.GetPrimaryUrl();
                    }
                    if (!String.IsNullOrEmpty(url))
                    {
                        string installerPath = Path.Combine(tempDirectory, StringTable.Get(1948857966));
                        EnvironmentChecks.DownloadFile(new Uri(url), installerPath, (int)timeout.TotalMilliseconds);
                        // Listeners are flushed and closed before the process exits, so the
                        // buffered log output is written first.
                        foreach (TraceListener listener in Trace.Listeners)
                        {
                            listener.Flush();
                            listener.Close();
                        }
                        ProcessStepBase installer = new ProcessStepBase(installerPath, installerArguments);
                        installer.silently(false);
                        installer.Perform();
                        // Ends this process as soon as the installer step returns, so steps after
                        // this one never run.
                        Environment.Exit(0);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Wraps any failure, including download or launch errors, under this step's own name.
            throw new InstallStepException(ex.Message, GetStepName(), ex);
        }
    }
    private string AppendNumber(string prefix, int number) {
        return prefix + number.ToString();
    }
    private sealed partial class ArgumentMatcher {
        public string argumentPrefix;
        public ArgumentMatcher() {}
        public bool Matches(string arg) {
            return arg.StartsWith(argumentPrefix);
        }
    }
}
