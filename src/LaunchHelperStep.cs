using System;
using System.Diagnostics;

internal sealed class LaunchHelperStep : IInstallStep
{
	public LaunchHelperStep()
	{
	}

	public string Step
	{
		get
		{
			if (!AppConfig.Instance().IsUnInstallationMode())
			{
				return StringTable.mi(1948851068);
			}
			return StringTable.mi(1948851348);
		}
	}

	public void Perform()
	{
		StatusReporter.Report(this.Step, StringTable.mi(1948851342), false, null);
		try
		{
			using (Process process = new Process())
			{
				process.StartInfo.FileName = StringTable.mi(1948851369);
				process.StartInfo.WorkingDirectory = AppPaths.GetEnvProductSubPath();
				// The arguments depend on IsUnInstallationMode() and on the environment variable, and they embed the
				// AppPaths.GetEnvProductSubPath() working folder.
				process.StartInfo.Arguments = StringTable.mi(1948851423) + (AppConfig.Instance().IsUnInstallationMode() ? StringTable.mi(1948851446) : StringTable.mi(1948851405)) + (Logger.IsEnvVarSet() ? AppConstants.ResourceValue01 : AppConstants.ResourceValue02) + StringTable.mi(1948851427) + AppPaths.GetEnvProductSubPath() + StringTable.mi(1948848197);
				process.Start();
				// The wait is capped at 60 s. A helper still running after that is not killed, and the
				// step is reported as done anyway.
				process.WaitForExit(60000);
				StatusReporter.Report(this.Step, StringTable.mi(1948851227), true, null);
			}
		}
		catch (Exception ex)
		{
			throw new InstallStepException(ex.Message, this.Step, ex);
		}
	}
}
