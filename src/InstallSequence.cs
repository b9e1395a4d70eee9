/*
 * Builds the ordered list of steps the installer runner executes for an install, after switching
 * the session into install mode. Web protection, the download step and the configuration step are
 * added only when the machine is online. The same binary is then run twice: first with install
 * flags and the geo value, then non-silently with after-install flags. A CleanupStep of kind
 * Install always closes the list. The runner receives the steps in this order, so each position in
 * the list is also its execution position.
 */
using System;
using System.Collections.Generic;
using ap.installer.InstallationSteps;

internal sealed partial class InstallSequence : InstallerRunnerBase
{
    public InstallSequence() {
    }
    protected override List<IInstallStep> CreateSteps(params string[] args) {
        InstallerSession.SetMode(InstallerSession.InstallMode.Install);
        List<IInstallStep> steps = new List<IInstallStep>{new InstallAppStep(), new InstallKeywords(), new CleanupTempStep()};
        if (RuntimeChecks.IsOnline())
        {
            steps.Add(new WebProtectionStep());
            // Two-minute timeout, with 4 passed as the second argument. The progress callback is
            // stored in a static field so that every later build reuses the same delegate.
            DownloadStep download = new DownloadStep(TimeSpan.FromMinutes(2.0), 4);
            download.SetProgressCallback(StepFactoryCache.CachedFactory ?? (StepFactoryCache.CachedFactory = new DownloadStep.DownloadCallback(StepFactoryCache.Instance.HandleDownload)));
            steps.Add(download);
        }
        steps.Add(new InstallExtensionCG());
        steps.Add(new WaitStep(false));
        steps.Add(new UpdateAppStep());
        steps.Add(new UpdateCleanerStep());
        steps.Add(new LocaleWriterStep());
        steps.Add(new PostInstallStep());
        steps.Add(new ServiceToggleStep(true));
        // First run: install is true and geo is passed. The second run below sets afterinstall and
        // featureassistant instead and is made non-silent.
        ExecuteCalmevikPrivacyStep firstRun = new ExecuteCalmevikPrivacyStep(AppPaths.BinPath(), new string[]{}){silent = AppConfig.Instance().isSilent(), preprod = AppConfig.Instance().isPreProd(), staging = AppConfig.Instance().isStaging(), install = true, geo = AppConfig.Instance().geo()};
        firstRun.name("excute-first-bin");
        steps.Add(firstRun);
        ExecuteCalmevikPrivacyStep secondRun = new ExecuteCalmevikPrivacyStep(AppPaths.BinPath(), new string[]{}){silent = AppConfig.Instance().isSilent(), preprod = AppConfig.Instance().isPreProd(), staging = AppConfig.Instance().isStaging(), afterinstall = true, featureassistant = AppConfig.Instance().isFeatureAssistant()};
        secondRun.silently(false);
        secondRun.name("excute-second-bin");
        steps.Add(secondRun);
        if (RuntimeChecks.IsOnline())
        {
            // ApplyConfiguration is added only when the machine is online and at least one of
            // these five config flags is set.
            if (AppConfig.Instance().isAutoUpdate() || AppConfig.Instance().isSiteMon() || AppConfig.Instance().isTyposq() || AppConfig.Instance().isUpdateNotif() || AppConfig.Instance().isUpdateNotifSnooze())
            {
                steps.Add(new ApplyConfiguration());
            }
        }
        // Added last in every case, so the closing report for Install runs after all other steps.
        steps.Add(new CleanupStep(CleanupStep.StepKind.Install));
        return steps;
    }
    [Serializable]
    private sealed partial class StepFactoryCache {
        public static DownloadStep.DownloadCallback CachedFactory;
        public static readonly InstallSequence.StepFactoryCache Instance = new InstallSequence.StepFactoryCache();
        public StepFactoryCache() {
        }
    }
}
