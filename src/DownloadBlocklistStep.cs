using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;

internal sealed class DownloadBlocklistStep : IInstallStep
{
	private string blocklistText = string.Empty;

	public DownloadBlocklistStep()
	{
	}

	public string Step
	{
		get
		{
			return StringTable.mi(1948848205);
		}
	}

	public void Perform()
	{
		StatusReporter.Report(this.Step, StringTable.mi(1948848250), false, null);
		try
		{
			// The session URL is used when it is set. Otherwise ServiceUri01 is used.
			string url = string.IsNullOrEmpty(InstallerSession.Current().BlocklistUrl()) ? AppConstants.ServiceUri01.ToString() : InstallerSession.Current().BlocklistUrl();
			string json = string.Empty;
			// When the IsOnline() check is false, the list is read from a local file instead. If that
			// file is missing, json stays empty and the list is null, so Join throws and the error
			// is only reported.
			if (RuntimeChecks.IsOnline())
			{
				using (HttpClient httpClient = new HttpClient())
				{
					// .Result blocks until the download completes. Failures arrive wrapped in
					// AggregateException and end in the catch below.
					json = httpClient.GetStringAsync(url).Result;
				}
			}
			else
			{
				string path = Path.Combine(AppPaths.GetTempWorkPath(), StringTable.mi(1948844160));
				if (File.Exists(path))
				{
					json = File.ReadAllText(path);
				}
			}
			List<string> list = JsonConvert.DeserializeObject<List<string>>(json);
			string content = string.Join(StringTable.mi(1948856105), list);
			// Without IsDebugApp() or IsDevelopment(), the list is written only into an existing registered install
			// folder and is otherwise skipped. The other modes create the data folder when needed.
			if (!AppConfig.Instance().IsDebugApp() && !AppConfig.Instance().IsDevelopment())
			{
				string installPath = InstallRegistry.ReadInstallPath(StringTable.mi(1948860140) + AppConstants.productName + StringTable.mi(1948859441) + AppConstants.productCode);
				if (!string.IsNullOrEmpty(installPath) && Directory.Exists(installPath))
				{
					File.WriteAllText(Path.Combine(installPath, StringTable.mi(1948844160)), content);
				}
			}
			else
			{
				string dataDirectory = AppPaths.GetRoamingProductFolder();
				if (!Directory.Exists(dataDirectory))
				{
					Directory.CreateDirectory(dataDirectory);
					AppPaths.GrantEveryoneFullControl(dataDirectory);
				}
				File.WriteAllText(Path.Combine(dataDirectory, StringTable.mi(1948844160)), content);
			}
			StatusReporter.Report(this.Step, StringTable.mi(1948848516), true, null);
		}
		catch (Exception ex)
		{
			StatusReporter.Report(this.Step, string.Format(StringTable.mi(1948848571), ex), true, StringTable.mi(1948848631));
		}
	}
}
