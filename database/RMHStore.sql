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
