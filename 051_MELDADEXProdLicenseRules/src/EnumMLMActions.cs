namespace MELDADEX.ProdLicense.Rules
{
    /// <summary>
    /// The licensing manager's actions that it reports to the licence server's activity log
    /// (Global.ReportMLMActivityToOP).
    /// </summary>
    public enum EnumMLMActions
    {
        OtherActions,
        UpdateLicense,
        Reset,
        ResettedStore,
        MLMStoreReset,
        MLMLicenseRestored,
        MLMLicenseDiagnosticMode,
        TerminalUnlinking,
    }
}
