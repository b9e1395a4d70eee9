internal abstract partial class InstallerRunnerBase {
    protected internal abstract System.Collections.Generic.List<IInstallStep> CreateSteps(string[] file);

    /// <summary>
    /// Constructor de la classe.
    /// </summary>
    protected InstallerRunnerBase() {
    }
}
