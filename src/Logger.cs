using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Security.Principal;
using System.Text;
using ap.installer.Helpers;
using Microsoft.Win32;
using Newtonsoft.Json;

internal sealed partial class Logger
{
	public Logger()
	{
	}

	public static bool IsWindowsVista()
	{
		return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 0;
	}

	/// <summary>
	/// Builds a list of the text attributes of _WSC_AV_INFO members. Members whose name ends in the
	/// suffix from the string table are inverted: their text is added when the bit is clear, and
	/// other members' text is added when the bit is set. Each entry ends with the same separator.
	/// </summary>
	public static string FormatAvInfoFlags(int flags)
	{
		StringBuilder builder = new StringBuilder();
		foreach (object value in Enum.GetValues(typeof(_WSC_AV_INFO)))
		{
			int flagValue = (int)value;
			string name = value.ToString();
			string text = Logger.GetTextAttribute((Enum)value).Text;
			if (name.EndsWith(StringTable.mi(1948856101)))
			{
				if ((flags & flagValue) == 0)
				{
					builder.Append(text + StringTable.mi(1948856105));
				}
			}
			else if ((flags & flagValue) != 0)
			{
				builder.Append(text + StringTable.mi(1948856105));
			}
		}
		return builder.ToString();
	}

	public static ap.installer.Helpers.TextAttribute GetTextAttribute(Enum value)
	{
		// Reads the attribute from the first member that has the enum value's name. A combined
		// flag value that has no matching member name would make GetMember return an empty array,
		// and indexing it would throw.
		object[] attributes = value.GetType().GetMember(value.ToString())[0].GetCustomAttributes(typeof(ap.installer.Helpers.TextAttribute), false);
		// Returns null when the member has no TextAttribute. FormatAvInfoFlags reads .Text without
		// a null check, so every _WSC_AV_INFO member needs this attribute.
		if (attributes.Length == 0)
		{
			return null;
		}
		return (ap.installer.Helpers.TextAttribute)attributes[0];
	}

	public static string ReadStoredCampaign()
	{
		string result = string.Empty;
		CampaignInfo campaignInfo = Logger.LoadSettingsFile();
		if (campaignInfo != null)
		{
			result = campaignInfo.Campaign;
		}
		return result;
	}

	/// <summary>
	/// Falls back to AppConstants.companyName when there is no settings file, the file can't be
	/// parsed, or Partner is null or empty.
	/// </summary>
	public static string ReadStoredPartnerOrDefault()
	{
		string result = string.Empty;
		CampaignInfo campaignInfo = Logger.LoadSettingsFile();
		if (campaignInfo != null)
		{
			result = campaignInfo.Partner;
		}
		if (string.IsNullOrEmpty(result))
		{
			result = AppConstants.companyName;
		}
		return result;
	}

	/// <summary>
	/// Returns null both when the file is missing and when parsing fails. A parse failure is
	/// logged, not thrown.
	/// </summary>
	public static CampaignInfo LoadSettingsFile()
	{
		if (File.Exists(AppPaths.GetSettingsFilePath()))
		{
			try
			{
				return JsonConvert.DeserializeObject<CampaignInfo>(File.ReadAllText(AppPaths.GetSettingsFilePath()));
			}
			catch (Exception ex)
			{
				Logger.Log(StringTable.mi(1948856145), ex);
			}
		}
		return null;
	}

	/// <summary>
	/// The existing file always wins over the passed installId. The passed value, or a new GUID
	/// when it is empty, is used only when no file exists yet.
	/// </summary>
	internal static string GetOrCreateInstallId(string installId, string installDate)
	{
		string path = Path.Combine(AppPaths.GetRoamingSettingsPath(), StringTable.mi(1948856166));
		if (File.Exists(path))
		{
			InstallRecord record = JsonConvert.DeserializeObject<InstallRecord>(File.ReadAllText(path));
			// A record with an empty install_date is rewritten with the current install date, but it still
			// keeps its old id.
			if (string.IsNullOrEmpty(record.install_date))
			{
				string contents = JsonConvert.SerializeObject(new InstallRecord
				{
					install_date = installDate,
					install_id = record.install_id
				});
				File.WriteAllText(path, contents);
			}
			// Returns the id from the file even when install_date was already set, so the id stays stable
			// across runs.
			return record.install_id;
		}
		if (string.IsNullOrEmpty(installId))
		{
			installId = Guid.NewGuid().ToString(StringTable.mi(1948856477));
		}
		// The directory is created before AppPaths.GrantEveryoneFullControl is given its path.
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		AppPaths.GrantEveryoneFullControl(Path.GetDirectoryName(path));
		string contents2 = JsonConvert.SerializeObject(new InstallRecord
		{
			install_date = installDate,
			install_id = installId
		});
		File.WriteAllText(path, contents2);
		return installId;
	}

	/// <summary>
	/// Same logic as GetOrCreateInstallId, but rooted at AppPaths.GetCommonSettingsPath(). Any failure is logged and
	/// turned into an empty string instead of being thrown.
	/// </summary>
	internal static string GetOrCreateInstallIdSafe(string installId, string installDate)
	{
		string path = Path.Combine(AppPaths.GetCommonSettingsPath(), StringTable.mi(1948856166));
		string result;
		try
		{
			if (File.Exists(path))
			{
				InstallRecord record = JsonConvert.DeserializeObject<InstallRecord>(File.ReadAllText(path));
				if (string.IsNullOrEmpty(record.install_date))
				{
					string contents = JsonConvert.SerializeObject(new InstallRecord
					{
						install_date = installDate,
						install_id = record.install_id
					});
					File.WriteAllText(path, contents);
				}
				result = record.install_id;
			}
			else
			{
				if (string.IsNullOrEmpty(installId))
				{
					installId = Guid.NewGuid().ToString(StringTable.mi(1948856477));
				}
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				AppPaths.GrantEveryoneFullControl(Path.GetDirectoryName(path));
				string contents2 = JsonConvert.SerializeObject(new InstallRecord
				{
					install_id = installId,
					install_date = installDate
				});
				File.WriteAllText(path, contents2);
				result = installId;
			}
		}
		catch (Exception ex)
		{
			Console.WriteLine(StringTable.mi(1948856453) + ex.Message);
			Logger.Log(StringTable.mi(1948856504), ex);
			result = string.Empty;
		}
		return result;
	}

	internal static bool IsEnvVarSet()
	{
		return !string.IsNullOrEmpty(Environment.GetEnvironmentVariable(StringTable.mi(1948856541)));
	}

	/// <summary>
	/// Returns one of two fixed names, chosen by whether the environment variable checked in
	/// IsEnvVarSet is non-empty.
	/// </summary>
	internal static string GetOsBit()
	{
		if (!Logger.IsEnvVarSet())
		{
			return StringTable.mi(1948856565);
		}
		return StringTable.mi(1948856572);
	}

	internal static bool RegistryKeyExists()
	{
		// Removes the string-table substring from productCode before it is used as a key name
		// under HKEY_CLASSES_ROOT. Access errors count as "not present".
		string name = AppConstants.productCode.Replace(StringTable.mi(1948852877), string.Empty);
		bool result;
		try
		{
			result = (Registry.ClassesRoot.OpenSubKey(name) != null);
		}
		catch (Exception ex)
		{
			Logger.Log(StringTable.mi(1948856551), ex);
			result = false;
		}
		return result;
	}

	internal static long GetUnixMilliseconds()
	{
		// Whole milliseconds since the Unix epoch in UTC, with the fraction truncated. For
		// example, 1.5 s after the epoch gives 1500.
		return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
	}

	internal static long GetUnixSeconds()
	{
		return new DateTimeOffset(DateTime.UtcNow).ToUnixTimeSeconds();
	}

	/// <summary>
	/// Prefers the account returned by the WMI query and falls back to the current process
	/// identity. Only ArgumentException is swallowed, which leaves the result empty. Other
	/// failures, such as an account that can't be translated, propagate.
	/// </summary>
	internal static string GetCurrentUserSid()
	{
		string result = string.Empty;
		string userName = string.Empty;
		try
		{
			userName = Logger.GetFirstWmiProperty();
			if (!string.IsNullOrEmpty(userName))
			{
				result = ((SecurityIdentifier)new NTAccount(userName).Translate(typeof(SecurityIdentifier))).Value;
			}
			else
			{
				result = WindowsIdentity.GetCurrent().User.ToString();
			}
		}
		catch (ArgumentException)
		{
		}
		return result;
	}

	internal static string GetFirstWmiProperty()
	{
		string result = string.Empty;
		try
		{
			using (ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(StringTable.mi(1948856364)))
			using (ManagementObjectCollection objects = managementObjectSearcher.Get())
			{
				// First() throws InvalidOperationException when the query returns nothing. That
				// exception is not caught here.
				result = (string)objects.Cast<ManagementBaseObject>().First<ManagementBaseObject>()[StringTable.mi(1948856444)];
			}
		}
		catch (ArgumentException)
		{
		}
		return result;
	}

	/// <summary>
	/// Assigning Tls13 can throw where the runtime or OS does not support it. In that case only TLS
	/// 1.2 is set. Expect100Continue is turned off in both cases.
	/// </summary>
	public static void EnableModernTls()
	{
		try
		{
			ServicePointManager.SecurityProtocol = (SecurityProtocolType.Tls13 | SecurityProtocolType.Tls12);
		}
		catch
		{
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
		}
		ServicePointManager.Expect100Continue = false;
		Logger.Log(StringTable.mi(1948856772) + ServicePointManager.SecurityProtocol.ToString());
	}

	/// <summary>
	/// An empty key is replaced with a default key. An unknown key resolves to ServiceUri04, so
	/// this never returns null.
	/// </summary>
	public static string ResolveUrl(string key)
	{
		if (string.IsNullOrEmpty(key))
		{
			key = StringTable.mi(1948856804);
		}
		Uri uri;
		if (!new Dictionary<string, Uri>
		{
			{
				StringTable.mi(1948856808),
				AppConstants.ServiceUri05
			},
			{
				StringTable.mi(1948856604),
				AppConstants.ServiceUri06
			},
			{
				StringTable.mi(1948856576),
				AppConstants.ServiceUri07
			},
			{
				StringTable.mi(1948856628),
				AppConstants.ServiceUri04
			},
			{
				StringTable.mi(1948856632),
				AppConstants.ServiceUri08
			},
			{
				StringTable.mi(1948856620),
				AppConstants.ServiceUri09
			}
		}.TryGetValue(key, out uri))
		{
			return AppConstants.ServiceUri04.AbsoluteUri;
		}
		return uri.AbsoluteUri;
	}

	/// <summary>
	/// Same key set as ResolveUrl but mapped to the ServiceUri10–15 group. The fallback is
	/// ServiceUri10.
	/// </summary>
	public static string ResolveUrlAlternate(string key)
	{
		if (string.IsNullOrEmpty(key))
		{
			key = StringTable.mi(1948856804);
		}
		Uri uri;
		if (!new Dictionary<string, Uri>
		{
			{
				StringTable.mi(1948856808),
				AppConstants.ServiceUri11
			},
			{
				StringTable.mi(1948856604),
				AppConstants.ServiceUri12
			},
			{
				StringTable.mi(1948856576),
				AppConstants.ServiceUri13
			},
			{
				StringTable.mi(1948856628),
				AppConstants.ServiceUri10
			},
			{
				StringTable.mi(1948856632),
				AppConstants.ServiceUri14
			},
			{
				StringTable.mi(1948856620),
				AppConstants.ServiceUri15
			}
		}.TryGetValue(key, out uri))
		{
			return AppConstants.ServiceUri10.AbsoluteUri;
		}
		return uri.AbsoluteUri;
	}

	/// <summary>
	/// Blocks until the process exits. It returns true only for exit code 0. A start failure is
	/// printed and returns false without throwing.
	/// </summary>
	public static bool RunProcess(string fileName, string arguments)
	{
		Console.WriteLine(StringTable.mi(1948856656), fileName, arguments);
		try
		{
			Process process = new Process();
			process.StartInfo.FileName = fileName;
			process.StartInfo.Arguments = arguments;
			process.Start();
			process.WaitForExit();
			Console.WriteLine(StringTable.mi(1948856696), process.ExitCode, fileName, arguments);
			return process.ExitCode == 0;
		}
		catch (Exception ex)
		{
			Console.WriteLine(StringTable.mi(1948857016), fileName, arguments, ex.Message);
		}
		return false;
	}

	public static void RunSetupCommand(string arguments)
	{
		Logger.RunProcess(StringTable.mi(1948857078), arguments);
	}

	public static void StopBlockingProcesses(string step)
	{
		try
		{
			StatusReporter.Report(step, StringTable.mi(1948857061), false, null);
			// Each process gets up to 1 s to exit after Kill. Any exception ends the loop, so
			// processes later in the list are left running.
			foreach (Process process in Process.GetProcessesByName(StringTable.mi(1948856841)))
			{
				if (!process.HasExited)
				{
					process.Kill();
					process.WaitForExit(1000);
				}
			}
			StatusReporter.Report(step, StringTable.mi(1948856895), false, null);
		}
		catch (Exception ex)
		{
			StatusReporter.Report(step, StringTable.mi(1948856899) + ex.Message, false, null);
		}
	}

	public static void DeleteDirectoryForce(string path)
	{
		try
		{
			if (Directory.Exists(path))
			{
				DirectoryInfo directoryInfo = new DirectoryInfo(path);
				// Read-only files would make the recursive Delete fail, so the flag is cleared on
				// every file first. Errors are printed and swallowed.
				FileInfo[] files = directoryInfo.GetFiles(StringTable.mi(1948857244), SearchOption.AllDirectories);
				for (int i = 0; i < files.Length; i++)
				{
					files[i].Attributes &= ~FileAttributes.ReadOnly;
				}
				directoryInfo.Delete(true);
			}
		}
		catch (Exception ex)
		{
			Console.WriteLine(ex);
		}
	}
}
