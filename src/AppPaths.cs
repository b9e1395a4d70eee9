internal static class AppPaths {
    public static string GetEnvAppPath() {
        return System.IO.Path.Combine(GetEnvProductSubPath(), StringTable.mi(1948857966));
    }

    public static string GetRoamingAppPath() {
        return System.IO.Path.Combine(GetRoamingProductSubPath(), StringTable.mi(1948857966));
    }

    public static string GetSystemTempAppPath() {
        return System.IO.Path.Combine(System.IO.Path.GetTempPath(), StringTable.mi(1948857966));
    }

    public static string GetRoamingAssetsPath() {
        return System.IO.Path.Combine(GetRoamingProductSubPath(), StringTable.mi(1948858240));
    }

    public static string GetEnvScriptsPath() {
        return System.IO.Path.Combine(GetEnvProductSubPath(), StringTable.mi(1948858279));
    }

    public static string GetRoamingScriptsPath() {
        return System.IO.Path.Combine(GetRoamingProductSubPath(), StringTable.mi(1948858279));
    }

    public static string GetEnvAssetsPath() {
        return System.IO.Path.Combine(GetEnvProductSubPath(), StringTable.mi(1948858240));
    }

    internal static string GetRoamingProductSubPath() {
        string[] list = new string[] { StringTable.mi(1948858305) };
        // Joining with DirectorySeparatorChar before Combine gives the same result as passing the
        // parts to Combine separately. For example, parts "A" and "B" under root R give R\A\B on
        // Windows.
        return System.IO.Path.Combine(GetRoamingProductPath(), string.Join(System.IO.Path.DirectorySeparatorChar.ToString(), list));
    }

    internal static string GetRoamingProductPath() {
        // Product name comes before product code, which matches GetRoamingProductFolder and
        // GetLocalProductPath.
        string[] list = new string[] { AppConstants.productName, AppConstants.productCode };
        return System.IO.Path.Combine(GetRoamingAppDataPath(), string.Join(System.IO.Path.DirectorySeparatorChar.ToString(), list));
    }

    internal static string GetLocalProductPath() {
        return System.IO.Path.Combine(System.Environment.GetFolderPath(
        System.Environment.SpecialFolder.LocalApplicationData), AppConstants.productName, AppConstants.productCode);
    }

    public static string GetRoamingAppDataPath() {
        return System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
    }

    internal static string GetLocalProductRootPath() {
        return System.IO.Path.Combine(System.Environment.GetFolderPath(
        System.Environment.SpecialFolder.LocalApplicationData), AppConstants.productName);
    }

    internal static string GetRoamingProductRootPath() {
        return System.IO.Path.Combine(GetRoamingAppDataPath(), AppConstants.productName);
    }

    internal static string GetRoamingProductFolder() {
        return System.IO.Path.Combine(GetRoamingAppDataPath(), AppConstants.productName, AppConstants.productCode);
    }

    public static string GetRoamingSettingsPath() {
        return System.IO.Path.Combine(GetRoamingProductFolder(), StringTable.mi(1948858355));
    }

    internal static string GetEnvProductSubPath() {
        string[] list = new string[] { StringTable.mi(1948858305) };
        string folder = GetEnvProductPath();
        // An empty string, not null, is returned when no folder is produced, so callers that
        // combine it get a relative path.
        return folder != null
            ? System.IO.Path.Combine(folder, string.Join(System.IO.Path.DirectorySeparatorChar.ToString(), list))
            : string.Empty;
    }

    private static string GetBaseDataFolder() {
        // User mode selects the per-user roaming folder and otherwise the all-users common folder.
        // GetSettingsFilePath makes the same choice, so both stay under one root.
        if (AppConfig.Instance().IsUserMode()) {
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
        } else {
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
        }
    }

    public static string GetRoamingDataPath() {
        // Plain concatenation adds no separator, so the appended table string must begin with its
        // own separator.
        return System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + StringTable.mi(1948858337);
    }

    public static string GetCommonDataPath() {
        // Same rule as GetRoamingDataPath: the appended string must carry its own leading
        // separator.
        return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + StringTable.mi(1948858337);
    }

    public static void DeleteDesktopItem() {
        // GetDesktopItemPath is evaluated twice, and each call resolves the desktop folder again.
        if (System.IO.File.Exists(GetDesktopItemPath())) {
            System.IO.File.Delete(GetDesktopItemPath());
        }
    }

    internal static string GetEnvProductPath() {
        string[] list = new string[] { AppConstants.productName, AppConstants.productCode };
        return System.IO.Path.Combine(GetEnvironmentFolder(), string.Join(System.IO.Path.DirectorySeparatorChar.ToString(), list));
    }

    public static string GetTempWorkPath() {
        return System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.GetTempPath(), StringTable.mi(1948858172)), StringTable.mi(1948858158));
    }

    public static string GetEnvironmentFolder() {
        string temp = System.Environment.GetEnvironmentVariable(StringTable.mi(1948856541));
        if (string.IsNullOrEmpty(temp)) {
            temp = System.Environment.GetEnvironmentVariable(StringTable.mi(1948858180));
        }
        // Falls back to the second variable only when the first is null or empty. When neither is
        // set the result is null; when only the second is set to empty, the result is empty.
        return temp;
    }

    internal static string GetBaseDirectoryRoot() {
        string path = System.AppDomain.CurrentDomain.BaseDirectory;
        string[] split = new string[] { StringTable.mi(1948857708) };
        // Split with None always yields at least one element, so [0] is safe. If the marker is
        // absent, the whole base directory is kept and the suffix is appended to it.
        return path.Split(split, System.StringSplitOptions.None)[0] + StringTable.mi(1948858225);
    }

    public static string GetCommonProductRootPath() {
        return System.IO.Path.Combine(System.Environment.GetFolderPath(
        System.Environment.SpecialFolder.CommonApplicationData), AppConstants.productName);
    }

    internal static string GetCommonProductPath() {
        return System.IO.Path.Combine(GetCommonProductRootPath(), AppConstants.productCode);
    }

    internal static string GetEnvPlatformPath() {
        // Which platform subfolder is used depends on Logger.IsEnvVarSet, so the result can differ
        // between runs with different environments.
        string platformFolder = Logger.IsEnvVarSet() ? StringTable.mi(1948855304) : StringTable.mi(1948858217);
        string[] list = new string[] { StringTable.mi(1948858525), platformFolder };

        return System.IO.Path.Combine(GetEnvProductPath(), string.Join(System.IO.Path.DirectorySeparatorChar.ToString(), list));
    }

    internal static string GetEnvContentPath() {
        return System.IO.Path.Combine(GetEnvProductPath(), StringTable.mi(1948858525));
    }

    private static string GetBaseProductPath() {
        return System.IO.Path.Combine(GetBaseDataFolder(), AppConstants.productName, AppConstants.productCode);
    }

    public static string GetBaseProductDataPath() {
        return System.IO.Path.Combine(GetBaseProductPath(), StringTable.mi(1948858499));
    }

    public static string GetBaseProductDataSubPath() {
        return System.IO.Path.Combine(GetBaseProductDataPath(), StringTable.mi(1948858544));
    }

    public static string GetCommonSettingsPath() {
        return System.IO.Path.Combine(GetCommonProductPath(), StringTable.mi(1948858355));
    }

    /// <summary>
    /// Grants everyone full control on the folder.
    /// </summary>
    /// <param name="path"> path in system </param>
    public static void GrantEveryoneFullControl(string path) {
        // Create a new DirectoryInfo object.
        System.IO.DirectoryInfo dInfo = new System.IO.DirectoryInfo(path);

        // Get a DirectorySecurity object that represents the 
        // current security settings.
        System.Security.AccessControl.DirectorySecurity dSecurity = dInfo.GetAccessControl();

        // Add the FileSystemAccessRule to the security settings.
        dSecurity.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(new System.Security.Principal.SecurityIdentifier(
            System.Security.Principal.WellKnownSidType.WorldSid, null),
            System.Security.AccessControl.FileSystemRights.FullControl, System.Security.AccessControl.AccessControlType.Allow));

        // Set the new access settings.
        dInfo.SetAccessControl(dSecurity);
    }

    public static string GetDesktopItemPath() {
        return System.IO.Path.Combine(GetDesktopPath(), StringTable.mi(1948858540));
    }

    /// <summary>
    /// return desktop path on the computer
    /// </summary>
    /// <returns> return desktop path </returns>
    public static string GetDesktopPath() {
        return System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
    }

    /// <summary>
    /// verify if the folder contains exactly one folder and no files
    /// </summary>
    /// <param name="path"> path of the folder </param>
    /// <returns> return true if the folder does not exist or contains only one folder and no files </returns>
    public static bool ContainsSingleFolderOnly(string path) {
        // A missing folder counts as true, so GetRemovableFolder returns the parent when the
        // parent does not exist either.
        if (System.IO.Directory.Exists(path)) {
            // get the directories folders for folder
            string[] directories = System.IO.Directory.GetDirectories(path);

            // get all the files contained on the folder
            string[] files = System.IO.Directory.GetFiles(path);

            return directories.Length == 1 && files.Length == 0;
        }
        return true;
    }

    /// <summary>
    /// verify if the folder cointain any folder or files inside
    /// </summary>
    /// <param name="path"> path to folder </param>
    /// <returns> return true if the folder/directory is empty and false otherwise</returns>
    public static bool IsDirectoryEmpty(string path) {
        // get the directories folders for folder
        string[] directories = System.IO.Directory.GetDirectories(path);

        // get all the files contained on the folder
        string[] files = System.IO.Directory.GetFiles(path);

        return directories.Length == 0 && files.Length == 0;
    }

    /// <summary>
    /// get the parent folder full name if it holds nothing but the given folder
    /// </summary>
    /// <param name="folder"> full name aimed to have parent folder </param>
    /// <returns> return the parent folder or the folder itself </returns>
    public static string GetRemovableFolder(string folder) {
        // The folder must not be a root, because GetParent then returns null and reading FullName
        // throws. The parent is returned only when this folder is its sole entry, so the caller
        // can remove the whole parent instead of leaving an empty shell.
        string parentFolder = System.IO.Directory.GetParent(folder).FullName;
        if (ContainsSingleFolderOnly(parentFolder)) {
            return parentFolder;
        } else {
            return folder;
        }
    }

    public static string GetSetupFilePath() {
        return System.IO.Path.Combine(GetEnvProductSubPath(), StringTable.mi(1948858566));
    }

    public static string GetMainFilePath() {
        return System.IO.Path.Combine(GetEnvProductSubPath(), StringTable.mi(1948858597));
    }

    public static string GetSystemTempFilePath() {
        return System.IO.Path.Combine(System.IO.Path.GetTempPath(), StringTable.mi(1948858394));
    }

    public static string GetSettingsFilePath() {
        // The roaming or common settings folder is chosen by the same user-mode flag as
        // GetBaseDataFolder, so the two must be changed together.
        return System.IO.Path.Combine(AppConfig.Instance().IsUserMode() ? GetRoamingSettingsPath() : GetCommonSettingsPath(), StringTable.mi(1948858429));
    }

    public static string GetFileBaseName(string path) {
        return System.IO.Path.GetFileNameWithoutExtension(path);
    }

    internal static string GetRoamingItemPath() {
        return System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), StringTable.mi(1948858415));
    }

    /// <summary>
    /// Whether a file can be written into the folder.
    /// </summary>
    public static bool CanWriteDirectory(string path) {
        try {
            // A random file name keeps the probe from overwriting an existing file. Any failure to
            // create or delete the probe, such as no access, a missing folder or an I/O error, is
            // reported as false. If the write succeeds but the delete fails, the result is false
            // and the probe file is left behind.
            string probe = System.IO.Path.Combine(path, System.IO.Path.GetRandomFileName());
            System.IO.File.WriteAllText(probe, string.Empty);
            System.IO.File.Delete(probe);
            return true;
        } catch (System.Exception) {
            return false;
        }
    }
}
