using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

public sealed partial class Tracker
{
    /// <summary>
    /// Posts a step or page record as JSON to the report server: the primary address, or the
    /// secondary one when staging. The action goes in the path and the session id, when there is
    /// one, in the query. Failures are logged, never thrown.
    /// </summary>
    internal static void SendStatus(string action, object record, bool staging, bool flag, string sessionId)
    {
        try
        {
            Post(InstallerSession.Current().GetHttpClient(), action, record, staging, sessionId).Wait();
        }
        catch (Exception ex)
        {
            Logger.Log(nameof(SendStatus), ex);
        }
    }

    /// <summary>
    /// Posts a click record as JSON through the session's client, under the event name. Failures
    /// are logged, never thrown.
    /// </summary>
    internal static async Task SendInstUnInstEventsAsync(string eventName, HttpClient client, TelemetryRecord rec)
    {
        try
        {
            await Post(client, eventName, rec, AppConfig.Instance().IsStaging(), null).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            Logger.Log(nameof(SendInstUnInstEventsAsync), ex);
        }
    }

    private static async Task Post(HttpClient client, string name, object record, bool staging, string sessionId)
    {
        string address = (staging ? secondaryUri : primaryUri).AbsoluteUri.TrimEnd('/') + "/" + Uri.EscapeDataString(name ?? string.Empty);
        if (!string.IsNullOrEmpty(sessionId))
        {
            address += "?sessionId=" + Uri.EscapeDataString(sessionId);
        }
        using (StringContent content = new StringContent(JsonConvert.SerializeObject(record), Encoding.UTF8, "application/json"))
        using (HttpResponseMessage response = await client.PostAsync(address, content).ConfigureAwait(false))
        {
            response.EnsureSuccessStatusCode();
        }
    }
}
