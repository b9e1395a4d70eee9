internal sealed class InstallationStepsProvider : InstallerRunnerBase {
    /// <summary>
    /// Initializes a new instance of the <see cref="InstallationStepsProvider"/> class.
    /// </summary>
    public InstallationStepsProvider() {
    }

    protected internal override System.Collections.Generic.List<IInstallStep> CreateSteps(params string[] file) {
        // The mode is set before any step is built, so the steps made below already see uninstall
        // mode.
        InstallerSession.SetMode(InstallerSession.InstallMode.Uninstall);
        System.Collections.Generic.List<IInstallStep> __steps = new System.Collections.Generic.List<IInstallStep>();
        // Added only when the session asks for the search-engine revert, and then it is the first
        // step in the list.
        if (InstallerSession.IsRevertSearchEngine()) {
            ap.installer.InstallationSteps.ExecuteCalmevikPrivacyStep step = new ap.installer.InstallationSteps.ExecuteCalmevikPrivacyStep(AppPaths.GetRoamingAppPath()){uninstalltask=true, preprod = AppConfig.Instance().IsPreprod(), staging = AppConfig.Instance().IsStaging()};
            step.name(StringTable.mi(1948845910));
            step.revertsearchengine = true;
            __steps.Add(step);
        }

        // Blocking and named processes are stopped before registrations and folders are removed,
        // so no running program still holds files in them.
        __steps.Add(new StopBlockingProcessesStep());
        __steps.Add(new ProcessKillerStep(StringTable.mi(1948857966)));

        __steps.Add(new RegistrationRemovalStep(true));
        // Each cleanup entry is its own step, kept in list order. A folder may appear more than
        // once, each time with a different second argument.
        __steps.Add(new DirectoryCleanupStep(AppPaths.GetLocalProductPath(), StringTable.mi(1948846042)));
        __steps.Add(new DirectoryCleanupStep(AppPaths.GetLocalProductRootPath(), StringTable.mi(1948845942)));
        __steps.Add(new DirectoryCleanupStep(AppPaths.GetLocalProductPath(), StringTable.mi(1948845942)));
        __steps.Add(new DirectoryCleanupStep(AppPaths.GetRoamingProductFolder(), StringTable.mi(1948858355)));
        __steps.Add(new DirectoryCleanupStep(AppPaths.GetLocalProductRootPath(), StringTable.mi(1948857966)));
        __steps.Add(new DirectoryCleanupStep(AppPaths.GetRoamingProductRootPath(), StringTable.mi(1948845942)));
        __steps.Add(new DesktopItemRemovalStep());
        __steps.Add(new DirectoryCleanupStep(new string[] { AppPaths.GetLocalProductPath(), AppPaths.GetLocalProductRootPath() }));
        __steps.Add(new ServiceToggleStep(false));
        __steps.Add(new CleanupStep(CleanupStep.StepKind.Normal));
        __steps.Add(new CleanTempFilesStep());
        __steps.Add(new CleanupTempStep());
        // The second argument is true only when the recorded product version differs from the
        // table's fixed string.
        __steps.Add(new ProductFolderRemovalStep(AppPaths.GetRemovableFolder(AppPaths.GetRoamingProductPath()), InstallerSession.Current().Record().productVersion() != StringTable.mi(1948845925)));

        return __steps;
    }
}
