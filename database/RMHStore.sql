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
-- The store tables the loyalty parts (001, 061, 006) read: customers, departments, categories,
-- item aliases, cashiers and their manager roles, the store's configuration and reason codes
-- (the POS makes CustomerExt, ConfigurationExt, POA_Charge and Coupon itself).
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
CREATE TABLE [dbo].[Department] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Code] [nvarchar](17) NOT NULL DEFAULT '',
    [Name] [nvarchar](30) NOT NULL DEFAULT ''
);
CREATE TABLE [dbo].[Category] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DepartmentID] [int] NOT NULL DEFAULT 0,
    [Code] [nvarchar](17) NOT NULL DEFAULT '',
    [Name] [nvarchar](30) NOT NULL DEFAULT ''
);
CREATE TABLE [dbo].[Alias] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ItemID] [int] NOT NULL DEFAULT 0,
    [Alias] [nvarchar](25) NOT NULL DEFAULT ''
);
CREATE TABLE [dbo].[Cashier] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Number] [nvarchar](9) NOT NULL DEFAULT '',
    [Name] [nvarchar](50) NOT NULL DEFAULT '',
    [Password] [nvarchar](255) NOT NULL DEFAULT '',
    [Inactive] [bit] NOT NULL DEFAULT 0
);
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
CREATE TABLE [dbo].[Configuration] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [StoreID] [int] NOT NULL DEFAULT 0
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
