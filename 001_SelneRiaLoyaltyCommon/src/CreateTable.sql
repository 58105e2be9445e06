-- The loyalty tables (RHL_*), created where missing; run as one batch at every start of the
-- POS extension and the loyalty managers. Each table holds the columns of its model; the rule
-- entries keep Value after their rule, since setting a rule resets its value.
IF NOT EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_Loyalty')
    CREATE TABLE [dbo].[RHL_Loyalty] (
        [ID] [uniqueidentifier] NOT NULL PRIMARY KEY,
        [Name] [nvarchar](100) NOT NULL DEFAULT '',
        [Description] [nvarchar](255) NULL)
IF NOT EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_LoyaltyEntry')
    CREATE TABLE [dbo].[RHL_LoyaltyEntry] (
        [ID] [uniqueidentifier] NOT NULL PRIMARY KEY,
        [LoyaltyID] [uniqueidentifier] NOT NULL,
        [LoyaltyRule] [int] NOT NULL DEFAULT 0,
        [Value] [nvarchar](max) NULL)
IF NOT EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_CollectionSchedule')
    CREATE TABLE [dbo].[RHL_CollectionSchedule] (
        [ID] [uniqueidentifier] NOT NULL PRIMARY KEY,
        [Name] [nvarchar](100) NOT NULL DEFAULT '',
        [Description] [nvarchar](255) NULL,
        [CollectionType] [int] NOT NULL DEFAULT 0)
IF NOT EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_CollectionScheduleEntry')
    CREATE TABLE [dbo].[RHL_CollectionScheduleEntry] (
        [ID] [uniqueidentifier] NOT NULL PRIMARY KEY,
        [CollectionScheduleID] [uniqueidentifier] NOT NULL,
        [CollectionRule] [int] NOT NULL DEFAULT 0,
        [Value] [nvarchar](max) NULL)
IF NOT EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_RedemptionSchedule')
    CREATE TABLE [dbo].[RHL_RedemptionSchedule] (
        [ID] [uniqueidentifier] NOT NULL PRIMARY KEY,
        [Name] [nvarchar](100) NOT NULL DEFAULT '',
        [Description] [nvarchar](255) NULL,
        [RedemptionType] [int] NOT NULL DEFAULT 0)
IF NOT EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_RedemptionScheduleEntry')
    CREATE TABLE [dbo].[RHL_RedemptionScheduleEntry] (
        [ID] [uniqueidentifier] NOT NULL PRIMARY KEY,
        [RedemptionScheduleID] [uniqueidentifier] NOT NULL,
        [RedemptionRule] [int] NOT NULL DEFAULT 0,
        [Value] [nvarchar](max) NULL)
IF NOT EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_Accelerator')
    CREATE TABLE [dbo].[RHL_Accelerator] (
        [ID] [uniqueidentifier] NOT NULL PRIMARY KEY,
        [Name] [nvarchar](100) NOT NULL DEFAULT '',
        [Description] [nvarchar](255) NULL,
        [AcceleratorType] [int] NOT NULL DEFAULT 0)
IF NOT EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_AcceleratorEntry')
    CREATE TABLE [dbo].[RHL_AcceleratorEntry] (
        [ID] [uniqueidentifier] NOT NULL PRIMARY KEY,
        [AcceleratorID] [uniqueidentifier] NOT NULL,
        [AcceleratorRule] [int] NOT NULL DEFAULT 0,
        [Value] [nvarchar](max) NULL)
IF NOT EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_CustomerGroup')
    CREATE TABLE [dbo].[RHL_CustomerGroup] (
        [ID] [uniqueidentifier] NOT NULL PRIMARY KEY,
        [Name] [nvarchar](100) NOT NULL DEFAULT '')
IF NOT EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_CustomerGroupEntry')
    CREATE TABLE [dbo].[RHL_CustomerGroupEntry] (
        [ID] [uniqueidentifier] NOT NULL PRIMARY KEY,
        [CustomerGroupID] [uniqueidentifier] NOT NULL,
        [AccountNumber] [nvarchar](50) NOT NULL DEFAULT '')
IF NOT EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_IncentiveGroup')
    CREATE TABLE [dbo].[RHL_IncentiveGroup] (
        [ID] [uniqueidentifier] NOT NULL PRIMARY KEY,
        [Name] [nvarchar](100) NOT NULL DEFAULT '',
        [Description] [nvarchar](255) NULL,
        [RequirePermission] [bit] NOT NULL DEFAULT 0)
IF NOT EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_IncentiveGroupEntry')
    CREATE TABLE [dbo].[RHL_IncentiveGroupEntry] (
        [ID] [uniqueidentifier] NOT NULL PRIMARY KEY,
        [IncentiveGroupID] [uniqueidentifier] NOT NULL,
        [ItemLookupCode] [nvarchar](25) NULL,
        [DepartmentCode] [nvarchar](17) NULL,
        [CategoryCode] [nvarchar](17) NULL)
IF NOT EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_LoyaltyBatch')
    CREATE TABLE [dbo].[RHL_LoyaltyBatch] (
        [ID] [uniqueidentifier] NOT NULL PRIMARY KEY DEFAULT NEWID(),
        [BatchNumber] [int] NOT NULL DEFAULT 0,
        [AccountNumber] [nvarchar](50) NOT NULL DEFAULT '',
        [LoyaltyProgramID] [uniqueidentifier] NOT NULL,
        [BatchStatus] [int] NOT NULL DEFAULT 0,
        [BatchOpened] [datetime] NULL,
        [BatchOpenedTransacionID] [int] NOT NULL DEFAULT 0,
        [BatchOpenedPointsHistoryID] [uniqueidentifier] NULL,
        [BatchOpenedBalance] [float] NOT NULL DEFAULT 0,
        [BatchClosed] [datetime] NULL,
        [BatchClosedTransacionID] [int] NULL,
        [BatchClosedPointsHistoryID] [uniqueidentifier] NULL,
        [BatchClosedBalance] [float] NULL,
        [BatchComment] [nvarchar](255) NULL)
IF NOT EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_PointsHistory')
    CREATE TABLE [dbo].[RHL_PointsHistory] (
        [ID] [uniqueidentifier] NOT NULL PRIMARY KEY,
        [LoyaltyProgramID] [uniqueidentifier] NOT NULL,
        [LoyaltyBatchID] [uniqueidentifier] NULL,
        [TransactionNumber] [int] NOT NULL DEFAULT 0,
        [AccountNumber] [nvarchar](50) NOT NULL DEFAULT '',
        [StoreNumber] [int] NOT NULL DEFAULT 0,
        [DateTime] [datetime] NULL,
        [PointsCollected] [float] NOT NULL DEFAULT 0)
IF NOT EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_PointsHistoryEntry')
    CREATE TABLE [dbo].[RHL_PointsHistoryEntry] (
        [ID] [uniqueidentifier] NOT NULL PRIMARY KEY,
        [PointsHistoryID] [uniqueidentifier] NOT NULL,
        [ItemID] [int] NOT NULL DEFAULT 0,
        [SalePrice] [money] NOT NULL DEFAULT 0,
        [Quantity] [float] NOT NULL DEFAULT 0,
        [PointsTotal] [float] NOT NULL DEFAULT 0,
        [AppliedRuleSet] [nvarchar](max) NULL)
IF NOT EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_PointsTotal')
    CREATE TABLE [dbo].[RHL_PointsTotal] (
        [ID] [uniqueidentifier] NOT NULL PRIMARY KEY DEFAULT NEWID(),
        [AccountNumber] [nvarchar](50) NOT NULL DEFAULT '',
        [LoyaltyProgramID] [uniqueidentifier] NOT NULL,
        [PointsRunning] [float] NOT NULL DEFAULT 0)
IF NOT EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_LoyaltyReports')
    CREATE TABLE [dbo].[RHL_LoyaltyReports] (
        [ID] [uniqueidentifier] NOT NULL PRIMARY KEY,
        [AccountNumber] [nvarchar](50) NOT NULL DEFAULT '',
        [LoyaltyProgramID] [uniqueidentifier] NOT NULL,
        [Points] [float] NOT NULL DEFAULT 0,
        [Remain] [float] NOT NULL DEFAULT 0,
        [Eligible] [bit] NOT NULL DEFAULT 0)
