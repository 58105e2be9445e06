/*
 * Holds T-SQL scripts that prepare a SQL Server database for SyncGuid-based synchronization. They
 * create a view and a scalar function that mint SyncGuids, and they walk every dbo base table to
 * add a SyncGuid column, set its default and fill NULL values. Two more scripts create
 * request-holding tables. Each script checks for existing objects first, so running it again does
 * not recreate them. The view must exist before the function, and the function must exist before
 * the column scripts, which reference dbo.GenerateSyncGuid.
 */
namespace MELDADEX.Central.Manager.Services
{
    public static class DatabasePreparationQueries
    {
        /// <summary>
        /// NEWID() is not allowed inside a user-defined function, so the function reads a new value
        /// through this view. SCHEMABINDING is required because the schema-bound function selects
        /// from it.
        /// </summary>
        public const string CreateGetSyncGuidView =
            @"IF OBJECT_ID('dbo.GetSyncGuidView') IS NULL
                    EXEC sp_executesql N'CREATE VIEW [dbo].[GetSyncGuidView] WITH SCHEMABINDING as select newid() as new_id';";

        /// <summary>
        /// Builds a GUID whose first three hex digits are the low 12 bits of StoreID from the first
        /// Configuration row, followed by characters 4 to 36 of a fresh NEWID string. For example,
        /// StoreID 27 gives 27 &amp; 4095 = 27, which formats as "01B", so "1A2B3C4D-..." becomes
        /// "01BB3C4D-...". StoreID 4123 also gives "01B".
        /// </summary>
        public const string CreateGenerateSyncGuidFunction =
            @"IF OBJECT_ID('dbo.GenerateSyncGuid') IS NULL
       EXEC sp_executesql
            N'CREATE FUNCTION GenerateSyncGuid()
            RETURNS uniqueidentifier
            WITH SCHEMABINDING AS
            BEGIN
                DECLARE @result as uniqueidentifier;
                DECLARE @originalGuid as UNIQUEIDENTIFIER = (select new_id from [dbo].[GetSyncGuidView]);
                DECLARE @storeID AS INT = (SELECT TOP(1) [StoreID] FROM [dbo].[Configuration]);
                DECLARE @firstBits as nvarchar(3)=FORMAT(@storeID & 4095,''X3'');
                DECLARE @guidString as nvarchar(MAX);
    
                SET @guidString = @firstBits + SUBSTRING(CAST(@originalGuid AS nvarchar(36)),4 , 34 ); 
                SET @result = CAST(@guidString as uniqueidentifier) ;
    
                RETURN @result; 
            END';";

        /// <summary>
        /// Walks dbo base tables in ascending order of quoted name, starting from '' and taking the
        /// next larger name on each pass until MIN returns NULL, which ends the loop. Each table
        /// whose SyncGuid column has no default gets dbo.GenerateSyncGuid() as its default;
        /// existing rows are left as they are.
        /// </summary>
        public const string UpdateSyncGuidColumnDefault =
            @"
DECLARE @TableName NVARCHAR(256);
DECLARE @sql NVARCHAR(2000)= '';
SET @TableName = '';

WHILE @TableName IS NOT NULL
    BEGIN
        SET @TableName =
        (SELECT MIN(QUOTENAME(TABLE_SCHEMA) + '.' + QUOTENAME(TABLE_NAME))           
FROM INFORMATION_SCHEMA.TABLES           
WHERE TABLE_TYPE = 'BASE TABLE'                 
AND TABLE_SCHEMA = 'dbo'                 
AND QUOTENAME(TABLE_SCHEMA) + '.' + QUOTENAME(TABLE_NAME) > @TableName);

        IF EXISTS(SELECT * FROM INFORMATION_SCHEMA.COLUMNS 
        WHERE QUOTENAME(TABLE_SCHEMA) + '.' + QUOTENAME(TABLE_NAME) = @TableName
        AND COLUMN_NAME = 'SyncGuid'
        AND COLUMN_DEFAULT IS NULL)
	        BEGIN
            SET @sql = 'ALTER TABLE ' + @Tablename + ' ADD DEFAULT (dbo.[GenerateSyncGuid]()) FOR [SyncGuid];';  

EXEC Sp_executesql @sql;
        END;
    END;";
        
        /// <summary>
        /// Uses the same table walk. A table with no SyncGuid column gets one that is NOT NULL with
        /// the generated default, and SQL Server fills that default into existing rows when it adds
        /// the column.
        /// </summary>
        public const string AddSyncGuidColumns =
            @"
DECLARE @TableName NVARCHAR(256);
        DECLARE @sql NVARCHAR(2000)= '';
SET @TableName = '';

        WHILE @TableName IS NOT NULL
            BEGIN
        SET @TableName =
        (SELECT MIN(QUOTENAME(TABLE_SCHEMA) + '.' + QUOTENAME(TABLE_NAME))
FROM INFORMATION_SCHEMA.TABLES
WHERE TABLE_TYPE = 'BASE TABLE'
AND TABLE_SCHEMA = 'dbo'
AND QUOTENAME(TABLE_SCHEMA) + '.' + QUOTENAME(TABLE_NAME) > @TableName);

        IF COL_LENGTH(@TableName, 'SyncGuid') IS NULL
BEGIN
SET @sql = 'ALTER TABLE ' + @Tablename + ' ADD SyncGuid
UNIQUEIDENTIFIER DEFAULT(dbo.[GenerateSyncGuid]()) NOT NULL;';  

EXEC Sp_executesql @sql;
        END;
    END;";

        /// <summary>
        /// For each table that has SyncGuid, disables all its triggers, assigns generated values to
        /// rows whose SyncGuid is NULL, and enables all triggers again, all in one dynamic batch,
        /// so the backfill does not fire table triggers.
        /// </summary>
        public const string UpdateSyncGuidColumnsOnEmpty =
            @"DECLARE @TableName NVARCHAR(256);
        DECLARE @sql NVARCHAR(2000)= '';
SET @TableName = '';

        WHILE @TableName IS NOT NULL
            BEGIN
               SET @TableName =
                        (SELECT MIN(QUOTENAME(TABLE_SCHEMA) + '.' + QUOTENAME(TABLE_NAME))
                FROM INFORMATION_SCHEMA.TABLES
                WHERE TABLE_TYPE = 'BASE TABLE'
                AND TABLE_SCHEMA = 'dbo'
                AND QUOTENAME(TABLE_SCHEMA) + '.' + QUOTENAME(TABLE_NAME) > @TableName);

        IF COL_LENGTH(@TableName, 'SyncGuid') IS NOT NULL
                    BEGIN
                    SET @sql = 'DISABLE TRIGGER ALL ON ' + @Tablename + ';UPDATE ' + @Tablename + ' SET [SyncGuid] = dbo.GenerateSyncGuid() WHERE SyncGuid is null;ENABLE TRIGGER ALL ON ' + @Tablename + ';';  

                EXEC Sp_executesql @sql;
        END;
    END; ";

        /// <summary>
        /// Created only when no user table of this name exists. Most stages pair a bit flag with a
        /// date: acknowledgement, queue-server check, push authorization and acknowledgement of
        /// that authorization.
        /// </summary>
        public const string CreateCentralRequestsHolderClient =
            @"IF NOT EXISTS (select * from sysobjects where name='CentralRequestsHolderClient' and xtype='U')
        CREATE TABLE [dbo].[CentralRequestsHolderClient](
            [SyncGuid] [uniqueidentifier] NOT NULL,
            [Date] [datetime] NULL,
            [ActionVerb] [nvarchar](100) NULL,
            [Job] [nvarchar](max) NULL,
            [JobResponse] [nvarchar](max) NULL,
            [PriorityLevel] [int] NULL,
            [Acknowledged] [bit] NULL,
            [AcknowledgedDate] [datetime] NULL,
            [CheckQueueServer] [bit] NULL,
            [CheckQueueServerDate] [datetime] NULL,
            [AuthorizedToPushToServer] [bit] NULL,
            [AuthorizedToPushToServerDate] [datetime] NULL,
            [AuthorizedToPushToServerAcknowledged] [bit] NULL,
            [AuthorizedToPushToServerAcknowledgedDate] [datetime] NULL,
            [ProcessingError] [nvarchar](max) NULL,
            [StoreId] [nvarchar](50) NULL,
            [PrerequisitesMissing] [nvarchar](max) NULL
        ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY];";
        
        /// <summary>
        /// Guarded the same way, keyed by an integer StoreID, with flag and date pairs for client
        /// notification, acknowledgement, download, download acknowledgement and processing; here
        /// SyncGuid is nullable.
        /// </summary>
        public const string CreateCentralHolderUpstream =
            
            @"IF NOT EXISTS (select * from sysobjects where name='CentralHolderUpstream' and xtype='U')
CREATE TABLE [dbo].[CentralHolderUpstream](
    [StoreID] [int] NOT NULL,
    [Date] [datetime] NULL,
    [Job] [nvarchar](max) NULL,
    [NotifiedClient] [bit] NULL,
    [NotifiedClientDate] [datetime] NULL,
    [Acknowledged] [bit] NULL,
    [AcknowledgedDate] [datetime] NULL,
    [DownloadedByClient] [bit] NULL,
    [DownloadedByClientDate] [datetime] NULL,
    [DownloadedByClientAcknowledged] [bit] NULL,
    [DownloadedByClientAcknowledgedDate] [datetime] NULL,
    [ProcessedByClient] [bit] NULL,
    [ProcessedByClientDate] [datetime] NULL,
    [SyncGuid] [uniqueidentifier] NULL
) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY];";
    }

    
}
