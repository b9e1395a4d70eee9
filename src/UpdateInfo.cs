/*
 * Holds one fetched installer config entry: a version string plus download links and a
 * web-protection setting. SelfUpdateStep reads only Version and InstallerExe.
 */
using System;

public sealed class UpdateInfo
{
    private string version;
    private string installerExe;
    private string installerZip;
    private string webProtectionZip;
    /// <summary>
    /// Kept as text rather than bool; this class does no parsing.
    /// </summary>
    private string isWebProtection;
    public UpdateInfo() {
    }
    public string Version {
        get {
            return version;
        }
        set {
            version = value;
        }
    }
    /// <summary>
    /// May be empty; SelfUpdateStep then falls back to the primary URL.
    /// </summary>
    public string InstallerExe {
        get {
            return installerExe;
        }
        set {
            installerExe = value;
        }
    }
    public string InstallerZip {
        get {
            return installerZip;
        }
        set {
            installerZip = value;
        }
    }
    public string WebProtectionZip {
        get {
            return webProtectionZip;
        }
        set {
            webProtectionZip = value;
        }
    }
    public string IsWebProtection {
        get {
            return isWebProtection;
        }
        set {
            isWebProtection = value;
        }
    }
}
