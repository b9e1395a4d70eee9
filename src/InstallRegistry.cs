using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceProcess;
using Microsoft.Win32;

// Reads and writes the installer's registry entries.
public static class InstallRegistry
{
    // Holds the path to the data folder.
    private static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), StringTable.mi(1948858753));

    // Registry path for storing uninstaller information.
    public static readonly string RegistryBasePath = StringTable.mi(1948858790);

    // Default values that are written as DWORD entries.
    internal static Dictionary<string, string> DwordDefaults = new Dictionary<string, string>()
    {
        { StringTable.mi(1948858872), StringTable.mi(1948858859) },
        { StringTable.mi(1948858643), StringTable.mi(1948858859) },
        { StringTable.mi(1948858637), StringTable.mi(1948858859) },
        { StringTable.mi(1948858686), StringTable.mi(1948858708) },
        { StringTable.mi(1948858712), StringTable.mi(1948858737) },
        { StringTable.mi(1948858744), StringTable.mi(1948858859) },
        { StringTable.mi(1948859024), StringTable.mi(1948858859) },
        { StringTable.mi(1948859016), StringTable.mi(1948858859) }
    };

    // Retrieves the current data path.
    internal static string GetDataPath() => dataPath;

    // Sets a new data path.
    internal static void SetDataPath(string path)
    {
        dataPath = path;
    }

    // Reads a boolean flag from the product's machine-wide key.
    public static bool ReadBoolFlag()
    {
        bool result = false;

        try
        {
            string keyPath = string.Format(StringTable.mi(1948859067), AppConstants.productName, AppConstants.productCode);

            // Open the registry key under LocalMachine.
            using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath))
            {
                if (key != null)
                {
                    // Retrieve the value associated with the key.
                    object value = key.GetValue(StringTable.mi(1948859088));

                    // A bool is stored as its text, so the value is converted rather than cast.
                    if (value != null)
                    {
                        result = Convert.ToBoolean(value);
                    }
                    else
                    {
                        // Log if the value is missing.
                        Logger.Log(StringTable.mi(1948859072));
                    }
                }
                else
                {
                    // Log if the registry key is missing.
                    Logger.Log(StringTable.mi(1948858929));
                }
            }
        }
        catch (Exception ex)
        {
            // Log any exceptions that occur.
            Logger.Log(StringTable.mi(1948858967), ex);
        }

        return result;
    }

    /// <summary>
    /// Returns the stored location value from the uninstall entry that holds the product code,
    /// reading the current user's hive when currentUser is true and the local machine's otherwise.
    /// Returns null when the uninstall key, the matching subkey or the value is absent, and also
    /// when any exception is logged.
    /// </summary>
    internal static string ReadRegisteredValue(bool currentUser)
    {
        try
        {
            // Determine the starting registry key based on the provided bool
            RegistryKey root = Registry.LocalMachine;
            if (currentUser)
                root = Registry.CurrentUser;

            // Open the uninstall key
            using (var uninstallKey = root.OpenSubKey(RegistryBasePath))
            {
                if (uninstallKey != null)
                {
                    // Find the subkey that holds the product code: RegisterInstallation names each
                    // entry with a new GUID and stores the code as a value, which is matched here.
                    string subKeyName = uninstallKey.GetSubKeyNames().FirstOrDefault(name =>
                    {
                        using (RegistryKey subKey = uninstallKey.OpenSubKey(name))
                        {
                            return subKey != null && (string)subKey.GetValue(StringTable.mi(1948858775)) == AppConstants.productCode;
                        }
                    });
                    if (subKeyName != null)
                    {
                        // Open the subkey for the matching product
                        using (var productKey = uninstallKey.OpenSubKey(subKeyName))
                        {
                            // Retrieve the stored value from the subkey
                            return (string)productKey.GetValue(StringTable.mi(1948858983));
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Log the exception
            Logger.Log(StringTable.mi(1948859281), ex);
        }

        // Return null if no matching subkey is found
        return null;
    }

    // Removes this product's entries under the local machine and returns their stored value.
    internal static string RemoveLocalRegistrations()
    {
        string storedValue = string.Empty;

        try
        {
            // Open the registry key with write permissions.
            using (RegistryKey uninstallKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(RegistryBasePath, true))
            {
                // A missing uninstall key is treated as an error, not as having nothing to remove.
                // The thrown exception is logged and rethrown like any other.
                if (uninstallKey == null)
                {
                    // If the key does not exist, throw an exception.
                    throw new Exception(StringTable.mi(1948859310));
                }

                // Matching is done on a stored value rather than on the subkey name, because each
                // entry is written under a fresh GUID. Every matching subkey is deleted. If
                // several match, storedValue ends up holding the value from the last one
                // enumerated.
                foreach (string subKeyName in uninstallKey.GetSubKeyNames())
                {
                    bool matches = false;

                    // Open the subkey within the registry key.
                    using (RegistryKey subKey = uninstallKey.OpenSubKey(subKeyName))
                    {
                        if (subKey != null)
                        {
                            // Check whether the subkey belongs to this product.
                            matches = (string)subKey.GetValue(StringTable.mi(1948858775)) == AppConstants.productCode;

                            if (matches)
                            {
                                // Retrieve the stored value if the product matches.
                                storedValue = (string)subKey.GetValue(StringTable.mi(1948858983));
                            }
                        }
                    }

                    // Delete the subkey if the product matches.
                    if (matches)
                    {
                        // The delete happens after the using block has closed the read handle.
                        // DeleteSubKey throws if the subkey has children of its own, and that
                        // exception is logged and rethrown by the outer catch.
                        uninstallKey.DeleteSubKey(subKeyName);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Log any exceptions that occur.
            Logger.Log(StringTable.mi(1948859382), ex);
            throw; // Re-throw the exception after logging.
        }

        return storedValue; // Return the stored value.
    }

    /// <summary>
    /// This is the current-user counterpart of RemoveLocalRegistrations and uses the same matching
    /// and deletion rules. It returns string.Empty when no entry matches, and it throws if the
    /// uninstall key is missing under the current user.
    /// </summary>
    internal static string RemoveUserRegistrations()
    {
        string storedValue = string.Empty;

        try
        {
            // Open the registry key with write permissions.
            using (RegistryKey uninstallKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegistryBasePath, true))
            {
                if (uninstallKey == null)
                {
                    // If the key does not exist, throw an exception.
                    throw new Exception(StringTable.mi(1948859310));
                }

                // Entries are matched on the stored product code value, and all matches are
                // deleted. The returned value comes from the last match enumerated.
                foreach (string subKeyName in uninstallKey.GetSubKeyNames())
                {
                    bool matches = false;

                    // Open the subkey within the registry key.
                    using (RegistryKey subKey = uninstallKey.OpenSubKey(subKeyName))
                    {
                        if (subKey != null)
                        {
                            // Check whether the subkey belongs to this product.
                            matches = (string)subKey.GetValue(StringTable.mi(1948858775)) == AppConstants.productCode;

                            if (matches)
                            {
                                // Retrieve the stored value if the product matches.
                                storedValue = (string)subKey.GetValue(StringTable.mi(1948858983));
                            }
                        }
                    }

                    // Delete the subkey if the product matches.
                    if (matches)
                    {
                        uninstallKey.DeleteSubKey(subKeyName);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Log any exceptions that occur.
            Logger.Log(StringTable.mi(1948859382), ex);
            throw; // Re-throw the exception after logging.
        }

        return storedValue; // Return the stored value.
    }

    // Removes the user marker and hands the user and machine keys to the registry helper.
    internal static void ClearInstallMarkers()
    {
        string keyPath = string.Format(StringTable.mi(1948859067), AppConstants.productName, AppConstants.productCode);

        try
        {
            // Remove the marker value from the current user's key.
            using (RegistryKey userKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath, true))
            {
                if (userKey != null && userKey.GetValue(StringTable.mi(1948859192)) != null)
                {
                    userKey.DeleteValue(StringTable.mi(1948859192));
                }
            }

            // Pass the current user and local machine keys to the registry helper.
            RegistryKey sourceKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath, true);
            RegistryKey machineKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath, true);
            RegistryUtil.CopyValues(sourceKey, machineKey);
        }
        catch (Exception ex)
        {
            Logger.Log(StringTable.mi(1948859179), ex);
            throw;
        }
    }

    // Checks whether the configuration key, the service or the driver exists.
    internal static bool HasBlockingServices()
    {
        // Any one of three signals counts as present: the configuration key under the local
        // machine, a service, or a driver whose service name equals the installer file name,
        // compared case-insensitively. Any exception is logged and rethrown, so callers never
        // receive a default false.
        string keyPath = string.Format(StringTable.mi(1948859537), AppConstants.productName, AppConstants.productCode, StringTable.mi(1948859530));

        try
        {
            // Check if the registry key exists.
            using (RegistryKey configKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath))
            {
                // Check if any service name matches the installer's name.
                bool serviceFound = ServiceController.GetServices()
                    .Any(service => service.ServiceName.Equals(AppConstants.GetInstallerFileName(), StringComparison.OrdinalIgnoreCase));

                // Check if any device name matches the installer's name.
                bool deviceFound = ServiceController.GetDevices()
                    .Any(device => device.ServiceName.Equals(AppConstants.GetInstallerFileName(), StringComparison.OrdinalIgnoreCase));

                return configKey != null || serviceFound || deviceFound;
            }
        }
        catch (Exception ex)
        {
            Logger.Log(StringTable.mi(1948859558), ex);
            throw;
        }
    }

    // Writes the uninstall entry under the local machine and returns the product version.
    public static string RegisterInstallation(string installLocation)
    {
        try
        {
            // Open the registry key with write permissions.
            using (RegistryKey uninstallKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(RegistryBasePath, true))
            {
                if (uninstallKey == null)
                {
                    // Throw an exception if the key does not exist.
                    throw new Exception(StringTable.mi(1948859310));
                }

                // Generate a unique identifier for the registry key.
                string subKeyName = Guid.NewGuid().ToString(StringTable.mi(1948859618));

                // Create a subkey with the unique identifier.
                RegistryKey productKey = uninstallKey.CreateSubKey(subKeyName);

                try
                {
                    if (productKey == null)
                    {
                        // Throw an exception if the subkey creation fails.
                        throw new Exception(StringTable.mi(1948859626) + RegistryBasePath + StringTable.mi(1948859441) + subKeyName + StringTable.mi(1948859449));
                    }

                    // Obtain file version information.
                    FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Path.Combine(AppPaths.GetEnvProductSubPath(), StringTable.mi(1948857966)));

                    // Set various registry values.
                    productKey.SetValue(StringTable.mi(1948858775), AppConstants.productCode);
                    productKey.SetValue(StringTable.mi(1948859425), versionInfo.ProductVersion);
                    productKey.SetValue(StringTable.mi(1948859480), AppConstants.productName);
                    productKey.SetValue(StringTable.mi(1948859464), AppPaths.GetEnvAssetsPath());
                    productKey.SetValue(StringTable.mi(1948859514), versionInfo.ProductVersion);
                    productKey.SetValue(StringTable.mi(1948859793), StringTable.mi(1948859778));
                    productKey.SetValue(StringTable.mi(1948859808), StringTable.mi(1948859862));
                    // When installLocation is null, the value comes from the installer session, so
                    // callers may pass null to defer to it.
                    productKey.SetValue(StringTable.mi(1948858983), installLocation ?? InstallerSession.Current().Record().installDate());

                    // Build the uninstall command.
                    string uninstallCommand = AppPaths.GetEnvScriptsPath() + StringTable.mi(1948859848);

                    // Determine which options to append.
                    bool appendOption = AppConfig.Instance().HasLocale();

                    bool appendFlag = AppConfig.Instance().IsStaging();

                    // The option and the flag are appended independently. When both apply, the
                    // option and its value always come before the flag in the command string.
                    if (appendOption)
                    {
                        // Append the option together with its value.
                        string optionValue = AppConfig.Instance().GetLocaleValue();
                        uninstallCommand += StringTable.mi(1948859877) + optionValue;
                    }

                    if (appendFlag)
                    {
                        uninstallCommand += StringTable.mi(1948859882);
                    }

                    // Set the uninstall command registry value.
                    productKey.SetValue(StringTable.mi(1948859653), uninstallCommand);

                    // Retrieve and return the product version.
                    return versionInfo.ProductVersion;
                }
                finally
                {
                    productKey?.Close();
                }
            }
        }
        catch (Exception ex)
        {
            // Every failure, including a missing uninstall key, is rethrown wrapped in a single
            // exception type. The original exception stays available as InnerException.
            throw new Exception(StringTable.mi(1948859699), ex);
        }
    }

    /// <summary>
    /// Writes the per-user uninstall entry under a new GUID subkey and returns the product version.
    /// </summary>
    public static string RegisterUserInstallation(string installLocation)
    {
        try
        {
            // Unlike the local machine path, a missing uninstall key under the current user is
            // created rather than treated as an error.
            using (RegistryKey uninstallKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegistryBasePath, true) ?? Microsoft.Win32.Registry.CurrentUser.CreateSubKey(RegistryBasePath))
            {
                string subKeyName = Guid.NewGuid().ToString(StringTable.mi(1948859618));

                // WriteUninstallValues closes productKey itself, so the Close in finally runs a
                // second time on an already closed key.
                RegistryKey productKey = uninstallKey.CreateSubKey(subKeyName);

                try
                {
                    // Use the helper method to write the registry values and return the product version
                    return WriteUninstallValues(productKey, installLocation);
                }
                finally
                {
                    // Close the subkey
                    productKey?.Close();
                }
            }
        }
        catch (Exception ex)
        {
            // Wrap the exception and rethrow
            throw new Exception(StringTable.mi(1948859699), ex);
        }
    }

    // Writes the uninstall entry values into the given key and returns the product version.
    private static string WriteUninstallValues(RegistryKey key, string installLocation)
    {
        try
        {
            // Retrieve product version information
            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Path.Combine(AppPaths.GetRoamingProductSubPath(), StringTable.mi(1948857966)));
            // Write various registry values
            key.SetValue(StringTable.mi(1948858775), AppConstants.productCode);
            key.SetValue(StringTable.mi(1948859425), versionInfo.ProductVersion);
            key.SetValue(StringTable.mi(1948859480), AppConstants.productName);
            key.SetValue(StringTable.mi(1948859464), AppPaths.GetRoamingAssetsPath());
            key.SetValue(StringTable.mi(1948859514), versionInfo.ProductVersion);
            key.SetValue(StringTable.mi(1948859793), StringTable.mi(1948859778));
            key.SetValue(StringTable.mi(1948859808), StringTable.mi(1948859862));
            // Write the stored location
            key.SetValue(StringTable.mi(1948858983), installLocation ?? InstallerSession.Current().Record().installDate());

            // Construct uninstall command with optional flags
            string uninstallCommand = AppPaths.GetRoamingScriptsPath() + StringTable.mi(1948860126);

            // Determine which options to append.
            bool appendOption = AppConfig.Instance().HasLocale();

            bool appendFlag = AppConfig.Instance().IsStaging();

            if (appendOption)
            {
                // Append the option together with its value.
                string optionValue = AppConfig.Instance().GetLocaleValue();
                uninstallCommand = uninstallCommand + StringTable.mi(1948859877) + optionValue;
            }

            if (appendFlag)
            {
                uninstallCommand = uninstallCommand + StringTable.mi(1948859882);
            }

            // Write the uninstall string
            key.SetValue(StringTable.mi(1948859653), uninstallCommand);
            return versionInfo.ProductVersion;
        }
        finally
        {
            // Ensure the registry key is closed
            key?.Close();
        }
    }

    // Checks whether the usage flag is set in the local machine's registry.
    internal static bool IsLocalFlagSet()
    {
        // Construct the registry path for the product.
        string keyPath = string.Format(StringTable.mi(1948859067), AppConstants.productName, AppConstants.productCode);
        int flag = 0;

        // Open the registry key for the specified path in the local machine.
        using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath))
        {
            if (key != null)
            {
                // Retrieve the flag value.
                object value = key.GetValue(StringTable.mi(1948860156));
                if (value != null)
                {
                    // The cast is an unboxing, so a stored value that is not a DWORD makes it
                    // throw InvalidCastException. No catch is present, so that exception reaches
                    // the caller.
                    flag = (int)value;
                }
            }
        }

        // Return true if the flag is set
        return flag != 0;
    }

    // Same check in the current user's registry.
    internal static bool IsUserFlagSet()
    {
        string keyPath = string.Format(StringTable.mi(1948859067), AppConstants.productName, AppConstants.productCode);
        int flag = 0;

        // Open the registry key for the specified path in the current user's registry.
        using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath))
        {
            if (key != null)
            {
                // Retrieve the flag value.
                object value = key.GetValue(StringTable.mi(1948860156));
                if (value != null)
                {
                    // The unboxing throws InvalidCastException if the value is not a DWORD, and
                    // there is no catch here.
                    flag = (int)value;
                }
            }
        }

        // Return true if the flag is set
        return flag != 0;
    }

    // Resets the flag in the local machine's registry and removes the marker value.
    internal static void ResetLocalFlag()
    {
        string keyPath = string.Format(StringTable.mi(1948859067), AppConstants.productName, AppConstants.productCode);

        // Open the registry key with write permissions.
        using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath, true))
        {
            if (key != null)
            {
                // The ArgumentException catch only covers the SetValue and DeleteValue calls.
                // DeleteValue is already guarded by a GetValue check, so the catch handles a value
                // that disappears in between.
                try
                {
                    // Set the flag value to 0.
                    key.SetValue(StringTable.mi(1948860156), 0);

                    if (key.GetValue(StringTable.mi(1948859192)) != null)
                    {
                        // Remove the marker value if it exists.
                        key.DeleteValue(StringTable.mi(1948859192));
                    }
                }
                catch (ArgumentException)
                {
                    // Ignore if the specified registry value does not exist.
                }
            }
        }
    }

    // Resets the flag in the current user's registry and removes the marker value.
    internal static void ResetUserFlag()
    {
        string keyPath = string.Format(StringTable.mi(1948859067), AppConstants.productName, AppConstants.productCode);

        // Open the registry key with write permissions.
        using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath, true))
        {
            if (key != null)
            {
                try
                {
                    // Set the flag value to 0.
                    key.SetValue(StringTable.mi(1948860156), 0);

                    if (key.GetValue(StringTable.mi(1948859192)) != null)
                    {
                        // Remove the marker value if it exists.
                        key.DeleteValue(StringTable.mi(1948859192));
                    }
                }
                catch (ArgumentException)
                {
                    // Ignore if the specified registry value does not exist.
                }
            }
        }
    }

    // Resets the flag in the current user's registry but does not remove the marker value.
    internal static void ClearUserFlag()
    {
        // Unlike ResetUserFlag, the marker value is left untouched, and nothing happens if the key
        // does not exist.
        string keyPath = string.Format(StringTable.mi(1948859067), AppConstants.productName, AppConstants.productCode);

        using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath, true))
        {
            if (key != null)
            {
                try
                {
                    // Set the flag value to 0.
                    key.SetValue(StringTable.mi(1948860156), 0);
                }
                catch (ArgumentException)
                {
                    // Ignore if the specified registry value does not exist.
                }
            }
        }
    }

    // Sets the machine flag to 1 if unset and ensures the current user marker is false.
    internal static void EnsureLocalMarkers()
    {
        string keyPath = string.Format(StringTable.mi(1948859067), AppConstants.productName, AppConstants.productCode);
        int flag = 0;
        // The marker defaults to true, so a missing key or value always causes false to be
        // written under the current user, where it is also read.
        bool marker = true;

        // Open the registry key and retrieve current values.
        using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath))
        {
            if (key != null)
            {
                object flagValue = key.GetValue(StringTable.mi(1948860156));
                if (flagValue != null)
                {
                    // The unboxing throws InvalidCastException on a non-DWORD value. There is no
                    // catch, so the exception propagates.
                    flag = (int)flagValue;
                }
            }
        }

        using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath))
        {
            object markerValue = key?.GetValue(StringTable.mi(1948859192));
            if (markerValue != null)
            {
                marker = Convert.ToBoolean(markerValue);
            }
        }

        // Set the flag to 1 if it is 0.
        if (flag == 0)
        {
            flag = 1;
            // CreateSubKey makes the machine key if it is missing, which requires write access to
            // the local machine hive.
            using (RegistryKey machineKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyPath))
            {
                machineKey.SetValue(StringTable.mi(1948860156), flag);
            }
        }

        // Set the current user marker to false if it is currently true.
        if (marker)
        {
            marker = false;
            using (RegistryKey userKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyPath))
            {
                userKey.SetValue(StringTable.mi(1948859192), marker);
            }
        }
    }

    // Sets the user flag to 1 if unset and ensures the current user marker is true.
    internal static void EnsureUserMarkers()
    {
        string keyPath = string.Format(StringTable.mi(1948859067), AppConstants.productName, AppConstants.productCode);
        int flag = 0;
        // The marker defaults to false, so a missing value always causes true to be written.
        bool marker = false;

        // Open the registry key and retrieve current values.
        using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath))
        {
            if (key != null)
            {
                object flagValue = key.GetValue(StringTable.mi(1948860156));
                if (flagValue != null)
                {
                    // The unboxing throws InvalidCastException on a non-DWORD value.
                    flag = (int)flagValue;
                }

                object markerValue = key.GetValue(StringTable.mi(1948859192));
                if (markerValue != null)
                {
                    marker = Convert.ToBoolean(markerValue);
                }
            }
        }

        // Set the flag to 1 if it is 0.
        if (flag == 0)
        {
            flag = 1;
            using (RegistryKey flagKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyPath))
            {
                flagKey.SetValue(StringTable.mi(1948860156), flag);
            }
        }

        // Set the current user marker to true if it is currently false.
        if (!marker)
        {
            marker = true;
            using (RegistryKey markerKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyPath))
            {
                markerKey.SetValue(StringTable.mi(1948859192), marker);
            }
        }
    }

    // Retrieves or creates a unique machine ID in the local machine's registry.
    internal static string GetOrCreateLocalId()
    {
        string keyPath = StringTable.mi(1948860140) + AppConstants.productName + StringTable.mi(1948859441) + AppConstants.productCode;
        string id = string.Empty;

        try
        {
            // Open the registry key for reading.
            using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath))
            {
                // A value that is not a string yields null through the as cast and is then
                // regenerated and overwritten.
                id = key?.GetValue(StringTable.mi(1948859932)) as string;
            }

            // Create a new ID if the value is not found.
            if (string.IsNullOrEmpty(id))
            {
                // CreateMachineId can return string.Empty. In that case the empty id is stored,
                // and every later call regenerates it.
                id = CreateMachineId();

                // Open the registry key for writing.
                using (RegistryKey writeKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyPath))
                {
                    writeKey?.SetValue(StringTable.mi(1948859932), id);
                }
            }
        }
        catch (Exception ex)
        {
            // Report and log the failure
            Console.WriteLine(StringTable.mi(1948859916) + ex.Message);
            // Failures are only logged, and the id holds whatever was obtained before the
            // exception, possibly null or empty.
            Logger.Log(StringTable.mi(1948859951), ex);
        }

        return id;
    }

    // Derives a machine ID by hashing a value read from the registry.
    public static string CreateMachineId()
    {
        // Construct the registry key path.
        string keyPath = string.Format(StringTable.mi(1948860002));

        // When the source key or value is missing, the result is string.Empty rather than an
        // exception.
        string source = string.Empty;
        using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath))
        {
            if (key != null)
            {
                // Use the registry helper to get the string value.
                source = RegistryUtil.ReadString(key, StringTable.mi(1948860296));
            }
        }

        if (string.IsNullOrEmpty(source))
        {
            return string.Empty;
        }

        using (MD5 hasher = MD5.Create())
        {
            hasher.ComputeHash(System.Text.Encoding.UTF8.GetBytes(source));

            // Guid's byte-array constructor needs exactly 16 bytes, which matches an MD5 digest. The
            // resulting text is formatted as a lowercase GUID, so the same source value always yields
            // the same id.
            return new Guid(hasher.Hash).ToString().ToLowerInvariant();
        }
    }

    // Retrieves or creates a unique machine ID in the current user's registry.
    internal static string GetOrCreateUserId()
    {
        string keyPath = StringTable.mi(1948860140) + AppConstants.productName + StringTable.mi(1948859441) + AppConstants.productCode;
        string id = string.Empty;

        // Open the registry key for reading.
        using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath))
        {
            id = key?.GetValue(StringTable.mi(1948859932)) as string;
        }

        // Create a new value if the key is not found.
        if (string.IsNullOrEmpty(id))
        {
            // The id is derived from the same machine-wide source, so the per-user id equals the
            // machine id for the same source value.
            id = CreateMachineId();

            // Open the registry key for writing.
            using (RegistryKey writeKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyPath))
            {
                if (writeKey != null)
                {
                    writeKey.SetValue(StringTable.mi(1948859932), id);
                }
            }
        }

        return id;
    }

    /// <summary>
    /// Returns false when the key or value is missing, or when conversion fails, since exceptions
    /// are logged and not rethrown.
    /// </summary>
    internal static bool ReadActivatedFlag()
    {
        string keyPath = StringTable.mi(1948860140) + AppConstants.productName + StringTable.mi(1948859441) + AppConstants.productCode;
        bool activated = false;

        try
        {
            // Open the registry key for reading.
            using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath))
            {
                if (key != null)
                {
                    object value = key.GetValue(StringTable.mi(1948860346));
                    if (value != null)
                    {
                        activated = Convert.ToBoolean(value);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Log(StringTable.mi(1948860334), ex);
        }

        return activated;
    }

    // Sets a value of 1 in the product's machine-wide key.
    internal static void MarkSetupComplete()
    {
        string keyPath = string.Format(StringTable.mi(1948859067), AppConstants.productName, AppConstants.productCode);

        // The value is written only when the key already exists; a missing key is never created.
        using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath, true))
        {
            if (key != null)
            {
                key.SetValue(StringTable.mi(1948860402), 1);
            }
        }
    }

    // Builds the string entries written to the configuration key.
    internal static Dictionary<string, string> BuildConfigTable(string rootPath, string fileName)
    {
        return new Dictionary<string, string>
        {
            { StringTable.mi(1948860384), StringTable.mi(1948860179) },
            { StringTable.mi(1948860212), StringTable.mi(1948860198) },
            { StringTable.mi(1948860245), StringTable.mi(1948860225) },
            { StringTable.mi(1948844183), Path.Combine(AppPaths.GetRoamingProductFolder(), StringTable.mi(1948844160)) },
            { StringTable.mi(1948844211), Path.Combine(AppPaths.GetRoamingProductFolder(), StringTable.mi(1948844207)) },
            { StringTable.mi(1948844254), Path.Combine(AppPaths.GetRoamingProductFolder(), StringTable.mi(1948844285)) },
            { StringTable.mi(1948844268), Path.Combine(AppPaths.GetRoamingProductFolder(), StringTable.mi(1948844063)) },
            { StringTable.mi(1948844041), Path.Combine(AppPaths.GetRoamingProductFolder(), StringTable.mi(1948844095)) },
            { StringTable.mi(1948844078), fileName }
        };
    }

    /// <summary>
    /// Writes the string entries, the DWORD defaults, and the flag into the configuration key under
    /// the local machine. Failures are written to the console and rethrown.
    /// </summary>
    internal static void WriteConfigEntries(bool flag, string fileName)
    {
        // If no file name is given, use the installer's file name.
        if (fileName == null)
        {
            fileName = AppConstants.GetInstallerFileName();
        }

        // rootPath is passed in but not read by BuildConfigTable; only fileName reaches the table.
        Dictionary<string, string> entries = BuildConfigTable(AppPaths.GetRoamingItemPath(), fileName);

        // Default values written as DWORD entries.
        Dictionary<string, string> dwordEntries = DwordDefaults;
        string keyPath = string.Format(StringTable.mi(1948859537), AppConstants.productName, AppConstants.productCode, StringTable.mi(1948859530));

        try
        {
            // Create the configuration registry key.
            using (RegistryKey configKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyPath))
            {
                // Write each string entry.
                foreach (KeyValuePair<string, string> entry in entries)
                {
                    configKey.SetValue(entry.Key, entry.Value);
                }

                // Write each DWORD entry.
                foreach (KeyValuePair<string, string> dwordEntry in dwordEntries)
                {
                    // The default values are strings written with the DWORD kind, so each must
                    // parse as an integer or SetValue throws.
                    configKey.SetValue(dwordEntry.Key, dwordEntry.Value, RegistryValueKind.DWord);
                }

                // Write the given flag as a DWORD.
                configKey.SetValue(StringTable.mi(1948844120), flag, RegistryValueKind.DWord);
            }
        }
        catch (Exception ex)
        {
            // Write the exception to the console and pass it on.
            Console.Write(ex);
            throw;
        }
    }

    // Reads a path value from the given key under the local machine.
    internal static string ReadInstallPath(string keyPath)
    {
        string path = string.Empty;

        // Open the registry key in subkey for reading and writing. If it doesn't exist, create it.
        using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyPath))
        {
            if (key != null && key.GetValue(StringTable.mi(1948844144)) != null)
            {
                // Then retrieve the path value.
                path = key.GetValue(StringTable.mi(1948844144)).ToString();
            }
        }

        return path;
    }

    // Reads a second path value from the given key under the local machine.
    internal static string ReadSecondaryPath(string keyPath)
    {
        string path = string.Empty;

        // Open the registry key in subkey for reading and writing. If it doesn't exist, create it.
        using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyPath))
        {
            if (key != null && key.GetValue(StringTable.mi(1948844135)) != null)
            {
                // Then retrieve the path value.
                path = key.GetValue(StringTable.mi(1948844135)).ToString();
            }
        }

        return path;
    }

    // Writes the installation path into the given key under the local machine.
    internal static void WriteInstallPath(string keyPath, string installPath)
    {
        // Open the registry key in subkey for reading and writing. If it doesn't exist, create it.
        using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyPath))
        {
            if (key != null)
            {
                // Combine the path and the product folder name.
                installPath = Path.Combine(installPath, StringTable.mi(1948858753));

                // Store the combined path.
                key.SetValue(StringTable.mi(1948844144), installPath);
            }
        }
    }

    // Removes the configuration subkey tree under the local machine.
    internal static void DeleteLocalSubKeyTree()
    {
        string keyPath = string.Format(StringTable.mi(1948844138), AppConstants.productName, AppConstants.productCode);
        Console.WriteLine(StringTable.mi(1948844470) + keyPath);

        try
        {
            // Open the registry key with read and write permissions.
            using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath, true))
            {
                if (key != null)
                {
                    try
                    {
                        // DeleteSubKeyTree throws ArgumentException when the subkey is absent.
                        // That exception is only printed, so the call can be repeated.
                        key.DeleteSubKeyTree(StringTable.mi(1948859530));
                    }
                    catch (ArgumentException argumentException)
                    {
                        Console.WriteLine(argumentException);
                    }
                }

                Console.WriteLine(StringTable.mi(1948844501));
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
        }
    }

    // Removes a registry value for the current user.
    public static void DeleteUserValue()
    {
        // Build the registry path under the current user's SID.
        Logger.GetCurrentUserSid();
        // The path is built under HKEY_USERS from the SID rather than through CurrentUser, which
        // makes it point at the user the SID names. The preceding call's result is discarded.
        string keyPath = Logger.GetCurrentUserSid() + StringTable.mi(1948844492);

        // Open the registry key for the current user.
        using (RegistryKey key = Microsoft.Win32.Registry.Users.OpenSubKey(keyPath, true))
        {
            if (key != null)
            {
                try
                {
                    // Delete the value created by the product.
                    key.DeleteValue(StringTable.mi(1948852796));
                }
                catch (ArgumentException ex)
                {
                    // Log any exceptions.
                    Logger.Log(StringTable.mi(1948844315), ex);
                }
            }
        }
    }

    // Removes a registry value for the local machine.
    public static void DeleteLocalValue()
    {
        // Build the registry path.
        string keyPath = string.Format(StringTable.mi(1948844377));

        // Open the registry key for the local machine.
        using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath, true))
        {
            if (key != null)
            {
                try
                {
                    // Delete the value created by the product.
                    key.DeleteValue(StringTable.mi(1948844698));
                }
                catch (ArgumentException)
                {
                    // Ignore, the value has already been removed.
                }
            }
        }
    }

    // Removes a subkey tree for the current user.
    public static void DeleteUserSubKeyTree()
    {
        Logger.GetCurrentUserSid();
        // The first GetCurrentUserSid call's result is discarded; only the second builds the path.
        string keyPath = Logger.GetCurrentUserSid() + StringTable.mi(1948844721);

        // Open the registry key for the current user.
        using (RegistryKey key = Microsoft.Win32.Registry.Users.OpenSubKey(keyPath, true))
        {
            if (key != null)
            {
                try
                {
                    // Delete the subkey tree.
                    key.DeleteSubKeyTree(StringTable.mi(1948844781));
                }
                catch (ArgumentException)
                {
                    // Ignore the exception as the target subkey already is deleted.
                }
            }
        }
    }

    // Removes the product's registry values except the standard ones.
    public static void ClearRegistrations()
    {
        string keyPath = string.Format(StringTable.mi(1948859067), AppConstants.productName, AppConstants.productCode);

        // Check the configured mode.
        if (AppConfig.Instance().IsUserMode())
        {
            // Open the registry key for the current user.
            using (RegistryKey userKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath, true))
            {
                if (userKey != null)
                {
                    // Delete the values.
                    DeleteNonStandardValues(userKey);
                }
            }
        }
        else
        {
            // Open the registry key for the local machine.
            using (RegistryKey machineKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath, true))
            {
                if (machineKey != null)
                {
                    // Delete the values.
                    DeleteNonStandardValues(machineKey);
                }
            }

            // Open the registry key for the current user.
            using (RegistryKey userKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath, true))
            {
                if (userKey != null)
                {
                    // Delete the values.
                    DeleteNonStandardValues(userKey);
                }
            }
        }
    }

    // Helper method to remove registry values except for certain values.
    private static void DeleteNonStandardValues(RegistryKey key)
    {
        // The flag and id values are kept, so the markers and the machine id survive a clear.
        foreach (string valueName in key.GetValueNames())
        {
            // Remove all registry values without
            // removing the standard registry values
            if (valueName != StringTable.mi(1948860156) &&
                valueName != StringTable.mi(1948859932))
            {
                key.DeleteValue(valueName);
            }
        }
    }

    // Reads a stored value from the product's key in the machine or user registry.
    public static string ReadStoredValue()
    {
        string keyPath = StringTable.mi(1948860140) + AppConstants.productName + StringTable.mi(1948859441) + AppConstants.productCode;
        string result = string.Empty;

        try
        {
            RegistryKey root = Microsoft.Win32.Registry.LocalMachine;
            // The same mode switch as ClearRegistrations picks the hive the value is read from.
            if (AppConfig.Instance().IsUserMode())
            {
                root = Microsoft.Win32.Registry.CurrentUser;
            }

            // Retrieve the value from the registry.
            using (RegistryKey key = root.OpenSubKey(keyPath))
            {
                if (key != null)
                {
                    object value = key.GetValue(StringTable.mi(1948844575));
                    if (value != null)
                    {
                        result = value.ToString();
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Logger.Log(StringTable.mi(1948844556), ex);
        }

        return result;
    }
}
