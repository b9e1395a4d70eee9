using System;
using System.Net.Http;

public sealed partial class InstallerSession
{
	private static string modeName;

	private static bool activated;

	private static bool revertSearchEngine;

	private static InstallerSession.InstallMode mode;

	private InstallerSession()
	{
		Logger.Log(StringTable.mi(1948857220));
		// The session first gets either the configured value, parsed as a long, or the current
		// Unix milliseconds. long.Parse throws on text that isn't a number. This value is then
		// replaced by GetInstallMarker() further down.
		this.record.uniqueId((AppConfig.Instance().HasUniqueId() ? long.Parse(AppConfig.Instance().GetUniqueId()) : Logger.GetUnixMilliseconds()));
		string installId = AppConfig.Instance().HasInstallId() ? AppConfig.Instance().GetInstallId() : string.Empty;
		Logger.Log(StringTable.mi(1948857251));
		string date = InstallRegistry.ReadRegisteredValue(AppConfig.Instance().IsUserMode() || AppConfig.Instance().IsDevelopment());
		// Falls back to the current local time, formatted with the table's pattern, when no
		// registered date exists.
		this.record.installDate(date ?? DateTime.Now.ToString(StringTable.mi(1948857291)));
		Logger.Log(StringTable.mi(1948857336));
		// The IsUserMode() branch uses the per-user id and the AppPaths.GetRoamingSettingsPath() location, where file errors
		// propagate. The other branch uses the AppPaths.GetCommonSettingsPath() location and swallows errors into an
		// empty id.
		if (AppConfig.Instance().IsUserMode())
		{
			this.record.machineId(InstallRegistry.GetOrCreateUserId());
			this.record.installId(Logger.GetOrCreateInstallId(installId, this.record.installDate()));
		}
		else
		{
			this.record.machineId(InstallRegistry.GetOrCreateLocalId());
			this.record.installId(Logger.GetOrCreateInstallIdSafe(installId, this.record.installDate()));
		}
		this.record.uniqueId(AppConfig.Instance().GetInstallMarker());
		Logger.Log(StringTable.mi(1948857142));
		// IsDebugLoader() and IsDevelopment() take precedence over IsUnInstallationMode() when the mode name is chosen.
		this.SetUserTrigger(AppConfig.Instance().IsDebugLoader() || AppConfig.Instance().IsDevelopment() ? StringTable.mi(1948857191) : (AppConfig.Instance().IsUnInstallationMode() ? StringTable.mi(1948857207) : StringTable.mi(1948857153)));
		Logger.Log(StringTable.mi(1948857194));
		this.SetSessionOptions(AppConfig.Instance().GetInstallMarker(), AppConfig.Instance().GetDisplayOption());
		Logger.Log(StringTable.mi(1948857533));
		if (AppConfig.Instance().IsUnInstallationMode())
		{
			this.SetActivated(InstallRegistry.ReadActivatedFlag());
		}
		Logger.Log(StringTable.mi(1948857541));
	}

	private static InstallerSession instance = null;

	private static object syncLock = new object();

	internal InstallRecordHolder record = new InstallRecordHolder();

	internal static readonly SettingsBag settings = new SettingsBag();

	private static InstallOptions options = new InstallOptions();

	private static readonly HttpClient httpClient = new HttpClient();

	private string blocklistUrl;

	private bool revertOffered;

	private string revertText;

	internal static InstallerSession Current()
	{
		if (instance == null)
		{
			lock (syncLock)
			{
				if (instance == null)
				{
					instance = new InstallerSession();
				}
			}
		}
		return instance;
	}

	internal InstallRecordHolder Record()
	{
		return this.record;
	}

	internal HttpClient GetHttpClient()
	{
		return httpClient;
	}

	/// <summary>The client side of the session, which keeps the failure text.</summary>
	internal SettingsBag GetClientInterface()
	{
		return settings;
	}

	internal static SettingsBag Settings()
	{
		return settings;
	}

	internal static InstallOptions Options()
	{
		return options;
	}

	internal static void SetMode(InstallerSession.InstallMode value)
	{
		mode = value;
	}

	/// <summary>The trigger name the session was started under.</summary>
	internal static string UserTrigger()
	{
		return modeName;
	}

	internal void SetUserTrigger(string value)
	{
		modeName = value;
	}

	/// <summary>Keeps the install marker, which is the session id, and the display option.</summary>
	internal void SetSessionOptions(string marker, string displayOption)
	{
		settings.SetSessionId(marker);
		settings.SetDisplayOption(displayOption);
	}

	internal void SetActivated(bool value)
	{
		activated = value;
	}

	/// <summary>Whether the product was found activated.</summary>
	internal static bool IsActivated()
	{
		return activated;
	}

	/// <summary>Whether the uninstall also reverts the search settings.</summary>
	internal static bool IsRevertSearchEngine()
	{
		return revertSearchEngine;
	}

	internal static void SetRevertSearchEngine(bool value)
	{
		revertSearchEngine = value;
	}

	/// <summary>The blocklist address from the remote config.</summary>
	internal string BlocklistUrl()
	{
		return this.blocklistUrl;
	}

	internal void SetBlocklistUrl(string value)
	{
		this.blocklistUrl = value;
	}

	/// <summary>Whether the remote config offers the revert box.</summary>
	internal bool IsRevertOffered()
	{
		return this.revertOffered;
	}

	internal void SetRevertOffered(bool value)
	{
		this.revertOffered = value;
	}

	/// <summary>The revert box's text from the remote config.</summary>
	internal string RevertText()
	{
		return this.revertText;
	}

	internal void SetRevertText(string value)
	{
		this.revertText = value;
	}

	internal enum InstallMode
	{
		Undefined,
		Install,
		Update,
		Uninstall
	}
}
