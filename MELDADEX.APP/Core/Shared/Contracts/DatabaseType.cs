namespace MELDADEX.APP.Core.Shared.Contracts
{
    /// <summary>
    /// The kind of database the application works on: the store's SQL Server database, the
    /// head office's central database, a store database of the older RMS/POP layout, and the
    /// hosted or other servers some screens treat differently.
    /// </summary>
    public enum DatabaseType
    {
        SQLServer,
        MELDADEXCentralDB,
        RMSPOP,
        AzureSQL,
        PostgreSQL,
        PSQL,
        RMSService,
        MSSQLDatabase,
        CAYAN
    }
}
