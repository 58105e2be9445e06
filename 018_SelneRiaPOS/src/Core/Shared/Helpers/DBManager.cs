/*
 * Brings a SQL Server database up to the schema the POS code expects: it creates extension tables,
 * columns, an index and a trigger only where they are missing, and runs a few column upgrades.
 * Every initializer except CreateItemReserveTableByRegister first calls DbHelper.TestDBConnection
 * and does nothing when that fails. Most then build a fresh SqlConnection, ask DbHelper whether a
 * table or column exists, and pass a DDL batch to DbHelper.ExecuteNonQuery. The only shared state
 * is the static connection kept by CreateItemReserveTableByRegister and read back through
 * SqlConnetion_LongLive. Order matters in places: CreateCustomerPolicyTable reads
 * ConfigurationExt, and both ExtTableInit and CashierExtTableInit can create CashierExt.
 */
using SelneRia.POS.Resources;
using System;
using System.Data.SqlClient;

namespace SelneRia.POS.Core.Shared.Helpers
{
    public static class DBManager
    {
        /// <summary>
        /// Holds the connection opened by CreateItemReserveTableByRegister and left open. SQL
        /// Server drops a global temporary table once the session that created it ends and no other
        /// session is using it, so the reserve table lives as long as this connection. It is null
        /// until that method first runs and is replaced by each later call.
        /// </summary>
        static SqlConnection _sqlConn = null;

        /// <summary>
        /// These table names are passed to DbHelper's existence checks. Some are also substituted
        /// for {0} in the CREATE statements below, giving constraint names such as
        /// PK_TransactionNumberHolder.
        /// </summary>
        private const string CASHIEREXT_TABLE_NAME = "CashierExt";
        private const string JOURNALEXT_TABLE_NAME = "JournalExt";
        private const string RMHPOSPROFILE_TABLE_NAME = "MELDADEX_POSProfile";
        private const string POACHARGE_TABLE_NAME = "POA_Charge";
        private const string CUSTOMERALIAS_TABLE_NAME = "CustomerAlias";
        private const string TransactionNumberHolder_TABLE_NAME = "TransactionNumberHolder";
        private const string LAYOUTANDPANEL_TABLE_NAME = "LayoutAndPanel";
        private const string LAYOUT_TABLE_NAME = "Layout";
        private const string PANEL_TABLE_NAME = "Panel";
        private const string COUPON_TABLE_NAME = "Coupon";
        private const string REGISTEREXT_TABLE_NAME = "RegisterExt";
        private const string CONFIGURATIONREXT_TABLE_NAME = "ConfigurationExt";

        /// <summary>
        /// Creates TransactionNumberHolder, with an identity key, RegisterID, NextNumber, a
        /// TransactionType defaulting to 0 and LastUpdated, only when DbHelper reports the table
        /// absent. An existing table is left untouched even if its columns differ.
        /// </summary>
        public static void TransactionNumberHolderInit(string connectionString)
        {
            if (DbHelper.TestDBConnection(connectionString))
            {
                var sqlConn = new SqlConnection(connectionString);

                if (DbHelper.CheckIfTableExist(sqlConn, TransactionNumberHolder_TABLE_NAME) == false)
                {
                    string sql = string.Format(
                    @"CREATE TABLE [dbo].[{0}](
	                [ID] [int] IDENTITY(1,1) NOT NULL,
	                [RegisterID] [int] NOT NULL,	           
	                [NextNumber] [int] NOT NULL,	           
	                [TransactionType] [int] NOT NULL default 0,
	                [LastUpdated] [datetime] NOT NULL,
                    CONSTRAINT [PK_{0}] PRIMARY KEY CLUSTERED 
                    (
	                    [ID] ASC
                    )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
                    ) ON [PRIMARY]", TransactionNumberHolder_TABLE_NAME);
                    sqlConn.ConnectionString = connectionString;
                    DbHelper.ExecuteNonQuery(sqlConn, sql);
                }
            }
        }

        /// <summary>
        /// Runs one batch that drops any CashierExt2 table, creates CashierExt, CustomerExt and
        /// ItemExt where they are missing, and adds XmlData to an existing CashierExt that lacks
        /// it. Each statement has its own IF guard, so repeated runs change nothing. Returns true
        /// whenever the connection test passes, because the result of ExecuteNonQuery is not read.
        /// </summary>
        public static bool ExtTableInit(string connectionString)
        {
            if (DbHelper.TestDBConnection(connectionString))
            {
                SqlConnection sqlConn = new SqlConnection(connectionString);

                // The CashierExt created here matches the one in CashierExtTableInit plus XmlData.
                // If CashierExtTableInit created the table first, the ALTER below adds XmlData, so
                // either order ends with the column present. CustomerExt and ItemExt get no
                // primary key, and their XmlData defaults to an empty document.
                string sqlExt =
                    @"
--if not exists (select * from dbo.sysobjects where id=object_id(N'[CashierExt2]') and objectproperty(id,N'IsUserTable') = 1 )
--CREATE TABLE [dbo].[CashierExt2](
--[ID] [int] IDENTITY(1,1) NOT NULL,
--[CashierId] [int] NOT NULL CONSTRAINT [DF_CashierExt2_CashierId]  DEFAULT ((0)),
--[XmlData] xml NOT NULL CONSTRAINT [DF_CashierExt2_XmlData]  DEFAULT ('')
--) ON [PRIMARY]

if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[CashierExt2]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)
drop table [dbo].CashierExt2

if not exists (select * from dbo.sysobjects where id=object_id(N'[CashierExt]') and objectproperty(id,N'IsUserTable') = 1 )
CREATE TABLE [dbo].[CashierExt](
[ID] [int] IDENTITY(1,1) NOT NULL,
[CashierId] [int] NOT NULL,
[Password] [nvarchar](512) NULL,
[LastUpdated] [datetime] NOT NULL,
[FailedLoginCounter] [int] NOT NULL default 0,
[LastAttempt] [datetime] NOT NULL,
[PasswordChangedDate] datetime NOT NULL,
[Lockout] [bit]  NOT NULL default 1,
[XmlData] [xml] NULL
CONSTRAINT [PK_{0}] PRIMARY KEY CLUSTERED 
(
[ID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]

IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.COLUMNS  WHERE TABLE_NAME='CashierExt' AND COLUMN_NAME='XmlData')
ALTER TABLE [dbo].CashierExt ADD [XmlData] [xml] Null


if not exists (select * from dbo.sysobjects where id=object_id(N'[CustomerExt]') and objectproperty(id,N'IsUserTable') = 1 )
CREATE TABLE [dbo].[CustomerExt](
[ID] [int] IDENTITY(1,1) NOT NULL,
[CustomerId] [int] NOT NULL CONSTRAINT [DF_CustomerExt_CustomerId]  DEFAULT ((0)),
[XmlData] xml NOT NULL CONSTRAINT [DF_CustomerExt_XmlData]  DEFAULT ('')
) ON [PRIMARY]

if not exists (select * from dbo.sysobjects where id=object_id(N'[ItemExt]') and objectproperty(id,N'IsUserTable') = 1 )
CREATE TABLE [dbo].[ItemExt](
[ID] [int] IDENTITY(1,1) NOT NULL,
[ItemId] [int] NOT NULL CONSTRAINT [DF_ItemExt_ItemId]  DEFAULT ((0)),
[XmlData] xml NOT NULL CONSTRAINT [DF_ItemExt_XmlData]  DEFAULT ('')
) ON [PRIMARY]";

                sqlConn.ConnectionString = connectionString;
                DbHelper.ExecuteNonQuery(sqlConn, sqlExt);
                return true;
            }
            return false;
        }

        //#203278 function to create the CashierExt table if not exist
        public static bool CashierExtTableInit(string connectionString)
        {
            // Brings CashierExt to its current shape in stages, applying at most one stage per
            // call. It creates the table if absent; otherwise it adds PasswordChangedDate if
            // missing; otherwise it converts a nullable PasswordChangedDate to NOT NULL. Returns
            // true when a stage ran, and false when nothing was needed or the connection test
            // failed.
            if (DbHelper.TestDBConnection(connectionString))
            {
                var sqlConn = new SqlConnection(connectionString);

                // A table created here already has PasswordChangedDate as NOT NULL, so the return
                // skips the two later stages.
                if (DbHelper.CheckIfTableExist(sqlConn, CASHIEREXT_TABLE_NAME) == false)
                {
                    string sql = string.Format(
                    @"CREATE TABLE [dbo].[CashierExt](
	                [ID] [int] IDENTITY(1,1) NOT NULL,
	                [CashierId] [int] NOT NULL,
	                [Password] [nvarchar](512) NULL,
	                [LastUpdated] [datetime] NOT NULL,
	                [FailedLoginCounter] [int] NOT NULL default 0,
	                [LastAttempt] [datetime] NOT NULL,
                    [PasswordChangedDate] datetime NOT NULL,
	                [Lockout] [bit]  NOT NULL default 1,
                    CONSTRAINT [PK_{0}] PRIMARY KEY CLUSTERED 
                    (
	                    [ID] ASC
                    )WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
                    ) ON [PRIMARY]",CASHIEREXT_TABLE_NAME);
                    sqlConn.ConnectionString = connectionString;
                    DbHelper.ExecuteNonQuery(sqlConn, sql);
                    return true;
                }

                // Adding the column as NOT NULL with a GETDATE() default makes SQL Server fill
                // every existing row with the current date, so this branch needs no separate
                // update.
                if (DbHelper.CheckIfColumnInTableExist(sqlConn, "PasswordChangedDate", CASHIEREXT_TABLE_NAME) == false)
                {
                    string sql = string.Format(
                        "ALTER TABLE {0} ADD PasswordChangedDate datetime NOT NULL CONSTRAINT CashierExt_PasswordChangedDate DEFAULT GETDATE()", 
                        CASHIEREXT_TABLE_NAME);

                    sqlConn.ConnectionString = connectionString;
                    DbHelper.ExecuteNonQuery(sqlConn, sql);
                    return true;
                }

                // Check if PasswordChangedDate allows null values and if it is the case updates it to current datetime
                if (DbHelper.CheckIfColumnIsNull(sqlConn, "PasswordChangedDate", CASHIEREXT_TABLE_NAME) == true)
                {
                    // The UPDATE must come first, because ALTER COLUMN to NOT NULL fails while any
                    // row still holds NULL. The named default is then added so later inserts that
                    // omit the column get the current date, as in the other two branches.
                    string sql = string.Format(
                        @"
UPDATE {0} SET [PasswordChangedDate]= GETDATE() WHERE [PasswordChangedDate] IS NULL
ALTER TABLE {0} ALTER COLUMN PasswordChangedDate datetime NOT NULL 
ALTER TABLE {0} ADD CONSTRAINT CashierExt_PasswordChangedDate DEFAULT GETDATE() FOR PasswordChangedDate",
                        CASHIEREXT_TABLE_NAME);

                    sqlConn.ConnectionString = connectionString;
                    DbHelper.ExecuteNonQuery(sqlConn, sql);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Creates JournalExt, pairing a JournalID with a nullable PrinterNumber of up to 50
        /// characters, when the table is missing. An existing table is not changed.
        /// </summary>
        public static void JournalExtInit(string connectionString)
        {
            if (DbHelper.TestDBConnection(connectionString))
            {
                var sqlConn = new SqlConnection(connectionString);

                if (DbHelper.CheckIfTableExist(sqlConn, JOURNALEXT_TABLE_NAME) == false)
                {
                    string sql = string.Format(
                    @"CREATE TABLE [dbo].[JournalExt](
	                [ID] [int] IDENTITY(1,1) NOT NULL,
	                [JournalID] [int] NOT NULL,
	                [PrinterNumber] [nvarchar](50) NULL,
                    CONSTRAINT [PK_Table_1] PRIMARY KEY CLUSTERED 
                    (
	                    [ID] ASC
                    )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                    ) ON [PRIMARY]", JOURNALEXT_TABLE_NAME);
                    sqlConn.ConnectionString = connectionString;
                    DbHelper.ExecuteNonQuery(sqlConn, sql);
                }
            }
        }

        /// <summary>
        /// Creates MELDADEX_POSProfile when DbHelper reports it missing. The batch repeats the
        /// check in T-SQL, so if the table appears between the two checks the CREATE is skipped
        /// instead of failing.
        /// </summary>
        public static void RMHPOSProfileInit(string connectionString)
        {
            if (DbHelper.TestDBConnection(connectionString))
            {

                var sqlConn = new SqlConnection(connectionString);

                if (DbHelper.CheckIfTableExist(sqlConn, RMHPOSPROFILE_TABLE_NAME) == false)
                {
                    // Code is fixed-width nchar(10), so shorter values are stored padded with
                    // spaces. DBTimeStamp is a rowversion column that the server updates on every
                    // write to the row.
                    string sqlMerch =
                                        @"if NOT exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_POSProfile]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)
                                        CREATE TABLE [dbo].[MELDADEX_POSProfile](
                                        [ID] [int] IDENTITY(1,1) NOT NULL,
                                        [Code] [nchar](10) NOT NULL,
                                        [Description] [nchar](30) NULL,
                                        [Profile] [ntext] NOT NULL,
                                        [DBTimeStamp] [timestamp] NULL,
                                        CONSTRAINT [PK_MELDADEX_POSProfile] PRIMARY KEY CLUSTERED 
                                        ([ID] ASC
                                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                                        ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";
                    sqlConn.ConnectionString = connectionString;
                    DbHelper.ExecuteNonQuery(sqlConn, sqlMerch);
                }
            }
        }

        /// <summary>
        /// Creates POA_Charge when missing. Most columns carry named defaults (empty strings,
        /// zeros, getdate() for LastUpdated), so an insert needs only Code; HQId alone is nullable,
        /// with a default of 0.
        /// </summary>
        public static void POAChargeTableInit(string connectionString)
        {
            if (DbHelper.TestDBConnection(connectionString))
            {
                var sqlConn = new SqlConnection(connectionString);

                if (DbHelper.CheckIfTableExist(sqlConn, POACHARGE_TABLE_NAME) == false)
                {
                    string addPOA_ChargeTable = string.Format(
@"CREATE TABLE [POA_Charge](
 [ID] [int] IDENTITY(1,1) NOT NULL,
 [DBTimeStamp] [timestamp] NULL,
 [LastUpdated] [datetime] NOT NULL CONSTRAINT [DF_POA_Charge_LastUpdated]  DEFAULT (getdate()),
 [Code] [nvarchar](25) NOT NULL,
 [ExtCode] [nvarchar](20) NOT NULL CONSTRAINT [DF_POA_Charge_ExtCode]  DEFAULT (''),
 [Description] [nvarchar](30) NOT NULL CONSTRAINT [DF_POA_Charge_Description]  DEFAULT (''),
 [ExtendedDescription] [nvarchar](255) NOT NULL CONSTRAINT [DF_POA_Charge_ExtendedDescription]  DEFAULT (''),
 [TaxGroupID] [int] NOT NULL CONSTRAINT [DF_POA_Charge_TaxGroupID]  DEFAULT ((0)),
 [Priority] [int] NOT NULL CONSTRAINT [DF_POA_Charge_Priority]  DEFAULT ((0)),
 [Assignment] [int] NOT NULL CONSTRAINT [DF_POA_Charge_Assignment]  DEFAULT ((0)),
 [Inactive] [bit] NOT NULL CONSTRAINT [DF_POA_Charge_Inactive]  DEFAULT ((0)),
 [HQId] [int] NULL DEFAULT ((0)),
 CONSTRAINT [PK_POA_Charge] PRIMARY KEY CLUSTERED 
(
 [ID] ASC
) ON [PRIMARY]
) ON [PRIMARY]
", POACHARGE_TABLE_NAME);
                    sqlConn.ConnectionString = connectionString;
                    DbHelper.ExecuteNonQuery(sqlConn, addPOA_ChargeTable);
                }
            }
        }

        /// <summary>
        /// Creates CustomerAlias, pairing an AccountNumber with an AccountAlias. SyncGUID is filled
        /// by newid() and AccountNumber defaults to an empty string, so only AccountAlias must be
        /// supplied on insert.
        /// </summary>
        public static void CustomerAliasInit(string connectionString)
        {
            if (DbHelper.TestDBConnection(connectionString))
            {
                var sqlConn = new SqlConnection(connectionString);

                if (DbHelper.CheckIfTableExist(sqlConn, CUSTOMERALIAS_TABLE_NAME) == false)
                {
                    string sql = string.Format(
                    @"CREATE TABLE [dbo].[{0}](
	                [ID] [int] IDENTITY(1,1) NOT NULL,
	                [SyncGUID] uniqueidentifier NOT NULL DEFAULT newid(),
	                [AccountNumber] [nvarchar](20) NOT NULL DEFAULT (''),
                    [AccountAlias] [nvarchar](50) NOT NULL
                    CONSTRAINT [PK_Table_CustomerAlias] PRIMARY KEY CLUSTERED 
                    (
	                    [ID] ASC
                    )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                    ) ON [PRIMARY]", CUSTOMERALIAS_TABLE_NAME);
                    sqlConn.ConnectionString = connectionString;
                    DbHelper.ExecuteNonQuery(sqlConn, sql);
                }
            }
        }

        /// <summary>
        /// Renames an existing LayoutAndPanel table to Layout, then makes sure both Layout and
        /// Panel exist. The steps run in order and stop at the first failure reported by
        /// ExecuteNonQuery, so Panel is not attempted if the rename or the Layout creation fails.
        /// </summary>
        public static void LayoutAndPanelInit(string connectionString)
        {
            if (DbHelper.TestDBConnection(connectionString))
            {
                // One template serves both tables: string.Format puts the table name in {0}, so
                // Layout gets PK_Layout and Panel gets PK_Panel, with identical columns. ID is a
                // uniqueidentifier with no default, so callers must supply it on insert.
                string layoutCreationStatement =
                    @"CREATE TABLE [dbo].[{0}](
            	[ID] [uniqueidentifier] NOT NULL,
            	[Name] [varchar](50) NOT NULL,
            	[Description] [varchar](max) NULL,
            	[Data] [xml] NOT NULL,
            	[Version] [varchar](7) NULL,
                 CONSTRAINT [PK_{0}] PRIMARY KEY CLUSTERED 
                (
            	    [ID] ASC
                )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";
                SqlConnection sqlConn = new SqlConnection(connectionString);

                // Rename
                if(DbHelper.CheckIfTableExist(sqlConn, LAYOUTANDPANEL_TABLE_NAME) == true)
                {
                    // The rename runs before the Layout existence check, so the renamed table is
                    // found there and no empty Layout is created beside it. If Layout also exists
                    // already, sp_rename fails on the duplicate name, and when the helper reports
                    // that failure the method returns with no further changes.
                    string sql = "EXEC sp_rename 'LayoutAndPanel', 'Layout'";

                    sqlConn.ConnectionString = connectionString;
                    if (!DbHelper.ExecuteNonQuery(sqlConn, sql)) return;
                }

                // Create Layout
                if(DbHelper.CheckIfTableExist(sqlConn, LAYOUT_TABLE_NAME) == false)
                {
                    string layoutSql = string.Format(layoutCreationStatement, LAYOUT_TABLE_NAME);

                    sqlConn.ConnectionString = connectionString;
                    if (!DbHelper.ExecuteNonQuery(sqlConn, layoutSql)) return;
                }

                // Create Panel
                if(DbHelper.CheckIfTableExist(sqlConn, PANEL_TABLE_NAME) == false)
                {
                    string panelSql = string.Format(layoutCreationStatement, PANEL_TABLE_NAME);

                    sqlConn.ConnectionString = connectionString;
                    DbHelper.ExecuteNonQuery(sqlConn, panelSql);
                }
            }
        }

        /// <summary>
        /// Creates the Coupon table from a {0} template when it is missing. The redemption fields
        /// (IsRedeemed, RedeemedOn, RedeemedAtStoreID, RedeemedTransactionNumber) are nullable.
        /// DiscountType, MultiUse, ApplicationMethod, ApplicationScope, MaxCount and SyncGUID have
        /// no defaults and must be given on every insert.
        /// </summary>
        public static void CouponTableInit(string connectionString)
        {
            if (DbHelper.TestDBConnection(connectionString))
            {
                string sql =
                    @"CREATE TABLE [dbo].[{0}](
            	    [ID] [int] IDENTITY(1,1) NOT NULL,
            	    [CouponNumber] [varchar](50) NOT NULL,
            	    [AccountNumber] [varchar](50) NULL,
            	    [TransactionNumber] [int] NULL,
            	    [CouponValue] [decimal] NULL,
            	    [DiscountType] [int] NOT NULL,
            	    [IssuedOn] [datetime] NULL,
            	    [IssuedAtStoreID] [int] NULL,
            	    [ValidFrom] [datetime] NULL,
            	    [ValidThrough] [datetime] NULL,
            	    [MultiUse] [bit] NOT NULL,
            	    [IsRedeemed] [bit] NULL,
            	    [RedeemedOn] [datetime] NULL,
            	    [RedeemedAtStoreID] [int] NULL,
            	    [RedeemedTransactionNumber] [int] NULL,
            	    [ApplicationMethod] [int] NOT NULL,
            	    [ApplicationScope] [int] NOT NULL,
            	    [ApplicationCode] [varchar](50) NULL,
            	    [MaxCount] [int] NOT NULL,
            	    [SyncGUID] [uniqueidentifier] NOT NULL,
            	    [LastUpdate] [datetime] NULL
                CONSTRAINT [PK_{0}] PRIMARY KEY CLUSTERED 
		            (
			            [ID] ASC
		            )
			            WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
	            ) ON [PRIMARY]";
                SqlConnection sqlConn = new SqlConnection(connectionString);

                if (DbHelper.CheckIfTableExist(sqlConn, COUPON_TABLE_NAME) == false)
                {
                    string couponTableSql = string.Format(sql, COUPON_TABLE_NAME);
                    sqlConn.ConnectionString = connectionString;
                    DbHelper.ExecuteNonQuery(sqlConn, couponTableSql);
                }
            }
        }

        /// <summary>
        /// Creates RegisterExt, including ExtendedData, when missing and then returns at once,
        /// since the new table already has that column. Otherwise it adds the nullable ExtendedData
        /// column to an existing table that lacks it.
        /// </summary>
        public static void RegisterExtTableInit(string connectionString)
        {
            if (DbHelper.TestDBConnection(connectionString))
            {
                var sqlConn = new SqlConnection(connectionString);

                if (DbHelper.CheckIfTableExist(sqlConn, REGISTEREXT_TABLE_NAME) == false)
                {
                    string sql =
                        @"CREATE TABLE [dbo].[RegisterExt](
	[ID] [int] IDENTITY(1,1) NOT NULL,
	[POSProfileID] [int] NOT NULL,
	[RegisterID] [int] NOT NULL,
	[DBTimeStamp] [timestamp] NULL,
	[ExtendedData] [ntext] NULL,
 CONSTRAINT [PK_RegisterExt] PRIMARY KEY CLUSTERED 
(
	[ID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]";
                    sqlConn.ConnectionString = connectionString;
                    DbHelper.ExecuteNonQuery(sqlConn, sql);
                    return;
                }

                if (DbHelper.CheckIfColumnInTableExist(sqlConn, "ExtendedData", REGISTEREXT_TABLE_NAME) == false)
                {
                    string sql = string.Format(
                            "ALTER TABLE {0} ADD ExtendedData ntext NULL",
                            REGISTEREXT_TABLE_NAME);

                    sqlConn.ConnectionString = connectionString;
                    DbHelper.ExecuteNonQuery(sqlConn, sql);
                }
            }

        }

        /// <summary>
        /// Creates ConfigurationExt when missing, as a table with only nullable XmlData and
        /// SyncGuid columns and no key. CreateCustomerPolicyTable reads CentralMode from this
        /// table's XmlData. This must therefore run, and the table hold data, before that method
        /// for its SyncGuid column to be added.
        /// </summary>
        public static void ConfigurationExtTableInit(string connectionString)
        {
            var sqlConn = new SqlConnection(connectionString);

            if (DbHelper.TestDBConnection(connectionString))
            {

                if (DbHelper.CheckIfTableExist(sqlConn, CONFIGURATIONREXT_TABLE_NAME) == false)
                {
                    string sql = @"
CREATE TABLE [dbo].[ConfigurationExt](
	[XmlData] [xml] NULL,
	[SyncGuid] [uniqueidentifier] NULL
) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
";
                    sqlConn.ConnectionString = connectionString;
                    DbHelper.ExecuteNonQuery(sqlConn, sql);

                }
            }
        }

        /// <summary>
        /// Creates TransactionEntryExt, TransactionHoldEntryExt and OrderEntryExt, each keyed by
        /// EntryId so that an entry has at most one XmlData row. It also adds an AFTER DELETE
        /// trigger on TransactionHoldEntry. Every part has its own existence guard, so the batch
        /// can be rerun.
        /// </summary>
        public static void EntryExtTableInit(string connectionString)
        {
            var sqlConn = new SqlConnection(connectionString);
            if (DbHelper.TestDBConnection(connectionString))
            {
                // CREATE TRIGGER must be the first statement in its batch, so it is wrapped in
                // EXEC to run as a separate batch inside this one. The trigger returns early when
                // a delete touched no rows. Otherwise it removes the TransactionHoldEntryExt rows
                // whose EntryID matches a deleted ID, keeping the two tables in step; the other
                // two Ext tables get no such trigger.
                var sql =
                    @"
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id=object_id(N'[TransactionEntryExt]') AND objectproperty(id,N'IsUserTable') = 1 )
CREATE TABLE [dbo].[TransactionEntryExt](
	[EntryId] [int] NOT NULL,
	[XmlData] [xml] NOT NULL DEFAULT '',
 CONSTRAINT [PK_TransactionEntryExt] PRIMARY KEY CLUSTERED 
(
	[EntryId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]


IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id=object_id(N'[TransactionHoldEntryExt]') AND objectproperty(id,N'IsUserTable') = 1 )
CREATE TABLE [dbo].[TransactionHoldEntryExt](
	[EntryId] [int] NOT NULL,
	[XmlData] [xml] NOT NULL DEFAULT '',
 CONSTRAINT [PK_TransactionHoldEntryExt] PRIMARY KEY CLUSTERED 
(
	[EntryId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]

IF OBJECT_ID('dbo.tr_TransactionHoldEntryDeletedForExt') IS NULL 
BEGIN
EXEC ('
	CREATE TRIGGER [dbo].[tr_TransactionHoldEntryDeletedForExt] ON [dbo].[TransactionHoldEntry] AFTER DELETE
	 AS	
		BEGIN
			IF (ROWCOUNT_BIG() = 0)
			RETURN;

			SET NOCOUNT ON;
			DELETE [TransactionHoldEntryExt] FROM [TransactionHoldEntryExt], DELETED WHERE [TransactionHoldEntryExt].[EntryID] = DELETED.[ID];
		END');
END

IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id=object_id(N'[OrderEntryExt]') AND objectproperty(id,N'IsUserTable') = 1 )
CREATE TABLE [dbo].[OrderEntryExt](
	[EntryId] [int] NOT NULL,
	[XmlData] [xml] NOT NULL DEFAULT '',
 CONSTRAINT [PK_OrderEntryExt] PRIMARY KEY CLUSTERED 
(
	[EntryId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
";


                sqlConn.ConnectionString = connectionString;
                DbHelper.ExecuteNonQuery(sqlConn, sql);
            }
        }

        /// <summary>
        /// Sets the database named in the connection string to compatibility level 100.
        /// SqlConnection.Database returns the initial catalog from the connection string without
        /// opening the connection. Returns true whenever the connection test passes; the outcome of
        /// the ALTER is not checked.
        /// </summary>
        public static bool SetCompatibilityMode(string connectionString)
        {
            if (DbHelper.TestDBConnection(connectionString))
            {
                var sqlConn = new SqlConnection(connectionString);

                // Doubling each ] escapes the name inside a bracket-quoted identifier. A database
                // called Shop]1 becomes [Shop]]1], so the name cannot close the brackets early.
                string sql = @"SET ARITHABORT ON ALTER DATABASE [" + sqlConn.Database.Replace("]", "]]") + "] SET COMPATIBILITY_LEVEL = 100";
                
                sqlConn.ConnectionString = connectionString;
                DbHelper.ExecuteNonQuery(sqlConn, sql);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reads the server's ProductVersion, keeps the text before the first dot, and reports
        /// whether that major version is at least 10. For example, 11.0.2100.60 yields 11 and true.
        /// A non-numeric result or a failed connection test yields false.
        /// </summary>
        public static bool CheckSQLCompatibilityWithOffline(string connectionString)
        {
            if (DbHelper.TestDBConnection(connectionString))
            {
                var sqlConn = new SqlConnection(connectionString);

                string sql = @"DECLARE @sqlVersion nvarchar(128)
                SET @sqlVersion = CAST(serverproperty('ProductVersion') AS nvarchar)
                SET @sqlVersion = SUBSTRING(@sqlVersion, 1, CHARINDEX('.', @sqlVersion) - 1)
                SELECT @sqlVersion                ";

                sqlConn.ConnectionString = connectionString;
                var value = DbHelper.ExecuteScalar(sqlConn, sql);
                int sqlVersion = 0;
                return int.TryParse(value, out sqlVersion) && (sqlVersion >= 10);
            }

            return false;
        }

        /// <summary>
        /// Adds index IDX_10 on Item(Inactive, ItemCannotBeSold) unless an index of that name
        /// already exists on Item. The INCLUDE list stores the other listed columns in the index
        /// leaf. A query that filters on those two columns and reads only listed columns can then
        /// be answered from the index without reading the table.
        /// </summary>
        public static bool CreateItemNonClusteredIndex(string connectionString)
        {
            if (DbHelper.TestDBConnection(connectionString))
            {
                var sqlConn = new SqlConnection(connectionString);

                string sql = @"IF NOT EXISTS(SELECT * FROM sys.indexes WHERE name = 'IDX_10' AND object_id = OBJECT_ID('Item'))
                BEGIN
                    CREATE NONCLUSTERED INDEX[IDX_10]
                    ON[dbo].[Item]([Inactive],[ItemCannotBeSold])
                    INCLUDE([Description], [QuantityCommitted], [ID], [ItemLookupCode], [DepartmentID], [CategoryID], [Price], [ItemType], [Quantity], [PictureName])
                END";

                sqlConn.ConnectionString = connectionString;
                DbHelper.ExecuteNonQuery(sqlConn, sql);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds a nullable nvarchar(MAX) Command column to TaskpadButtons if INFORMATION_SCHEMA
        /// lists none; the check matches the table by name in any schema. Returns true whenever the
        /// connection test passes.
        /// </summary>
        public static bool CreateTaskPadButtons_Command(string connectionString)
        {
            if (DbHelper.TestDBConnection(connectionString)) {
                var sqlConn = new SqlConnection(connectionString);

                string sql = @"IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.COLUMNS  WHERE TABLE_NAME='TaskpadButtons' AND COLUMN_NAME='Command')
ALTER TABLE [dbo].[TaskpadButtons] ADD Command nvarchar(MAX) NULL ";
                sqlConn.ConnectionString = connectionString;
                DbHelper.ExecuteNonQuery(sqlConn, sql);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates CustomerPolicy when missing, then adds a SyncGuid column only if
        /// ConfigurationExt exists and its CentralMode is 1. Because the column is added as NOT
        /// NULL with a newid() default, existing rows each receive a new GUID.
        /// </summary>
        public static bool CreateCustomerPolicyTable(string connectionString)
        {
            if (DbHelper.TestDBConnection(connectionString)) {
                SqlConnection sqlConn = new SqlConnection(connectionString);

                // With no ConfigurationExt, @CentralMode is set to '0' and nothing is added. With
                // a row whose XmlData holds
                // <Configuration><CentralMode>1</CentralMode></Configuration>, the variable
                // becomes '1' and SyncGuid is added once; the sys.columns check prevents a second
                // attempt. An empty ConfigurationExt leaves the variable NULL, so the comparison
                // fails and nothing is added. With several rows, the value from the last row read
                // is kept.
                string sql = @"
-- Create CustomerPolicy table
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id=object_id(N'[CustomerPolicy]') AND objectproperty(id,N'IsUserTable') = 1 )
BEGIN
CREATE TABLE [dbo].[CustomerPolicy](
	[ID] [int] IDENTITY(1,1) NOT NULL,
	[XmlData] [xml] NOT NULL,
	CONSTRAINT [PK_CustomerPolicy] PRIMARY KEY CLUSTERED 
	([ID] ASC) WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]
END

-- Add SyncGuid column when Central mode is ON.
IF EXISTS(SELECT* FROM dbo.sysobjects WHERE id = object_id(N'[CustomerPolicy]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1)
BEGIN
    DECLARE @CentralMode VARCHAR(10)
	IF EXISTS(SELECT* FROM dbo.sysobjects WHERE id= object_id(N'[ConfigurationExt]') AND objectproperty(id, N'IsUserTable') = 1)
	BEGIN
        SELECT @CentralMode = CAST(Isnull(xmlData.query('Configuration/CentralMode/text()'), '0') AS VARCHAR(10)) FROM ConfigurationExt

    END
    ELSE

    BEGIN
        SET @CentralMode = '0'

    END

    IF @CentralMode = 1 AND NOT EXISTS(SELECT * FROM sys.columns WHERE Name = N'SyncGuid' AND Object_ID = Object_ID(N'CustomerPolicy'))

        ALTER TABLE[dbo].[CustomerPolicy] ADD[SyncGuid][uniqueidentifier] NOT NULL DEFAULT newid()
END
";
                sqlConn.ConnectionString = connectionString;
                DbHelper.ExecuteNonQuery(sqlConn, sql);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates a per-register global temporary table for item reservations, first dropping any
        /// earlier one with the same name, and returns true once the batch runs. It skips the
        /// connection test, so a failure to open or execute surfaces as an exception from
        /// SqlConnection or SqlCommand.
        /// </summary>
        public static bool CreateItemReserveTableByRegister(string connectionString, int registerNumber)
        {
            _sqlConn = new SqlConnection(connectionString);

           // The ## prefix makes the table visible to every session on the server. The name
           // therefore includes the database name, passed through
           // StringHelper.RemoveSpecialCharacters, and the register number padded by {1:D5} to
           // five digits: register 42 gives a name ending in _ItemReserve_00042.
           string reserveTableName = string.Format("##{0}_ItemReserve_{1:D5}", StringHelper.RemoveSpecialCharacters(_sqlConn.Database), registerNumber);
        
            // Temporary tables live in tempdb, hence the lookup through tempdb.dbo.sysobjects and
            // object_id on tempdb..name. The xtype 'U' filter limits the match to user tables.
            string sql = @"
        IF EXISTS
          (SELECT *
           FROM tempdb.dbo.sysobjects o
           WHERE o.xtype IN ('U') AND o.id = object_id(N'tempdb.." + reserveTableName + @"') )
        	BEGIN
        		DROP TABLE [" + reserveTableName + @"]  
        	END

        CREATE TABLE [" + reserveTableName + @"]
        (
            ItemID int,
            EntryKey nvarchar(5),
            QuantityReserved float
        );";

            // The connection is opened on the static field and not closed here; callers reach it
            // through SqlConnetion_LongLive.
            _sqlConn.Open();
            new SqlCommand(sql, _sqlConn).ExecuteNonQuery();

            return true;
        }

        /// <summary>
        /// Creates the three MELDADEX_WAM tare tables, TareConfig, PresetTare and
        /// PresetTareDetails. Each has its own IF NOT EXISTS guard and runs as a separate batch, so
        /// all three are attempted on every call, and the method then returns true.
        /// </summary>
        public static bool CreateWAMTareTablesInit(string connectionString)
        {
            if (DbHelper.TestDBConnection(connectionString))
            {
                var sqlConn = new SqlConnection(connectionString);

                // Weight, Percent and Label are required on insert. LastUpdated defaults to
                // getdate(), and DBTimeStamp is a rowversion the server maintains on every write.
                string sqlTareConfig = @"
if NOT exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_WAM_TareConfig]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 )
CREATE TABLE [dbo].[MELDADEX_WAM_TareConfig](
	[ID] [int] IDENTITY(1,1) NOT NULL,
	[Weight] [float] NOT NULL,
	[Percent] [float] NOT NULL,
	[Label] [varchar](200) NOT NULL,
	[LastUpdated] [datetime] NOT NULL CONSTRAINT [DF_MELDADEX_WAM_TareConfig_LastUpdated]  DEFAULT (getdate()),
	[DBTimeStamp] [timestamp] NULL 
 CONSTRAINT [PK_MELDADEX_WAM_TareConfig] PRIMARY KEY CLUSTERED 
([ID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]
";

                sqlConn.ConnectionString = connectionString;
                DbHelper.ExecuteNonQuery(sqlConn, sqlTareConfig);

                string sqlPresetTare = @"
if NOT exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_WAM_PresetTare]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 )
CREATE TABLE [dbo].[MELDADEX_WAM_PresetTare](
	[ID] [int] IDENTITY(1,1) NOT NULL,
	[BaseType] [smallint] NOT NULL DEFAULT ((0)),
	[BaseID] [int] NOT NULL,
	[AllowOpenTare] [smallint] NOT NULL DEFAULT ((0)),
	[Rounding] [smallint] NOT NULL DEFAULT ((0)),
	[LastUpdated] [datetime] NOT NULL CONSTRAINT [DF_MELDADEX_WAM_PresetTare_LastUpdated]  DEFAULT (getdate()),
	[DBTimeStamp] [timestamp] NULL 
 CONSTRAINT [PK_MELDADEX_WAM_PresetTare] PRIMARY KEY CLUSTERED 
([ID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]
";

                sqlConn.ConnectionString = connectionString;
                DbHelper.ExecuteNonQuery(sqlConn, sqlPresetTare);

                // PresetTareDetails pairs a PresetTareID with a TareConfigID, defaulting each to
                // 0. No foreign keys are declared, so the database does not check that those IDs
                // exist in the other two tables.
                string sqlPresetTareDetail = @"
if NOT exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[MELDADEX_WAM_PresetTareDetails]') and OBJECTPROPERTY(id, N'IsUserTable') = 1 )
CREATE TABLE [dbo].[MELDADEX_WAM_PresetTareDetails](
	[ID] [int] IDENTITY(1,1) NOT NULL,
	[PresetTareID] [int] NOT NULL DEFAULT ((0)),
	[TareConfigID] [int] NOT NULL DEFAULT ((0)),	
	[LastUpdated] [datetime] NOT NULL CONSTRAINT [DF_MELDADEX_WAM_PresetTareDetails_LastUpdated]  DEFAULT (getdate()),
	[DBTimeStamp] [timestamp] NULL 
 CONSTRAINT [PK_MELDADEX_WAM_PresetTareDetails] PRIMARY KEY CLUSTERED 
([ID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]
";

                sqlConn.ConnectionString = connectionString;
                DbHelper.ExecuteNonQuery(sqlConn, sqlPresetTareDetail);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Changes Serial.SerialNumber, SerialNumber2, SerialNumber3 and Voucher.Number to
        /// NVARCHAR(50) NOT NULL, one batch per column, without checking the current type, so every
        /// call reissues all four statements. Each ALTER requires that no row holds NULL in that
        /// column and that existing values fit in 50 characters. The method returns true regardless
        /// of their outcome.
        /// </summary>
        public static bool UpgradeSerialAndVoucherTable(string connectionString)
        {
            if (DbHelper.TestDBConnection(connectionString))
            {
                var sqlConn = new SqlConnection(connectionString);

                string sqlSerial = @"
ALTER TABLE dbo.Serial ALTER COLUMN SerialNumber NVARCHAR(50) NOT NULL
";
                sqlConn.ConnectionString = connectionString;
                DbHelper.ExecuteNonQuery(sqlConn, sqlSerial);
                
                string sqlSerial2 = @"
ALTER TABLE dbo.Serial ALTER COLUMN SerialNumber2 NVARCHAR(50) NOT NULL
";
                sqlConn.ConnectionString = connectionString;
                DbHelper.ExecuteNonQuery(sqlConn, sqlSerial2);
                
                string sqlSerial3 = @"
ALTER TABLE dbo.Serial ALTER COLUMN SerialNumber3 NVARCHAR(50) NOT NULL
";
                sqlConn.ConnectionString = connectionString;
                DbHelper.ExecuteNonQuery(sqlConn, sqlSerial3);

                string sqlVoucher = @"
ALTER TABLE dbo.Voucher ALTER COLUMN Number NVARCHAR(50) NOT NULL
";

                sqlConn.ConnectionString = connectionString;
                DbHelper.ExecuteNonQuery(sqlConn, sqlVoucher);
                return true;
            }

            return false;
        }

        #region Properties

        /// <summary>
        /// Returns the connection kept by CreateItemReserveTableByRegister, or null if that method
        /// has not been called yet. Every user of this property shares the same instance.
        /// </summary>
        public static SqlConnection SqlConnetion_LongLive
        {
            get { return DBManager._sqlConn; }
        }
        #endregion

        /// <summary>
        /// Creates SalesRepExt, pairing a SalesRepId (default 0) with XmlData (default empty
        /// document). It is guarded by an IF NOT EXISTS check inside the batch rather than by
        /// DbHelper.CheckIfTableExist.
        /// </summary>
        public static void SalesRepExtTableInit(string connectionString)
        {
            if (DbHelper.TestDBConnection(connectionString)) {

                var sqlConn = new SqlConnection(connectionString);

                string sql = @"
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = object_id(N'[dbo].[SalesRepExt]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)

	CREATE TABLE [dbo].[SalesRepExt] (
  [ID] int  IDENTITY(1,1) NOT NULL,
  [SalesRepId] int DEFAULT 0 NOT NULL,
  [XmlData] xml DEFAULT '' NOT NULL
  CONSTRAINT [PK_SalesRepExt] PRIMARY KEY CLUSTERED 
([ID] ASC)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]
";
                sqlConn.ConnectionString = connectionString;
                DbHelper.ExecuteNonQuery(sqlConn, sql);
            }
        }
    }
}
