internal sealed class RegistryScanner {
    /// <summary>
    /// Initializes a new instance of the <see cref="RegistryScanner"/> class.
    /// </summary>
    public RegistryScanner() {
    }

    /// <summary>
    /// Checks whether a sub key name contains the given text
    /// </summary>
    /// <param name="match"> string matched in the registry </param>
    /// <returns> true if a sub key name contains the text </returns>
    public static bool ContainsSubKey(string match) {
        bool r = false;
        using (Microsoft.Win32.RegistryKey root = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(StringTable.mi(1948876518))) {
            foreach (string key in root?.GetSubKeyNames() ?? new string[0]) {
                if (key.ToLower().Contains(match.ToLower())) {
                    r = true;
                    break;
                }
            }
        }

        return r;
    }
}
