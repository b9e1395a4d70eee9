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
            if (RuntimeChecks.IsOnline()) {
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
