internal sealed class ProcessKillerStep : IInstallStep {
    /// <summary>
    /// Gets or sets the name of executable.
    /// </summary>
    private string executableName;

    /// <summary>
    /// Initializes a new instance of the <see cref="ProcessKillerStep"/> class.
    /// </summary>
    /// <param name="path">The path.</param>
    internal ProcessKillerStep(string path) {
        this.Executable(System.IO.Path.GetFileNameWithoutExtension(path));
    }

    /// <summary>
    /// Sets the executable.
    /// </summary>
    /// <param name="value"> The value. </param>
    private void Executable(string value) {
        this.executableName = value;
    }

    /// <summary>
    /// Gets the executable.
    /// </summary>
    private string Executable() {
        return this.executableName;
    }

    public string Step {
        get {
            return StringTable.mi(1948870609);
        }
    }

    public void Perform() {
        StatusReporter.Report(this.Step, string.Format(StringTable.mi(1948870595), this.Executable()), false);

        try {
            System.Diagnostics.Process[] procs = System.Diagnostics.Process.GetProcessesByName(this.Executable());

            if (CollectionHelper.HasAny(procs)) {
                int procId = System.Diagnostics.Process.GetCurrentProcess().Id;

                foreach (System.Diagnostics.Process proc in procs) {
                    if (proc.Id != procId) {
                        proc.Kill();
                        proc.WaitForExit();
                    }
                }
            }

            StatusReporter.Report(
                this.Step,
                string.Format(StringTable.mi(1948870637), this.Executable()),
                true);
        } catch (System.Exception e) {
            throw new InstallStepException(e.Message, this.Step, e);
        }
    }
}
