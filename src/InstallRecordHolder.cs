using System;
using Newtonsoft.Json;

/// <summary>
/// The identity of the install session that every report carries.
/// </summary>
internal sealed class InstallRecordHolder
{
    private long uniqueIdValue;
    private string installIdValue;
    private string machineIdValue;
    private string installDateValue;
    private string version;
    private string homepageValue;
    private string searchEngineValue;

    internal long uniqueId()
    {
        return this.uniqueIdValue;
    }

    internal void uniqueId(long value)
    {
        this.uniqueIdValue = value;
    }

    /// <summary>The id the session was started with; none gives 0.</summary>
    internal void uniqueId(string value)
    {
        this.uniqueIdValue = Convert.ToInt64(value);
    }

    internal string installId()
    {
        return this.installIdValue;
    }

    internal void installId(string value)
    {
        this.installIdValue = value;
    }

    internal string machineId()
    {
        return this.machineIdValue;
    }

    internal void machineId(string value)
    {
        this.machineIdValue = value;
    }

    /// <summary>The install date.</summary>
    internal string installDate()
    {
        return this.installDateValue;
    }

    internal void installDate(string value)
    {
        this.installDateValue = value;
    }

    internal string productVersion()
    {
        return this.version;
    }

    internal void productVersion(string value)
    {
        this.version = value;
    }

    /// <summary>The campaign of the stored campaign settings.</summary>
    internal string campaignId()
    {
        return Logger.ReadStoredCampaign();
    }

    /// <summary>The partner of the stored campaign settings, or the company.</summary>
    internal string partnerID()
    {
        return Logger.ReadStoredPartnerOrDefault();
    }

    internal string homepage()
    {
        return this.homepageValue;
    }

    internal string searchEngine()
    {
        return this.searchEngineValue;
    }
}

/// <summary>
/// The install-id file's content.
/// </summary>
internal sealed class InstallRecord
{
    [JsonProperty("install_id")]
    public string install_id { get; set; }

    [JsonProperty("install_date")]
    public string install_date { get; set; }
}

/// <summary>
/// Options of the run.
/// </summary>
internal sealed class InstallOptions
{
    private bool offline;

    /// <summary>Marks the run as one without the remote installer config.</summary>
    internal void SetOffline(bool value)
    {
        this.offline = value;
    }
}
