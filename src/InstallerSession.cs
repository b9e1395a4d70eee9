using System;

public sealed partial class InstallerSession
{
	private static string modeName;

	private static bool activated;

	private static bool secondaryFlag;

	private static InstallerSession.InstallMode mode;

	private InstallerSession()
	{
		Logger.Log(StringTable.mi(1948857220));
		// The session first gets either the configured value, parsed as a long, or the current
		// Unix milliseconds. long.Parse throws on text that isn't a number. This value is then
		// replaced by bdm() further down.
		this.session.miid((AppConfig.Instance().HasLanguage() ? long.Parse(AppConfig.Instance().GetLanguage()) : Logger.GetUnixMilliseconds()));
		string installId = AppConfig.Instance().IsAutoConf() ? AppConfig.Instance().GetAutoConf() : string.Empty;
		Logger.Log(StringTable.mi(1948857251));
		string date = InstallRegistry.ReadRegisteredValue(AppConfig.Instance().IsUserMode() || AppConfig.Instance().IsDevelopment());
		// Falls back to the current local time, formatted with the table's pattern, when no
		// registered date exists.
		this.session.kb(date ?? DateTime.Now.ToString(StringTable.mi(1948857291)));
		Logger.Log(StringTable.mi(1948857336));
		// The sq() branch uses the per-user id and the AppPaths.GetRoamingSettingsPath() location, where file errors
		// propagate. The other branch uses the AppPaths.GetCommonSettingsPath() location and swallows errors into an
		// empty id.
		if (AppConfig.Instance().IsUserMode())
		{
			this.session.machineId(InstallRegistry.GetOrCreateUserId());
			this.session.installId(Logger.GetOrCreateInstallId(installId, this.session.kb()));
		}
		else
		{
			this.session.machineId(InstallRegistry.GetOrCreateLocalId());
			this.session.installId(Logger.GetOrCreateInstallIdSafe(installId, this.session.kb()));
		}
		this.session.miid(AppConfig.Instance().GetInstallMarker());
		Logger.Log(StringTable.mi(1948857142));
		// so() and sp() take precedence over sn() when the mode name is chosen.
		this.adv(AppConfig.Instance().IsDebugLoader() || AppConfig.Instance().IsDevelopment() ? StringTable.mi(1948857191) : (AppConfig.Instance().IsDevClient() ? StringTable.mi(1948857207) : StringTable.mi(1948857153)));
		Logger.Log(StringTable.mi(1948857194));
		this.adv(AppConfig.Instance().GetInstallMarker(), AppConfig.Instance().GetDisplayOption());
		Logger.Log(StringTable.mi(1948857533));
		if (AppConfig.Instance().IsDevClient())
		{
			this.adv(InstallRegistry.ReadActivatedFlag());
		}
		Logger.Log(StringTable.mi(1948857541));
	}

	private static InstallerSession instance = null;

	private static object syncLock = new object();

	internal InstallRecordHolder session = new InstallRecordHolder();

	internal static readonly SettingsBag logger = new SettingsBag();

	private static InstallOptions options = new InstallOptions();

	internal enum InstallMode
	{
		Undefined,
		Install,
		Update,
		Uninstall
	}
}
