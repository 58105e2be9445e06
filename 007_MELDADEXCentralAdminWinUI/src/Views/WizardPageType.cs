namespace MELDADEX.Central.Admin.WinUI.Views
{
    /// <summary>
    /// The pages of the export store database wizard, by their place in its tabs.
    /// </summary>
    public enum WizardPageType
    {
        Welcome,
        StoreSelection,
        DBSelection,
        CreateDatabase,
        Export,
        Backup,
        Confirmation
    }
}
