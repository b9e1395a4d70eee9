using System;

/// <summary>
/// A step or progress event, built by StatusReporter.CreateStepRecord and sent with Tracker.SendStatus.
/// </summary>
internal sealed class TelemetryRecord2
{
    public string CampaignId { get; set; }
    public string HomepageSet { get; set; }
    public string InstallId { get; set; }
    public string MachineId { get; set; }
    public string Version { get; set; }
    public string Trigger { get; set; }
    public string ProductVersion { get; set; }
    public string PartnerId { get; set; }
    public string SearchSet { get; set; }
    public string Step { get; set; }
    public string Message { get; set; }
    public string OsBit { get; set; }
    public string OsVersion { get; set; }
    public long NanoUniqueId { get; set; }
    public long NanoStepId { get; set; }
    public long CreateDate { get; set; }
    public string Page { get; set; }
}

/// <summary>
/// A page event, built by StatusReporter.CreatePageRecord and sent with Tracker.SendStatus.
/// </summary>
internal sealed class StatusRecord
{
    public string CampaignId { get; set; }
    public string HomepageSet { get; set; }
    public string InstallId { get; set; }
    public string MachineId { get; set; }
    public string Version { get; set; }
    public string Trigger { get; set; }
    public string ProductVersion { get; set; }
    public string PartnerId { get; set; }
    public string SearchSet { get; set; }
    public string OsBit { get; set; }
    public string OsVersion { get; set; }
    public long CreateDate { get; set; }
    public string Page { get; set; }
}

/// <summary>
/// A usage event, built by StatusReporter.CreateEvent.
/// </summary>
public sealed class UsageEvent
{
    public string CampaignId { get; set; }
    public string InstallId { get; set; }
    public string MachineId { get; set; }
    public string Version { get; set; }
    public string ProductVersion { get; set; }
    public string PartnerId { get; set; }
    public string OsBit { get; set; }
    public string Trigger { get; set; }
    public string OsVersion { get; set; }
    public string Feature { get; set; }
    public string Placement { get; set; }
    public string Name { get; set; }
    public string Page { get; set; }
    public long CreateDate { get; set; }
    public long InactivityDuration { get; set; }
}

/// <summary>
/// The country headers the report server answers at ServiceUri34 (JSON), read by CampaignSettingsReader.
/// </summary>
internal sealed class GeoHeaders
{
    public string GeoCountry { get; set; }
    public string GeoCountryName { get; set; }
    public string CfIpCountry { get; set; }
}
