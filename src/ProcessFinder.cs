/*
 * Looks up a running process by its executable path. FindProcessId walks the given process list,
 * reads each one's main module path through GetProcessPath and compares the lowered paths,
 * returning the first matching Id or -1.
 */
using System;
using System.Diagnostics;

internal static partial class ProcessFinder
{
    private static int FindProcessId(string processPath, Process[] processes)
    {
        Logger.Log("Searching process: " + processPath);
        try
        {
            foreach (Process process in processes)
            {
                Logger.Log("Checking process Id: " + process.Id.ToString());
                // A process whose module path can't be read compares as empty, so an empty
                // processPath matches the first such process.
                string currentPath = GetProcessPath(process.Id) != string.Empty ? GetProcessPath(process.Id).ToLower() : string.Empty;
                Logger.Log("Process path: " + currentPath);
                if (processPath != null && processPath.ToLower().Equals(currentPath))
                {
                    return process.Id;
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Log("Failed to find process", ex);
            Trace.Flush();
        }
        // Also returned when processPath is null or an exception ends the loop early.
        return -1;
    }

    /// <summary>
    /// The executable path of the process, or an empty string when it can't be read.
    /// </summary>
    private static string GetProcessPath(int pid)
    {
        try
        {
            return Process.GetProcessById(pid).MainModule.FileName;
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }
}
