using System;
using System.Configuration;

/// <summary>
/// Product constants. Each value is read from the program's App.config (appSettings); every
/// ServiceUriNN is the configured service base address with its own relative path.
/// </summary>
internal static class AppConstants
{
    internal static readonly string productName = Setting("productName");
    internal static readonly string productCode = Setting("productCode");
    internal static readonly string companyName = Setting("companyName");

    internal static readonly string ResourceValue01 = Setting("ResourceValue01");
    internal static readonly string ResourceValue02 = Setting("ResourceValue02");
    internal static readonly string ResourceValue03 = Setting("ResourceValue03");
    internal static readonly string ResourceValue06 = Setting("ResourceValue06");
    internal static readonly string ResourceValue09 = Setting("ResourceValue09");
    internal static readonly string ResourceValue10 = Setting("ResourceValue10");
    internal static readonly string ResourceValue16 = Setting("ResourceValue16");

    internal static readonly Uri ServiceUri01 = Service("ServiceUri01");
    internal static readonly Uri ServiceUri04 = Service("ServiceUri04");
    internal static readonly Uri ServiceUri05 = Service("ServiceUri05");
    internal static readonly Uri ServiceUri06 = Service("ServiceUri06");
    internal static readonly Uri ServiceUri07 = Service("ServiceUri07");
    internal static readonly Uri ServiceUri08 = Service("ServiceUri08");
    internal static readonly Uri ServiceUri09 = Service("ServiceUri09");
    internal static readonly Uri ServiceUri10 = Service("ServiceUri10");
    internal static readonly Uri ServiceUri11 = Service("ServiceUri11");
    internal static readonly Uri ServiceUri12 = Service("ServiceUri12");
    internal static readonly Uri ServiceUri13 = Service("ServiceUri13");
    internal static readonly Uri ServiceUri14 = Service("ServiceUri14");
    internal static readonly Uri ServiceUri15 = Service("ServiceUri15");
    internal static readonly Uri ServiceUri18 = Service("ServiceUri18");
    internal static readonly Uri ServiceUri27 = Service("ServiceUri27");
    internal static readonly Uri ServiceUri28 = Service("ServiceUri28");
    internal static readonly Uri ServiceUri34 = Service("ServiceUri34");
    /// <summary>The remote config (JSON) that ConfigSync reads; no ServiceUriNN covers it.</summary>
    internal static readonly Uri RemoteConfigUri = Service("RemoteConfig");

    /// <summary>Stand-in address of the product page Navigator opens (no address of it is in the code).</summary>
    internal static readonly Uri ProductPageUri = Service("ProductPage/");

    /// <summary>The service or driver name that HasBlockingServices looks for.</summary>
    internal static string GetInstallerFileName()
    {
        return Setting("installerFileName");
    }

    /// <summary>The machine-wide data folder of the product.</summary>
    internal static string GetProgramDataPath()
    {
        return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), productName);
    }

    private static string Setting(string key)
    {
        return ConfigurationManager.AppSettings[key];
    }

    private static Uri Service(string path)
    {
        return new Uri(new Uri(Setting("serviceBaseAddress")), path);
    }
}
