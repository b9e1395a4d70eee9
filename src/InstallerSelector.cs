using System.Collections.Generic;

/// <summary>
/// Runs this version's step list, UninstallStepsProvider, from App.Main's silent path and from the
/// uninstall progress page.
/// </summary>
internal static class InstallerSelector
{
    internal static List<IInstallStep> CreateSteps()
    {
        return new UninstallStepsProvider().CreateSteps(AppConfig.Instance().GetArguments());
    }

    /// <summary>The runner's status: 0 when every step passed, 1 otherwise.</summary>
    internal static int RunInstaller(bool blocked)
    {
        return new UninstallStepsProvider().Run(AppConfig.Instance().GetArguments());
    }
}
