using System.Collections.Generic;
using ap.installer.InstallationSteps;

internal sealed class UninstallStepsProvider : InstallerRunnerBase
{
	public UninstallStepsProvider()
	{
	}

	/// <summary>
	/// The order of the list is the order of execution. Processes are stopped before the folders
	/// they may hold open are removed. Environment restore and temp cleanup run last, after the
	/// services are toggled off.
	/// </summary>
	protected internal override List<IInstallStep> CreateSteps(params string[] args)
	{
		// Sets the session mode to Uninstall before IsRevertSearchEngine() is read.
		InstallerSession.SetMode(InstallerSession.InstallMode.Uninstall);
		List<IInstallStep> list = new List<IInstallStep>();
		// The two branches differ only in revertsearchengine, which is set when IsRevertSearchEngine() is true.
		if (InstallerSession.IsRevertSearchEngine())
		{
			ExecuteCalmevikPrivacyStep executeStep = new ExecuteCalmevikPrivacyStep(AppPaths.GetEnvAppPath(), new string[0])
			{
				uninstalltask = true,
				preprod = AppConfig.Instance().IsPreprod(),
				staging = AppConfig.Instance().IsStaging()
			};
			executeStep.name(StringTable.mi(1948845910));
			executeStep.revertsearchengine = true;
			list.Add(executeStep);
		}
		else
		{
			ExecuteCalmevikPrivacyStep executeStep = new ExecuteCalmevikPrivacyStep(AppPaths.GetEnvAppPath(), new string[0])
			{
				uninstalltask = true,
				preprod = AppConfig.Instance().IsPreprod(),
				staging = AppConfig.Instance().IsStaging()
			};
			executeStep.name(StringTable.mi(1948845910));
			list.Add(executeStep);
		}
		list.Add(new StopBlockingProcessesStep());
		list.Add(new ProcessKillerStep(StringTable.mi(1948857966)));
		// The service step pointed at AppPaths.GetEnvContentPath() is added only when blocking services are
		// registered.
		if (InstallRegistry.HasBlockingServices())
		{
			list.Add(new ServiceRemovalStep(AppPaths.GetEnvContentPath()));
		}
		list.Add(new FileRemovalStep(AppConstants.ResourceValue03, StringTable.mi(1948858597)));
		// Each optional FileRemovalStep entry is paired with its own LaunchHelperStep. If both checks hold, the
		// helper runs twice.
		if (EnvironmentChecks.HasSetupFile())
		{
			list.Add(new FileRemovalStep(AppConstants.ResourceValue06, StringTable.mi(1948858566)));
			list.Add(new LaunchHelperStep());
		}
		if (EnvironmentChecks.HasClassRegistration())
		{
			list.Add(new FileRemovalStep(AppConstants.ResourceValue09, AppConstants.ResourceValue10));
			list.Add(new LaunchHelperStep());
		}
		list.Add(new DirectoryCleanupStep(AppPaths.GetLocalProductRootPath(), StringTable.mi(1948857966)));
		list.Add(new DirectoryCleanupStep(AppPaths.GetLocalProductRootPath(), StringTable.mi(1948845942)));
		list.Add(new DirectoryCleanupStep(AppPaths.GetLocalProductPath(), StringTable.mi(1948845942)));
		list.Add(new DirectoryCleanupStep(AppPaths.GetRoamingProductFolder(), string.Empty));
		list.Add(new DesktopItemRemovalStep());
		list.Add(new DirectoryCleanupStep(AppPaths.GetCommonProductPath(), string.Empty));
		list.Add(new DirectoryCleanupStep(AppPaths.GetRoamingProductRootPath(), StringTable.mi(1948845942)));
		// A final pass that takes several roots at once, after the per-folder cleanups above.
		list.Add(new DirectoryCleanupStep(new string[]
		{
			AppPaths.GetCommonProductRootPath(),
			AppPaths.GetLocalProductRootPath(),
			AppPaths.GetRoamingProductRootPath()
		}));
		list.Add(new ServiceToggleStep(false));
		list.Add(new RegistrationRemovalStep(true));
		list.Add(new CleanupStep(CleanupStep.StepKind.purge));
		list.Add(new CleanTempFilesStep());
		list.Add(new PrepareEnvironmentStep());
		list.Add(new EnvironmentRestoreStep());
		list.Add(new CleanupTempStep());
		// The second argument is true unless the session's productVersion() equals the fixed string.
		list.Add(new ProductFolderRemovalStep(AppPaths.GetRemovableFolder(AppPaths.GetEnvProductPath()), InstallerSession.Current().Record().productVersion() != StringTable.mi(1948845925)));
		return list;
	}
}
