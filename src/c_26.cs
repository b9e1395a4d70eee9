using System.Linq;

internal sealed class SettingsBag {
    private string entry1;
    private string entry2;
    private string entry3;
    private string entry4;
    private string entry5;
    private string entry6;
    private string entry7;
    private string entry8;
    private string entry9;
    private bool flag;
    private string entry10;

    public SettingsBag() {
    }

    internal string GetEntry1() {
        return entry1;
    }

    internal void SetEntry1(string value) {
        entry1 = value;
    }

    internal string GetEntry2() {
        return entry2;
    }

    internal void SetEntry2(string value) {
        entry2 = value;
    }

    internal string GetEntry3() {
        return entry3;
    }

    internal void SetEntry3(string value) {
        entry3 = value;
    }

    internal string GetEntry4() {
        return entry4;
    }

    internal void SetEntry4(string value) {
        entry4 = value;
    }

    internal string GetEntry5() {
        return entry5;
    }

    internal void SetEntry5(string value) {
        entry5 = value;
    }

    internal string GetEntry6() {
        return entry6;
    }

    internal void SetEntry6(string value) {
        entry6 = value;
    }

    internal string GetEntry7() {
        return entry7;
    }

    internal void SetEntry7(string value) {
        entry7 = value;
    }

    internal string GetEntry8() {
        return entry8;
    }

    internal void SetEntry8(string value) {
        entry8 = value;
    }

    internal string GetEntry9() {
        return entry9;
    }

    internal void SetEntry9(string value) {
        entry9 = value;
    }

    internal bool GetFlag() {
        return flag;
    }

    internal void SetFlag(bool value) {
        flag = value;
    }

    internal string GetEntry10() {
        return entry10;
    }

    internal void SetEntry10(string value) {
        entry10 = value;
    }

    /// <summary>The session id: the install marker the session was started with.</summary>
    internal string SessionId() {
        return entry1;
    }

    /// <summary>The last failure text the runner handed to the client.</summary>
    internal void SetLogMessages(string value) {
        entry10 = value;
    }
}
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

    internal bool IsDevClient() {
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

    internal bool HasLanguage() {
        return commandLine.HasArgument(StringTable.mi(1948856062));
    }

    internal string GetLanguage() {
        return commandLine.GetArgument(StringTable.mi(1948856062));
    }

    internal bool IsDevEnvironment() {
        return commandLine.HasArgument(StringTable.mi(1948856043));
    }

    internal bool IsAutoConf() {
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

    internal string GetAutoConf() {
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

    // Options of other versions, read under the member's own name.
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
internal sealed class ValidationFailure : ProcessStepBase {
    /// <summary>
    /// Initializes a new instance of the <see cref="ValidationFailure"/> class.
    /// </summary>
    public ValidationFailure(string code, string name)
        : base(StringTable.mi(1948857078), new string[] { string.Format(StringTable.mi(1948847955),
            code, name) }) {
        wait(true);
    }
}
internal sealed class LocaleWriterStep : IInstallStep {
    private string language = string.Empty;
    /// <summary>
    /// Initializes a new instance of the <see cref="LocaleWriterStep"/> class.
    /// </summary>
    public LocaleWriterStep() {
    }

    public string Step {
        get {
            return StringTable.mi(1948848767);
        }
    }

    public void Perform() {
        StatusReporter.Report(this.Step, StringTable.mi(1948849040), false);

        try {
            if (AppConfig.Instance().HasLocale()) {
                string pathStored = AppConfig.Instance().GetLocale();
                this.language = gw.aoi(pathStored);
            } else {
                this.language = System.Globalization.CultureInfo.CurrentUICulture.Parent.ToString();
            }

            string pathConfigFile = AppPaths.GetRoamingSettingsPath();

            if (!System.IO.Directory.Exists(pathConfigFile)) {
                System.IO.Directory.CreateDirectory(pathConfigFile);
                AppPaths.GrantEveryoneFullControl(pathConfigFile);
            }

            System.IO.File.WriteAllText(System.IO.Path.Combine(pathConfigFile, StringTable.mi(1948849074)), string.Format(
                AppConstants.ResourceValue16,
                this.language.ToLower()));

            StatusReporter.Report(this.Step, string.Format(StringTable.mi(1948849071), this.language), true);
        } catch (System.Exception e) {
            throw new InstallStepException(e.Message, this.Step, e);
        }
    }
}
internal sealed class PrepareEnvironmentStep : IInstallStep {
    /// <summary>
    /// Initializes a new instance of the <see cref="PrepareEnvironmentStep"/> class.
    /// </summary>
    public PrepareEnvironmentStep() {
    }

    public string Step {
        get {
            return StringTable.mi(1948852113);
        }
    }

    public void Perform() {
        try {
            StatusReporter.Report(this.Step, string.Format(StringTable.mi(1948852108)), false);

            if (!InstallRegistry.IsUserFlagSet()) {
                InstallRegistry.DeleteUserValue();
                InstallRegistry.DeleteLocalValue();
                InstallRegistry.DeleteUserSubKeyTree();
            }

            InstallRegistry.ClearRegistrations();

            StatusReporter.Report(this.Step, StringTable.mi(1948852191), true);
        } catch (System.Exception e) {
            throw new InstallStepException(e.Message, this.Step, e);
        }
    }
}
internal sealed class ProcessKillerStep : IInstallStep {
    /// <summary>
    /// Gets or sets the name of executable.
    /// </summary>
    private string executableName;

    /// <summary>
    /// Initializes a new instance of the <see cref="ProcessKillerStep"/> class.
    /// </summary>
    /// <param name="path">The path.</param>
    internal ProcessKillerStep(string path) {
        this.Executable(System.IO.Path.GetFileNameWithoutExtension(path));
    }

    /// <summary>
    /// Sets the executable.
    /// </summary>
    /// <param name="value"> The value. </param>
    private void Executable(string value) {
        this.executableName = value;
    }

    /// <summary>
    /// Gets the executable.
    /// </summary>
    private string Executable() {
        return this.executableName;
    }

    public string Step {
        get {
            return StringTable.mi(1948870609);
        }
    }

    public void Perform() {
        StatusReporter.Report(this.Step, string.Format(StringTable.mi(1948870595), this.Executable()), false);

        try {
            System.Diagnostics.Process[] procs = System.Diagnostics.Process.GetProcessesByName(this.Executable());

            if (CollectionHelper.HasAny(procs)) {
                int procId = System.Diagnostics.Process.GetCurrentProcess().Id;

                foreach (System.Diagnostics.Process proc in procs) {
                    if (proc.Id != procId) {
                        proc.Kill();
                        proc.WaitForExit();
                    }
                }
            }

            StatusReporter.Report(
                this.Step,
                string.Format(StringTable.mi(1948870637), this.Executable()),
                true);
        } catch (System.Exception e) {
            throw new InstallStepException(e.Message, this.Step, e);
        }
    }
}
internal sealed class InstallationStepsProvider : InstallerRunnerBase {
    /// <summary>
    /// Initializes a new instance of the <see cref="InstallationStepsProvider"/> class.
    /// </summary>
    public InstallationStepsProvider() {
    }

    protected internal override System.Collections.Generic.List<IInstallStep> CreateSteps(params string[] file) {
        InstallerSession.SetMode(InstallerSession.InstallMode.Uninstall);
        System.Collections.Generic.List<IInstallStep> __steps = new System.Collections.Generic.List<IInstallStep>();
        if (InstallerSession.adw()) {
            ap.installer.InstallationSteps.ExecuteCalmevikPrivacyStep step = new ap.installer.InstallationSteps.ExecuteCalmevikPrivacyStep(AppPaths.GetRoamingAppPath()){uninstalltask=true, preprod = AppConfig.Instance().IsPreprod(), staging = AppConfig.Instance().IsStaging()};
            step.name(StringTable.mi(1948845910));
            step.revertsearchengine = true;
            __steps.Add(step);
        }

        __steps.Add(new ag());
        __steps.Add(new ProcessKillerStep(StringTable.mi(1948857966)));

        __steps.Add(new fs(true));
        __steps.Add(new DirectoryCleanupStep(AppPaths.GetLocalProductPath(), StringTable.mi(1948846042)));
        __steps.Add(new DirectoryCleanupStep(AppPaths.GetLocalProductRootPath(), StringTable.mi(1948845942)));
        __steps.Add(new DirectoryCleanupStep(AppPaths.GetLocalProductPath(), StringTable.mi(1948845942)));
        __steps.Add(new DirectoryCleanupStep(AppPaths.GetRoamingProductFolder(), StringTable.mi(1948858355)));
        __steps.Add(new DirectoryCleanupStep(AppPaths.GetLocalProductRootPath(), StringTable.mi(1948857966)));
        __steps.Add(new DirectoryCleanupStep(AppPaths.GetRoamingProductRootPath(), StringTable.mi(1948845942)));
        __steps.Add(new h());
        __steps.Add(new DirectoryCleanupStep(new string[] { AppPaths.GetLocalProductPath(), AppPaths.GetLocalProductRootPath() }));
        __steps.Add(new ServiceToggleStep(false));
        __steps.Add(new CleanupStep(CleanupStep.StepKind.Normal));
        __steps.Add(new CleanTempFilesStep());
        __steps.Add(new CleanupTempStep());
        __steps.Add(new ai(AppPaths.GetRemovableFolder(AppPaths.GetRoamingProductPath()), InstallerSession.Current().Record().productVersion() != StringTable.mi(1948845925)));

        return __steps;
    }
}
internal static class Bootstrap {
    [System.STAThread]
    private static int Start() {
        return Installer.Ui.App.Main();
    }
}
public sealed class CampaignSettingsReader {
    /// <summary>
    /// Constructeur de la classe.
    /// </summary>
    public CampaignSettingsReader() {
    }

    private static GeoHeaders FetchGeoHeaders() {
        GeoHeaders status = new GeoHeaders();
        string content = ReportClient.DownloadString(AppConstants.ServiceUri34.ToString(), null);
        if (content != null) {
            GeoHeaders res = Newtonsoft.Json.JsonConvert.DeserializeObject<GeoHeaders>(content);
            if (res != null) {
                status.GeoCountry = res.GeoCountry;

                status.GeoCountryName = res.GeoCountryName;

                status.CfIpCountry = res.CfIpCountry;
            }
        }

        return status;
    }

    public static string GetCountry() {
        try {
            if (RuntimeChecks.IsRadical()) {
                GeoHeaders status = FetchGeoHeaders();
                if (status != null) {
                    return status.CfIpCountry;
                }
            } else {
                return StringTable.mi(1948863380);
            }
        } catch (System.Exception ex) {
            Logger.Log(StringTable.mi(1948863391), ex);
        }

        return StringTable.mi(1948861957);
    }
}
internal sealed class PropertyFormatter {
    /// <summary>
    /// Builds the insert query; each string value goes in as a parameter named after its property,
    /// handed back in parameters.
    /// </summary>
    public static string BuildValuesQuery<T>(string tableName, T param, out System.Collections.Generic.Dictionary<string, object> parameters) {
        string source;
        int maxCount, count;
        string q = string.Empty;

        // get the type of class
        System.Reflection.PropertyInfo[] properties = typeof(T).GetProperties(
            System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);

        // get the max property to construct
        maxCount = properties.Where(p => p.Name.ToLower() != StringTable.mi(1948864489)).Count<System.Reflection.PropertyInfo>();

        string[] propertieNames = new string[maxCount];
        object[] propertiesValues = new object[maxCount];

        source = string.Empty;
        count = 0;
        parameters = new System.Collections.Generic.Dictionary<string, object>();

        foreach (var prop in properties.Where(p => p.Name.ToLower() != StringTable.mi(1948864489))) {
            // --- add the property
            propertieNames[count] = prop.Name;

            // --- add the value
            propertiesValues[count] = prop.GetValue(param, null);

            // we are on of the number types
            if (prop.PropertyType == typeof(int) || prop.PropertyType == typeof(float) || prop.PropertyType == typeof(double)) {
                if (count + 1 == maxCount) {
                    // we are on the last property (don't add ,)
                    source += prop.GetValue(param, null)?.ToString();
                } else {
                    source += prop.GetValue(param, null)?.ToString() + StringTable.mi(1948856105);
                }
            } else if (prop.PropertyType == typeof(string)) {
                parameters["@" + prop.Name] = prop.GetValue(param, null) ?? string.Empty;
                if (count + 1 == maxCount) {
                    // we are on the last property (don't add ,)
                    source += "@" + prop.Name;
                } else {
                    source += "@" + prop.Name + StringTable.mi(1948856105);
                }
            }

            count += 1;
        }

        q += StringTable.mi(1948864258) + tableName + StringTable.mi(1948864319)
            + string.Join(StringTable.mi(1948856105), propertieNames) + StringTable.mi(1948864294) + source + StringTable.mi(1948864336);
        return q;
    }

    /// <summary>
    /// Builds the update query; each string value and the id go in as parameters named after their
    /// property, handed back in parameters.
    /// </summary>
    public static string BuildUpdateQuery<T>(string tableName, T param, string id, out System.Collections.Generic.Dictionary<string, object> parameters) {
        string c, source;
        int maxCount, count;
        string q = string.Empty;

        // get the type of class
        System.Reflection.PropertyInfo[] properties = typeof(T).GetProperties(
            System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);

        // get the max property to construct
        maxCount = properties.Where(p => p.Name.ToLower() != StringTable.mi(1948864489)).Count<System.Reflection.PropertyInfo>();

        source = string.Empty;
        count = 0;
        parameters = new System.Collections.Generic.Dictionary<string, object>();

        foreach (var prop in properties.Where(p => p.Name.ToLower() != StringTable.mi(1948864489))) {
            // --- add the value
            if (prop.PropertyType == typeof(int) || prop.PropertyType == typeof(float) || prop.PropertyType == typeof(double)) {
                if (count + 1 == maxCount) {
                    source += prop.Name + StringTable.mi(1948864325) + prop.GetValue(param, null)?.ToString();
                } else {
                    source += prop.Name + StringTable.mi(1948864325) + prop.GetValue(param, null)?.ToString() + StringTable.mi(1948856105);
                }
            } else if (prop.PropertyType == typeof(string)) {
                parameters["@" + prop.Name] = prop.GetValue(param, null) ?? string.Empty;
                if (count + 1 == maxCount) {
                    source += prop.Name + StringTable.mi(1948864325) + "@" + prop.Name;
                } else {
                    source += prop.Name + StringTable.mi(1948864325) + "@" + prop.Name + StringTable.mi(1948856105);
                }
            }

            count += 1;
        }

        parameters["@" + StringTable.mi(1948864489)] = id;
        c = StringTable.mi(1948864372) + tableName + StringTable.mi(1948864378) + source + StringTable.mi(1948864366) + "@" + StringTable.mi(1948864489);

        q += c;
        return q;
    }
    public static string BuildFilterQuery(string tableName, string hash, string state)
    {
        string q = string.Empty;

        q = StringTable.mi(1948864668) + tableName;

        if (!string.IsNullOrEmpty(hash))
        {
            q = q + StringTable.mi(1948864651) + hash + StringTable.mi(1948852877);
        }

        if (!string.IsNullOrEmpty(state))
        {
            q = q + StringTable.mi(1948864697) + state + StringTable.mi(1948852877);
        }

        return q;
    }
    public static string BuildFilterQuery(string tableName, string hash)
    {
        string q = string.Empty;

        q = StringTable.mi(1948864680) + tableName;

        if (!string.IsNullOrEmpty(hash))
        {
            q = q + StringTable.mi(1948864651) + hash + StringTable.mi(1948852877);
        }

        return q;
    }
}
public sealed class CampaignInfo    {
    private string campaign;    private string partner;  

    [Newtonsoft.Json.JsonPropertyAttribute("campaign")]
    public string Campaign {
        get {
            return this.campaign;
        }
        set {
            this.campaign = value;
        }
    }

    [Newtonsoft.Json.JsonPropertyAttribute("partner")]
    public string Partner {
        get {
            return this.partner;
        }
        set {
            this.partner = value;
        }
    }
}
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
internal sealed class InstallPaths {
    private string onlineBuildId;
    private string incrementId;
    private string alertId;
    private string variantId;
    private string baseUrl;
    private string releaseType;
    private string loaderBuildId;

    /// <summary>
    /// Initializes a new instance of the <see cref="InstallPaths"/> class.
    /// </summary>
    public InstallPaths() {
    }

    internal string GetOnlineBuildId() {
        return this.onlineBuildId;
    }

    internal void SetOnlineBuildId(string value) {
        this.onlineBuildId = value;
    }

    internal string GetIncrementId() {
        return this.incrementId;
    }

    internal void SetIncrementId(string value) {
        this.incrementId = value;
    }

    internal string GetAlertId() {
        return this.alertId;
    }

    internal void SetAlertId(string value) {
        this.alertId = value;
    }

    internal string GetVariantId() {
        return this.variantId;
    }

    internal void SetVariantId(string value) {
        this.variantId = value;
    }

    internal string GetBaseUrl() {
        return this.baseUrl;
    }

    internal void SetBaseUrl(string value) {
        this.baseUrl = value;
    }

    internal string GetReleaseType() {
        return this.releaseType;
    }

    internal void SetReleaseType(string value) {
        this.releaseType = value;
    }

    internal string GetLoaderBuildId() {
        return this.loaderBuildId;
    }

    internal void SetLoaderBuildId(string value) {
        this.loaderBuildId = value;
    }
}
internal sealed class ExecutableRunnerStep : IInstallStep {
    /// <summary>
    /// Gets the path.
    /// </summary>
    private readonly string path;

    /// <summary>
    /// Initializes a new instance of the <see cref="ExecutableRunnerStep"/> class.
    /// </summary>
    /// <param name="path">The path.</param>
    public ExecutableRunnerStep(string path = null) {
        this.path = path;
    }

    public string Step {
        get {
            return StringTable.mi(1948849667);
        }
    }

    public void Perform() {
        try {
            StatusReporter.Report(
                                this.Step,
                                string.Format(StringTable.mi(1948849709)),
                                false);

            if (this.InstallComponents()) {
                SetupHelper.RegistryFlagExists();
            }

            this.RegisterComponents();

            StatusReporter.Report(
                this.Step,
                StringTable.mi(1948849778),
                true);
        } catch (System.Exception e) {
            throw new InstallStepException(e.Message, this.Step, e);
        }
    }

    /// <summary>
    /// Registers the component.
    /// </summary>
    private void RegisterComponents() {
        string installationPath = AppConstants.GetProgramDataPath();
        string r = StringTable.mi(1948858445);
        Logger.RunSetupCommand(StringTable.mi(1948850062) + r + StringTable.mi(1948850111) + installationPath + StringTable.mi(1948850088) + r + StringTable.mi(1948850113));
        Logger.RunSetupCommand(StringTable.mi(1948850173) + r + StringTable.mi(1948850153));
        Logger.RunSetupCommand(StringTable.mi(1948849974) + r + StringTable.mi(1948848197));
    }

    /// <summary>
    /// Installs the component.
    /// </summary>
    /// <returns>
    /// The <see cref="bool"/>.
    /// </returns>
    private bool InstallComponents() {
        bool success = true;
        string setupEngineParentPath = System.IO.Path.Combine(
           this.path,
           Logger.IsEnvVarSet() ? StringTable.mi(1948855304) : StringTable.mi(1948855300));
        InstallRegistry.WriteConfigEntries(AppConfig.Instance().IsPreprod() || AppConfig.Instance().IsStaging(), setupEngineParentPath);

        StatusReporter.Report(this.Step, StringTable.mi(1948849956), false);
        StatusReporter.Report(this.Step, StringTable.mi(1948849992) + setupEngineParentPath, false);
        Logger.StopBlockingProcesses(this.Step);

        string errorLog = System.IO.Path.Combine(setupEngineParentPath, StringTable.mi(1948850019));
        if (System.IO.File.Exists(errorLog)) {
            try {
                System.IO.File.Delete(errorLog);
            } catch { }
        }

        if (!System.IO.File.Exists(System.IO.Path.Combine(setupEngineParentPath, StringTable.mi(1948850307)))) {
            StatusReporter.Report(this.Step, StringTable.mi(1948850355), false);
            return false;
        }

        string systemDir = System.IO.Path.Combine(System.Environment.GetEnvironmentVariable(StringTable.mi(1948850383)) ?? StringTable.mi(1948850430),
            StringTable.mi(1948850409));

        string wowDir = System.IO.Directory.Exists(systemDir) ? systemDir : System.Environment.GetFolderPath(
            System.Environment.SpecialFolder.System);

        string cmdFile = System.IO.Path.Combine(wowDir, StringTable.mi(1948850201));
        string regFile = System.IO.Path.Combine(wowDir, StringTable.mi(1948850186));
        string reg32File = System.IO.Path.Combine(wowDir, StringTable.mi(1948850234));
        string srcFile = System.IO.Path.Combine(setupEngineParentPath, StringTable.mi(1948850216));

        return success &
            this.RunProcess(cmdFile, StringTable.mi(1948850248), setupEngineParentPath, errorLog) &
            this.RunProcess(regFile, StringTable.mi(1948850571), setupEngineParentPath, errorLog) &
            this.RunProcess(cmdFile, StringTable.mi(1948850618), setupEngineParentPath, errorLog) &
            this.RunProcess(reg32File, StringTable.mi(1948850658), setupEngineParentPath, errorLog) &
            this.RunProcess(srcFile, StringTable.mi(1948850463), setupEngineParentPath, errorLog);
    }

    /// <summary>
    /// Executes the process.
    /// </summary>
    /// <param name="filepath">The file path.</param>
    /// <param name="arguments">The command line arguments.</param>
    /// <param name="workingDir">The working directory.</param>
    /// <param name="logFile">The log file.</param>
    /// <returns>
    /// The <see cref="bool"/>.
    /// </returns>
    private bool RunProcess(string filepath, string arguments, string workingDir, string logFile) {
        try {
            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo {
                FileName = filepath,
                Arguments = arguments,
                WorkingDirectory = workingDir,
                UseShellExecute = false,
                CreateNoWindow = true,
                Verb = StringTable.mi(1948850444),
                WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden
            };

            if (!this.StartAndWait(psi)) {
                StatusReporter.Report(this.Step, StringTable.mi(1948850480), false);
                psi.Arguments = StringTable.mi(1948850537) + filepath + StringTable.mi(1948850845) + logFile + StringTable.mi(1948850817);
                psi.UseShellExecute = true;

                if (!this.StartAndWait(psi)) {
                    this.ReportErrors(logFile, filepath);
                    return false;
                }
            }
        } catch (System.Exception e) {
            StatusReporter.Report(this.Step, string.Format(StringTable.mi(1948850871), filepath, arguments, e.Message), false);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Starts the process and waits for it to exit.
    /// </summary>
    /// <param name="processStart"> The process start. </param>
    /// <returns>
    /// The <see cref="bool"/>.
    /// </returns>
    private bool StartAndWait(System.Diagnostics.ProcessStartInfo processStart) {
        using (System.Diagnostics.Process proc = System.Diagnostics.Process.Start(processStart)) {
            bool processExited = proc.WaitForExit(20000);

            if (!processExited) {
                proc.Kill();
            }

            return processExited;
        }
    }

    /// <summary>
    /// Reports the errors found in the log file.
    /// </summary>
    /// <param name="file"> 
    /// The file.
    /// </param>
    /// <param name="step"> 
    /// The step.
    /// </param>
    private void ReportErrors(string file, string step) {
        try {
            if (System.IO.File.Exists(file)) {
                string value = System.IO.File.ReadAllText(file);

                if (!string.IsNullOrWhiteSpace(value)) {
                    StatusReporter.Report(this.Step, step + StringTable.mi(1948850896) + value, false);
                } else {
                    StatusReporter.Report(this.Step, step + StringTable.mi(1948850894), false);
                }
            } else {
                StatusReporter.Report(this.Step, StringTable.mi(1948850912), false);
            }
        } catch (System.Exception ex) {
            StatusReporter.Report(this.Step, StringTable.mi(1948850750) + ex.Message, false);
        }
    }
}
internal static class AttemptCounter { 
    private static int count;
    public static int GetCount() {
        return count;
    }
    public static void SetCount(int value) {
        count = value;
    }
}
internal sealed class MarkerAttribute : System.Attribute {
    /// <summary>
    /// Constructeur de la classe.
    /// </summary>
    public MarkerAttribute() {
    }
}
public sealed partial class Tracker {
    private static Tracker instance;
    /// <summary>
    /// Constructeur de la classe.
    /// </summary>
    public Tracker() {
    }

    private static readonly object syncRoot = new object();
    internal static int mode = 1;
    private static readonly System.Uri primaryUri = AppConstants.ServiceUri27;

    private static readonly System.Uri secondaryUri = AppConstants.ServiceUri28;

    /// <summary>
    /// Method for the singleton.
    /// </summary>
    /// <returns>Instance of the class.</returns>
    public static Tracker Instance() {
        if (instance == null) {
            lock (syncRoot) {
                if (instance == null) {
                    instance = new Tracker();
                }
            }
        }

        return instance;
    }

    public static void Trace(string entry, string tag, object param) {
        bool result = AppConfig.Instance().IsStaging();
        SendStatus(entry, param, result, true, tag);
    }

    internal void TraceEntry(string entry, string tag, object param) {
        bool result = AppConfig.Instance().IsStaging();
        SendStatus(entry, param, result, true, tag);
    }
}
internal abstract partial class InstallerRunnerBase {
    protected internal abstract System.Collections.Generic.List<IInstallStep> CreateSteps(string[] file);

    /// <summary>
    /// Constructor de la classe.
    /// </summary>
    protected InstallerRunnerBase() {
    }
}
