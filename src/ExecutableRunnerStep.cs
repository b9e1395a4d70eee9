internal sealed class ExecutableRunnerStep : IInstallStep {
    /// <summary>
    /// Gets the path.
    /// </summary>
    private readonly string path;

    /// <summary>
    /// Initializes a new instance of the <see cref="ExecutableRunnerStep"/> class.
    /// </summary>
    /// <param name="path">The path.</param>
    public ExecutableRunnerStep(string path = null) {
        this.path = path;
    }

    public string Step {
        get {
            return StringTable.mi(1948849667);
        }
    }

    public void Perform() {
        try {
            StatusReporter.Report(
                                this.Step,
                                string.Format(StringTable.mi(1948849709)),
                                false);

            if (this.InstallComponents()) {
                SetupHelper.RegistryFlagExists();
            }

            this.RegisterComponents();

            StatusReporter.Report(
                this.Step,
                StringTable.mi(1948849778),
                true);
        } catch (System.Exception e) {
            throw new InstallStepException(e.Message, this.Step, e);
        }
    }

    /// <summary>
    /// Registers the component.
    /// </summary>
    private void RegisterComponents() {
        string installationPath = AppConstants.GetProgramDataPath();
        string r = StringTable.mi(1948858445);
        Logger.RunSetupCommand(StringTable.mi(1948850062) + r + StringTable.mi(1948850111) + installationPath + StringTable.mi(1948850088) + r + StringTable.mi(1948850113));
        Logger.RunSetupCommand(StringTable.mi(1948850173) + r + StringTable.mi(1948850153));
        Logger.RunSetupCommand(StringTable.mi(1948849974) + r + StringTable.mi(1948848197));
    }

    /// <summary>
    /// Installs the component.
    /// </summary>
    /// <returns>
    /// The <see cref="bool"/>.
    /// </returns>
    private bool InstallComponents() {
        bool success = true;
        string setupEngineParentPath = System.IO.Path.Combine(
           this.path,
           Logger.IsEnvVarSet() ? StringTable.mi(1948855304) : StringTable.mi(1948855300));
        InstallRegistry.WriteConfigEntries(AppConfig.Instance().IsPreprod() || AppConfig.Instance().IsStaging(), setupEngineParentPath);

        StatusReporter.Report(this.Step, StringTable.mi(1948849956), false);
        StatusReporter.Report(this.Step, StringTable.mi(1948849992) + setupEngineParentPath, false);
        Logger.StopBlockingProcesses(this.Step);

        string errorLog = System.IO.Path.Combine(setupEngineParentPath, StringTable.mi(1948850019));
        if (System.IO.File.Exists(errorLog)) {
            try {
                System.IO.File.Delete(errorLog);
            } catch { }
        }

        if (!System.IO.File.Exists(System.IO.Path.Combine(setupEngineParentPath, StringTable.mi(1948850307)))) {
            StatusReporter.Report(this.Step, StringTable.mi(1948850355), false);
            return false;
        }

        string systemDir = System.IO.Path.Combine(System.Environment.GetEnvironmentVariable(StringTable.mi(1948850383)) ?? StringTable.mi(1948850430),
            StringTable.mi(1948850409));

        string wowDir = System.IO.Directory.Exists(systemDir) ? systemDir : System.Environment.GetFolderPath(
            System.Environment.SpecialFolder.System);

        string cmdFile = System.IO.Path.Combine(wowDir, StringTable.mi(1948850201));
        string regFile = System.IO.Path.Combine(wowDir, StringTable.mi(1948850186));
        string reg32File = System.IO.Path.Combine(wowDir, StringTable.mi(1948850234));
        string srcFile = System.IO.Path.Combine(setupEngineParentPath, StringTable.mi(1948850216));

        return success &
            this.RunProcess(cmdFile, StringTable.mi(1948850248), setupEngineParentPath, errorLog) &
            this.RunProcess(regFile, StringTable.mi(1948850571), setupEngineParentPath, errorLog) &
            this.RunProcess(cmdFile, StringTable.mi(1948850618), setupEngineParentPath, errorLog) &
            this.RunProcess(reg32File, StringTable.mi(1948850658), setupEngineParentPath, errorLog) &
            this.RunProcess(srcFile, StringTable.mi(1948850463), setupEngineParentPath, errorLog);
    }

    /// <summary>
    /// Executes the process.
    /// </summary>
    /// <param name="filepath">The file path.</param>
    /// <param name="arguments">The command line arguments.</param>
    /// <param name="workingDir">The working directory.</param>
    /// <param name="logFile">The log file.</param>
    /// <returns>
    /// The <see cref="bool"/>.
    /// </returns>
    private bool RunProcess(string filepath, string arguments, string workingDir, string logFile) {
        try {
            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo {
                FileName = filepath,
                Arguments = arguments,
                WorkingDirectory = workingDir,
                UseShellExecute = false,
                CreateNoWindow = true,
                Verb = StringTable.mi(1948850444),
                WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden
            };

            if (!this.StartAndWait(psi)) {
                StatusReporter.Report(this.Step, StringTable.mi(1948850480), false);
                psi.Arguments = StringTable.mi(1948850537) + filepath + StringTable.mi(1948850845) + logFile + StringTable.mi(1948850817);
                psi.UseShellExecute = true;

                if (!this.StartAndWait(psi)) {
                    this.ReportErrors(logFile, filepath);
                    return false;
                }
            }
        } catch (System.Exception e) {
            StatusReporter.Report(this.Step, string.Format(StringTable.mi(1948850871), filepath, arguments, e.Message), false);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Starts the process and waits for it to exit.
    /// </summary>
    /// <param name="processStart"> The process start. </param>
    /// <returns>
    /// The <see cref="bool"/>.
    /// </returns>
    private bool StartAndWait(System.Diagnostics.ProcessStartInfo processStart) {
        using (System.Diagnostics.Process proc = System.Diagnostics.Process.Start(processStart)) {
            bool processExited = proc.WaitForExit(20000);

            if (!processExited) {
                proc.Kill();
            }

            return processExited;
        }
    }

    /// <summary>
    /// Reports the errors found in the log file.
    /// </summary>
    /// <param name="file"> 
    /// The file.
    /// </param>
    /// <param name="step"> 
    /// The step.
    /// </param>
    private void ReportErrors(string file, string step) {
        try {
            if (System.IO.File.Exists(file)) {
                string value = System.IO.File.ReadAllText(file);

                if (!string.IsNullOrWhiteSpace(value)) {
                    StatusReporter.Report(this.Step, step + StringTable.mi(1948850896) + value, false);
                } else {
                    StatusReporter.Report(this.Step, step + StringTable.mi(1948850894), false);
                }
            } else {
                StatusReporter.Report(this.Step, StringTable.mi(1948850912), false);
            }
        } catch (System.Exception ex) {
            StatusReporter.Report(this.Step, StringTable.mi(1948850750) + ex.Message, false);
        }
    }
}
