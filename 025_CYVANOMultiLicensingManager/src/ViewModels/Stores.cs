namespace CYVANO.MultiLicensingManager.ViewModels
{
    /// <summary>
    /// A store of the licence server's reset list (ResetStore), with the grid's Selected box (1
    /// when ticked). The field names are those of the server's JSON.
    /// </summary>
    public class Stores
    {
        public int Selected { get; set; }
        public string store_id { get; set; }
        public string store_name { get; set; }
        public string store_phone { get; set; }
        public string store_postal_code { get; set; }
        public string store_state { get; set; }
        public string store_key { get; set; }
        public string store_email { get; set; }
        public string store_country { get; set; }
        public string store_city { get; set; }
        public string store_address { get; set; }
        public string account_key { get; set; }
        public string created_at { get; set; }
        public string updated_at { get; set; }
    }
}
