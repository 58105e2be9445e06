namespace MELDADEX.Central.Admin.WinUI.Views
{
    /// <summary>
    /// What the connect dialog picks a database for, and so what it accepts: any database (None),
    /// a store database to import into central, a store database to take as a new store's
    /// template, or a server to make a new store database on (no database named, SQL Server
    /// sign-in only).
    /// </summary>
    public enum CustomActionConnectDB
    {
        None,
        SelectImportDB,
        ConnectStoreTemplateDatabase,
        CreateNewDatabaseForServerAuthOnly
    }
}
