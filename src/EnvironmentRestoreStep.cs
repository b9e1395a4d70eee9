using System;

internal sealed class EnvironmentRestoreStep : IInstallStep
{
	public EnvironmentRestoreStep()
	{
	}

	public string Step
	{
		get
		{
			if (AppConfig.Instance().IsDebugApp())
			{
				return StringTable.mi(1948847210);
			}
			return StringTable.mi(1948847496);
		}
	}

	/// <summary>
	/// Failures are rethrown as InstallStepException tagged with this step's name, so the runner
	/// sees which step failed.
	/// </summary>
	public void Perform()
	{
		try
		{
			if (AppConfig.Instance().IsDebugApp())
			{
				StatusReporter.Report(this.Step, StringTable.mi(1948847528), true, null);
				EnvironmentChecks.RestoreMachineFlag(AppPaths.GetEnvAppPath());
				StatusReporter.Report(this.Step, StringTable.mi(1948847588), true, null);
			}
			else
			{
				StatusReporter.Report(this.Step, StringTable.mi(1948847409), true, null);
				EnvironmentChecks.RestoreUserFlag();
				StatusReporter.Report(this.Step, StringTable.mi(1948847439), true, null);
			}
		}
		catch (Exception ex)
		{
			throw new InstallStepException(ex.Message, this.Step, ex);
		}
	}
}
