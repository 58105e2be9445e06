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
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[Tender] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[Department] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[ReasonCode] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[Customer] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[Cashier] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Number] [nvarchar](9) NOT NULL DEFAULT '',
    [Name] [nvarchar](50) NOT NULL DEFAULT '',
    [LastUpdated] [datetime] NOT NULL DEFAULT GETDATE()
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
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[ItemTax] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[Register] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[Alias] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY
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
-- The AR add-in's (030) account transactions: a sale charged to an account or a payment on account.
CREATE TABLE [dbo].[AR_Transaction] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserID] [int] NOT NULL DEFAULT 0,
    [CustomerID] [int] NOT NULL DEFAULT 0,
    [OrderID] [int] NOT NULL DEFAULT 0,
    [DocumentType] [int] NOT NULL DEFAULT 0,
    [DocumentID] [int] NOT NULL DEFAULT 0,
    [Amount] [money] NOT NULL DEFAULT 0,
    [Balance] [money] NOT NULL DEFAULT 0,
    [BatchNumber] [int] NOT NULL DEFAULT 0,
    [CashierID] [int] NOT NULL DEFAULT 0,
    [TenderID] [int] NOT NULL DEFAULT 0,
    [ReceivableID] [int] NOT NULL DEFAULT 0,
    [Reference] [nvarchar](50) NULL,
    [Status] [int] NOT NULL DEFAULT 0,
    [PostingDate] [datetime] NULL,
    [PostedDate] [datetime] NULL,
    [SyncGuid] [uniqueidentifier] NOT NULL DEFAULT NEWID()
);
-- The holder of the jobs the store sends to central (MELDADEX.Central.FlashBridge writes them; StoreID 0 is central).
CREATE TABLE [dbo].[CentralHolderUpstream] (
    [StoreID] [int] NOT NULL,
    [Date] [datetime] NULL,
    [Job] [nvarchar](max) NULL,
    [SyncGuid] [uniqueidentifier] NULL
);
-- The admin core (052) and the APP framework (079): the cashier's logon (password, failed
-- attempts, password reset, inactive), the store's password policy, the cashiers' earlier
-- passwords, the registers' numbers, the modules' versions and settings (RR_APPLICATION), the
-- users' saved list layouts (RR_LoginData), the applications' roles (RR_AppRole) and the role each
-- login holds in each (RR_LoginRole), the licence seats given to registers (RR_AppTerminal) and the
-- licence keys (RR_AppKey), and the extended configuration (ConfigurationExt).
ALTER TABLE [dbo].[Cashier] ADD [Password] [nvarchar](255) NOT NULL DEFAULT '';
ALTER TABLE [dbo].[Cashier] ADD [PasswordResetFlag] [bit] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[Cashier] ADD [PasswordChangedDate] [datetime] NULL;
ALTER TABLE [dbo].[Cashier] ADD [FailedLogonAttempts] [int] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[Cashier] ADD [Inactive] [bit] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[Cashier] ADD [SecurityLevel] [int] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[Configuration] ADD [StoreID] [int] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[Configuration] ADD [LastUpdated] [datetime] NOT NULL DEFAULT GETDATE();
ALTER TABLE [dbo].[Configuration] ADD [PasswordExpireCheck] [bit] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[Configuration] ADD [PasswordWillExpire] [int] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[Configuration] ADD [ReminderPeriod] [int] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[Configuration] ADD [KeepPasswordHistory] [int] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[Configuration] ADD [AccountLockedCheck] [bit] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[Configuration] ADD [LockOutAttempts] [int] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[Configuration] ADD [LockOutPeriod] [int] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[Configuration] ADD [ComplexityRequired] [bit] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[Configuration] ADD [PasswordLength] [int] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[Configuration] ADD [NoOfUpperCase] [int] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[Configuration] ADD [NoOfNumeric] [int] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[Configuration] ADD [NoOfSpecialChar] [int] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[Register] ADD [Number] [int] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[Register] ADD [Description] [nvarchar](30) NOT NULL DEFAULT '';
CREATE TABLE [dbo].[PasswordHistory] (
    [HistoryID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ID] [int] NOT NULL,
    [Password] [nvarchar](255) NULL,
    [LastUpdated] [datetime] NULL
);
CREATE TABLE [dbo].[RR_APPLICATION] (
    [APPID] [int] NOT NULL,
    [ID] [int] NOT NULL,
    [TEXT] [nvarchar](255) NULL,
    [DATA] [nvarchar](max) NULL
);
CREATE TABLE [dbo].[RR_LoginData] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LoginKey] [nvarchar](50) NOT NULL,
    [Type] [int] NOT NULL,
    [Number] [int] NOT NULL DEFAULT 0,
    [Text] [nvarchar](255) NULL,
    [Data] [nvarchar](max) NULL
);
CREATE TABLE [dbo].[RR_AppRole] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AppID] [int] NOT NULL,
    [Code] [nvarchar](20) NOT NULL,
    [Name] [nvarchar](50) NOT NULL DEFAULT '',
    [Inactive] [bit] NOT NULL DEFAULT 0
);
CREATE TABLE [dbo].[RR_LoginRole] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LoginID] [int] NOT NULL,
    [AppID] [int] NOT NULL,
    [RoleCode] [nvarchar](20) NOT NULL
);
CREATE TABLE [dbo].[RR_AppTerminal] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AppID] [int] NOT NULL,
    [RegisterID] [int] NOT NULL,
    [SubscriptionID] [int] NOT NULL DEFAULT 0
);
CREATE TABLE [dbo].[RR_AppKey] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AppID] [int] NOT NULL,
    [Code] [nvarchar](100) NULL
);
CREATE TABLE [dbo].[ConfigurationExt] (
    [XmlData] [xml] NULL,
    [SyncGuid] [uniqueidentifier] NULL
);
