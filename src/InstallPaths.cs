/// <summary>
/// Holds the run's remote settings as plain text. Every field starts null and is changed only
/// through its setter, which keeps the value exactly as given, with no checks.
/// </summary>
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
