using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using ap.installer.InstallationSteps;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// The uninstall run: the runner over a real step list, and the uninstall list's steps on files,
/// folders, processes and the Mono registry that each test sets up.
/// </summary>
public sealed class UninstallRunTests
{
    private const string UserMode = "/1948855975";
    private const string ProductKey = "1948859067";
    private const string UninstallKey = "1948858790";
    private const string Flag = "1948860156";
    private const string Marker = "1948859192";
    private const string MachineId = "1948859932";

    public UninstallRunTests()
    {
        TestEnvironment.Ensure();
    }

    private sealed class ListRunner : InstallerRunnerBase
    {
        private readonly List<IInstallStep> steps;

        internal ListRunner(params IInstallStep[] steps)
        {
            this.steps = new List<IInstallStep>(steps);
        }

        protected internal override List<IInstallStep> CreateSteps(string[] file)
        {
            return steps;
        }
    }

    private sealed class FailingStep : IInstallStep
    {
        public string Step => "failing";

        public void Perform()
        {
            throw new InvalidOperationException("no value for {name}");
        }
    }

    private static ProcessStepBase Shell(string command)
    {
        ProcessStepBase step = new ProcessStepBase("/bin/sh", new[] { "-c", "\"" + command + "\"" });
        step.wait(true);
        return step;
    }

    [Fact]
    public void Runner_runs_steps_in_order_stops_at_the_first_failure_and_cleans_the_data_folder()
    {
        string log = Path.Combine(TestEnvironment.NewFolder(), "log");
        string dataFolder = AppPaths.GetRoamingProductFolder();
        Directory.CreateDirectory(dataFolder);
        File.WriteAllText(Path.Combine(dataFolder, "data"), "x");

        int failed = new ListRunner(Shell("echo 1 >> " + log), Shell("exit 3"), Shell("echo 2 >> " + log)).Run(new string[0]);

        Assert.Equal(1, failed);
        Assert.Equal("1\n", File.ReadAllText(log));
        Assert.False(Directory.Exists(dataFolder));

        Assert.Equal(0, new ListRunner(Shell("echo a >> " + log), Shell("echo b >> " + log)).Run(new string[0]));
        Assert.Equal("1\na\nb\n", File.ReadAllText(log));

        // Any other exception, whatever its message holds, fails the run too.
        Assert.Equal(1, new ListRunner(new FailingStep()).Run(new string[0]));
    }

    [Fact]
    public void InstallerSelector_builds_the_uninstall_list_before_the_runner_catches_anything()
    {
        // Mono has no service list, so HasBlockingServices throws while the list is built, and Run
        // lets that through (the list is built before its try block).
        string envFolder = TestEnvironment.NewFolder();
        Environment.SetEnvironmentVariable("1948856541", envFolder);
        try
        {
            NotImplementedException error = Assert.Throws<NotImplementedException>(() => InstallerSelector.RunInstaller(false));
            Assert.Contains("InstallRegistry.HasBlockingServices", error.StackTrace);
            Assert.Contains("UninstallStepsProvider.CreateSteps", error.StackTrace);
        }
        finally
        {
            Environment.SetEnvironmentVariable("1948856541", null);
        }
    }

    [Fact]
    public void Process_steps_fail_on_exit_code_or_start_failure_and_the_execute_step_passes_its_flags()
    {
        InstallStepException exit = Assert.Throws<InstallStepException>(() => Shell("exit 3").Perform());
        Assert.Equal(3, exit.GetExceptionCode());
        InstallStepException start = Assert.Throws<InstallStepException>(() => new ProcessStepBase(Path.Combine(TestEnvironment.Root, "missing"), new string[0]).Perform());
        Assert.Null(start.GetExceptionCode());

        string folder = TestEnvironment.NewFolder();
        string program = Path.Combine(folder, "program");
        File.WriteAllText(program, "#!/bin/sh\necho \"$@\" > " + Path.Combine(folder, "args") + "\n");
        Process.Start("chmod", "+x " + program).WaitForExit();
        ExecuteCalmevikPrivacyStep execute = new ExecuteCalmevikPrivacyStep(program, "given") { uninstalltask = true, staging = true };
        execute.revertsearchengine = true;
        execute.Perform();
        Assert.Equal("given /uninstalltask /staging /revertsearchengine\n", File.ReadAllText(Path.Combine(folder, "args")));

        // An uninstall where the program is already gone goes on.
        new ExecuteCalmevikPrivacyStep(Path.Combine(folder, "gone")).Perform();
    }

    [Fact]
    public void Folder_cleanups_remove_the_filtered_folders_and_the_folder_list()
    {
        string root = TestEnvironment.NewFolder();
        Directory.CreateDirectory(Path.Combine(root, "a-1948845942-b"));
        Directory.CreateDirectory(Path.Combine(root, "keep"));
        new DirectoryCleanupStep(root, "1948845942").Perform();
        Assert.Equal(new[] { Path.Combine(root, "keep") }, Directory.GetDirectories(root));

        string listed = TestEnvironment.NewFolder();
        File.WriteAllText(Path.Combine(listed, "file"), "x");
        new DirectoryCleanupStep(new[] { listed, Path.Combine(root, "missing") }).Perform();
        Assert.False(Directory.Exists(listed));

        // Without a filter each subfolder reaches the service check (ServiceController), which
        // Mono does not have; the service step i goes the same way.
        InstallStepException error = Assert.Throws<InstallStepException>(() => new ServiceRemovalStep(root).Perform());
        Assert.IsType<NotImplementedException>(error.InnerException.InnerException);
        Assert.True(Directory.Exists(root));
        // A folder that holds files only goes the same way.
        string files = TestEnvironment.NewFolder();
        File.WriteAllText(Path.Combine(files, "file"), "x");
        Assert.IsType<NotImplementedException>(Assert.Throws<InstallStepException>(() => new DirectoryCleanupStep(files).Perform()).InnerException);
    }

    [Fact]
    public void Folder_removals_of_the_final_step_and_of_the_close_button()
    {
        string folder = TestEnvironment.NewFolder();
        new ProductFolderRemovalStep(folder, false).Perform();
        Assert.True(Directory.Exists(folder));
        File.WriteAllText(Path.Combine(folder, "file"), "x");
        File.SetAttributes(Path.Combine(folder, "file"), FileAttributes.ReadOnly);
        new ProductFolderRemovalStep(folder, true).Perform();
        Assert.False(Directory.Exists(folder));

        Directory.CreateDirectory(AppPaths.GetLocalProductPath());
        Directory.CreateDirectory(AppPaths.GetRoamingProductFolder());
        new CleanupStep(CleanupStep.StepKind.CleanUpAllFolders).Perform();
        Assert.False(Directory.Exists(AppPaths.GetLocalProductRootPath()));
        Assert.False(Directory.Exists(AppPaths.GetRoamingProductRootPath()));
    }

    private static Process StartNamed(string name)
    {
        string copy = Path.Combine(TestEnvironment.NewFolder(), name);
        File.Copy("/bin/sleep", copy);
        Process.Start("chmod", "+x " + copy).WaitForExit();
        return Process.Start(copy, "60");
    }

    [Fact]
    public void Process_steps_kill_the_processes_of_their_names()
    {
        string unique = "k" + Guid.NewGuid().ToString("N").Substring(0, 8);
        using (Process own = StartNamed(unique))
        using (Process blocking = StartNamed("1948856841"))
        {
            new ProcessKillerStep(Path.Combine("folder", unique + ".exe")).Perform();
            new StopBlockingProcessesStep().Perform();
            Assert.True(own.WaitForExit(5000));
            Assert.True(blocking.WaitForExit(5000));
        }
    }

    [Fact]
    public void File_steps_delete_the_temp_files_the_work_folder_and_the_named_file()
    {
        string[] tempFiles = { Path.Combine(Path.GetTempPath(), "1948868731"), Path.Combine(Path.GetTempPath(), "1948858394") };
        foreach (string file in tempFiles)
        {
            File.WriteAllText(file, "x");
        }
        Directory.CreateDirectory(AppPaths.GetTempWorkPath());
        string folder = TestEnvironment.NewFolder();
        File.WriteAllText(Path.Combine(folder, "1948858597"), "x");

        new CleanTempFilesStep().Perform();
        new CleanupTempStep().Perform();
        new FileRemovalStep(folder, "1948858597").Perform();

        Assert.All(tempFiles, file => Assert.False(File.Exists(file)));
        Assert.False(Directory.Exists(AppPaths.GetTempWorkPath()));
        Assert.False(File.Exists(Path.Combine(folder, "1948858597")));
    }

    private static void WriteMarkers(RegistryKey root)
    {
        using (RegistryKey key = root.CreateSubKey(ProductKey))
        {
            key.SetValue(Flag, 1);
            key.SetValue(Marker, true);
            key.SetValue(MachineId, "id");
            key.SetValue("other", "x");
        }
    }

    private static void DeleteKeys()
    {
        foreach (RegistryKey root in new[] { Registry.CurrentUser, Registry.LocalMachine })
        {
            root.DeleteSubKeyTree(ProductKey, false);
            root.DeleteSubKeyTree(UninstallKey, false);
        }
    }

    [Fact]
    public void Service_toggle_resets_the_flag_and_marker_of_the_session_hive()
    {
        try
        {
            foreach (bool userMode in new[] { true, false })
            {
                RegistryKey root = userMode ? Registry.CurrentUser : Registry.LocalMachine;
                WriteMarkers(root);
                using (TestEnvironment.UseArguments(userMode ? new[] { UserMode } : new string[0]))
                {
                    new ServiceToggleStep(false).Perform();
                }
                using (RegistryKey key = root.OpenSubKey(ProductKey))
                {
                    Assert.Equal(0, key.GetValue(Flag));
                    Assert.Null(key.GetValue(Marker));
                }
            }
        }
        finally
        {
            DeleteKeys();
        }
    }

    [Fact]
    public void Registry_cleanup_keeps_flag_and_id_and_removes_the_uninstall_entry()
    {
        try
        {
            WriteMarkers(Registry.CurrentUser);
            WriteMarkers(Registry.LocalMachine);
            using (TestEnvironment.UseArguments())
            {
                new PrepareEnvironmentStep().Perform();
            }
            foreach (RegistryKey root in new[] { Registry.CurrentUser, Registry.LocalMachine })
            {
                using (RegistryKey key = root.OpenSubKey(ProductKey))
                {
                    string[] names = key.GetValueNames();
                    Array.Sort(names);
                    Assert.Equal(new[] { MachineId, Flag }, names);
                }
            }

            using (RegistryKey uninstall = Registry.LocalMachine.CreateSubKey(UninstallKey))
            {
                uninstall.CreateSubKey("ours").SetValue("1948858775", AppConstants.productCode);
                uninstall.CreateSubKey("theirs").SetValue("1948858775", "other");
            }
            using (TestEnvironment.UseArguments())
            {
                new RegistrationRemovalStep(true).Perform();
            }
            using (RegistryKey uninstall = Registry.LocalMachine.OpenSubKey(UninstallKey))
            {
                Assert.Equal(new[] { "theirs" }, uninstall.GetSubKeyNames());
            }
        }
        finally
        {
            DeleteKeys();
        }
    }
}
