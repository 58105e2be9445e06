namespace MELDADEX.ProdLicense.Rules
{
    /// <summary>
    /// A user or store holding one of the licence seats (MELDADEX_LicenseHolder).
    /// </summary>
    public class LicenseHolderViewModel
    {
        public bool Selected { get; set; }
        public int RecID { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public string LicenseType { get; set; }
        public int RegisterID { get; set; }
        public string Expiry { get; set; }
        public bool Reassign { get; set; }
    }
}
