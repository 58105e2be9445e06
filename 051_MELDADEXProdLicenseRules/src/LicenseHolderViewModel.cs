namespace MELDADEX.ProdLicense.Rules
{
    /// <summary>
    /// A user or store holding one of the licence seats (MELDADEX_LicenseHolder).
    /// </summary>
    public class LicenseHolderViewModel
    {
        public int RecID { get; set; }
    }
}
