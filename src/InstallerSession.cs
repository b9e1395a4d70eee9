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
		this.session.jt((AppConfig.sl().su() ? long.Parse(AppConfig.sl().bdf()) : Logger.GetUnixMilliseconds()));
		string installId = AppConfig.sl().sw() ? AppConfig.sl().bdi() : string.Empty;
		Logger.Log(StringTable.mi(1948857251));
		string date = InstallRegistry.ReadRegisteredValue(AppConfig.sl().sq() || AppConfig.sl().sp());
		// Falls back to the current local time, formatted with the table's pattern, when no
		// registered date exists.
		this.session.kb(date ?? DateTime.Now.ToString(StringTable.mi(1948857291)));
		Logger.Log(StringTable.mi(1948857336));
		// The sq() branch uses the per-user id and the AppPaths.qo() location, where file errors
		// propagate. The other branch uses the AppPaths.re() location and swallows errors into an
		// empty id.
		if (AppConfig.sl().sq())
		{
			this.session.jz(InstallRegistry.GetOrCreateUserId());
			this.session.ka(Logger.GetOrCreateInstallId(installId, this.session.kb()));
		}
		else
		{
			this.session.jz(InstallRegistry.GetOrCreateLocalId());
			this.session.ka(Logger.GetOrCreateInstallIdSafe(installId, this.session.kb()));
		}
		this.session.jt(AppConfig.sl().bdm());
		Logger.Log(StringTable.mi(1948857142));
		// so() and sp() take precedence over sn() when the mode name is chosen.
		this.adv(AppConfig.sl().so() || AppConfig.sl().sp() ? StringTable.mi(1948857191) : (AppConfig.sl().sn() ? StringTable.mi(1948857207) : StringTable.mi(1948857153)));
		Logger.Log(StringTable.mi(1948857194));
		this.adv(AppConfig.sl().bdm(), AppConfig.sl().bdn());
		Logger.Log(StringTable.mi(1948857533));
		if (AppConfig.sl().sn())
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
