-- The loyalty tables (RHL_*) dropped where they stand, before the store's loyalty data is replaced
-- with central's (the configuration tab's download); CreateTable.sql of the common library makes
-- them again. Run as one batch.
IF EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_Loyalty')
    DROP TABLE [dbo].[RHL_Loyalty]
IF EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_LoyaltyEntry')
    DROP TABLE [dbo].[RHL_LoyaltyEntry]
IF EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_CollectionSchedule')
    DROP TABLE [dbo].[RHL_CollectionSchedule]
IF EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_CollectionScheduleEntry')
    DROP TABLE [dbo].[RHL_CollectionScheduleEntry]
IF EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_RedemptionSchedule')
    DROP TABLE [dbo].[RHL_RedemptionSchedule]
IF EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_RedemptionScheduleEntry')
    DROP TABLE [dbo].[RHL_RedemptionScheduleEntry]
IF EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_Accelerator')
    DROP TABLE [dbo].[RHL_Accelerator]
IF EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_AcceleratorEntry')
    DROP TABLE [dbo].[RHL_AcceleratorEntry]
IF EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_CustomerGroup')
    DROP TABLE [dbo].[RHL_CustomerGroup]
IF EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_CustomerGroupEntry')
    DROP TABLE [dbo].[RHL_CustomerGroupEntry]
IF EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_IncentiveGroup')
    DROP TABLE [dbo].[RHL_IncentiveGroup]
IF EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_IncentiveGroupEntry')
    DROP TABLE [dbo].[RHL_IncentiveGroupEntry]
IF EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_LoyaltyBatch')
    DROP TABLE [dbo].[RHL_LoyaltyBatch]
IF EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_PointsHistory')
    DROP TABLE [dbo].[RHL_PointsHistory]
IF EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_PointsHistoryEntry')
    DROP TABLE [dbo].[RHL_PointsHistoryEntry]
IF EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_PointsTotal')
    DROP TABLE [dbo].[RHL_PointsTotal]
IF EXISTS (SELECT * FROM sys.tables WHERE name = 'RHL_LoyaltyReports')
    DROP TABLE [dbo].[RHL_LoyaltyReports]
