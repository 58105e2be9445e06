namespace MELDADEX.ProdLicense.Rules
{
    /// <summary>
    /// The kind of store an activity report is about.
    /// </summary>
    public enum Storetype
    {
        Ordinary,
        Store,
        MultiLicensing,
        PPlus,
    }
}
