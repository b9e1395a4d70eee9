using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// Reports and server calls against stubs/ReportServer: records posted by StatusReporter and
/// Tracker, the remote config, self-update, the blocklist and the country lookup.
/// </summary>
public sealed class ReportTests
{
    public ReportTests()
    {
        TestEnvironment.Ensure();
    }

    private static string Base
    {
        get { return AppConstants.ServiceUri27.AbsoluteUri.Replace("ServiceUri27", string.Empty); }
    }

    private static void Serve(string path, string content)
    {
        File.WriteAllText(Path.Combine(TestEnvironment.ServerFolder, path), content);
    }

    /// <summary>The body of the first post to path that match accepts, waiting for background sends.</summary>
    private static JObject WaitForPost(string path, Func<JObject, bool> match)
    {
        for (int i = 0; i < 100; i++)
        {
            foreach (string file in Directory.GetFiles(TestEnvironment.ServerFolder, "post-*.txt"))
            {
                string[] parts = File.ReadAllText(file).Split(new[] { '\n' }, 2);
                if (parts.Length == 2 && parts[0] == path)
                {
                    try
                    {
                        JObject body = JObject.Parse(parts[1]);
                        if (match(body))
                        {
                            return body;
                        }
                    }
                    catch (JsonException)
                    {
                        // Still being written.
                    }
                }
            }
            Thread.Sleep(100);
        }
        return null;
    }

    private static void AssertIdentity(JObject body)
    {
        InstallRecordHolder record = InstallerSession.Current().Record();
        Assert.NotNull(body);
        Assert.Equal(record.installId(), (string)body["InstallId"]);
        Assert.Equal(record.machineId(), (string)body["MachineId"]);
        // No campaign settings file: the partner falls back to the company.
        Assert.Equal(AppConstants.companyName, (string)body["PartnerId"]);
    }

    [Fact]
    public void Report_and_page_events_deliver_records_with_the_session_ids()
    {
        string message = "message-" + Guid.NewGuid().ToString("N");
        StatusReporter.Report("step-report", message, true);
        JObject step = WaitForPost("ServiceUri27/" + StringTable.Get(1948862788), b => (string)b["Message"] == message);
        AssertIdentity(step);
        Assert.Equal("step-report", (string)step["Step"]);

        string action = "page-" + Guid.NewGuid().ToString("N");
        StatusReporter.ReportPageEvent(action);
        AssertIdentity(WaitForPost("ServiceUri27/" + action, b => true));
    }

    [Fact]
    public async Task Click_records_go_out_through_the_session_client_and_failures_are_not_thrown()
    {
        string button = "button-" + Guid.NewGuid().ToString("N");
        TelemetryRecord click = new StatusReporter().CreateTelemetry(new TelemetryRecord { Button = button });
        await Tracker.SendInstUnInstEventsAsync("click-event", InstallerSession.Current().GetHttpClient(), click);
        AssertIdentity(WaitForPost("ServiceUri27/click-event", b => (string)b["Button"] == button));

        // Staging goes to the secondary address.
        string page = "staging-" + Guid.NewGuid().ToString("N");
        Tracker.SendStatus("staged", new StatusRecord { Page = page }, true, true, "session-1");
        Assert.NotNull(WaitForPost("ServiceUri28/staged", b => (string)b["Page"] == page));

        // A send that cannot happen is logged, not thrown.
        await Tracker.SendInstUnInstEventsAsync("click-event", null, click);
    }

    [Fact]
    public void Remote_config_fills_the_session_and_the_installer_info()
    {
        Serve("RemoteConfig", JsonConvert.SerializeObject(new
        {
            Version = "7.7.7",
            InstallerExe = Base + "setup-file",
            BlocklistUrl = Base + "list-file",
            OfferRevert = true,
            RevertText = "revert-text",
            InstallBlocked = true,
            PrimaryUrl = Base + "primary-file"
        }));
        ConfigSync.LoadRemoteConfig();
        Assert.Equal(Base + "list-file", InstallerSession.Current().BlocklistUrl());
        Assert.True(InstallerSession.Current().IsRevertOffered());
        Assert.Equal("revert-text", InstallerSession.Current().RevertText());
        Assert.True(ConfigHelper.IsInstallBlocked());
        Assert.Equal(Base + "primary-file", ConfigHelper.GetPrimaryUrl());

        UpdateInfo info = ConfigSync.FetchInstallerConfig();
        Assert.Equal("7.7.7", info.Version);
        Assert.Equal(Base + "setup-file", info.InstallerExe);

        File.Delete(Path.Combine(TestEnvironment.ServerFolder, "RemoteConfig"));
        Assert.Null(ConfigSync.FetchInstallerConfig());
    }

    [Fact]
    public void Self_update_downloads_the_served_installer_only_for_another_version()
    {
        Environment.SetEnvironmentVariable(StringTable.mi(1948856541), TestEnvironment.NewFolder());
        try
        {
            string installed = AppPaths.GetEnvAppPath();
            Directory.CreateDirectory(Path.GetDirectoryName(installed));
            File.Copy(typeof(ReportServer).Assembly.Location, installed);
            string version = EnvironmentChecks.GetInstalledVersion();
            Serve("setup-file", "served installer");

            Serve("RemoteConfig", JsonConvert.SerializeObject(new { Version = version, InstallerExe = Base + "setup-file" }));
            using (TestEnvironment.UseArguments("program", "/prod3", "ProductID=3"))
            {
                string[] arguments = (string[])typeof(SelfUpdateStep).GetField("installerArguments", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(new SelfUpdateStep());
                Assert.Contains("/prod=4", arguments);
            }
            SelfUpdateStep same = new SelfUpdateStep();
            same.Perform();
            Assert.False(Directory.Exists(same.tempDirectory));

            Serve("RemoteConfig", JsonConvert.SerializeObject(new { Version = version + ".1", InstallerExe = Base + "setup-file" }));
            SelfUpdateStep other = new SelfUpdateStep();
            // The served file is no program, so starting it fails before the process would exit.
            Assert.Throws<InstallStepException>(() => other.Perform());
            Assert.Equal("served installer", File.ReadAllText(Path.Combine(other.tempDirectory, StringTable.Get(1948857966))));
        }
        finally
        {
            Environment.SetEnvironmentVariable(StringTable.mi(1948856541), null);
        }
    }

    [Fact]
    public void Blocklist_is_written_joined_and_a_server_failure_is_reported()
    {
        using (TestEnvironment.UseArguments(StringTable.mi(1948855661)))
        {
            InstallerSession.Current().SetBlocklistUrl(null);
            // An existing data folder: creating one grants an ACL, which is Windows-only.
            Directory.CreateDirectory(AppPaths.GetRoamingProductFolder());
            Serve("ServiceUri01", JsonConvert.SerializeObject(new List<string> { "first", "second" }));
            new DownloadBlocklistStep().Perform();
            string written = Path.Combine(AppPaths.GetRoamingProductFolder(), StringTable.mi(1948844160));
            Assert.Equal("first" + StringTable.mi(1948856105) + "second", File.ReadAllText(written));

            File.Delete(Path.Combine(TestEnvironment.ServerFolder, "ServiceUri01"));
            new DownloadBlocklistStep().Perform();
            JObject failure = WaitForPost("ServiceUri27/" + StringTable.mi(1948848631), b => true);
            Assert.Equal(StringTable.mi(1948848205), (string)failure["Step"]);
        }
    }

    [Fact]
    public void Country_comes_from_the_served_geo_headers()
    {
        Serve("ServiceUri34", "{\"CfIpCountry\":\"ZZ\",\"GeoCountry\":\"YY\"}");
        Assert.Equal("ZZ", CampaignSettingsReader.GetCountry());
    }
}
