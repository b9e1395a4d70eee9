using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Once per test run: HOME and the XDG folders point at a temp folder, stubs/ReportServer listens on
/// a free loopback port, and the program's service address points there, all before the program
/// reads a setting.
/// </summary>
internal static class TestEnvironment
{
    internal static readonly string Root = Path.Combine(Path.GetTempPath(), "installer-tests-" + Guid.NewGuid().ToString("N"));
    internal static readonly string ServerFolder = Path.Combine(Root, "server");
    internal static readonly ReportServer Server;

    static TestEnvironment()
    {
        Directory.CreateDirectory(ServerFolder);
        foreach (string name in new[] { "HOME", "XDG_CONFIG_HOME", "XDG_DATA_HOME", "XDG_CACHE_HOME" })
        {
            string dir = Path.Combine(Root, name.ToLowerInvariant());
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable(name, dir);
        }
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Server = new ReportServer(ServerFolder, port);
        AppDomain.CurrentDomain.DomainUnload += (sender, e) => CleanUp();
        Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        config.AppSettings.Settings["serviceBaseAddress"].Value = "http://127.0.0.1:" + port + "/";
        config.Save(ConfigurationSaveMode.Modified);
        ConfigurationManager.RefreshSection("appSettings");
        // Mono keeps the configuration it read before this point; drop it so the new address is read.
        const System.Reflection.BindingFlags hidden = System.Reflection.BindingFlags.NonPublic;
        object system = typeof(ConfigurationManager).GetField("configSystem", hidden | System.Reflection.BindingFlags.Static)?.GetValue(null);
        system?.GetType().GetField("cfg", hidden | System.Reflection.BindingFlags.Instance)?.SetValue(system, null);
    }

    /// <summary>
    /// Removes the temp root and the machine id key the session writes under Mono's machine-wide
    /// registry.
    /// </summary>
    private static void CleanUp()
    {
        Server.Dispose();
        Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree("1948860140" + AppConstants.productName + "1948859441" + AppConstants.productCode, false);
        Directory.Delete(Root, true);
    }

    /// <summary>Touches the static constructor; every test class calls it first.</summary>
    internal static void Ensure()
    {
    }

    /// <summary>
    /// Gives the program's AppConfig these arguments, as if it had been started with them, until
    /// the result is disposed.
    /// </summary>
    internal static IDisposable UseArguments(params string[] args)
    {
        AppConfig config = AppConfig.Instance();
        string[] before = config.arguments;
        config.arguments = args;
        config.commandLine = new CommandLineArgs(args);
        return new Restore(() =>
        {
            config.arguments = before;
            config.commandLine = new CommandLineArgs(before);
        });
    }

    private sealed class Restore : IDisposable
    {
        private readonly Action action;

        internal Restore(Action action)
        {
            this.action = action;
        }

        public void Dispose()
        {
            action();
        }
    }

    internal static string NewFolder()
    {
        string dir = Path.Combine(Root, Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }
}
