-- The store database RMHPOS.config names (RMHStore): the store tables that the POS's own
-- table set-up (RHSettings.InitCustomTable -> DBManager) extends or indexes. The POS creates its
-- own tables (CashierExt, Layout, Panel, Coupon, RegisterExt, RH0_sys ...) itself. Each store table
-- holds the columns that this set-up and the POS factories use.
CREATE TABLE [dbo].[Item] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ItemLookupCode] [nvarchar](25) NOT NULL DEFAULT '',
    [Description] [nvarchar](30) NOT NULL DEFAULT '',
    [Price] [money] NOT NULL DEFAULT 0,
    [Inactive] [bit] NOT NULL DEFAULT 0,
    [ItemCannotBeSold] [bit] NOT NULL DEFAULT 0,
    [QuantityCommitted] [float] NOT NULL DEFAULT 0,
    [DepartmentID] [int] NOT NULL DEFAULT 0,
    [CategoryID] [int] NOT NULL DEFAULT 0,
    [ItemType] [int] NOT NULL DEFAULT 0,
    [Quantity] [float] NOT NULL DEFAULT 0,
    [PictureName] [nvarchar](50) NOT NULL DEFAULT ''
);
CREATE TABLE [dbo].[TaskpadButtons] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Caption] [nvarchar](50) NOT NULL DEFAULT ''
);
CREATE TABLE [dbo].[Serial] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ItemID] [int] NOT NULL DEFAULT 0,
    [SerialNumber] [nvarchar](50) NOT NULL DEFAULT '',
    [SerialNumber2] [nvarchar](50) NOT NULL DEFAULT '',
    [SerialNumber3] [nvarchar](50) NOT NULL DEFAULT ''
);
CREATE TABLE [dbo].[Voucher] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Number] [nvarchar](50) NOT NULL DEFAULT '',
    [Balance] [money] NOT NULL DEFAULT 0
);
CREATE TABLE [dbo].[TransactionHoldEntry] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[CustomCaption] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [HQID] [int] NOT NULL DEFAULT 0,
    [Style] [int] NOT NULL DEFAULT 0,
    [Caption] [nvarchar](50) NOT NULL DEFAULT ''
);
-- The audit log the POS audit-log extension (004) writes: one row per audited operation.
CREATE TABLE [dbo].[AuditLog] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] [int] NOT NULL DEFAULT 0,
    [Operation] [int] NOT NULL DEFAULT 0,
    [RecordID] [int] NULL,
    [AdditionalInfo] [nvarchar](255) NULL,
    [DBDateTime] [datetime] NOT NULL DEFAULT GETDATE()
);
-- The store tables that the offline database (088) copies from the store, merges back (ID and
-- LastUpdated) or clears, beside those above and those the POS set-up makes. The offline database
-- is made from this same script.
CREATE TABLE [dbo].[ItemClassComponent] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LastUpdated] [datetime] NOT NULL DEFAULT GETDATE()
);
CREATE TABLE [dbo].[Category] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DepartmentID] [int] NOT NULL DEFAULT 0,
    [Code] [nvarchar](17) NOT NULL DEFAULT '',
    [Name] [nvarchar](30) NOT NULL DEFAULT ''
);
CREATE TABLE [dbo].[Tender] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[Department] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Code] [nvarchar](17) NOT NULL DEFAULT '',
    [Name] [nvarchar](30) NOT NULL DEFAULT ''
);
CREATE TABLE [dbo].[ReasonCode] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [HQID] [int] NOT NULL DEFAULT 0,
    [Code] [nvarchar](17) NOT NULL DEFAULT '',
    [Description] [nvarchar](30) NOT NULL DEFAULT '',
    [Type] [int] NOT NULL DEFAULT 0,
    [StartDate] [datetime] NULL,
    [EndDate] [datetime] NULL
);
CREATE TABLE [dbo].[Customer] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AccountNumber] [nvarchar](20) NOT NULL DEFAULT '',
    [FirstName] [nvarchar](30) NOT NULL DEFAULT '',
    [LastName] [nvarchar](50) NOT NULL DEFAULT '',
    [Address] [nvarchar](50) NOT NULL DEFAULT '',
    [Address2] [nvarchar](50) NOT NULL DEFAULT '',
    [City] [nvarchar](50) NOT NULL DEFAULT '',
    [State] [nvarchar](20) NOT NULL DEFAULT '',
    [Zip] [nvarchar](15) NOT NULL DEFAULT '',
    [PhoneNumber] [nvarchar](30) NOT NULL DEFAULT '',
    [EmailAddress] [nvarchar](255) NOT NULL DEFAULT '',
    [Employee] [bit] NOT NULL DEFAULT 0,
    [PriceLevel] [int] NOT NULL DEFAULT 0,
    [CurrentDiscount] [real] NOT NULL DEFAULT 0,
    [TotalSales] [money] NOT NULL DEFAULT 0,
    [SyncGuid] [uniqueidentifier] NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[Cashier] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Number] [nvarchar](9) NOT NULL DEFAULT '',
    [Name] [nvarchar](50) NOT NULL DEFAULT '',
    [LastUpdated] [datetime] NOT NULL DEFAULT GETDATE(),
    [Password] [nvarchar](255) NOT NULL DEFAULT '',
    [Inactive] [bit] NOT NULL DEFAULT 0
);
CREATE TABLE [dbo].[Currency] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[ItemClass] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[Kit] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[PoleDisplayMessage] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[Receipt] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[SalesRep] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LastUpdated] [datetime] NOT NULL DEFAULT GETDATE()
);
CREATE TABLE [dbo].[Tax] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[Configuration] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [StoreID] [int] NOT NULL DEFAULT 0
);
CREATE TABLE [dbo].[ItemTax] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[Register] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[Alias] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ItemID] [int] NOT NULL DEFAULT 0,
    [Alias] [nvarchar](25) NOT NULL DEFAULT ''
);
CREATE TABLE [dbo].[ShipTo] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LastUpdated] [datetime] NOT NULL DEFAULT GETDATE()
);
CREATE TABLE [dbo].[CustomButtons] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[TaskPad] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[TaskpadLayout] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[QuantityDiscount] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[TenderEntry] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[TaxEntry] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[Transaction] (
    [TransactionNumber] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[TransactionEntry] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[Journal] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[TimeCard] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[TimeClock] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[Batch] (
    [BatchNumber] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[TenderTotals] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[TaxTotals] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[MELDADEX_WAM_TareConfig] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Weight] [float] NOT NULL DEFAULT 0,
    [Percent] [float] NOT NULL DEFAULT 0,
    [Label] [varchar](200) NOT NULL DEFAULT '',
    [LastUpdated] [datetime] NOT NULL DEFAULT GETDATE()
);
CREATE TABLE [dbo].[MELDADEX_WAM_PresetTare] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [BaseType] [smallint] NOT NULL DEFAULT 0,
    [BaseID] [int] NOT NULL DEFAULT 0,
    [AllowOpenTare] [smallint] NOT NULL DEFAULT 0,
    [Rounding] [smallint] NOT NULL DEFAULT 0,
    [LastUpdated] [datetime] NOT NULL DEFAULT GETDATE()
);
CREATE TABLE [dbo].[MELDADEX_WAM_PresetTareDetails] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PresetTareID] [int] NOT NULL DEFAULT 0,
    [TareConfigID] [int] NOT NULL DEFAULT 0,
    [LastUpdated] [datetime] NOT NULL DEFAULT GETDATE()
);
-- The store tables the loyalty parts (001, 061, 006) read beside those above (whose customer,
-- department, category, alias, cashier, configuration and reason code columns they read too):
-- the manager roles of cashiers (the POS makes CustomerExt, ConfigurationExt, POA_Charge and
-- Coupon itself).
CREATE TABLE [dbo].[MELDADEX_ApplicationRole] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Code] [nvarchar](50) NOT NULL DEFAULT '',
    [Name] [nvarchar](100) NOT NULL DEFAULT '',
    [PrivilegesType] [int] NOT NULL DEFAULT 0,
    [Privileges] [nvarchar](max) NOT NULL DEFAULT ''
);
CREATE TABLE [dbo].[MELDADEX_LoginRole] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CashierID] [int] NOT NULL DEFAULT 0,
    [ManagerRoleID] [int] NULL
);
