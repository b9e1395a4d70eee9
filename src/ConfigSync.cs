using System;
using System.Net.Http;
using Newtonsoft.Json.Linq;

/// <summary>
/// The remote config: one JSON document the report server serves at AppConstants.RemoteConfigUri.
/// Its fields (names of this project): BlocklistUrl, OfferRevert, RevertText (session values),
/// InstallBlocked, PrimaryUrl (ConfigHelper), Version, InstallerExe (UpdateInfo).
/// </summary>
internal static class ConfigSync
{
    private static JObject config;

    /// <summary>The config last downloaded, or null.</summary>
    internal static JObject Config()
    {
        return config;
    }

    /// <summary>Puts the blocklist address and the revert box settings into the session.</summary>
    internal static void LoadRemoteConfig()
    {
        try
        {
            JObject loaded = Download();
            if (loaded != null)
            {
                InstallerSession.Current().SetBlocklistUrl((string)loaded["BlocklistUrl"]);
                InstallerSession.Current().SetRevertOffered((bool?)loaded["OfferRevert"] ?? false);
                InstallerSession.Current().SetRevertText((string)loaded["RevertText"]);
            }
        }
        catch (Exception ex)
        {
            Logger.Log(nameof(LoadRemoteConfig), ex);
        }
    }

    /// <summary>The served installer version and address, or null when the config can't be had.</summary>
    internal static UpdateInfo FetchInstallerConfig()
    {
        try
        {
            JObject loaded = Download();
            return loaded == null ? null : loaded.ToObject<UpdateInfo>();
        }
        catch (Exception ex)
        {
            Logger.Log(nameof(FetchInstallerConfig), ex);
            return null;
        }
    }

    private static JObject Download()
    {
        string text = ReportClient.DownloadString(AppConstants.RemoteConfigUri.ToString());
        if (text == null)
        {
            return null;
        }
        config = JObject.Parse(text);
        return config;
    }
}

internal static class ConfigHelper
{
    /// <summary>True when the remote config says the install is blocked.</summary>
    internal static bool IsInstallBlocked()
    {
        JObject config = ConfigSync.Config();
        return config != null && ((bool?)config["InstallBlocked"] ?? false);
    }

    /// <summary>The installer address of the remote config, or null.</summary>
    internal static string GetPrimaryUrl()
    {
        JObject config = ConfigSync.Config();
        return config == null ? null : (string)config["PrimaryUrl"];
    }
}

internal static class ReportClient
{
    /// <summary>
    /// GETs the text at the address through the given client (a new one when null); null on failure.
    /// </summary>
    internal static string DownloadString(string url, HttpClient client = null)
    {
        HttpClient http = client ?? new HttpClient();
        try
        {
            return http.GetStringAsync(url).Result;
        }
        catch (Exception ex)
        {
            Logger.Log(nameof(DownloadString) + " " + url, ex);
            return null;
        }
        finally
        {
            if (client == null)
            {
                http.Dispose();
            }
        }
    }
}
