/*
 * Value record of install and engine paths, license, locale and definitions fields, and engine and
 * Windows version numbers, led by a size word and ending in four pointer-sized reserved slots.
 */
using System;
using System.Security.Permissions;

public struct NativeSystemInfo
{
    public UInt32 dwStructSize;

    public string csInstallPath;
    public string csEngineDllPath;
    public string blInstallPath;

    public UInt32 dwLicenseType;
    public UInt32 dwLicenseStatus;
    public UInt32 dwLocale;
    public UInt32 dwCompressedDefs;
    public UInt32 dwEngineMajorVersion;
    public UInt32 dwEngineMinorVersion;
    public UInt32 dwEngineBuild;
    public UInt32 dwDefinitionsVersion;

    public Int16 lWindowsMajorVersion;
    public Int16 lWindowsMinorVersion;

    public IntPtr dwReserved4;
    public IntPtr dwReserved5;
    public IntPtr dwReserved6;
    public IntPtr dwReserved7;
}
