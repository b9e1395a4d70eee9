/*
 * Looks up a process ID by comparing a name, case-insensitively, with the names WMI reports for a
 * given set of processes. _getProcessByName asks _getProcessNameByPID for each process's name and
 * returns the first match, or -1 on no match or error.
 */
using System;
using System.Diagnostics;
using System.Management;


internal static partial class ProcessFinder
{
    private static int _getProcessByName(String name, Process[] processes)
    {
        TraceLog.LogMessage("Getting " + name);
        try
        {
            foreach (var process in processes)
            {
                var msg = "_Process[";
                TraceLog.LogMessage(msg + process.Id);
                // WMI is queried twice when a name exists; an empty name stays empty rather than
                // being lowercased.
                var processName = _getProcessNameByPID(process.Id) != string.Empty
                    ? _getProcessNameByPID(process.Id).ToLower()
                    : string.Empty;
                TraceLog.LogMessage("_ProcessName: " + processName);
                // A null name never matches; the first matching process wins.
                if (name != null && name.ToLower().Equals(processName)) return process.Id;
            }
        }
        catch (Exception ex)
        {
            TraceLog.LogException("_Error with getProcessByName", ex);
            Trace.Flush();
        }
        return -1;
    }

    /// <summary>
    /// The process's name as WMI reports it, or an empty string when WMI has none.
    /// </summary>
    private static string _getProcessNameByPID(int pid)
    {
        using (var searcher = new ManagementObjectSearcher(string.Format("SELECT Name FROM Win32_Process WHERE ProcessId = {0}", pid)))
        {
            foreach (ManagementObject item in searcher.Get())
            {
                // Only the first row is used, and a null Name becomes empty.
                return item["Name"]?.ToString() ?? string.Empty;
            }
        }
        return string.Empty;
    }
}
