using System;
using System.Net.NetworkInformation;

/// <summary>
/// Checks made while the installer runs.
/// </summary>
internal static class RuntimeChecks
{
    /// <summary>
    /// Whether the machine is online: downloads happen and reports are sent in the background.
    /// </summary>
    internal static bool IsOnline()
    {
        return NetworkInterface.GetIsNetworkAvailable();
    }

    internal static bool IsSysEnv64Bit()
    {
        return Environment.Is64BitOperatingSystem;
    }
}
