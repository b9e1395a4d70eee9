using System;
using System.IO;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Xunit;

public class CoreTests
{
    public CoreTests()
    {
        // xUnit creates a new instance for each test, so this runs before every test.
        TestEnvironment.Ensure();
    }

    [Fact]
    public void AppConfigAnswersFromItsArguments()
    {
        // The arguments mix a "/" switch, "-" and "/" key=value pairs and bare words; the asserts
        // expect each kind to be read.
        using (TestEnvironment.UseArguments("/1948855975", "-1948856062=42", "ISREPAIR", "ProductID=7"))
        {
            AppConfig config = AppConfig.Instance();
            Assert.True(config.IsUserMode());
            Assert.True(config.HasUniqueId());
            Assert.Equal("42", config.GetUniqueId());
            Assert.True(config.isRepair());
            Assert.Equal("7", config.ProductID());
            // Values that are not given fall back to defaults: not staging, and no locale.
            Assert.False(config.IsStaging());
            Assert.Null(config.GetLocale());
            Assert.True(config.IsDebugLoader(true));
        }
    }

    [Fact]
    public void GetArgsFallsBackToTheRealCommandLine()
    {
        // With no arguments set through UseArguments, GetArgs returns the process's own command
        // line.
        Assert.Equal(Environment.GetCommandLineArgs(), Bootstrap2.GetArgs());
    }

    private static string IdKeyPath => "1948860140" + AppConstants.productName + "1948859441" + AppConstants.productCode;

    private static InstallerSession NewSession()
    {
        // The constructor is non-public, so Activator needs true to reach it. Its exceptions come
        // back wrapped in TargetInvocationException.
        return (InstallerSession)Activator.CreateInstance(typeof(InstallerSession), true);
    }

    [Fact]
    public void SessionReadsMachineIdAndRewritesAnUndatedInstallRecord()
    {
        string file = Path.Combine(AppPaths.GetRoamingSettingsPath(), "1948856166");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        // The stored record has no install_date, so the session has to fill it in and rewrite the
        // file (checked below).
        File.WriteAllText(file, "{\"install_id\":\"stored-id\"}");
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(IdKeyPath))
        {
            key.SetValue("1948859932", "machine-1");
        }
        // The install date comes from the uninstall entry, which registration writes under a new
        // GUID with the product code as a value (its GUID format is a hidden string).
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(InstallRegistry.RegistryBasePath + "\\" + Guid.NewGuid()))
        {
            key.SetValue("1948858775", AppConstants.productCode);
            key.SetValue("1948858983", "registered-date");
        }
        // The finally block removes the keys and the file so later tests do not find them.
        try
        {
            using (TestEnvironment.UseArguments("/1948855975", "/1948856275=12345"))
            {
                InstallRecordHolder record = NewSession().Record();
                Assert.Equal("registered-date", record.installDate());
                Assert.Equal("machine-1", record.machineId());
                Assert.Equal("stored-id", record.installId());
                Assert.Equal(12345, record.uniqueId());
                Assert.Equal("12345", InstallerSession.Settings().SessionId());
                JObject stored = JObject.Parse(File.ReadAllText(file));
                Assert.Equal("stored-id", (string)stored["install_id"]);
                Assert.Equal(record.installDate(), (string)stored["install_date"]);
            }
        }
        finally
        {
            Registry.CurrentUser.DeleteSubKeyTree(IdKeyPath, false);
            // This deletes the whole uninstall tree, including the entry created above.
            Registry.CurrentUser.DeleteSubKeyTree(InstallRegistry.RegistryBasePath, false);
            File.Delete(file);
        }
    }

    [Fact]
    public void MachineFlagWrittenAsBoolReadsBack()
    {
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey("1948859067"))
        {
            // A bool is stored as the string "True", not as a number, and the check still has to
            // read it as set.
            key.SetValue("1948859088", true);
        }
        try
        {
            Assert.True(EnvironmentChecks.IsMachineFlagSet());
        }
        finally
        {
            Registry.LocalMachine.DeleteSubKeyTree("1948859067", false);
        }
    }

    [Fact]
    public void QueriesTakeStringValuesAndTheIdAsParameters()
    {
        var row = new { Name = "O'Brien", Count = 2 };
        System.Collections.Generic.Dictionary<string, object> parameters;

        string insert = PropertyFormatter.BuildValuesQuery("t", row, out parameters);
        // The apostrophe name must not appear in the SQL text; it travels only as a parameter.
        Assert.DoesNotContain("O'Brien", insert);
        Assert.Contains("@Name", insert);
        Assert.Equal("O'Brien", parameters["@Name"]);

        string update = PropertyFormatter.BuildUpdateQuery("t", row, "7'", out parameters);
        Assert.DoesNotContain("O'Brien", update);
        Assert.DoesNotContain("7'", update);
        Assert.Equal("O'Brien", parameters["@Name"]);
        // The id is also passed as a parameter, so "7'" never appears in the query.
        Assert.Equal("7'", parameters["@1948864489"]);
    }

    [Fact]
    public void SessionCreatesTheInstallRecordFolderThenStopsAtTheWindowsOnlyGrant()
    {
        string folder = AppPaths.GetRoamingSettingsPath();
        // The folder is removed first, so the assert below shows that the session creates it.
        if (Directory.Exists(folder))
        {
            Directory.Delete(folder, true);
        }
        try
        {
            using (TestEnvironment.UseArguments("/1948855975", "/1948855836=given-id"))
            {
                // The session creates the folder, then throws PlatformNotSupportedException before
                // the record file is written.
                Exception error = Assert.Throws<System.Reflection.TargetInvocationException>(() => NewSession());
                Assert.IsType<PlatformNotSupportedException>(error.InnerException);
                Assert.True(Directory.Exists(folder));
                Assert.False(File.Exists(Path.Combine(folder, "1948856166")));
            }
        }
        finally
        {
            // Removes the id key in case the session wrote it before throwing.
            Registry.CurrentUser.DeleteSubKeyTree(IdKeyPath, false);
        }
    }

    [Fact]
    public void InstallHeaderMinimizeHandlerIsThereBeforeAnyPageAndLogsTheActivity()
    {
        StringWriter log = new StringWriter();
        System.Diagnostics.TextWriterTraceListener listener = new System.Diagnostics.TextWriterTraceListener(log);
        // The handler logs through Trace, so a listener writing to a StringWriter captures the
        // line.
        System.Diagnostics.Trace.Listeners.Add(listener);
        try
        {
            ap.installer.UI.ViewModel.SuccessViewModel.ActivityHandler("Minimize_Btn", null);
            // Flush so the writer holds the text before the assert.
            listener.Flush();
            Assert.Contains("Minimize_Btn", log.ToString());
        }
        finally
        {
            // The listener is removed so it does not keep collecting output in other tests.
            System.Diagnostics.Trace.Listeners.Remove(listener);
        }
    }
}
