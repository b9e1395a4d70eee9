using System;
using System.IO;

internal sealed class CleanTempFilesStep : IInstallStep
{
	private string[] tempFileNames = new string[]
	{
		StringTable.mi(1948868731),
		StringTable.mi(1948858394)
	};

	public CleanTempFilesStep()
	{
	}

	public string Step
	{
		get
		{
			return StringTable.mi(1948868713);
		}
	}

	/// <summary>
	/// Each temporary file is deleted separately, and its failures are ignored, so one locked file
	/// does not stop the others or fail the step.
	/// </summary>
	public void Perform()
	{
		try
		{
			StatusReporter.Report(this.Step, string.Format(StringTable.mi(1948868996), string.Empty), false, null);
			foreach (string fileName in this.tempFileNames)
			{
				string path = Path.Combine(Path.GetTempPath(), fileName);
				if (File.Exists(path))
				{
					try
					{
						File.Delete(path);
					}
					catch (Exception)
					{
					}
				}
			}
			StatusReporter.Report(this.Step, StringTable.mi(1948869056), true, null);
		}
		catch (Exception ex)
		{
			throw new InstallStepException(ex.Message, this.Step, ex);
		}
	}
}
