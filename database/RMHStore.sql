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
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SyncGuid] [uniqueidentifier] NULL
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
-- The tables and columns of the sales engine (026): each factory's table with the columns its model
-- maps (DataMapping writes and reads a model's properties by column name), DBTimeStamp on the
-- tables the engine caches. The store tables above get the engine's columns appended.
CREATE TABLE [dbo].[RR_AppData] (
    [ID] [int] NOT NULL DEFAULT 0,
    [Number] [int] NOT NULL DEFAULT 0,
    [Text] [nvarchar](max) NULL,
    [Data] [nvarchar](max) NULL
);
CREATE TABLE [dbo].[DailySales] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Date] [datetime] NOT NULL DEFAULT GETDATE(),
    [TypeID] [int] NOT NULL DEFAULT 0,
    [Total] [money] NOT NULL DEFAULT 0,
    [StoreID] [int] NOT NULL DEFAULT 0,
    [Type] [int] NOT NULL DEFAULT 0
);
CREATE TABLE [dbo].[DropPayout] (
    [Amount] [real] NOT NULL DEFAULT 0,
    [BatchNumber] [int] NOT NULL DEFAULT 0,
    [CashierID] [int] NOT NULL DEFAULT 0,
    [Comment] [nvarchar](max) NULL,
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ReasonCodeID] [int] NOT NULL DEFAULT 0,
    [Recipient] [nvarchar](255) NULL,
    [StoreID] [int] NOT NULL DEFAULT 0,
    [Time] [datetime] NOT NULL DEFAULT GETDATE()
);
CREATE TABLE [dbo].[InventoryOffline] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [StoreID] [int] NOT NULL DEFAULT 0,
    [ItemID] [int] NOT NULL DEFAULT 0,
    [DetailID] [int] NOT NULL DEFAULT 0,
    [ReasonCodeID] [int] NOT NULL DEFAULT 0,
    [Quantity] [real] NOT NULL DEFAULT 0,
    [Comment] [nvarchar](max) NULL,
    [PurchaseOrderID] [int] NOT NULL DEFAULT 0,
    [Date] [datetime] NOT NULL DEFAULT GETDATE()
);
CREATE TABLE [dbo].[InventoryTransferLog] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ItemID] [int] NOT NULL DEFAULT 0,
    [DetailID] [int] NOT NULL DEFAULT 0,
    [Quantity] [real] NOT NULL DEFAULT 0,
    [DateTransferred] [datetime] NOT NULL DEFAULT GETDATE(),
    [StoreID] [int] NOT NULL DEFAULT 0,
    [ReferenceID] [int] NOT NULL DEFAULT 0,
    [ReasonCodeID] [int] NOT NULL DEFAULT 0,
    [CashierID] [int] NOT NULL DEFAULT 0,
    [Type] [int] NOT NULL DEFAULT 0,
    [ReferenceEntryID] [int] NOT NULL DEFAULT 0,
    [Cost] [real] NOT NULL DEFAULT 0,
    [BatchNumber] [int] NOT NULL DEFAULT 0,
    [ComputedQuantity] [real] NOT NULL DEFAULT 0
);
CREATE TABLE [dbo].[ItemMessage] (
    [AgeLimit] [smallint] NOT NULL DEFAULT 0,
    [HQID] [int] NOT NULL DEFAULT 0,
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Message] [nvarchar](255) NULL,
    [Title] [nvarchar](255) NULL,
    [DBTimeStamp] [timestamp]
);
CREATE TABLE [dbo].[ItemReserve] (
    [ItemID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [EntryKey] [nvarchar](255) NULL,
    [QuantityReserved] [float] NOT NULL DEFAULT 0
);
CREATE TABLE [dbo].[ItemValueLog] (
    [AmountType] [nvarchar](255) NULL,
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ItemID] [int] NOT NULL DEFAULT 0,
    [LastUpdated] [datetime] NOT NULL DEFAULT GETDATE(),
    [NewAmount] [float] NOT NULL DEFAULT 0,
    [OldAmount] [float] NOT NULL DEFAULT 0,
    [StoreID] [int] NOT NULL DEFAULT 0,
    [DBTimeStamp] [timestamp]
);
CREATE TABLE [dbo].[Message] (
    [DateRead] [datetime] NOT NULL DEFAULT GETDATE(),
    [DateSent] [datetime] NOT NULL DEFAULT GETDATE(),
    [Deleted] [bit] NOT NULL DEFAULT 0,
    [FromCashierID] [int] NOT NULL DEFAULT 0,
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [StoreID] [int] NOT NULL DEFAULT 0,
    [Text] [nvarchar](max) NULL,
    [Title] [nvarchar](255) NULL,
    [ToCashierID] [int] NOT NULL DEFAULT 0
);
CREATE TABLE [dbo].[NetDisplayChannel] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ShowCurrentItem] [bit] NOT NULL DEFAULT 0,
    [Name] [nvarchar](255) NULL,
    [LastUpdated] [datetime] NOT NULL DEFAULT GETDATE(),
    [DBTimeStamp] [timestamp]
);
CREATE TABLE [dbo].[NetDisplayURL] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ChannelID] [int] NOT NULL DEFAULT 0,
    [URL] [nvarchar](255) NULL,
    [Seconds] [int] NOT NULL DEFAULT 0,
    [OrderPosition] [int] NOT NULL DEFAULT 0,
    [LastUpdated] [datetime] NOT NULL DEFAULT GETDATE(),
    [DBTimeStamp] [timestamp]
);
CREATE TABLE [dbo].[NonTenderTransaction] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [StoreID] [int] NOT NULL DEFAULT 0,
    [TransactionType] [int] NOT NULL DEFAULT 0,
    [BatchNumber] [int] NOT NULL DEFAULT 0,
    [Time] [datetime] NOT NULL DEFAULT GETDATE(),
    [CashierID] [int] NOT NULL DEFAULT 0,
    [Comment] [nvarchar](max) NULL,
    [ReasonCodeID] [int] NOT NULL DEFAULT 0,
    [ItemID] [int] NOT NULL DEFAULT 0
);
CREATE TABLE [dbo].[OrderEntry] (
    [Cost] [money] NOT NULL DEFAULT 0,
    [StoreID] [int] NOT NULL DEFAULT 0,
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [OrderID] [int] NOT NULL DEFAULT 0,
    [ItemID] [int] NOT NULL DEFAULT 0,
    [FullPrice] [money] NOT NULL DEFAULT 0,
    [BasePrice] [money] NOT NULL DEFAULT 0,
    [PriceSource] [int] NOT NULL DEFAULT 0,
    [Price] [money] NOT NULL DEFAULT 0,
    [QuantityOnOrder] [float] NOT NULL DEFAULT 0,
    [SalesRepID] [int] NOT NULL DEFAULT 0,
    [Taxable] [int] NOT NULL DEFAULT 0,
    [DetailID] [int] NOT NULL DEFAULT 0,
    [Description] [nvarchar](255) NULL,
    [QuantityRTD] [float] NOT NULL DEFAULT 0,
    [LastUpdated] [datetime] NOT NULL DEFAULT GETDATE(),
    [Comment] [nvarchar](max) NULL,
    [DiscountReasonCodeID] [int] NOT NULL DEFAULT 0,
    [ReturnReasonCodeID] [int] NOT NULL DEFAULT 0,
    [TaxChangeReasonCodeID] [int] NOT NULL DEFAULT 0,
    [TransactionTime] [datetime] NULL,
    [IsAddMoney] [bit] NOT NULL DEFAULT 0,
    [VoucherID] [int] NOT NULL DEFAULT 0,
    [IsRecallWorkOrder] [bit] NOT NULL DEFAULT 0,
    [ExtendedDescription] [nvarchar](255) NULL
);
CREATE TABLE [dbo].[Order] (
    [StoreID] [int] NOT NULL DEFAULT 0,
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Closed] [bit] NOT NULL DEFAULT 0,
    [Time] [datetime] NOT NULL DEFAULT GETDATE(),
    [Type] [int] NOT NULL DEFAULT 0,
    [Comment] [nvarchar](max) NULL,
    [CustomerID] [int] NOT NULL DEFAULT 0,
    [ShipToID] [int] NOT NULL DEFAULT 0,
    [DepositOverride] [bit] NOT NULL DEFAULT 0,
    [Deposit] [money] NOT NULL DEFAULT 0,
    [AdditionalDeposit] [money] NOT NULL DEFAULT 0,
    [Tax] [money] NOT NULL DEFAULT 0,
    [Total] [money] NOT NULL DEFAULT 0,
    [LastUpdated] [datetime] NOT NULL DEFAULT GETDATE(),
    [ExpirationOrDueDate] [datetime] NOT NULL DEFAULT GETDATE(),
    [Taxable] [bit] NOT NULL DEFAULT 0,
    [SalesRepID] [int] NOT NULL DEFAULT 0,
    [ReferenceNumber] [nvarchar](255) NULL,
    [ShippingChargeOnOrder] [money] NOT NULL DEFAULT 0,
    [ShippingChargeOverride] [bit] NOT NULL DEFAULT 0,
    [ShippingServiceID] [int] NOT NULL DEFAULT 0,
    [ShippingTrackingNumber] [nvarchar](255) NULL,
    [ShippingNotes] [nvarchar](max) NULL,
    [ReasonCodeID] [int] NOT NULL DEFAULT 0,
    [ExchangeID] [int] NOT NULL DEFAULT 0,
    [ChannelType] [int] NOT NULL DEFAULT 0,
    [DefaultDiscountReasonCodeID] [int] NOT NULL DEFAULT 0,
    [DefaultReturnReasonCodeID] [int] NOT NULL DEFAULT 0,
    [DefaultTaxChangeReasonCodeID] [int] NOT NULL DEFAULT 0
);
CREATE TABLE [dbo].[OrderHistory] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [StoreID] [int] NOT NULL DEFAULT 0,
    [BatchNumber] [int] NOT NULL DEFAULT 0,
    [Date] [datetime] NOT NULL DEFAULT GETDATE(),
    [OrderID] [int] NOT NULL DEFAULT 0,
    [CashierID] [int] NOT NULL DEFAULT 0,
    [DeltaDeposit] [money] NOT NULL DEFAULT 0,
    [TransactionNumber] [int] NOT NULL DEFAULT 0,
    [Comment] [nvarchar](max) NULL
);
CREATE TABLE [dbo].[Payment] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [BatchNumber] [int] NOT NULL DEFAULT 0,
    [CashierID] [int] NOT NULL DEFAULT 0,
    [StoreID] [int] NOT NULL DEFAULT 0,
    [CustomerID] [int] NOT NULL DEFAULT 0,
    [Time] [datetime] NOT NULL DEFAULT GETDATE(),
    [Amount] [money] NOT NULL DEFAULT 0,
    [Comment] [nvarchar](max) NULL
);
CREATE TABLE [dbo].[Schedule] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [HQID] [int] NOT NULL DEFAULT 0,
    [Description] [nvarchar](255) NULL,
    [Increment] [int] NOT NULL DEFAULT 0,
    [DBTimeStamp] [timestamp]
);
CREATE TABLE [dbo].[ScheduleSegment] (
    [EndDay] [int] NOT NULL DEFAULT 0,
    [EndTime] [datetime] NOT NULL DEFAULT GETDATE(),
    [HQID] [int] NOT NULL DEFAULT 0,
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ScheduleID] [int] NOT NULL DEFAULT 0,
    [StartDay] [int] NOT NULL DEFAULT 0,
    [StartTime] [datetime] NOT NULL DEFAULT GETDATE()
);
CREATE TABLE [dbo].[Supplier] (
    [AccountNumber] [nvarchar](255) NULL,
    [Address1] [nvarchar](255) NULL,
    [Address2] [nvarchar](255) NULL,
    [City] [nvarchar](255) NULL,
    [Code] [nvarchar](255) NULL,
    [ContactName] [nvarchar](255) NULL,
    [Country] [nvarchar](255) NULL,
    [CurrencyID] [int] NOT NULL DEFAULT 0,
    [CustomDate1] [datetime] NULL,
    [CustomDate2] [datetime] NULL,
    [CustomDate3] [datetime] NULL,
    [CustomDate4] [datetime] NULL,
    [CustomDate5] [datetime] NULL,
    [CustomNumber1] [float] NOT NULL DEFAULT 0,
    [CustomNumber2] [float] NOT NULL DEFAULT 0,
    [CustomNumber3] [float] NOT NULL DEFAULT 0,
    [CustomNumber4] [float] NOT NULL DEFAULT 0,
    [CustomNumber5] [float] NOT NULL DEFAULT 0,
    [CustomText1] [nvarchar](max) NULL,
    [CustomText2] [nvarchar](max) NULL,
    [CustomText3] [nvarchar](max) NULL,
    [CustomText4] [nvarchar](max) NULL,
    [CustomText5] [nvarchar](max) NULL,
    [EmailAddress] [nvarchar](255) NULL,
    [FaxNumber] [nvarchar](255) NULL,
    [HQID] [int] NOT NULL DEFAULT 0,
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LastUpdated] [datetime] NOT NULL DEFAULT GETDATE(),
    [Notes] [nvarchar](max) NULL,
    [PhoneNumber] [nvarchar](255) NULL,
    [State] [nvarchar](255) NULL,
    [SupplierName] [nvarchar](255) NULL,
    [TaxNumber] [nvarchar](255) NULL,
    [Terms] [nvarchar](255) NULL,
    [WebPageAddress] [nvarchar](255) NULL,
    [Zip] [nvarchar](255) NULL,
    [DBTimeStamp] [timestamp]
);
CREATE TABLE [dbo].[TenderDenominations] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [TenderID] [int] NOT NULL DEFAULT 0,
    [Description] [nvarchar](255) NULL,
    [Value] [money] NOT NULL DEFAULT 0,
    [DBTimeStamp] [timestamp]
);
CREATE TABLE [dbo].[TransactionHold] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [StoreID] [int] NOT NULL DEFAULT 0,
    [TransactionType] [int] NOT NULL DEFAULT 0,
    [HoldComment] [nvarchar](max) NULL,
    [RecallID] [int] NOT NULL DEFAULT 0,
    [Comment] [nvarchar](max) NULL,
    [PriceLevel] [int] NOT NULL DEFAULT 0,
    [DiscountMethod] [int] NOT NULL DEFAULT 0,
    [DiscountPercent] [float] NOT NULL DEFAULT 0,
    [Taxable] [bit] NOT NULL DEFAULT 0,
    [CustomerID] [int] NOT NULL DEFAULT 0,
    [DeltaDeposit] [money] NOT NULL DEFAULT 0,
    [DepositOverride] [bit] NOT NULL DEFAULT 0,
    [DepositPrevious] [money] NOT NULL DEFAULT 0,
    [PaymentsPrevious] [money] NOT NULL DEFAULT 0,
    [TaxPrevious] [money] NOT NULL DEFAULT 0,
    [SalesRepID] [int] NOT NULL DEFAULT 0,
    [ShipToID] [int] NOT NULL DEFAULT 0,
    [TransactionTime] [datetime] NOT NULL DEFAULT GETDATE(),
    [ExpirationOrDueDate] [datetime] NOT NULL DEFAULT GETDATE(),
    [ReturnMode] [bit] NOT NULL DEFAULT 0,
    [ReferenceNumber] [nvarchar](255) NULL,
    [ShippingChargePurchased] [money] NOT NULL DEFAULT 0,
    [ShippingChargeOverride] [bit] NOT NULL DEFAULT 0,
    [ShippingServiceID] [int] NOT NULL DEFAULT 0,
    [ShippingTrackingNumber] [nvarchar](255) NULL,
    [ShippingNotes] [nvarchar](max) NULL,
    [ReasonCodeID] [int] NOT NULL DEFAULT 0,
    [ExchangeID] [int] NOT NULL DEFAULT 0,
    [ChannelType] [int] NOT NULL DEFAULT 0,
    [DefaultDiscountReasonCodeID] [int] NOT NULL DEFAULT 0,
    [DefaultReturnReasonCodeID] [int] NOT NULL DEFAULT 0,
    [DefaultTaxChangeReasonCodeID] [int] NOT NULL DEFAULT 0,
    [BatchNumber] [int] NOT NULL DEFAULT 0
);
CREATE TABLE [dbo].[VoucherEntry] (
    [Amount] [money] NOT NULL DEFAULT 0,
    [Date] [datetime] NOT NULL DEFAULT GETDATE(),
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [StoreID] [int] NOT NULL DEFAULT 0,
    [TenderEntryID] [int] NOT NULL DEFAULT 0,
    [TransactionEntryID] [int] NOT NULL DEFAULT 0,
    [TransactionNumber] [int] NOT NULL DEFAULT 0,
    [VoucherID] [int] NOT NULL DEFAULT 0,
    [voucheronlineID] [int] NOT NULL DEFAULT 0,
    [ItemID] [int] NOT NULL DEFAULT 0
);
CREATE TABLE [dbo].[VoucherFormatNumber] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ItemID] [int] NOT NULL DEFAULT 0,
    [SeedNumber] [int] NOT NULL DEFAULT 0
);
ALTER TABLE [dbo].[Alias] ADD
    [ItemID] [int] NOT NULL DEFAULT 0,
    [Alias] [nvarchar](255) NULL,
    [DBTimeStamp] [timestamp];
ALTER TABLE [dbo].[Batch] ADD
    [CustomerDepositMade] [money] NOT NULL DEFAULT 0,
    [CustomerDepositRedeemed] [money] NOT NULL DEFAULT 0,
    [LastUpdated] [datetime] NOT NULL DEFAULT GETDATE(),
    [StoreID] [int] NOT NULL DEFAULT 0,
    [Status] [int] NOT NULL DEFAULT 0,
    [RegisterID] [int] NOT NULL DEFAULT 0,
    [Register_Description] [nvarchar](255) NULL,
    [OpeningTime] [datetime] NULL,
    [ClosingTime] [datetime] NULL,
    [OpeningTotal] [money] NOT NULL DEFAULT 0,
    [ClosingTotal] [money] NOT NULL DEFAULT 0,
    [Sales] [money] NOT NULL DEFAULT 0,
    [Returns] [money] NOT NULL DEFAULT 0,
    [Tax] [money] NOT NULL DEFAULT 0,
    [SalesPlusTax] [money] NOT NULL DEFAULT 0,
    [Commission] [money] NOT NULL DEFAULT 0,
    [PaidOut] [money] NOT NULL DEFAULT 0,
    [Dropped] [money] NOT NULL DEFAULT 0,
    [PaidOnAccount] [money] NOT NULL DEFAULT 0,
    [PaidToAccount] [money] NOT NULL DEFAULT 0,
    [CustomerCount] [int] NOT NULL DEFAULT 0,
    [NoSalesCount] [int] NOT NULL DEFAULT 0,
    [AbortedTransCount] [int] NOT NULL DEFAULT 0,
    [TotalTendered] [money] NOT NULL DEFAULT 0,
    [TotalChange] [money] NOT NULL DEFAULT 0,
    [Discounts] [money] NOT NULL DEFAULT 0,
    [CostOfGoods] [money] NOT NULL DEFAULT 0,
    [LayawayPaid] [money] NOT NULL DEFAULT 0,
    [LayawayClosed] [money] NOT NULL DEFAULT 0,
    [Shipping] [money] NOT NULL DEFAULT 0,
    [TenderRoundingError] [money] NOT NULL DEFAULT 0,
    [DebitSurcharge] [money] NOT NULL DEFAULT 0,
    [CashBackSurcharge] [money] NOT NULL DEFAULT 0,
    [Vouchers] [money] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[Cashier] ADD
    [HQID] [int] NOT NULL DEFAULT 0,
    [StoreID] [int] NOT NULL DEFAULT 0,
    [Password] [nvarchar](255) NULL,
    [MaximumDiscountAmount] [money] NOT NULL DEFAULT 0,
    [FloorLimit] [money] NOT NULL DEFAULT 0,
    [ReturnLimit] [money] NOT NULL DEFAULT 0,
    [CashDrawerNumber] [smallint] NOT NULL DEFAULT 0,
    [SecurityLevel] [smallint] NOT NULL DEFAULT 0,
    [Privileges] [int] NOT NULL DEFAULT 0,
    [EmailAddress] [nvarchar](255) NULL,
    [FailedLogonAttempts] [int] NOT NULL DEFAULT 0,
    [MaxOverShortAmount] [money] NOT NULL DEFAULT 0,
    [MaxOverShortPercent] [float] NOT NULL DEFAULT 0,
    [OverShortLimitType] [int] NOT NULL DEFAULT 0,
    [Telephone] [nvarchar](255) NULL,
    [PasswordChangedDate] [datetime] NULL,
    [PasswordResetFlag] [bit] NOT NULL DEFAULT 0,
    [Inactive] [bit] NOT NULL DEFAULT 0,
    [POSTaskpad] [int] NOT NULL DEFAULT 0,
    [MaximumDiscountPercent] [money] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[Category] ADD
    [HQID] [int] NOT NULL DEFAULT 0,
    [DepartmentID] [int] NOT NULL DEFAULT 0,
    [Name] [nvarchar](255) NULL,
    [Code] [nvarchar](255) NULL,
    [DBTimeStamp] [timestamp];
ALTER TABLE [dbo].[Configuration] ADD
    [AccountDefaultID] [int] NOT NULL DEFAULT 0,
    [AccountMonthlyClosingDay] [smallint] NOT NULL DEFAULT 0,
    [CostUpdateMethod] [int] NOT NULL DEFAULT 0,
    [HQCreationDate] [datetime] NULL,
    [LastBackupMessage] [datetime] NULL,
    [LastUpdated] [datetime] NOT NULL DEFAULT GETDATE(),
    [LayawayDeposit] [float] NOT NULL DEFAULT 0,
    [LimitItem] [float] NOT NULL DEFAULT 0,
    [LimitPurchase] [money] NOT NULL DEFAULT 0,
    [LimitTimeFrame] [int] NOT NULL DEFAULT 0,
    [LimitType] [int] NOT NULL DEFAULT 0,
    [SerialNumber] [nvarchar](255) NULL,
    [StoreCountry] [nvarchar](255) NULL,
    [StoreID] [int] NOT NULL DEFAULT 0,
    [StoreState] [nvarchar](255) NULL,
    [SyncID] [int] NOT NULL DEFAULT 0,
    [TaxSystem] [int] NOT NULL DEFAULT 0,
    [VATRegistrationNumber] [nvarchar](255) NULL,
    [StoreName] [nvarchar](255) NULL,
    [StoreAddress1] [nvarchar](255) NULL,
    [StoreAddress2] [nvarchar](255) NULL,
    [StoreCity] [nvarchar](255) NULL,
    [StoreZip] [nvarchar](255) NULL,
    [StorePhone] [nvarchar](255) NULL,
    [StoreFax] [nvarchar](255) NULL,
    [QuoteExpirationDays] [smallint] NOT NULL DEFAULT 0,
    [BackOrderExpirationDays] [smallint] NOT NULL DEFAULT 0,
    [LayawayExpirationDays] [smallint] NOT NULL DEFAULT 0,
    [WorkOrderDueDays] [smallint] NOT NULL DEFAULT 0,
    [LayawayFee] [money] NOT NULL DEFAULT 0,
    [ReceiptCount] [int] NOT NULL DEFAULT 0,
    [ReceiptCount2] [int] NOT NULL DEFAULT 0,
    [EDCTimeout] [int] NOT NULL DEFAULT 0,
    [WorkOrderDeposit] [float] NOT NULL DEFAULT 0,
    [PriceCalculationRule] [int] NOT NULL DEFAULT 0,
    [Options] [int] NOT NULL DEFAULT 0,
    [StoreEmail] [nvarchar](255) NULL,
    [TaxBasis] [int] NOT NULL DEFAULT 0,
    [TaxField] [int] NOT NULL DEFAULT 0,
    [ItemTaxID] [int] NOT NULL DEFAULT 0,
    [DefaultTenderID] [int] NOT NULL DEFAULT 0,
    [Options2] [int] NOT NULL DEFAULT 0,
    [VoucherExpirationDays] [int] NOT NULL DEFAULT 0,
    [EnableGlobalCustomers] [bit] NOT NULL DEFAULT 0,
    [DefaultGlobalCustomer] [bit] NOT NULL DEFAULT 0,
    [SoftwareValidation1] [nvarchar](255) NULL,
    [SoftwareValidation2] [nvarchar](255) NULL,
    [SoftwareValidation3] [nvarchar](255) NULL,
    [SoftwareValidation4] [nvarchar](255) NULL,
    [SoftwareValidation5] [nvarchar](255) NULL,
    [VATDetailID] [nvarchar](255) NULL,
    [Options3] [int] NOT NULL DEFAULT 0,
    [Options4] [int] NOT NULL DEFAULT 0,
    [NextAutoAccountNumber] [int] NOT NULL DEFAULT 0,
    [AccountingInterface] [int] NOT NULL DEFAULT 0,
    [BillPostingAccount] [nvarchar](255) NULL,
    [AccountingFilename] [nvarchar](255) NULL,
    [AccountingCompany] [nvarchar](255) NULL,
    [PasswordExpireCheck] [bit] NOT NULL DEFAULT 0,
    [PasswordWillExpire] [int] NOT NULL DEFAULT 0,
    [ReminderPeriod] [int] NOT NULL DEFAULT 0,
    [KeepPasswordHistory] [int] NOT NULL DEFAULT 0,
    [AccountLockedCheck] [bit] NOT NULL DEFAULT 0,
    [LockOutAttempts] [int] NOT NULL DEFAULT 0,
    [LockOutPeriod] [int] NOT NULL DEFAULT 0,
    [ComplexityRequired] [bit] NOT NULL DEFAULT 0,
    [PasswordLength] [int] NOT NULL DEFAULT 0,
    [NoOfUpperCase] [int] NOT NULL DEFAULT 0,
    [NoOfNumeric] [int] NOT NULL DEFAULT 0,
    [NoOfSpecialChar] [int] NOT NULL DEFAULT 0,
    [DefaultDistributionMethod] [int] NOT NULL DEFAULT 0,
    [UseLandedCost] [bit] NOT NULL DEFAULT 0,
    [BackorderDeposit] [float] NOT NULL DEFAULT 0,
    [NumberFormat] [nvarchar](255) NULL,
    [NextNumber] [nvarchar](255) NULL,
    [useAutonumberConfig] [bit] NOT NULL DEFAULT 0,
    [DoNotAllowNegativeTendering] [bit] NOT NULL DEFAULT 0,
    [CodeRandomWeightEAN13] [nvarchar](255) NULL;
ALTER TABLE [dbo].[Currency] ADD
    [HQID] [int] NOT NULL DEFAULT 0,
    [ExchangeRate] [float] NULL,
    [Description] [nvarchar](255) NULL,
    [Code] [nvarchar](255) NULL,
    [LocaleID] [int] NOT NULL DEFAULT 0,
    [DBTimeStamp] [timestamp];
ALTER TABLE [dbo].[CustomButtons] ADD
    [Number] [int] NOT NULL DEFAULT 0,
    [Caption] [nvarchar](255) NULL,
    [Command] [nvarchar](255) NULL,
    [Description] [nvarchar](255) NULL,
    [Picture] [varbinary](max) NULL,
    [Style] [int] NOT NULL DEFAULT 0,
    [DBTimeStamp] [timestamp];
ALTER TABLE [dbo].[Customer] ADD
    [IsARCustomer] [bit] NOT NULL DEFAULT 0,
    [AccountID] [int] NOT NULL DEFAULT 0,
    [PreviousBalance] [money] NOT NULL DEFAULT 0,
    [AccountNumber] [nvarchar](255) NULL,
    [DefaultAccountNumber] [nvarchar](255) NULL,
    [AccountTypeID] [int] NOT NULL DEFAULT 0,
    [Address2] [nvarchar](255) NULL,
    [AssessFinanceCharges] [bit] NOT NULL DEFAULT 0,
    [Company] [nvarchar](255) NULL,
    [Country] [nvarchar](255) NULL,
    [CustomDate1] [datetime] NULL,
    [CustomDate1Caption] [nvarchar](255) NULL,
    [CustomDate2] [datetime] NULL,
    [CustomDate2Caption] [nvarchar](255) NULL,
    [CustomDate3] [datetime] NULL,
    [CustomDate3Caption] [nvarchar](255) NULL,
    [CustomDate4] [datetime] NULL,
    [CustomDate4Caption] [nvarchar](255) NULL,
    [CustomDate5] [datetime] NULL,
    [CustomDate5Caption] [nvarchar](255) NULL,
    [CustomNumber1] [float] NOT NULL DEFAULT 0,
    [CustomNumber1Caption] [nvarchar](255) NULL,
    [CustomNumber2] [float] NOT NULL DEFAULT 0,
    [CustomNumber2Caption] [nvarchar](255) NULL,
    [CustomNumber3] [float] NOT NULL DEFAULT 0,
    [CustomNumber3Caption] [nvarchar](255) NULL,
    [CustomNumber4] [float] NOT NULL DEFAULT 0,
    [CustomNumber4Caption] [nvarchar](255) NULL,
    [CustomNumber5] [float] NOT NULL DEFAULT 0,
    [CustomNumber5Caption] [nvarchar](255) NULL,
    [CustomText1] [nvarchar](max) NULL,
    [CustomText1Caption] [nvarchar](max) NULL,
    [CustomText2] [nvarchar](max) NULL,
    [CustomText2Caption] [nvarchar](max) NULL,
    [CustomText3] [nvarchar](max) NULL,
    [CustomText3Caption] [nvarchar](max) NULL,
    [CustomText4] [nvarchar](max) NULL,
    [CustomText4Caption] [nvarchar](max) NULL,
    [CustomText5] [nvarchar](max) NULL,
    [CustomText5Caption] [nvarchar](max) NULL,
    [GlobalCustomer] [bit] NOT NULL DEFAULT 0,
    [HQID] [int] NOT NULL DEFAULT 0,
    [LastStartingDate] [datetime] NULL,
    [LastClosingDate] [datetime] NULL,
    [LastUpdated] [datetime] NOT NULL DEFAULT GETDATE(),
    [LimitPurchase] [bit] NOT NULL DEFAULT 0,
    [LastClosingBalance] [money] NOT NULL DEFAULT 0,
    [PrimaryShipToID] [int] NOT NULL DEFAULT 0,
    [State] [nvarchar](255) NULL,
    [StoreID] [int] NOT NULL DEFAULT 0,
    [LayawayCustomer] [bit] NOT NULL DEFAULT 0,
    [FirstName] [nvarchar](255) NULL,
    [LastName] [nvarchar](255) NULL,
    [Employee] [bit] NOT NULL DEFAULT 0,
    [Address] [nvarchar](255) NULL,
    [City] [nvarchar](255) NULL,
    [Zip] [nvarchar](255) NULL,
    [AccountBalance] [money] NOT NULL DEFAULT 0,
    [CreditLimit] [money] NOT NULL DEFAULT 0,
    [TotalSales] [money] NOT NULL DEFAULT 0,
    [AccountOpened] [datetime] NOT NULL DEFAULT GETDATE(),
    [LastVisit] [datetime] NOT NULL DEFAULT GETDATE(),
    [TotalVisits] [int] NOT NULL DEFAULT 0,
    [TotalSavings] [money] NOT NULL DEFAULT 0,
    [CurrentDiscount] [real] NOT NULL DEFAULT 0,
    [PriceLevel] [int] NOT NULL DEFAULT 0,
    [TaxExempt] [bit] NOT NULL DEFAULT 0,
    [Notes] [nvarchar](max) NULL,
    [Title] [nvarchar](255) NULL,
    [EmailAddress] [nvarchar](255) NULL,
    [TaxNumber] [nvarchar](255) NULL,
    [PictureName] [nvarchar](255) NULL,
    [DefaultShippingServiceID] [int] NOT NULL DEFAULT 0,
    [PhoneNumber] [nvarchar](255) NULL,
    [FaxNumber] [nvarchar](255) NULL,
    [CashierID] [int] NOT NULL DEFAULT 0,
    [SalesRepID] [int] NOT NULL DEFAULT 0,
    [Vouchers] [money] NOT NULL DEFAULT 0,
    [IsOverridedTransactionDiscount] [bit] NOT NULL DEFAULT 0,
    [IsNewCustomer] [bit] NOT NULL DEFAULT 0,
    [SetShipToManually] [bit] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[Department] ADD
    [HQID] [int] NOT NULL DEFAULT 0,
    [Name] [nvarchar](255) NULL,
    [Code] [nvarchar](255) NULL,
    [DBTimeStamp] [timestamp];
ALTER TABLE [dbo].[ItemClassComponent] ADD
    [ItemClassID] [int] NOT NULL DEFAULT 0,
    [ItemID] [int] NOT NULL DEFAULT 0,
    [Quantity] [real] NOT NULL DEFAULT 0,
    [Detail1] [nvarchar](255) NULL,
    [Detail2] [nvarchar](255) NULL,
    [Detail3] [nvarchar](255) NULL,
    [Price] [real] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[ItemClass] ADD
    [Description] [nvarchar](255) NULL,
    [Dimensions] [int] NOT NULL DEFAULT 0,
    [Title1] [nvarchar](255) NULL,
    [Title2] [nvarchar](255) NULL,
    [Title3] [nvarchar](255) NULL,
    [ClassType] [int] NOT NULL DEFAULT 0,
    [UseComponentPrice] [bit] NOT NULL DEFAULT 0,
    [HQID] [int] NOT NULL DEFAULT 0,
    [ItemLookupCode] [nvarchar](255) NULL,
    [Notes] [nvarchar](max) NULL,
    [DepartmentID] [int] NOT NULL DEFAULT 0,
    [CategoryID] [int] NOT NULL DEFAULT 0,
    [Price] [float] NOT NULL DEFAULT 0,
    [Cost] [float] NOT NULL DEFAULT 0,
    [SupplierID] [int] NOT NULL DEFAULT 0,
    [BarcodeFormat] [int] NOT NULL DEFAULT 0,
    [SubDescription1] [nvarchar](255) NULL,
    [SubDescription2] [nvarchar](255) NULL,
    [SubDescription3] [nvarchar](255) NULL,
    [TaxID] [int] NOT NULL DEFAULT 0,
    [DBTimeStamp] [timestamp];
ALTER TABLE [dbo].[Item] ADD
    [Alias] [nvarchar](255) NULL,
    [AvailableQuantity] [float] NOT NULL DEFAULT 0,
    [CategoryCode] [nvarchar](255) NULL,
    [CategoryName] [nvarchar](255) NULL,
    [DepartmentCode] [nvarchar](255) NULL,
    [DepartmentName] [nvarchar](255) NULL,
    [SubID] [nvarchar](255) NULL,
    [Cost] [money] NOT NULL DEFAULT 0,
    [TenderID] [int] NOT NULL DEFAULT 0,
    [IsScaleItem] [bit] NOT NULL DEFAULT 0,
    [BinLocation] [nvarchar](255) NULL,
    [BuydownPrice] [money] NOT NULL DEFAULT 0,
    [BuydownQuantity] [float] NOT NULL DEFAULT 0,
    [CommissionAmount] [money] NOT NULL DEFAULT 0,
    [CommissionMaximum] [money] NOT NULL DEFAULT 0,
    [CommissionMode] [int] NOT NULL DEFAULT 0,
    [CommissionPercentProfit] [real] NOT NULL DEFAULT 0,
    [CommissionPercentSale] [real] NOT NULL DEFAULT 0,
    [FoodStampable] [bit] NOT NULL DEFAULT 0,
    [HQID] [int] NOT NULL DEFAULT 0,
    [ItemNotDiscountable] [bit] NOT NULL DEFAULT 0,
    [LastReceived] [datetime] NULL,
    [LastUpdated] [datetime] NOT NULL DEFAULT GETDATE(),
    [Notes] [nvarchar](max) NULL,
    [SerialNumberCount] [int] NOT NULL DEFAULT 0,
    [TareWeightPercent] [float] NOT NULL DEFAULT 0,
    [MessageID] [int] NOT NULL DEFAULT 0,
    [PriceA] [money] NOT NULL DEFAULT 0,
    [PriceB] [money] NOT NULL DEFAULT 0,
    [PriceC] [money] NOT NULL DEFAULT 0,
    [SalePrice] [money] NOT NULL DEFAULT 0,
    [SaleStartDate] [datetime] NULL,
    [SaleEndDate] [datetime] NULL,
    [QuantityDiscountID] [int] NOT NULL DEFAULT 0,
    [TaxID] [int] NOT NULL DEFAULT 0,
    [ReorderPoint] [float] NOT NULL DEFAULT 0,
    [RestockLevel] [float] NOT NULL DEFAULT 0,
    [TareWeight] [float] NOT NULL DEFAULT 0,
    [SupplierID] [int] NOT NULL DEFAULT 0,
    [TagAlongItem] [int] NOT NULL DEFAULT 0,
    [TagAlongQuantity] [float] NOT NULL DEFAULT 0,
    [ParentItem] [int] NOT NULL DEFAULT 0,
    [ParentQuantity] [float] NOT NULL DEFAULT 0,
    [BarcodeFormat] [int] NOT NULL DEFAULT 0,
    [PriceLowerBound] [money] NOT NULL DEFAULT 0,
    [PriceUpperBound] [money] NOT NULL DEFAULT 0,
    [LastSold] [datetime] NULL,
    [ExtendedDescription] [nvarchar](255) NULL,
    [SubDescription1] [nvarchar](255) NULL,
    [SubDescription2] [nvarchar](255) NULL,
    [SubDescription3] [nvarchar](255) NULL,
    [UnitOfMeasure] [nvarchar](255) NULL,
    [SubCategoryID] [int] NOT NULL DEFAULT 0,
    [QuantityEntryNotAllowed] [bit] NOT NULL DEFAULT 0,
    [PriceMustBeEntered] [bit] NOT NULL DEFAULT 0,
    [BlockSalesReason] [nvarchar](255) NULL,
    [BlockSalesAfterDate] [datetime] NULL,
    [Weight] [float] NOT NULL DEFAULT 0,
    [Taxable] [bit] NOT NULL DEFAULT 0,
    [BlockSalesBeforeDate] [datetime] NULL,
    [LastCost] [money] NOT NULL DEFAULT 0,
    [ReplacementCost] [money] NOT NULL DEFAULT 0,
    [WebItem] [bit] NOT NULL DEFAULT 0,
    [BlockSalesType] [int] NOT NULL DEFAULT 0,
    [BlockSalesScheduleID] [int] NOT NULL DEFAULT 0,
    [SaleType] [int] NOT NULL DEFAULT 0,
    [SaleScheduleID] [int] NOT NULL DEFAULT 0,
    [Consignment] [bit] NOT NULL DEFAULT 0,
    [LastCounted] [datetime] NULL,
    [DoNotOrder] [bit] NOT NULL DEFAULT 0,
    [MSRP] [money] NOT NULL DEFAULT 0,
    [DateCreated] [datetime] NOT NULL DEFAULT GETDATE(),
    [Content] [nvarchar](255) NULL,
    [UsuallyShip] [nvarchar](255) NULL,
    [NumberFormat] [nvarchar](255) NULL,
    [ItemCannotBeRet] [bit] NULL,
    [IsAutogenerated] [bit] NULL,
    [IsGlobalvoucher] [bit] NOT NULL DEFAULT 0,
    [DeleteZeroBalanceEntry] [bit] NULL,
    [Detail1] [nvarchar](255) NULL,
    [Detail2] [nvarchar](255) NULL,
    [Detail3] [nvarchar](255) NULL,
    [ComponentPrice] [money] NOT NULL DEFAULT 0,
    [ComponentQuantity] [float] NOT NULL DEFAULT 0,
    [IsUseComponentPrice] [bit] NOT NULL DEFAULT 0,
    [KitQuantity] [float] NOT NULL DEFAULT 0,
    [WholeNumber] [bit] NOT NULL DEFAULT 0,
    [IsCustomerDiscount] [bit] NOT NULL DEFAULT 0,
    [PriceDiscountA] [money] NOT NULL DEFAULT 0,
    [PriceDiscountB] [money] NOT NULL DEFAULT 0,
    [PriceDiscountC] [money] NOT NULL DEFAULT 0,
    [ExtendedPropertyXML] [nvarchar](max) NULL,
    [DBTimeStamp] [timestamp],
    [IsAssemblyItem] [bit] NOT NULL DEFAULT 0,
    [IsRandomWeightItem] [bit] NOT NULL DEFAULT 0,
    [IsRandomWeightItemWithEvenPrice] [bit] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[ItemTax] ADD
    [HQID] [int] NOT NULL DEFAULT 0,
    [Description] [nvarchar](255) NULL,
    [Options] [int] NOT NULL DEFAULT 0,
    [ComputeTaxOnPriceMinusCost] [bit] NOT NULL DEFAULT 0,
    [ComputeTaxOnCostInsteadOfPrice] [bit] NOT NULL DEFAULT 0,
    [ComputeTaxOnItemWeightInsteadOfPrice] [bit] NOT NULL DEFAULT 0,
    [TaxID01] [int] NOT NULL DEFAULT 0,
    [ShowOnReceipt01] [bit] NOT NULL DEFAULT 0,
    [TaxID02] [int] NOT NULL DEFAULT 0,
    [ShowOnReceipt02] [bit] NOT NULL DEFAULT 0,
    [TaxID03] [int] NOT NULL DEFAULT 0,
    [ShowOnReceipt03] [bit] NOT NULL DEFAULT 0,
    [TaxID04] [int] NOT NULL DEFAULT 0,
    [ShowOnReceipt04] [bit] NOT NULL DEFAULT 0,
    [TaxID05] [int] NOT NULL DEFAULT 0,
    [ShowOnReceipt05] [bit] NOT NULL DEFAULT 0,
    [TaxID06] [int] NOT NULL DEFAULT 0,
    [ShowOnReceipt06] [bit] NOT NULL DEFAULT 0,
    [TaxID07] [int] NOT NULL DEFAULT 0,
    [ShowOnReceipt07] [bit] NOT NULL DEFAULT 0,
    [TaxID08] [int] NOT NULL DEFAULT 0,
    [ShowOnReceipt08] [bit] NOT NULL DEFAULT 0,
    [TaxID09] [int] NOT NULL DEFAULT 0,
    [ShowOnReceipt09] [bit] NOT NULL DEFAULT 0,
    [TaxID10] [int] NOT NULL DEFAULT 0,
    [ShowOnReceipt10] [bit] NOT NULL DEFAULT 0,
    [Code] [nvarchar](255) NULL,
    [TotalTaxPercentage] [real] NOT NULL DEFAULT 0,
    [DBTimeStamp] [timestamp];
ALTER TABLE [dbo].[Journal] ADD
    [JournalID] [int] NOT NULL DEFAULT 0,
    [StoreID] [int] NOT NULL DEFAULT 0,
    [Time] [datetime] NOT NULL DEFAULT GETDATE(),
    [TransactionType] [int] NOT NULL DEFAULT 0,
    [ReferenceID] [int] NOT NULL DEFAULT 0,
    [CashierID] [int] NOT NULL DEFAULT 0,
    [CustomerID] [int] NOT NULL DEFAULT 0,
    [OrderHistoryID] [int] NOT NULL DEFAULT 0,
    [BatchNumber] [int] NOT NULL DEFAULT 0,
    [ReceiptText] [nvarchar](max) NULL,
    [Compressed] [bit] NOT NULL DEFAULT 0,
    [ReceiptCompressed] [varbinary](max) NULL,
    [PrinterNumber] [nvarchar](255) NULL,
    [Register] [int] NOT NULL DEFAULT 0,
    [Receipt] [nvarchar](max) NULL,
    [Number] [nvarchar](255) NULL,
    [Page] [nvarchar](255) NULL,
    [Zoom] [nvarchar](255) NULL,
    [TransactionNumber] [int] NOT NULL DEFAULT 0,
    [CustomerName] [nvarchar](255) NULL,
    [Total] [money] NOT NULL DEFAULT 0,
    [AccountNumber] [nvarchar](255) NULL,
    [RegisterID] [int] NOT NULL DEFAULT 0,
    [IsGift] [bit] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[Kit] ADD
    [KitItemID] [int] NOT NULL DEFAULT 0,
    [ComponentItemID] [int] NOT NULL DEFAULT 0,
    [Quantity] [float] NOT NULL DEFAULT 0,
    [DBTimeStamp] [timestamp];
ALTER TABLE [dbo].[PoleDisplayMessage] ADD
    [Description] [nvarchar](255) NULL,
    [MessageLine1] [nvarchar](255) NULL,
    [EffectLine1] [smallint] NOT NULL DEFAULT 0,
    [UpdateRateLine1] [smallint] NOT NULL DEFAULT 0,
    [DateAndTimeLine1] [bit] NOT NULL DEFAULT 0,
    [ScrollChangeSizeLine1] [smallint] NOT NULL DEFAULT 0,
    [MessageLine2] [nvarchar](255) NULL,
    [EffectLine2] [smallint] NOT NULL DEFAULT 0,
    [UpdateRateLine2] [smallint] NOT NULL DEFAULT 0,
    [DateAndTimeLine2] [bit] NOT NULL DEFAULT 0,
    [ScrollChangeSizeLine2] [smallint] NOT NULL DEFAULT 0,
    [StoreID] [int] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[TransactionEntry] ADD
    [Commission] [money] NOT NULL DEFAULT 0,
    [Cost] [money] NOT NULL DEFAULT 0,
    [FullPrice] [money] NOT NULL DEFAULT 0,
    [StoreID] [int] NOT NULL DEFAULT 0,
    [TransactionNumber] [int] NOT NULL DEFAULT 0,
    [ReferenceNumber] [nvarchar](255) NULL,
    [ItemID] [int] NOT NULL DEFAULT 0,
    [Price] [money] NOT NULL DEFAULT 0,
    [PriceSource] [int] NOT NULL DEFAULT 0,
    [Quantity] [float] NOT NULL DEFAULT 0,
    [SalesRepID] [int] NOT NULL DEFAULT 0,
    [Taxable] [bit] NOT NULL DEFAULT 0,
    [DetailID] [int] NOT NULL DEFAULT 0,
    [Comment] [nvarchar](max) NULL,
    [DiscountReasonCodeID] [int] NOT NULL DEFAULT 0,
    [ReturnReasonCodeID] [int] NOT NULL DEFAULT 0,
    [TaxChangeReasonCodeID] [int] NOT NULL DEFAULT 0,
    [SalesTax] [money] NOT NULL DEFAULT 0,
    [QuantityDiscountID] [int] NOT NULL DEFAULT 0,
    [ItemType] [int] NOT NULL DEFAULT 0,
    [ComputedQuantity] [float] NULL,
    [TransactionTime] [datetime] NULL,
    [IsAddMoney] [bit] NOT NULL DEFAULT 0,
    [VoucherID] [int] NOT NULL DEFAULT 0,
    [QuantityOnOrder] [money] NOT NULL DEFAULT 0,
    [QuantityRTD] [money] NOT NULL DEFAULT 0,
    [QuantityPurchased] [money] NOT NULL DEFAULT 0,
    [SerialNumber1] [nvarchar](255) NULL,
    [SerialNumber2] [nvarchar](255) NULL,
    [SerialNumber3] [nvarchar](255) NULL,
    [ItemLookupCode] [nvarchar](255) NULL,
    [Description] [nvarchar](255) NULL,
    [BasePrice] [money] NOT NULL DEFAULT 0,
    [ItemTaxID] [int] NOT NULL DEFAULT 0,
    [ExtendedDescription] [nvarchar](255) NULL;
ALTER TABLE [dbo].[Transaction] ADD
    [ShipToID] [int] NOT NULL DEFAULT 0,
    [StoreID] [int] NOT NULL DEFAULT 0,
    [BatchNumber] [int] NOT NULL DEFAULT 0,
    [Time] [datetime] NOT NULL DEFAULT GETDATE(),
    [CustomerID] [int] NOT NULL DEFAULT 0,
    [CashierID] [int] NOT NULL DEFAULT 0,
    [Total] [money] NOT NULL DEFAULT 0,
    [SalesTax] [money] NOT NULL DEFAULT 0,
    [Comment] [nvarchar](max) NULL,
    [HoldComment] [nvarchar](max) NULL,
    [ReferenceNumber] [nvarchar](255) NULL,
    [Status] [int] NOT NULL DEFAULT 0,
    [ExchangeID] [int] NOT NULL DEFAULT 0,
    [ChannelType] [int] NOT NULL DEFAULT 0,
    [RecallID] [int] NOT NULL DEFAULT 0,
    [RecallType] [int] NOT NULL DEFAULT 0,
    [TransactionDiscount] [money] NOT NULL DEFAULT 0,
    [AmountInRounding] [money] NOT NULL DEFAULT 0,
    [IsSignatueRequired] [bit] NOT NULL DEFAULT 0,
    [RoundingError] [money] NOT NULL DEFAULT 0,
    [DebitSurcharge] [money] NOT NULL DEFAULT 0,
    [CashBackSurcharge] [money] NOT NULL DEFAULT 0,
    [SalesRepID] [int] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[QuantityDiscount] ADD
    [Description] [nvarchar](255) NULL,
    [HQID] [int] NOT NULL DEFAULT 0,
    [DiscountOddItems] [bit] NOT NULL DEFAULT 0,
    [Quantity1] [float] NOT NULL DEFAULT 0,
    [Price1] [money] NOT NULL DEFAULT 0,
    [Price1A] [money] NOT NULL DEFAULT 0,
    [Price1B] [money] NOT NULL DEFAULT 0,
    [Price1C] [money] NOT NULL DEFAULT 0,
    [Quantity2] [float] NOT NULL DEFAULT 0,
    [Price2] [money] NOT NULL DEFAULT 0,
    [Price2A] [money] NOT NULL DEFAULT 0,
    [Price2B] [money] NOT NULL DEFAULT 0,
    [Price2C] [money] NOT NULL DEFAULT 0,
    [Quantity3] [float] NOT NULL DEFAULT 0,
    [Price3] [money] NOT NULL DEFAULT 0,
    [Price3A] [money] NOT NULL DEFAULT 0,
    [Price3B] [money] NOT NULL DEFAULT 0,
    [Price3C] [money] NOT NULL DEFAULT 0,
    [Quantity4] [float] NOT NULL DEFAULT 0,
    [Price4] [money] NOT NULL DEFAULT 0,
    [Price4A] [money] NOT NULL DEFAULT 0,
    [Price4B] [money] NOT NULL DEFAULT 0,
    [Price4C] [money] NOT NULL DEFAULT 0,
    [Type] [int] NOT NULL DEFAULT 0,
    [PercentOffPrice1] [float] NOT NULL DEFAULT 0,
    [PercentOffPrice1A] [float] NOT NULL DEFAULT 0,
    [PercentOffPrice1B] [float] NOT NULL DEFAULT 0,
    [PercentOffPrice1C] [float] NOT NULL DEFAULT 0,
    [PercentOffPrice2] [float] NOT NULL DEFAULT 0,
    [PercentOffPrice2A] [float] NOT NULL DEFAULT 0,
    [PercentOffPrice2B] [float] NOT NULL DEFAULT 0,
    [PercentOffPrice2C] [float] NOT NULL DEFAULT 0,
    [PercentOffPrice3] [float] NOT NULL DEFAULT 0,
    [PercentOffPrice3A] [float] NOT NULL DEFAULT 0,
    [PercentOffPrice3B] [float] NOT NULL DEFAULT 0,
    [PercentOffPrice3C] [float] NOT NULL DEFAULT 0,
    [PercentOffPrice4] [float] NOT NULL DEFAULT 0,
    [PercentOffPrice4A] [float] NOT NULL DEFAULT 0,
    [PercentOffPrice4B] [float] NOT NULL DEFAULT 0,
    [PercentOffPrice4C] [float] NOT NULL DEFAULT 0,
    [DBTimeStamp] [timestamp];
ALTER TABLE [dbo].[ReasonCode] ADD
    [HQID] [int] NOT NULL DEFAULT 0,
    [Code] [nvarchar](255) NULL,
    [Description] [nvarchar](255) NULL,
    [Type] [int] NOT NULL DEFAULT 0,
    [StartDate] [datetime] NULL,
    [EndDate] [datetime] NULL,
    [DBTimeStamp] [timestamp];
ALTER TABLE [dbo].[Receipt] ADD
    [Description] [nvarchar](255) NULL,
    [Title] [nvarchar](255) NULL,
    [TemplateCancel] [nvarchar](max) NULL,
    [TemplateDrop] [nvarchar](max) NULL,
    [TemplateLayaway] [nvarchar](max) NULL,
    [TemplatePayment] [nvarchar](max) NULL,
    [TemplatePayout] [nvarchar](max) NULL,
    [TemplateQuote] [nvarchar](max) NULL,
    [TemplateSale] [nvarchar](max) NULL,
    [TemplateWorkOrder] [nvarchar](max) NULL,
    [TemplateReport] [nvarchar](max) NULL,
    [StoreID] [int] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[Register] ADD
    [Description] [nvarchar](255) NULL,
    [PoleDisplayEnabled] [bit] NOT NULL DEFAULT 0,
    [Receipt2ID] [int] NOT NULL DEFAULT 0,
    [ScaleEnabled] [bit] NOT NULL DEFAULT 0,
    [ScaleTimeout] [float] NOT NULL DEFAULT 0,
    [ScannerEnabled] [bit] NOT NULL DEFAULT 0,
    [ZZBatchNumber] [int] NOT NULL DEFAULT 0,
    [Number] [smallint] NOT NULL DEFAULT 0,
    [CurrentBatchNumber] [int] NOT NULL DEFAULT 0,
    [Receipt1ID] [int] NOT NULL DEFAULT 0,
    [PoleDisplayMessageID] [int] NOT NULL DEFAULT 0,
    [Printer1Name] [nvarchar](255) NULL,
    [Printer1Options] [int] NOT NULL DEFAULT 0,
    [Printer2Name] [nvarchar](255) NULL,
    [Printer2Options] [int] NOT NULL DEFAULT 0,
    [ChannelID] [int] NOT NULL DEFAULT 0,
    [NetDisplayEnabled] [bit] NOT NULL DEFAULT 0,
    [DefaultPriceLevel] [int] NOT NULL DEFAULT 0,
    [PoleDisplayName] [nvarchar](255) NULL,
    [ScaleName] [nvarchar](255) NULL,
    [ScannerName] [nvarchar](255) NULL,
    [Printer1Type] [int] NOT NULL DEFAULT 0,
    [Printer2Type] [int] NOT NULL DEFAULT 0,
    [CashDrawer1Name] [nvarchar](255) NULL,
    [CashDrawer1Enabled] [bit] NOT NULL DEFAULT 0,
    [CashDrawer1WaitForClose] [bit] NOT NULL DEFAULT 0,
    [CashDrawer1OpenTimeout] [int] NOT NULL DEFAULT 0,
    [CashDrawer2Name] [nvarchar](255) NULL,
    [CashDrawer2Enabled] [bit] NOT NULL DEFAULT 0,
    [CashDrawer2WaitForClose] [bit] NOT NULL DEFAULT 0,
    [CashDrawer2OpenTimeout] [int] NOT NULL DEFAULT 0,
    [StoreID] [int] NOT NULL DEFAULT 0,
    [MICRName] [nvarchar](255) NULL,
    [MICREnabled] [bit] NOT NULL DEFAULT 0,
    [MICRTimeout] [float] NOT NULL DEFAULT 0,
    [MSRName] [nvarchar](255) NULL,
    [MSREnabled] [bit] NOT NULL DEFAULT 0,
    [SignatureCaptureName] [nvarchar](255) NULL,
    [SignatureCaptureEnabled] [bit] NOT NULL DEFAULT 0,
    [SignatureCaptureFormName] [nvarchar](255) NULL,
    [TouchScreenEnabled] [bit] NOT NULL DEFAULT 0,
    [KeyboardID] [int] NOT NULL DEFAULT 0,
    [DefaultServiceID] [int] NOT NULL DEFAULT 0,
    [PINPadEnabled] [bit] NOT NULL DEFAULT 0,
    [PINPadName] [nvarchar](255) NULL,
    [PINPadSystem] [nvarchar](255) NULL,
    [TransactionHost] [int] NOT NULL DEFAULT 0,
    [RealTimeSigCap] [bit] NOT NULL DEFAULT 0,
    [Printer1GiftOptions] [int] NOT NULL DEFAULT 0,
    [Printer2GiftOptions] [int] NOT NULL DEFAULT 0,
    [POSTaskpad] [int] NOT NULL DEFAULT 0,
    [Printer1OptionsEnum] [int] NOT NULL DEFAULT 0,
    [Printer2OptionsEnum] [int] NOT NULL DEFAULT 0,
    [PrinterGift1OptionsEnum] [int] NOT NULL DEFAULT 0,
    [PrinterGift2OptionsEnum] [int] NOT NULL DEFAULT 0,
    [JournalReceipt1] [bit] NOT NULL DEFAULT 0,
    [JournalReceipt2] [bit] NOT NULL DEFAULT 0,
    [MaxScaleCapacity] [float] NOT NULL DEFAULT 0,
    [ExtendedData] [nvarchar](max) NULL,
    [ShowReceipt] [bit] NOT NULL DEFAULT 0,
    [ReceiptPosition] [int] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[SalesRep] ADD
    [HQID] [int] NOT NULL DEFAULT 0,
    [Number] [nvarchar](255) NULL,
    [StoreID] [int] NOT NULL DEFAULT 0,
    [Name] [nvarchar](255) NULL,
    [PercentOfSale] [real] NOT NULL DEFAULT 0,
    [PercentOfProfit] [real] NOT NULL DEFAULT 0,
    [FixedRate] [money] NOT NULL DEFAULT 0,
    [EmailAddress] [nvarchar](255) NULL,
    [Telephone] [nvarchar](255) NULL,
    [DBTimeStamp] [timestamp];
ALTER TABLE [dbo].[Tax] ADD
    [FixedAmount] [money] NOT NULL DEFAULT 0,
    [HQID] [int] NOT NULL DEFAULT 0,
    [Description] [nvarchar](255) NULL,
    [Percentage] [real] NOT NULL DEFAULT 0,
    [UsePartialDollar] [bit] NOT NULL DEFAULT 0,
    [ItemMaximum] [money] NOT NULL DEFAULT 0,
    [IncludePreviousTax] [bit] NOT NULL DEFAULT 0,
    [Bracket00] [money] NOT NULL DEFAULT 0,
    [Bracket01] [money] NOT NULL DEFAULT 0,
    [Bracket02] [money] NOT NULL DEFAULT 0,
    [Bracket03] [money] NOT NULL DEFAULT 0,
    [Bracket04] [money] NOT NULL DEFAULT 0,
    [Bracket05] [money] NOT NULL DEFAULT 0,
    [Bracket06] [money] NOT NULL DEFAULT 0,
    [Bracket07] [money] NOT NULL DEFAULT 0,
    [Bracket08] [money] NOT NULL DEFAULT 0,
    [Bracket09] [money] NOT NULL DEFAULT 0,
    [Bracket10] [money] NOT NULL DEFAULT 0,
    [Code] [nvarchar](255) NULL,
    [ItemMinimum] [money] NOT NULL DEFAULT 0,
    [ApplyOverMinimum] [bit] NOT NULL DEFAULT 0,
    [Bracket11] [money] NOT NULL DEFAULT 0,
    [Bracket12] [money] NOT NULL DEFAULT 0,
    [Bracket13] [money] NOT NULL DEFAULT 0,
    [Bracket14] [money] NOT NULL DEFAULT 0,
    [Bracket15] [money] NOT NULL DEFAULT 0,
    [Bracket16] [money] NOT NULL DEFAULT 0,
    [Bracket17] [money] NOT NULL DEFAULT 0,
    [Bracket18] [money] NOT NULL DEFAULT 0,
    [Bracket19] [money] NOT NULL DEFAULT 0,
    [Bracket20] [money] NOT NULL DEFAULT 0,
    [Bracket21] [money] NOT NULL DEFAULT 0,
    [Bracket22] [money] NOT NULL DEFAULT 0,
    [Bracket23] [money] NOT NULL DEFAULT 0,
    [Bracket24] [money] NOT NULL DEFAULT 0,
    [Bracket25] [money] NOT NULL DEFAULT 0,
    [Bracket26] [money] NOT NULL DEFAULT 0,
    [Bracket27] [money] NOT NULL DEFAULT 0,
    [Bracket28] [money] NOT NULL DEFAULT 0,
    [Bracket29] [money] NOT NULL DEFAULT 0,
    [Bracket30] [money] NOT NULL DEFAULT 0,
    [BracketValue01] [money] NOT NULL DEFAULT 0,
    [BracketValue02] [money] NOT NULL DEFAULT 0,
    [BracketValue03] [money] NOT NULL DEFAULT 0,
    [BracketValue04] [money] NOT NULL DEFAULT 0,
    [BracketValue05] [money] NOT NULL DEFAULT 0,
    [BracketValue06] [money] NOT NULL DEFAULT 0,
    [BracketValue07] [money] NOT NULL DEFAULT 0,
    [BracketValue08] [money] NOT NULL DEFAULT 0,
    [BracketValue09] [money] NOT NULL DEFAULT 0,
    [BracketValue10] [money] NOT NULL DEFAULT 0,
    [BracketValue11] [money] NOT NULL DEFAULT 0,
    [BracketValue12] [money] NOT NULL DEFAULT 0,
    [BracketValue13] [money] NOT NULL DEFAULT 0,
    [BracketValue14] [money] NOT NULL DEFAULT 0,
    [BracketValue15] [money] NOT NULL DEFAULT 0,
    [BracketValue16] [money] NOT NULL DEFAULT 0,
    [BracketValue17] [money] NOT NULL DEFAULT 0,
    [BracketValue18] [money] NOT NULL DEFAULT 0,
    [BracketValue19] [money] NOT NULL DEFAULT 0,
    [BracketValue20] [money] NOT NULL DEFAULT 0,
    [BracketValue21] [money] NOT NULL DEFAULT 0,
    [BracketValue22] [money] NOT NULL DEFAULT 0,
    [BracketValue23] [money] NOT NULL DEFAULT 0,
    [BracketValue24] [money] NOT NULL DEFAULT 0,
    [BracketValue25] [money] NOT NULL DEFAULT 0,
    [BracketValue26] [money] NOT NULL DEFAULT 0,
    [BracketValue27] [money] NOT NULL DEFAULT 0,
    [BracketValue28] [money] NOT NULL DEFAULT 0,
    [BracketValue29] [money] NOT NULL DEFAULT 0,
    [BracketValue30] [money] NOT NULL DEFAULT 0,
    [IsEnable] [bit] NOT NULL DEFAULT 0,
    [IsExemptTax] [bit] NOT NULL DEFAULT 0,
    [DBTimeStamp] [timestamp];
ALTER TABLE [dbo].[Serial] ADD
    [HQID] [int] NOT NULL DEFAULT 0,
    [LastUpdated] [datetime] NOT NULL DEFAULT GETDATE(),
    [StoreID] [int] NOT NULL DEFAULT 0,
    [TransactionEntryID] [int] NOT NULL DEFAULT 0,
    [Status] [int] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[ShipTo] ADD
    [Address] [nvarchar](255) NULL,
    [Address2] [nvarchar](255) NULL,
    [City] [nvarchar](255) NULL,
    [Company] [nvarchar](255) NULL,
    [Country] [nvarchar](255) NULL,
    [CustomerID] [int] NOT NULL DEFAULT 0,
    [HQID] [int] NOT NULL DEFAULT 0,
    [Name] [nvarchar](255) NULL,
    [State] [nvarchar](255) NULL,
    [StoreID] [int] NOT NULL DEFAULT 0,
    [Zip] [nvarchar](255) NULL,
    [EmailAddress] [nvarchar](255) NULL,
    [PhoneNumber] [nvarchar](255) NULL,
    [FaxNumber] [nvarchar](255) NULL,
    [IsPrimary] [bit] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[TaskpadButtons] ADD
    [ButtonIndex] [int] NOT NULL DEFAULT 0,
    [CaptionCustom] [nvarchar](255) NULL,
    [Color] [nvarchar](255) NULL,
    [FontColor] [nvarchar](255) NULL,
    [Image] [varbinary](max) NULL,
    [ImageAlignment] [int] NOT NULL DEFAULT 0,
    [ObjectID] [nvarchar](255) NULL,
    [TaskpadID] [int] NOT NULL DEFAULT 0,
    [Type] [int] NOT NULL DEFAULT 0,
    [Command] [nvarchar](255) NULL,
    [DBTimeStamp] [timestamp];
ALTER TABLE [dbo].[TaskPad] ADD
    [HQID] [int] NOT NULL DEFAULT 0,
    [Layout] [int] NOT NULL DEFAULT 0,
    [TaskpadName] [nvarchar](255) NULL,
    [DBTimeStamp] [timestamp];
ALTER TABLE [dbo].[TaxEntry] ADD
    [StoreID] [int] NOT NULL DEFAULT 0,
    [TaxID] [int] NOT NULL DEFAULT 0,
    [TransactionNumber] [int] NOT NULL DEFAULT 0,
    [Tax] [money] NOT NULL DEFAULT 0,
    [TaxableAmount] [money] NOT NULL DEFAULT 0,
    [TransactionEntryID] [int] NOT NULL DEFAULT 0,
    [DBTimeStamp] [timestamp];
ALTER TABLE [dbo].[TaxTotals] ADD
    [Date] [datetime] NOT NULL DEFAULT GETDATE(),
    [StoreID] [int] NOT NULL DEFAULT 0,
    [BatchNumber] [int] NOT NULL DEFAULT 0,
    [TaxID] [int] NOT NULL DEFAULT 0,
    [Total] [money] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[TenderEntry] ADD
    [BatchNumber] [int] NOT NULL DEFAULT 0,
    [CreditCardExpiration] [nvarchar](255) NULL,
    [OrderHistoryID] [int] NOT NULL DEFAULT 0,
    [DropPayoutID] [int] NOT NULL DEFAULT 0,
    [StoreID] [int] NOT NULL DEFAULT 0,
    [TransactionNumber] [int] NOT NULL DEFAULT 0,
    [TenderID] [int] NOT NULL DEFAULT 0,
    [PaymentID] [int] NOT NULL DEFAULT 0,
    [Description] [nvarchar](255) NULL,
    [CreditCardNumber] [nvarchar](255) NULL,
    [CreditCardApprovalCode] [nvarchar](255) NULL,
    [Amount] [money] NOT NULL DEFAULT 0,
    [RedeemVoucherAmount] [money] NOT NULL DEFAULT 0,
    [Data] [nvarchar](max) NULL,
    [Data2] [nvarchar](max) NULL,
    [Data3] [nvarchar](max) NULL,
    [Data4] [nvarchar](max) NULL,
    [Data5] [nvarchar](max) NULL,
    [Data6] [nvarchar](max) NULL,
    [Data7] [nvarchar](max) NULL,
    [Data8] [nvarchar](max) NULL,
    [Data9] [nvarchar](max) NULL,
    [Data10] [nvarchar](max) NULL,
    [DoNotAllowEnterNegative] [bit] NOT NULL DEFAULT 0,
    [DoNotAllowDuplicate] [bit] NOT NULL DEFAULT 0,
    [IsReturnTender] [bit] NOT NULL DEFAULT 0,
    [OpenCloseAmountTenderType] [int] NOT NULL DEFAULT 0,
    [Swiped] [bit] NOT NULL DEFAULT 0,
    [Track1] [nvarchar](255) NULL,
    [Track2] [nvarchar](255) NULL,
    [VoucherNumber] [nvarchar](255) NULL,
    [VoucherPreviousBalance] [money] NOT NULL DEFAULT 0,
    [VoucherNewBalance] [money] NOT NULL DEFAULT 0,
    [VoucherPreviousBalanceLocal] [money] NOT NULL DEFAULT 0,
    [VoucherNewBalanceLocal] [money] NOT NULL DEFAULT 0,
    [IsDefaultChangeTender] [bit] NOT NULL DEFAULT 0,
    [AmountText] [nvarchar](max) NULL,
    [IsOverTendering] [bit] NOT NULL DEFAULT 0,
    [AccountHolder] [nvarchar](255) NULL,
    [RoundingError] [money] NOT NULL DEFAULT 0,
    [AmountForeign] [money] NOT NULL DEFAULT 0,
    [BankNumber] [nvarchar](255) NULL,
    [SerialNumber] [nvarchar](255) NULL,
    [State] [nvarchar](255) NULL,
    [License] [nvarchar](255) NULL,
    [BirthDate] [datetime] NULL,
    [TransitNumber] [nvarchar](255) NULL,
    [VisaNetAuthorizationID] [int] NOT NULL DEFAULT 0,
    [DebitSurcharge] [money] NOT NULL DEFAULT 0,
    [CashBackSurcharge] [money] NOT NULL DEFAULT 0,
    [IsCreateNew] [bit] NOT NULL DEFAULT 0,
    [IsDisabled] [bit] NOT NULL DEFAULT 0,
    [DBTimeStamp] [timestamp],
    [IsExactAmountTender] [bit] NOT NULL DEFAULT 0,
    [IsSequentialTender] [bit] NOT NULL DEFAULT 0,
    [CanSequentialTender] [bit] NOT NULL DEFAULT 0,
    [PayType] [int] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[Tender] ADD
    [HQID] [int] NOT NULL DEFAULT 0,
    [PreventOverTendering] [bit] NOT NULL DEFAULT 0,
    [VerificationType] [int] NOT NULL DEFAULT 0,
    [VerifyViaEDC] [bit] NOT NULL DEFAULT 0,
    [Description] [nvarchar](255) NULL,
    [AdditionalDetailType] [int] NOT NULL DEFAULT 0,
    [PrinterValidation] [bit] NOT NULL DEFAULT 0,
    [ValidationLine1] [nvarchar](255) NULL,
    [ValidationLine2] [nvarchar](255) NULL,
    [ValidationLine3] [nvarchar](255) NULL,
    [GLAccount] [nvarchar](255) NULL,
    [ScanCode] [smallint] NOT NULL DEFAULT 0,
    [RoundToValue] [money] NOT NULL DEFAULT 0,
    [Code] [nvarchar](255) NULL,
    [MaximumAmount] [money] NOT NULL DEFAULT 0,
    [DoNotPopCashDrawer] [bit] NOT NULL DEFAULT 0,
    [CurrencyID] [int] NOT NULL DEFAULT 0,
    [DisplayOrder] [int] NOT NULL DEFAULT 0,
    [ValidationMask] [nvarchar](255) NULL,
    [SignatureRequired] [bit] NOT NULL DEFAULT 0,
    [AllowMultipleEntries] [bit] NOT NULL DEFAULT 0,
    [DebitSurcharge] [money] NOT NULL DEFAULT 0,
    [SupportCashBack] [bit] NOT NULL DEFAULT 0,
    [CashBackLimit] [money] NOT NULL DEFAULT 0,
    [CashBackFee] [money] NOT NULL DEFAULT 0,
    [Inactive] [bit] NOT NULL DEFAULT 0,
    [IsVisible] [bit] NOT NULL DEFAULT 0,
    [DBTimeStamp] [timestamp];
ALTER TABLE [dbo].[TenderTotals] ADD
    [StoreID] [int] NOT NULL DEFAULT 0,
    [BatchNumber] [int] NOT NULL DEFAULT 0,
    [TenderID] [int] NOT NULL DEFAULT 0,
    [Open] [money] NOT NULL DEFAULT 0,
    [Shift] [money] NOT NULL DEFAULT 0,
    [Close] [money] NOT NULL DEFAULT 0,
    [Count] [int] NOT NULL DEFAULT 0,
    [OpenForeign] [money] NOT NULL DEFAULT 0,
    [CloseForeign] [money] NOT NULL DEFAULT 0,
    [ShiftForeign] [money] NOT NULL DEFAULT 0,
    [ShiftRoundingError] [money] NOT NULL DEFAULT 0,
    [AmountTendered] [money] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[TimeCard] ADD
    [StoreID] [int] NOT NULL DEFAULT 0,
    [RegisterID] [int] NOT NULL DEFAULT 0,
    [CashierID] [int] NOT NULL DEFAULT 0,
    [TimeIn] [datetime] NOT NULL DEFAULT GETDATE(),
    [TimeOut] [datetime] NOT NULL DEFAULT GETDATE(),
    [CashierProfile] [nvarchar](255) NULL,
    [Hours] [float] NOT NULL DEFAULT 0;
ALTER TABLE [dbo].[TimeClock] ADD
    [StoreID] [int] NOT NULL DEFAULT 0,
    [CashierID] [int] NOT NULL DEFAULT 0,
    [TimeIn] [datetime] NOT NULL DEFAULT GETDATE(),
    [TimeOut] [datetime] NULL,
    [BatchNumber] [int] NOT NULL DEFAULT 0,
    [TimeElapsed] [nvarchar](255) NULL;
ALTER TABLE [dbo].[TransactionHoldEntry] ADD
    [EntryKey] [nvarchar](255) NULL,
    [StoreID] [int] NOT NULL DEFAULT 0,
    [TransactionHoldID] [int] NOT NULL DEFAULT 0,
    [RecallID] [int] NOT NULL DEFAULT 0,
    [Description] [nvarchar](255) NULL,
    [QuantityPurchased] [float] NOT NULL DEFAULT 0,
    [QuantityOnOrder] [float] NOT NULL DEFAULT 0,
    [QuantityRTD] [float] NOT NULL DEFAULT 0,
    [QuantityReserved] [float] NOT NULL DEFAULT 0,
    [Price] [money] NOT NULL DEFAULT 0,
    [FullPrice] [money] NOT NULL DEFAULT 0,
    [PriceSource] [int] NOT NULL DEFAULT 0,
    [Comment] [nvarchar](max) NULL,
    [DetailID] [int] NOT NULL DEFAULT 0,
    [Taxable] [bit] NOT NULL DEFAULT 0,
    [ItemID] [int] NOT NULL DEFAULT 0,
    [SalesRepID] [int] NOT NULL DEFAULT 0,
    [SerialNumber1] [nvarchar](255) NULL,
    [SerialNumber2] [nvarchar](255) NULL,
    [SerialNumber3] [nvarchar](255) NULL,
    [VoucherNumber] [nvarchar](255) NULL,
    [VoucherExpirationDate] [datetime] NULL,
    [DiscountReasonCodeID] [int] NOT NULL DEFAULT 0,
    [ReturnReasonCodeID] [int] NOT NULL DEFAULT 0,
    [TaxChangeReasonCodeID] [int] NOT NULL DEFAULT 0,
    [ItemTaxID] [int] NOT NULL DEFAULT 0,
    [ComponentQuantityReserved] [float] NOT NULL DEFAULT 0,
    [TransactionTime] [datetime] NULL,
    [IsAddMoney] [bit] NOT NULL DEFAULT 0,
    [VoucherID] [int] NOT NULL DEFAULT 0,
    [ExtendedDescription] [nvarchar](255) NULL,
    [DBTimeStamp] [timestamp];
ALTER TABLE [dbo].[Voucher] ADD
    [ExpirationDate] [datetime] NULL,
    [ItemID] [int] NOT NULL DEFAULT 0,
    [StoreID] [int] NOT NULL DEFAULT 0,
    [voucheronlineID] [int] NOT NULL DEFAULT 0,
    [Description] [nvarchar](255) NULL,
    [SerialStatus] [int] NOT NULL DEFAULT 0,
    [SerialID] [int] NOT NULL DEFAULT 0,
    [IsGlobalvoucher] [bit] NOT NULL DEFAULT 0,
    [ItemSyncGuid] [uniqueidentifier] NULL;
-- The admin core (052) and the APP framework (079): the cashier's logon (password, failed
-- attempts, password reset, inactive), the store's password policy, the cashiers' earlier
-- passwords, the registers' numbers, the modules' versions and settings (RR_APPLICATION), the
-- users' saved list layouts (RR_LoginData), the applications' roles (RR_AppRole) and the role each
-- login holds in each (RR_LoginRole), the licence seats given to registers (RR_AppTerminal) and the
-- licence keys (RR_AppKey), and the extended configuration (ConfigurationExt).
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
-- Named by the engine's queries: an item's substitutes, and the store manager roles a cashier logs in with.
CREATE TABLE [dbo].[Substitute] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ItemID] [int] NOT NULL DEFAULT 0,
    [SubstituteItemID] [int] NOT NULL DEFAULT 0
);
CREATE TABLE [dbo].[MELDADEX_ApplicationRole] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Code] [nvarchar](50) NULL,
    [Name] [nvarchar](255) NULL,
    [PrivilegesType] [int] NOT NULL DEFAULT 0,
    [Privileges] [nvarchar](max) NULL
);
CREATE TABLE [dbo].[MELDADEX_LoginRole] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CashierID] [int] NOT NULL DEFAULT 0,
    [ManagerRoleID] [int] NOT NULL DEFAULT 0
);
-- The register's receipt templates (Register.Receipt1ID/Receipt2ID name one): the sale receipt and
-- the X/Z report, the nodes and variables the receipt printer (015) fills.
INSERT INTO [dbo].[Receipt] ([Description], [Title], [TemplateSale], [TemplateReport]) VALUES (N'Receipt', N'Receipt',
N'<XML>
<DOCUMENT>
<TEXT newline="true">Store.Name</TEXT>
<TEXT newline="true">Store.CityStateZip</TEXT>
<TEXT newline="true">"Receipt " Transaction.ReceiptTransactionNumber "  " Transaction.Date " " Transaction.Time</TEXT>
<TEXT newline="true">"Cashier: " Cashier.Name</TEXT>
<TABLE>
<COLUMNHEADER><WIDTH>1.9</WIDTH><ALIGNMENT>&lt;</ALIGNMENT><TEXT>Item</TEXT></COLUMNHEADER>
<COLUMNHEADER><WIDTH>0.8</WIDTH><ALIGNMENT>&gt;</ALIGNMENT><TEXT>Amount</TEXT></COLUMNHEADER>
<FOR Each="Entry"><ROW>Entry.Description "|" Entry.ExtendedPrice</ROW></FOR>
<ROW>"Tax|" Transaction.SalesTax</ROW>
<ROW>"Total|" Transaction.Total</ROW>
<FOR Each="Tender"><ROW>Tender.Description "|" Tender.Amount</ROW></FOR>
<ROW>"Change|" Transaction.Change</ROW>
</TABLE>
<TEXT newline="true">Thank you</TEXT>
</DOCUMENT>
</XML>',
N'<XML>
<DOCUMENT>
<TEXT newline="true">Store.Name</TEXT>
<IF><CONDITION>Transaction.Type = 17</CONDITION><THEN><TEXT newline="true">Z Report</TEXT></THEN><ELSE><TEXT newline="true">X Report</TEXT></ELSE></IF>
<TEXT newline="true">"Register " Report.RegisterNumber</TEXT>
<FOR Each="ReportBatch"><TEXT newline="true">"Batch " Report.Batch.BatchNumber</TEXT></FOR>
<TABLE>
<COLUMNHEADER><WIDTH>1.9</WIDTH><ALIGNMENT>&lt;</ALIGNMENT><TEXT>Batch total</TEXT></COLUMNHEADER>
<COLUMNHEADER><WIDTH>0.8</WIDTH><ALIGNMENT>&gt;</ALIGNMENT><TEXT>Amount</TEXT></COLUMNHEADER>
<ROW>"Opening|" Report.OpeningTotal</ROW>
<ROW>"Sales|" Report.Sales</ROW>
<ROW>"Tax|" Report.Tax</ROW>
<ROW>"Total in|" Report.TotalIn</ROW>
<ROW>"Closing|" Report.ClosingTotal</ROW>
<ROW>"Over/short|" Report.OverShort</ROW>
<ROW>"Customers|" Report.CustomerCount</ROW>
</TABLE>
<TABLE>
<COLUMNHEADER><WIDTH>1.9</WIDTH><ALIGNMENT>&lt;</ALIGNMENT><TEXT>Department</TEXT></COLUMNHEADER>
<COLUMNHEADER><WIDTH>0.8</WIDTH><ALIGNMENT>&gt;</ALIGNMENT><TEXT>Sales</TEXT></COLUMNHEADER>
<FOR Each="ReportDepartment"><ROW>Report.Department.Name "|" Report.Department.Sales</ROW></FOR>
</TABLE>
<TABLE>
<COLUMNHEADER><WIDTH>1.9</WIDTH><ALIGNMENT>&lt;</ALIGNMENT><TEXT>Payment</TEXT></COLUMNHEADER>
<COLUMNHEADER><WIDTH>0.8</WIDTH><ALIGNMENT>&gt;</ALIGNMENT><TEXT>Counted</TEXT></COLUMNHEADER>
<FOR Each="ReportTender"><ROW>Report.Tender.Description "|" Report.Tender.CloseTotal</ROW></FOR>
</TABLE>
</DOCUMENT>
</XML>');
-- The SyncGuid by which central names a customer and an item in the loyalty jobs (001, 006).
ALTER TABLE [dbo].[Customer] ADD [SyncGuid] [uniqueidentifier] NOT NULL DEFAULT NEWID();
ALTER TABLE [dbo].[Item] ADD [SyncGuid] [uniqueidentifier] NOT NULL DEFAULT NEWID();
-- The accounts receivable add-in (030): the AR accounts, their links to customers, groups, managers, payment terms,
-- finance charges, ledger entries and details (the AR settings are in RR_AppData).
CREATE TABLE [dbo].[AR_PaymentTerms] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Description nvarchar(50) NULL,
    DateDueType int NOT NULL DEFAULT 0,
    ClosingDayOfMonth int NOT NULL DEFAULT 0,
    GracePeriod int NOT NULL DEFAULT 0,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[AR_AccountGroup] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Description nvarchar(50) NULL,
    CreditLimit money NOT NULL DEFAULT 0,
    PayTermsID int NOT NULL DEFAULT 0,
    FinChargeID int NOT NULL DEFAULT 0,
    ManagerID int NOT NULL DEFAULT 0,
    ApplicationMethod tinyint NOT NULL DEFAULT 0,
    StatementType int NOT NULL DEFAULT 0,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[AR_Account] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    LastUpdated datetime NOT NULL DEFAULT GETDATE(),
    Number nvarchar(50) NULL,
    Name nvarchar(100) NULL,
    ExtCode nvarchar(50) NULL,
    Title nvarchar(20) NULL,
    FirstName nvarchar(50) NULL,
    MiddleName nvarchar(50) NULL,
    LastName nvarchar(50) NULL,
    Suffix nvarchar(20) NULL,
    Company nvarchar(50) NULL,
    JobTitle nvarchar(50) NULL,
    Type tinyint NOT NULL DEFAULT 0,
    Status tinyint NOT NULL DEFAULT 0,
    BillingAccount int NOT NULL DEFAULT 0,
    GroupID int NOT NULL DEFAULT 0,
    PayTermsID int NOT NULL DEFAULT 0,
    FinChargeID int NOT NULL DEFAULT 0,
    CurrencyID int NOT NULL DEFAULT 0,
    ManagerID int NOT NULL DEFAULT 0,
    CountryID int NOT NULL DEFAULT 0,
    RegionID int NOT NULL DEFAULT 0,
    LocationID int NOT NULL DEFAULT 0,
    Address1 nvarchar(50) NULL,
    Address2 nvarchar(50) NULL,
    City nvarchar(50) NULL,
    State nvarchar(20) NULL,
    Zip nvarchar(15) NULL,
    Country nvarchar(20) NULL,
    PhoneNumber nvarchar(30) NULL,
    MobileNumber nvarchar(30) NULL,
    FaxNumber nvarchar(30) NULL,
    EMail nvarchar(255) NULL,
    HomePage nvarchar(255) NULL,
    IMAddress nvarchar(255) NULL,
    CreditLimit money NOT NULL DEFAULT 0,
    CreditLimitCheck tinyint NOT NULL DEFAULT 0,
    StatementType int NOT NULL DEFAULT 0,
    StatementDelivery tinyint NOT NULL DEFAULT 0,
    StatementAddress nvarchar(255) NULL,
    ApplicationMethod tinyint NOT NULL DEFAULT 0,
    ClosingDate datetime NULL,
    ClosingBalance money NOT NULL DEFAULT 0,
    LastStatement int NOT NULL DEFAULT 0,
    CustomCode1 int NOT NULL DEFAULT 0,
    CustomCode2 int NOT NULL DEFAULT 0,
    CustomCode3 int NOT NULL DEFAULT 0,
    CustomCode4 int NOT NULL DEFAULT 0,
    CustomCode5 int NOT NULL DEFAULT 0,
    CustomText1 nvarchar(50) NULL,
    CustomText2 nvarchar(50) NULL,
    CustomText3 nvarchar(50) NULL,
    CustomText4 nvarchar(50) NULL,
    CustomText5 nvarchar(50) NULL,
    CustomNumber1 float NOT NULL DEFAULT 0,
    CustomNumber2 float NOT NULL DEFAULT 0,
    CustomNumber3 float NOT NULL DEFAULT 0,
    CustomNumber4 float NOT NULL DEFAULT 0,
    CustomNumber5 float NOT NULL DEFAULT 0,
    CustomDate1 datetime NULL,
    CustomDate2 datetime NULL,
    CustomDate3 datetime NULL,
    CustomDate4 datetime NULL,
    CustomDate5 datetime NULL,
    Picture varbinary(max) NULL,
    Notes nvarchar(max) NULL,
    ExtData nvarchar(max) NULL,
    DateOpened datetime NOT NULL DEFAULT GETDATE(),
    LastActivity datetime NULL,
    StoreID int NOT NULL DEFAULT 0,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[AR_AccountLink] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    AccountID int NOT NULL DEFAULT 0,
    LinkType int NOT NULL DEFAULT 0,
    LinkID int NOT NULL DEFAULT 0,
    StoreID int NOT NULL DEFAULT 0,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[AR_LedgerEntry] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    LastUpdated datetime NOT NULL DEFAULT GETDATE(),
    AccountID int NOT NULL DEFAULT 0,
    CustomerID int NOT NULL DEFAULT 0,
    StoreID int NOT NULL DEFAULT 0,
    DocumentType int NOT NULL DEFAULT 0,
    DocumentID int NOT NULL DEFAULT 0,
    PostingDate datetime NOT NULL DEFAULT GETDATE(),
    DueDate datetime NOT NULL DEFAULT GETDATE(),
    LedgerType int NOT NULL DEFAULT 0,
    Reference nvarchar(50) NULL,
    Description nvarchar(255) NULL,
    CurrencyID int NOT NULL DEFAULT 0,
    CurrencyFactor float NOT NULL DEFAULT 1,
    Positive bit NOT NULL DEFAULT 1,
    ClosingDate datetime NULL,
    ReasonID int NOT NULL DEFAULT 0,
    HoldReasonID int NOT NULL DEFAULT 0,
    UndoReasonID int NOT NULL DEFAULT 0,
    AuditEntryID int NOT NULL DEFAULT 0,
    PayMethodID int NOT NULL DEFAULT 0,
    TransactionID int NOT NULL DEFAULT 0,
    ExtReference nvarchar(50) NULL,
    LinkType int NOT NULL DEFAULT 0,
    LinkID int NOT NULL DEFAULT 0,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[AR_LedgerEntryDetail] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    LedgerEntryID int NOT NULL DEFAULT 0,
    AccountID int NOT NULL DEFAULT 0,
    LedgerType int NOT NULL DEFAULT 0,
    DetailType int NOT NULL DEFAULT 0,
    PostingDate datetime NOT NULL DEFAULT GETDATE(),
    DueDate datetime NOT NULL DEFAULT GETDATE(),
    Reference nvarchar(50) NULL,
    Amount money NOT NULL DEFAULT 0,
    AmountLCY money NOT NULL DEFAULT 0,
    AmountACY money NOT NULL DEFAULT 0,
    AuditEntryID int NOT NULL DEFAULT 0,
    AppliedEntryID int NOT NULL DEFAULT 0,
    AppliedAmount money NOT NULL DEFAULT 0,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[AR_AccountManager] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Code] [nvarchar](20) NULL,
    [Name] [nvarchar](50) NULL
);
CREATE TABLE [dbo].[AR_FinanceCharge] (
    [ID] [int] IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Code] [nvarchar](20) NULL,
    [Description] [nvarchar](50) NULL
);
-- The head office tables that the export of a store database (009 ExportStoreDatabase, its
-- TableHelper) copies into a new store database, with the head office's columns
-- (database/MELDADEXCentral.sql). Coupon, CustomerAlias and POA_Charge also hold the key and
-- columns the POS gives them where it makes them itself.
CREATE TABLE [dbo].[Accounting] (
    HQID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ID int NOT NULL DEFAULT 0,
    StoreID int NOT NULL DEFAULT 0,
    TableName nvarchar(30) NULL,
    FieldName nvarchar(30) NULL,
    DetailID int NOT NULL DEFAULT 0,
    Description nvarchar(50) NULL,
    DisplayPosition int NOT NULL DEFAULT 0,
    DebitAccount nvarchar(100) NULL,
    CreditAccount nvarchar(100) NULL,
    DBTimeStamp timestamp NULL,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[Coupon] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CouponNumber] nvarchar(255) NULL,
    [AccountNumber] nvarchar(255) NULL,
    [TransactionNumber] int NULL DEFAULT 0,
    [CouponValue] money NOT NULL DEFAULT 0,
    [DiscountType] int NOT NULL DEFAULT 0,
    [IssuedOn] datetime NULL,
    [IssuedAtStoreID] int NULL DEFAULT 0,
    [ValidFrom] datetime NULL,
    [ValidThrough] datetime NULL,
    [MultiUse] bit NOT NULL DEFAULT 0,
    [IsRedeemed] bit NULL DEFAULT 0,
    [RedeemedOn] datetime NULL,
    [RedeemedAtStoreID] int NULL DEFAULT 0,
    [RedeemedTransactionNumber] int NULL DEFAULT 0,
    [ApplicationMethod] int NOT NULL DEFAULT 0,
    [ApplicationScope] int NOT NULL DEFAULT 0,
    [ApplicationCode] varchar(50) NULL,
    [MaxCount] int NOT NULL DEFAULT 0,
    [SyncGUID] uniqueidentifier NOT NULL DEFAULT NEWID(),
    [LastUpdate] datetime NULL
);
CREATE TABLE [dbo].[CustomerAlias] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SyncGuid] uniqueidentifier NOT NULL DEFAULT NEWID(),
    [AccountNumber] nvarchar(255) NULL,
    [AccountAlias] nvarchar(255) NULL
);
CREATE TABLE [dbo].[CustomerExt] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CustomerId int NOT NULL DEFAULT 0,
    XmlData xml NOT NULL DEFAULT ''
);
CREATE TABLE [dbo].[ItemCustomProperty] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Name nvarchar(50) NULL,
    Type int NOT NULL DEFAULT 0,
    ListValue nvarchar(max) NULL,
    Inactive bit NOT NULL DEFAULT 0,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[ItemExt] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ItemId int NOT NULL DEFAULT 0,
    XmlData xml NULL,
    ItemCustomPropertyXmlData xml NULL,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[MatrixAttributeDisplayOrder] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ItemClassID int NOT NULL DEFAULT 0,
    Dimension int NOT NULL DEFAULT 0,
    Attribute nvarchar(20) NULL,
    Code nvarchar(5) NULL,
    DisplayOrder int NOT NULL DEFAULT 0,
    Inactive bit NOT NULL DEFAULT 0,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[Dimension] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DimensionName nvarchar(40) NULL,
    Description nvarchar(40) NULL,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[DimensionAttribute] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DimensionId int NOT NULL DEFAULT 0,
    Attribute nvarchar(30) NULL,
    Code nvarchar(5) NULL,
    DisplayOrder int NOT NULL DEFAULT 0,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[POA_Charge] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Code nvarchar(20) NULL,
    ExtCode nvarchar(20) NULL,
    Description nvarchar(50) NULL,
    ExtendedDescription nvarchar(255) NULL,
    TaxGroupID int NOT NULL DEFAULT 0,
    Priority int NOT NULL DEFAULT 0,
    Assignment int NOT NULL DEFAULT 0,
    Inactive bit NOT NULL DEFAULT 0,
    LastUpdated datetime NULL,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID(),
    [HQId] int NULL DEFAULT 0
);
CREATE TABLE [dbo].[POA_Item] (
    ID int NOT NULL PRIMARY KEY,
    LastUpdated datetime NULL,
    ExtCode nvarchar(50) NULL,
    TaxGroupID int NOT NULL DEFAULT 0,
    ChildReorder smallint NOT NULL DEFAULT 0,
    UnitOfMeasure int NOT NULL DEFAULT 0,
    PurchaseUOM int NOT NULL DEFAULT 0,
    PurchUOMID1 int NOT NULL DEFAULT 0,
    PurchQtyUOM1 float NOT NULL DEFAULT 0,
    PurchUOMID2 int NOT NULL DEFAULT 0,
    PurchQtyUOM2 float NOT NULL DEFAULT 0,
    PurchUOMID3 int NOT NULL DEFAULT 0,
    PurchQtyUOM3 float NOT NULL DEFAULT 0,
    HQId int NOT NULL DEFAULT 0,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID(),
    DBTimeStamp timestamp NULL
);
CREATE TABLE [dbo].[POA_PayTerm] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Code nvarchar(20) NULL,
    Name nvarchar(50) NULL,
    ExtCode nvarchar(20) NULL,
    Inactive bit NOT NULL DEFAULT 0,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[POA_Purchaser] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Code nvarchar(20) NULL,
    Name nvarchar(50) NULL,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID(),
    ExtCode nvarchar(20) NULL,
    EmailAddress nvarchar(255) NULL,
    Telephone nvarchar(30) NULL,
    Inactive bit NOT NULL DEFAULT 0,
    LastUpdated datetime NULL,
    HQID int NOT NULL DEFAULT 0
);
CREATE TABLE [dbo].[POA_ShipVia] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Code nvarchar(20) NULL,
    Name nvarchar(50) NULL,
    Inactive bit NOT NULL DEFAULT 0,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[POA_Supplier] (
    [ID] int NOT NULL DEFAULT 0,
    [ExtCode] nvarchar(255) NULL,
    [GroupID] int NOT NULL DEFAULT 0,
    [TaxGroupID] int NOT NULL DEFAULT 0,
    [PurchaserID] int NOT NULL DEFAULT 0,
    [ShipViaID] int NOT NULL DEFAULT 0,
    [PayTermID] int NOT NULL DEFAULT 0,
    [MinOrderValue] money NOT NULL DEFAULT 0,
    [Inactive] bit NOT NULL DEFAULT 0,
    [HQId] int NOT NULL DEFAULT 0,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[POA_UOM] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Code nvarchar(20) NULL,
    Name nvarchar(50) NULL,
    Inactive bit NOT NULL DEFAULT 0,
    ExtCode nvarchar(20) NULL,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[POC_ItemPrice] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DBTimeStamp] timestamp NULL,
    [ItemID] int NOT NULL DEFAULT 0,
    [SupplierID] int NOT NULL DEFAULT 0,
    [CurrencyID] int NOT NULL DEFAULT 0,
    [StartingDate] datetime NULL,
    [EndingDate] datetime NULL,
    [UOMID] int NOT NULL DEFAULT 0,
    [MinQuantity] float NOT NULL DEFAULT 0,
    [UnitCost] money NOT NULL DEFAULT 0,
    [SyncGuid] uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[POC_SupplierDiscount] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SupplierID int NOT NULL DEFAULT 0,
    EntryType int NOT NULL DEFAULT 0,
    EntryID int NOT NULL DEFAULT 0,
    StartingDate datetime NULL,
    EndingDate datetime NULL,
    UOMID int NOT NULL DEFAULT 0,
    MinQuantity float NOT NULL DEFAULT 0,
    Discount float NOT NULL DEFAULT 0,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[POD_Invoice] (
    AutoID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ID int NOT NULL DEFAULT 0,
    StoreID int NOT NULL DEFAULT 0,
    DBTimeStamp timestamp NULL,
    LastUpdated datetime NULL,
    DocType int NOT NULL DEFAULT 0,
    DocOption int NOT NULL DEFAULT 0,
    Number nvarchar(20) NULL,
    Status int NOT NULL DEFAULT 0,
    SupplierID int NOT NULL DEFAULT 0,
    SupplierTaxID int NOT NULL DEFAULT 0,
    DateCreated datetime NULL,
    DatePosted datetime NULL,
    UserID int NOT NULL DEFAULT 0,
    Reference nvarchar(50) NULL,
    AddrTo nvarchar(255) NULL,
    ShipTo nvarchar(255) NULL,
    OrderID int NOT NULL DEFAULT 0,
    OrderNo int NOT NULL DEFAULT 0,
    PurchaserID int NOT NULL DEFAULT 0,
    PayTermID int NOT NULL DEFAULT 0,
    CurrencyID int NOT NULL DEFAULT 0,
    ExchangeRate float NOT NULL DEFAULT 1,
    InvDiscMode int NOT NULL DEFAULT 0,
    InvDiscValue float NOT NULL DEFAULT 0,
    Comment nvarchar(255) NULL,
    ExternalDocNo nvarchar(50) NULL,
    SupplierInvNo nvarchar(50) NULL,
    SupplierInvDate datetime NULL,
    SupplierInvAmt money NOT NULL DEFAULT 0,
    TotalAmount money NOT NULL DEFAULT 0,
    TotalTax money NOT NULL DEFAULT 0,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[POD_InvoiceEntry] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DBTimeStamp timestamp NULL,
    LastUpdated datetime NULL,
    InvoiceID int NOT NULL DEFAULT 0,
    LineType int NOT NULL DEFAULT 0,
    LineNumber int NOT NULL DEFAULT 0,
    EntryType int NOT NULL DEFAULT 0,
    EntryID int NOT NULL DEFAULT 0,
    ItemTaxID int NOT NULL DEFAULT 0,
    OrderNumber nvarchar(20) NULL,
    Description nvarchar(255) NULL,
    UOMID int NOT NULL DEFAULT 0,
    Quantity float NOT NULL DEFAULT 0,
    QtyReceived float NOT NULL DEFAULT 0,
    QtyPerUOM float NOT NULL DEFAULT 1,
    UnitCost money NOT NULL DEFAULT 0,
    LineDiscRate float NOT NULL DEFAULT 0,
    UnitCharge money NOT NULL DEFAULT 0,
    UnitCostRMS money NOT NULL DEFAULT 0,
    UnitCostInv money NOT NULL DEFAULT 0,
    OrderType int NOT NULL DEFAULT 0,
    OrderEntryID int NOT NULL DEFAULT 0,
    ReceiptEntryID int NOT NULL DEFAULT 0,
    InvoiceEntryID int NOT NULL DEFAULT 0,
    Comment nvarchar(255) NULL,
    BIDPrice int NOT NULL DEFAULT 0,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[POD_Order] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Number] nvarchar(255) NULL,
    [StoreID] int NOT NULL DEFAULT 0,
    [RmsID] int NOT NULL DEFAULT 0,
    [DocType] int NOT NULL DEFAULT 0,
    [Status] int NOT NULL DEFAULT 0,
    [DelStatus] int NOT NULL DEFAULT 0,
    [InvStatus] int NOT NULL DEFAULT 0,
    [TotalAmount] money NOT NULL DEFAULT 0,
    [TotalTax] money NOT NULL DEFAULT 0,
    [InvDiscMode] int NOT NULL DEFAULT 0,
    [InvDiscValue] money NOT NULL DEFAULT 0,
    [DatePlaced] datetime NULL,
    [LastUpdated] datetime NULL,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID(),
    AutoID int NOT NULL DEFAULT 0,
    DocSource int NOT NULL DEFAULT 0,
    DocOption int NOT NULL DEFAULT 0,
    SupplierID int NOT NULL DEFAULT 0,
    SupplierDocNo nvarchar(50) NULL,
    AddrTo nvarchar(255) NULL,
    ShipTo nvarchar(255) NULL,
    OrderDate datetime NULL,
    RequiredDate datetime NULL,
    Reference nvarchar(50) NULL,
    PurchaserID int NOT NULL DEFAULT 0,
    DateCreated datetime NULL,
    Requisitioner nvarchar(50) NULL,
    ShipViaID int NOT NULL DEFAULT 0,
    FOBPoint nvarchar(50) NULL,
    Freight nvarchar(50) NULL,
    PayTermID int NOT NULL DEFAULT 0,
    CurrencyID int NOT NULL DEFAULT 0,
    ExchangeRate float NOT NULL DEFAULT 1,
    Comment nvarchar(255) NULL,
    SupplierDelDate datetime NULL,
    SupplierInvNo nvarchar(50) NULL,
    SupplierInvDate datetime NULL,
    SupplierInvAmt money NOT NULL DEFAULT 0,
    PostingComment nvarchar(255) NULL,
    POType int NOT NULL DEFAULT 0,
    LinkID int NOT NULL DEFAULT 0,
    AllocationID int NOT NULL DEFAULT 0,
    SupplierTaxID int NOT NULL DEFAULT 0,
    LocationType int NOT NULL DEFAULT 0,
    LocationID int NOT NULL DEFAULT 0,
    ExternalDocNo nvarchar(50) NULL,
    SupplierDelNo nvarchar(50) NULL
);
CREATE TABLE [dbo].[POD_OrderEntry] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [OrderID] int NOT NULL DEFAULT 0,
    [StoreID] int NOT NULL DEFAULT 0,
    [RmsID] int NOT NULL DEFAULT 0,
    [EntryID] int NOT NULL DEFAULT 0,
    [EntryType] int NOT NULL DEFAULT 0,
    [Quantity] float NOT NULL DEFAULT 0,
    [QtyReceived] float NOT NULL DEFAULT 0,
    [UnitCost] money NOT NULL DEFAULT 0,
    [LineDiscRate] money NOT NULL DEFAULT 0,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID(),
    LinkID int NOT NULL DEFAULT 0,
    LastUpdated datetime NULL,
    DBTimeStamp datetime NULL,
    LineType int NOT NULL DEFAULT 0,
    LineNumber int NOT NULL DEFAULT 0,
    ItemTaxID int NOT NULL DEFAULT 0,
    OrderNumber nvarchar(50) NULL,
    Description nvarchar(255) NULL,
    UOMID int NOT NULL DEFAULT 0,
    QtyToReceive float NOT NULL DEFAULT 0,
    QtyInvoiced float NOT NULL DEFAULT 0,
    QtyToInvoice float NOT NULL DEFAULT 0,
    QtyPerUOM float NOT NULL DEFAULT 1,
    BIDPrice bit NOT NULL DEFAULT 0,
    TaxRate float NOT NULL DEFAULT 0,
    LinkedEntryID int NOT NULL DEFAULT 0,
    ParentEntryID int NOT NULL DEFAULT 0,
    InventoryOfflineID int NOT NULL DEFAULT 0,
    Comment nvarchar(255) NULL
);
CREATE TABLE [dbo].[POD_OrderEntryExt] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [OrderID] int NOT NULL DEFAULT 0,
    [POD_OrderEntryID] int NOT NULL DEFAULT 0,
    [XmlData] xml NULL
);
CREATE TABLE [dbo].[POD_OrderExt] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [POD_OrderID] int NOT NULL DEFAULT 0,
    [XmlData] xml NULL
);
CREATE TABLE [dbo].[POD_Receipt] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    OrderID int NOT NULL DEFAULT 0,
    Number nvarchar(20) NULL,
    OrderDate datetime NULL
);
CREATE TABLE [dbo].[POD_ReceiptEntry] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ReceiptID int NOT NULL DEFAULT 0,
    Quantity float NOT NULL DEFAULT 0,
    QtyInvoiced float NOT NULL DEFAULT 0,
    UnitCostRMS money NOT NULL DEFAULT 0
);
CREATE TABLE [dbo].[POD_SerialNumber] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SerialID] int NOT NULL DEFAULT 0,
    [EntryID] int NOT NULL DEFAULT 0,
    [StoreID] int NOT NULL DEFAULT 0,
    [Source] int NOT NULL DEFAULT 0,
    [SerialNumber1] nvarchar(255) NULL,
    [SerialNumber2] nvarchar(255) NULL,
    [SerialNumber3] nvarchar(255) NULL,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[POE_Accounting] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    AutoID int NOT NULL DEFAULT 0,
    StoreID int NOT NULL DEFAULT 0,
    AccountType int NOT NULL DEFAULT 0,
    DepartmentID int NOT NULL DEFAULT 0,
    AccountNo nvarchar(50) NULL,
    Description nvarchar(50) NULL,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[POP_Mask] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Type] int NOT NULL DEFAULT 0,
    Mask nvarchar(50) NULL,
    Seperator nvarchar(10) NULL,
    StartNumber bigint NOT NULL DEFAULT 0,
    Constant1 nvarchar(50) NULL,
    Constant2 nvarchar(50) NULL,
    Constant3 nvarchar(50) NULL,
    SyncGuid uniqueidentifier NULL
);
CREATE TABLE [dbo].[PurchaseOrder] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PONumber] nvarchar(255) NULL,
    [WorksheetID] int NOT NULL DEFAULT 0,
    [StoreID] int NOT NULL DEFAULT 0,
    [SupplierID] int NOT NULL DEFAULT 0,
    [DateCreated] datetime NULL,
    [Status] int NOT NULL DEFAULT 0,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID(),
    [POType] int NOT NULL DEFAULT 0,
    [OtherStoreID] int NOT NULL DEFAULT 0,
    [OtherPOId] int NOT NULL DEFAULT 0,
    [IsPlaced] bit NOT NULL DEFAULT 0,
    [DatePlaced] datetime NULL,
    [LastUpdated] datetime NULL,
    [ShipVia] nvarchar(255) NULL,
    [Terms] nvarchar(255) NULL
);
CREATE TABLE [dbo].[PurchaseOrderEntry] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PurchaseOrderID] int NOT NULL DEFAULT 0,
    [StoreID] int NOT NULL DEFAULT 0,
    [ItemID] int NOT NULL DEFAULT 0,
    [QuantityOrdered] float NOT NULL DEFAULT 0,
    [QuantityReceived] float NOT NULL DEFAULT 0,
    [QuantityReceivedToDate] float NOT NULL DEFAULT 0,
    [LastQuantityReceived] float NOT NULL DEFAULT 0,
    [Price] money NOT NULL DEFAULT 0,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[RR_NumberSeries] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Code nvarchar(20) NOT NULL DEFAULT '',
    Name nvarchar(50) NULL,
    Inactive bit NOT NULL DEFAULT 0,
    Prefix nvarchar(10) NULL,
    NoOfDigit int NOT NULL DEFAULT 0,
    LastUsed int NOT NULL DEFAULT 0,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[SalesRepExt] (
    [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SalesRepId] int NOT NULL DEFAULT 0,
    [XmlData] xml NOT NULL DEFAULT '',
    [SyncGuid] uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[ShippingCarrier] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Code nvarchar(20) NULL,
    Name nvarchar(50) NULL,
    URL nvarchar(255) NULL,
    TrackingURL nvarchar(255) NULL,
    ShippingURL nvarchar(255) NULL,
    LastUpdated datetime NULL,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[ShippingService] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    CarrierID int NOT NULL DEFAULT 0,
    Name nvarchar(50) NULL,
    ChargeByWeight int NOT NULL DEFAULT 0,
    Interpolate bit NOT NULL DEFAULT 0,
    Value1 money NOT NULL DEFAULT 0,
    Charge1 money NOT NULL DEFAULT 0,
    Value2 money NOT NULL DEFAULT 0,
    Charge2 money NOT NULL DEFAULT 0,
    Value3 money NOT NULL DEFAULT 0,
    Charge3 money NOT NULL DEFAULT 0,
    Value4 money NOT NULL DEFAULT 0,
    Charge4 money NOT NULL DEFAULT 0,
    Value5 money NOT NULL DEFAULT 0,
    Charge5 money NOT NULL DEFAULT 0,
    Value6 money NOT NULL DEFAULT 0,
    Charge6 money NOT NULL DEFAULT 0,
    Value7 money NOT NULL DEFAULT 0,
    Charge7 money NOT NULL DEFAULT 0,
    Value8 money NOT NULL DEFAULT 0,
    Charge8 money NOT NULL DEFAULT 0,
    Value9 money NOT NULL DEFAULT 0,
    Charge9 money NOT NULL DEFAULT 0,
    Value10 money NOT NULL DEFAULT 0,
    Charge10 money NOT NULL DEFAULT 0,
    Value11 money NOT NULL DEFAULT 0,
    Charge11 money NOT NULL DEFAULT 0,
    Value12 money NOT NULL DEFAULT 0,
    Charge12 money NOT NULL DEFAULT 0,
    Value13 money NOT NULL DEFAULT 0,
    Charge13 money NOT NULL DEFAULT 0,
    Value14 money NOT NULL DEFAULT 0,
    Charge14 money NOT NULL DEFAULT 0,
    Value15 money NOT NULL DEFAULT 0,
    Charge15 money NOT NULL DEFAULT 0,
    LastUpdated datetime NULL,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()
);
CREATE TABLE [dbo].[Store] (
    ID int NOT NULL,
    Name nvarchar(50) NOT NULL DEFAULT '',
    Address1 nvarchar(50) NOT NULL DEFAULT '',
    Address2 nvarchar(50) NOT NULL DEFAULT '',
    City nvarchar(50) NOT NULL DEFAULT '',
    State nvarchar(20) NOT NULL DEFAULT '',
    Zip nvarchar(15) NOT NULL DEFAULT '',
    Country nvarchar(20) NOT NULL DEFAULT '',
    PhoneNumber nvarchar(30) NOT NULL DEFAULT '',
    Inactive bit NOT NULL DEFAULT 0,
    [StoreCode] nvarchar(255) NULL,
    [Region] nvarchar(255) NULL,
    [FaxNumber] nvarchar(255) NULL,
    [LastUpdated] datetime NULL,
    [SyncGuid] uniqueidentifier NOT NULL DEFAULT NEWID(),
    [StoreKey] nvarchar(255) NULL,
    [AutoID] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
CREATE TABLE [dbo].[SupplierList] (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [MinimumOrder] money NOT NULL DEFAULT 0,
    [ItemID] int NOT NULL DEFAULT 0,
    [SupplierID] int NOT NULL DEFAULT 0,
    [Cost] money NOT NULL DEFAULT 0,
    [ReorderNumber] nvarchar(255) NULL,
    [MasterPackQuantity] float NOT NULL DEFAULT 0,
    [TaxRate] float NOT NULL DEFAULT 0,
    SyncGuid uniqueidentifier NOT NULL DEFAULT NEWID()
);
