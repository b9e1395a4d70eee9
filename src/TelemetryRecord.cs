/*
 * Mutable record of install and usage telemetry fields, each exposed through a plain get and set
 * property with no checks.
 */
using System;

public sealed class TelemetryRecord
{
    private string machineId;
    private string installId;
    private string version;
    private string productVersion;
    private string osVersion;
    private string osBit;
    private string partnerId;
    private string campaignId;
    /// <summary>
    /// CreateTelemetry leaves the language, IP, feature-toggle, startup and session fields unset,
    /// so they keep their defaults: null, false or 0.
    /// </summary>
    private string languageIso2;
    private string ip;
    /// <summary>
    /// CreateTelemetry fills this with a Unix time in seconds.
    /// </summary>
    private long createDate;
    private string trigger;
    /// <summary>
    /// Button, placement, trigger and page are copied from the source record passed to
    /// CreateTelemetry.
    /// </summary>
    private string button;
    /// <summary>
    /// CreateTelemetry sets Feature and Name to the same table value.
    /// </summary>
    private string feature;
    private string placement;
    private string name;
    /// <summary>
    /// These four flags default to false whenever a builder does not set them.
    /// </summary>
    private bool enableAutoUpdate;
    private bool enableSiteMonitoring;
    private bool enableTyposquattingProtection;
    private bool enableUpdateNotifications;
    private string languageSetting;
    private bool launchAtStartup;
    /// <summary>
    /// An int, so an unset session reads as 0 rather than null.
    /// </summary>
    private int session;
    private string page;
    public TelemetryRecord() {
    }
    public string MachineId {
        get {
            return machineId;
        }
        set {
            machineId = value;
        }
    }
    public string InstallId {
        get {
            return installId;
        }
        set {
            installId = value;
        }
    }
    public string Version {
        get {
            return version;
        }
        set {
            version = value;
        }
    }
    public string ProductVersion {
        get {
            return productVersion;
        }
        set {
            productVersion = value;
        }
    }
    public string OsVersion {
        get {
            return osVersion;
        }
        set {
            osVersion = value;
        }
    }
    /// <summary>
    /// Filled from the logger's OS bitness helper and kept as text, not a number.
    /// </summary>
    public string OsBit {
        get {
            return osBit;
        }
        set {
            osBit = value;
        }
    }
    public string PartnerId {
        get {
            return partnerId;
        }
        set {
            partnerId = value;
        }
    }
    public string CampaignId {
        get {
            return campaignId;
        }
        set {
            campaignId = value;
        }
    }
    public string LanguageIso2 {
        get {
            return languageIso2;
        }
        set {
            languageIso2 = value;
        }
    }
    public string IP {
        get {
            return ip;
        }
        set {
            ip = value;
        }
    }
    public long CreateDate {
        get {
            return createDate;
        }
        set {
            createDate = value;
        }
    }
    /// <summary>
    /// Copied from the caller's record rather than read from the session.
    /// </summary>
    public string Trigger {
        get {
            return trigger;
        }
        set {
            trigger = value;
        }
    }
    public string Button {
        get {
            return button;
        }
        set {
            button = value;
        }
    }
    public string Feature {
        get {
            return feature;
        }
        set {
            feature = value;
        }
    }
    public string Placement {
        get {
            return placement;
        }
        set {
            placement = value;
        }
    }
    public string Name {
        get {
            return name;
        }
        set {
            name = value;
        }
    }
    public bool EnableAutoUpdate {
        get {
            return enableAutoUpdate;
        }
        set {
            enableAutoUpdate = value;
        }
    }
    public bool EnableSiteMonitoring {
        get {
            return enableSiteMonitoring;
        }
        set {
            enableSiteMonitoring = value;
        }
    }
    public bool EnableTyposquattingProtection {
        get {
            return enableTyposquattingProtection;
        }
        set {
            enableTyposquattingProtection = value;
        }
    }
    public bool EnableUpdateNotifications {
        get {
            return enableUpdateNotifications;
        }
        set {
            enableUpdateNotifications = value;
        }
    }
    public string LanguageSetting {
        get {
            return languageSetting;
        }
        set {
            languageSetting = value;
        }
    }
    public bool LaunchAtStartup {
        get {
            return launchAtStartup;
        }
        set {
            launchAtStartup = value;
        }
    }
    public int Session {
        get {
            return session;
        }
        set {
            session = value;
        }
    }
    /// <summary>
    /// Taken unchanged from the source record; CreateTelemetry applies no page override.
    /// </summary>
    public string Page {
        get {
            return page;
        }
        set {
            page = value;
        }
    }
}
