/*
 * Deletes folders as an install step, choosing one of three modes from the constructor used and
 * whether a name filter was given. With an existing folder and no filter, each pass stops a named
 * process and removes a named service if either is present. It then clears read-only flags on the
 * files and deletes the whole folder. With an existing folder and a filter, it deletes only the
 * subfolders whose path contains the filter. In every other case it deletes each listed folder
 * that exists and is writable. Any exception is rethrown as InstallStepException labelled with the
 * step name.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

internal sealed class DirectoryCleanupStep : IInstallStep
{
    protected string directoryPath;
    protected string[] filePaths;
    protected string nameFilter;
    /// <summary>
    /// filePaths stays null here. If the folder does not exist, Perform falls through to the list
    /// branch, finds no list and only sends its two reports.
    /// </summary>
    public DirectoryCleanupStep(string path, string filter = null)
    {
        directoryPath = path;
        nameFilter = filter;
    }
    /// <summary>
    /// directoryPath stays null, and Directory.Exists(null) returns false, so this constructor
    /// always leads to the folder-list branch.
    /// </summary>
    public DirectoryCleanupStep(params string[] paths)
    {
        filePaths = paths;
    }
    public string Step
    {
        get
        {
            return "Clean";
        }
    }
    public void Perform()
    {
        try
        {
            if (Directory.Exists(directoryPath) && String.IsNullOrEmpty(nameFilter))
            {
                StatusReporter.Report(Step, string.Format("Use folder {0}", directoryPath), false, null);
                // A folder with no subfolders still gets the pass once.
                foreach (String subDirectory in Directory.GetDirectories(directoryPath).DefaultIfEmpty(directoryPath))
                {
                    // Checked on each pass. After the first pass has deleted the folder, later
                    // passes find no folder to delete.
                    Process[] processes = Process.GetProcessesByName(StringTable.Get(1948858445));
                    if (CollectionHelper.HasAny<Process>(processes))
                    {
                        ProcessStepBase stopStep = new ProcessStepBase(StringTable.Get(1948851961), new string[]{String.Format(StringTable.Get(1948851950), StringTable.Get(1948855346))});
                        stopStep.wait(true);
                        stopStep.Perform();
                        // Waits up to 1000 ms, and only for the first process found. Deletion goes
                        // ahead whether or not that process has exited.
                        processes.ElementAt(0).WaitForExit(1000);
                    }
                    // The two service commands run one after the other, and each waits for its
                    // process before the next begins.
                    if (EnvironmentChecks.IsServiceInstalled(StringTable.Get(1948858445)))
                    {
                        ProcessStepBase removeStep = new ProcessStepBase(StringTable.Get(1948857078), new string[]{String.Format(StringTable.Get(1948851739), StringTable.Get(1948858445))});
                        removeStep.wait(true);
                        removeStep.Perform();
                        ProcessStepBase deleteStep = new ProcessStepBase(StringTable.Get(1948857078), new string[]{String.Format(StringTable.Get(1948851765), StringTable.Get(1948858445))});
                        deleteStep.wait(true);
                        deleteStep.Perform();
                    }
                    if (Directory.Exists(directoryPath))
                    {
                        DirectoryInfo directory = new DirectoryInfo(directoryPath);
                        // Read-only flags are cleared first because a recursive delete fails on
                        // read-only files.
                        foreach (FileInfo file in directory.GetFiles(StringTable.Get(1948857244), SearchOption.AllDirectories))
                        {
                            file.Attributes &= ~FileAttributes.ReadOnly;
                        }
                        directory.Delete(true);
                    }
                    if (!String.IsNullOrEmpty(nameFilter) && subDirectory.Contains(nameFilter) && Directory.Exists(subDirectory))
                    {
                        Directory.Delete(subDirectory, true);
                    }
                }
                StatusReporter.Report(Step, string.Format("Clean up folder {0}", directoryPath), false, null);
            }
            else
            {
                if (Directory.Exists(directoryPath) && !String.IsNullOrEmpty(nameFilter))
                {
                    // ToList takes a snapshot of the matching subfolders, so deleting them does
                    // not disturb the enumeration.
                    foreach (String matchingDirectory in Directory.GetDirectories(directoryPath).Where(ContainsFilter).ToList())
                    {
                        if (matchingDirectory.Contains(nameFilter) && Directory.Exists(matchingDirectory))
                        {
                            Directory.Delete(matchingDirectory, true);
                        }
                    }
                }
                else
                {
                    StatusReporter.Report(Step, string.Format("Use folder list", new object[]{}), false, null);
                    if (filePaths != null)
                    {
                        foreach (String path in filePaths)
                        {
                            // Folders that are missing or not writable are skipped without any
                            // report.
                            if (Directory.Exists(path) && AppPaths.CanWriteDirectory(path))
                            {
                                Directory.Delete(path, true);
                            }
                        }
                    }
                    // Only this closing report passes send true. Every earlier report in Perform
                    // only reaches listeners and the log.
                    StatusReporter.Report(Step, string.Format("Clean up folder list", new object[]{}), true, null);
                }
            }
        }
        catch (Exception ex)
        {
            throw new InstallStepException(ex.Message, Step, ex);
        }
    }
    private bool ContainsFilter(string path)
    {
        return path.Contains(nameFilter);
    }
}
