internal sealed class AppConfig {
    private static AppConfig instance = null;
    private static object syncRoot = new object();

    private AppConfig() {
        arguments = Bootstrap2.GetArgs();
        commandLine = new CommandLineArgs(arguments);
    }
    internal CommandLineArgs commandLine;
    internal string[] arguments;

    /// <summary>
    /// Implémentation du singleton
    /// </summary>
    internal static AppConfig Instance() {
        // si l instance n'existe pas on la créée 
        if (instance == null) {
            // section critique
            lock (syncRoot) {
                if (instance == null) {
                    instance = new AppConfig();
                }
            }
        }

        return instance;
    }
    internal string[] GetArguments() {
        return arguments;
    }

    internal bool IsDebugClient() {
        return commandLine.HasArgument(StringTable.mi(1948855678));
    }

    internal bool IsDebugApp() {
        return commandLine.HasArgument(StringTable.mi(1948855661));
    }

    internal bool IsUnInstallationMode() {
        return commandLine.HasArgument(StringTable.mi(1948855955));
    }

    internal bool IsDebugLoader() {
        return commandLine.HasArgument(StringTable.mi(1948855939));
    }

    internal bool IsDebugLoader(bool always) {
        if (always) {
            return true;
        }

        return commandLine.HasArgument(StringTable.mi(1948855939));
    }

    internal bool IsDevelopment() {
        return commandLine.HasArgument(StringTable.mi(1948855990));
    }

    internal bool IsUserMode() {
        return commandLine.HasArgument(StringTable.mi(1948855975));
    }

    internal bool IsPreprod() {
        return commandLine.HasArgument(StringTable.mi(1948856020));
    }

    internal bool IsStaging() {
        return commandLine.HasArgument(StringTable.mi(1948856026));
    }

    internal bool HasGeneralConfig() {
        return commandLine.HasArgument(StringTable.mi(1948856008));
    }

    internal bool HasUniqueId() {
        return commandLine.HasArgument(StringTable.mi(1948856062));
    }

    internal string GetUniqueId() {
        return commandLine.GetArgument(StringTable.mi(1948856062));
    }

    internal bool IsDevEnvironment() {
        return commandLine.HasArgument(StringTable.mi(1948856043));
    }

    internal bool HasInstallId() {
        return commandLine.HasArgument(StringTable.mi(1948855836));
    }

    internal bool IsDebugLauncher() {
        return commandLine.HasArgument(StringTable.mi(1948855820));
    }

    internal string GetServer() {
        return commandLine.GetArgument(StringTable.mi(1948855845));
    }

    internal string GetInstallPath() {
        return commandLine.GetArgument(StringTable.mi(1948855855));
    }

    internal bool HasInstallPath() {
        return commandLine.HasArgument(StringTable.mi(1948855855));
    }

    internal string GetInstallId() {
        return commandLine.GetArgument(StringTable.mi(1948855836));
    }

    internal bool HasDeferredTime() {
        return commandLine.HasArgument(StringTable.mi(1948855900));
    }

    internal string GetDeferredTime() {
        return commandLine.GetArgument(StringTable.mi(1948855900));
    }

    internal bool HasInstallMethod() {
        return commandLine.HasArgument(StringTable.mi(1948855874));
    }

    internal bool IsMachineWide() {
        return commandLine.HasArgument(StringTable.mi(1948855924));
    }

    internal bool HasLocale() {
        return commandLine.HasArgument(StringTable.mi(1948855908));
    }

    internal bool ShouldUpdate() {
        return commandLine.HasArgument(StringTable.mi(1948855913));
    }

    internal bool IsNewWindow() {
        return commandLine.HasArgument(StringTable.mi(1948856222));
    }

    internal bool ShouldClose() {
        return commandLine.HasArgument(StringTable.mi(1948856195));
    }

    internal bool IsSpecialModeEnabled() {
        return commandLine.HasArgument(StringTable.mi(1948856244));
    }

    internal bool IsServiceApiEnabled() {
        return commandLine.HasArgument(StringTable.mi(1948856249));
    }

    internal bool IsSeamlessInstall() {
        return commandLine.HasArgument(StringTable.mi(1948856226));
    }

    internal string GetLocale() {
        return commandLine.GetArgument(StringTable.mi(1948855908));
    }

    internal string GetInstallMethod() {
        return commandLine.GetArgument(StringTable.mi(1948855874));
    }

    internal string GetInstallMarker() {
        return commandLine.GetArgument(StringTable.mi(1948856275));
    }

    internal string GetDisplayOption() {
        return commandLine.GetArgument(StringTable.mi(1948856257));
    }

    internal string GetLocaleValue() {
        return commandLine.GetArgument(StringTable.mi(1948855908));
    }

    internal string GetOutdatedMessage() {
        return commandLine.GetArgument(StringTable.mi(1948856310));
    }

    internal bool HasFirewallOption() {
        return commandLine.HasArgument(StringTable.mi(1948856295));
    }

    internal string GetExpiryDate() {
        return commandLine.GetArgument(StringTable.mi(1948856298));
    }

    internal bool ShouldKillAllProcesses() {
        return commandLine.HasArgument(StringTable.mi(1948856064));
    }

    // Options read under the member's own name.
    internal bool isRepair() {
        return commandLine.HasArgument(nameof(isRepair));
    }

    internal bool isProtect() {
        return commandLine.HasArgument(nameof(isProtect));
    }

    internal bool isMalImpersonation() {
        return commandLine.HasArgument(nameof(isMalImpersonation));
    }

    internal string ProductID() {
        return commandLine.GetArgument(nameof(ProductID));
    }

    internal bool IsAutoInstallationMode() {
        return commandLine.HasArgument(nameof(IsAutoInstallationMode));
    }
}
