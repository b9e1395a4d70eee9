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
