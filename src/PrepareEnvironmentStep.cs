internal sealed class PrepareEnvironmentStep : IInstallStep {
    /// <summary>
    /// Initializes a new instance of the <see cref="PrepareEnvironmentStep"/> class.
    /// </summary>
    public PrepareEnvironmentStep() {
    }

    public string Step {
        get {
            return StringTable.mi(1948852113);
        }
    }

    public void Perform() {
        try {
            StatusReporter.Report(this.Step, string.Format(StringTable.mi(1948852108)), false);

            // The stored values and the user subtree are removed only when the user flag is not
            // set.
            if (!InstallRegistry.IsUserFlagSet()) {
                InstallRegistry.DeleteUserValue();
                InstallRegistry.DeleteLocalValue();
                InstallRegistry.DeleteUserSubKeyTree();
            }

            // Registrations are cleared in every case, whatever the flag.
            InstallRegistry.ClearRegistrations();

            StatusReporter.Report(this.Step, StringTable.mi(1948852191), true);
        } catch (System.Exception e) {
            // The step's name goes with the error so the runner can report which step failed.
            throw new InstallStepException(e.Message, this.Step, e);
        }
    }
}
