using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;

/// <summary>
/// Checks of the machine the installer runs on, and the start-up and restore work that goes with
/// them.
/// </summary>
internal static class EnvironmentChecks
{
    /// <summary>
    /// The file version of the installed program, or the table's fixed value when it is not
    /// installed.
    /// </summary>
    internal static string GetInstalledVersion()
    {
        string path = AppPaths.GetEnvAppPath();
        return File.Exists(path) ? FileVersionInfo.GetVersionInfo(path).FileVersion : StringTable.mi(1948845925);
    }

    internal static string GetOsVersionString()
    {
        return Environment.OSVersion.VersionString;
    }

    internal static bool IsServiceInstalled(string name)
    {
        return ServiceController.GetServices().Any(s => string.Equals(s.ServiceName, name, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>Whether the setup file is in the product folder.</summary>
    internal static bool HasSetupFile()
    {
        return File.Exists(AppPaths.GetSetupFilePath());
    }

    /// <summary>Whether the product's class registration exists.</summary>
    internal static bool HasClassRegistration()
    {
        return Logger.RegistryKeyExists();
    }

    /// <summary>Whether the machine-wide flag is set; self-update runs when it is not.</summary>
    internal static bool IsMachineFlagSet()
    {
        return InstallRegistry.ReadBoolFlag();
    }

    /// <summary>Start-up: sets the usage markers of the hive the session works in.</summary>
    internal static void EnsureUsageMarkers()
    {
        if (AppConfig.Instance().IsUserMode())
        {
            InstallRegistry.EnsureUserMarkers();
        }
        else
        {
            InstallRegistry.EnsureLocalMarkers();
        }
    }

    /// <summary>Start-up, online only: looks up and logs the country.</summary>
    internal static void LogCountry()
    {
        Logger.Log(CampaignSettingsReader.GetCountry());
    }

    /// <summary>Restore when the installed program at path is the one to restore: resets the machine flag.</summary>
    internal static void RestoreMachineFlag(string path)
    {
        InstallRegistry.ResetLocalFlag();
    }

    /// <summary>Restore in the other case: clears the user flag.</summary>
    internal static void RestoreUserFlag()
    {
        InstallRegistry.ClearUserFlag();
    }

    /// <summary>Downloads the address to the file, creating its folder; throws on failure or after timeoutMs.</summary>
    internal static void DownloadFile(Uri url, string path, int timeoutMs)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromMilliseconds(timeoutMs) })
        {
            File.WriteAllBytes(path, client.GetByteArrayAsync(url).Result);
        }
    }
}
