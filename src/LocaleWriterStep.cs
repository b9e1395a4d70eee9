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
                // Only the language part of the stored locale is kept, e.g. "de-AT" gives "de".
                this.language = LocaleHelper.GetLanguage(pathStored);
            } else {
                // The parent of a specific culture is its neutral culture, e.g. "en-US" gives
                // "en".
                this.language = System.Globalization.CultureInfo.CurrentUICulture.Parent.ToString();
            }

            string pathConfigFile = AppPaths.GetRoamingSettingsPath();

            // The wide access grant is applied only when this step creates the folder; an existing
            // folder keeps its permissions.
            if (!System.IO.Directory.Exists(pathConfigFile)) {
                System.IO.Directory.CreateDirectory(pathConfigFile);
                AppPaths.GrantEveryoneFullControl(pathConfigFile);
            }

            // The language is written in lower case, e.g. "FR" is stored as "fr".
            System.IO.File.WriteAllText(System.IO.Path.Combine(pathConfigFile, StringTable.mi(1948849074)), string.Format(
                AppConstants.ResourceValue16,
                this.language.ToLower()));

            StatusReporter.Report(this.Step, string.Format(StringTable.mi(1948849071), this.language), true);
        } catch (System.Exception e) {
            throw new InstallStepException(e.Message, this.Step, e);
        }
    }
}
