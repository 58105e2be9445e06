-- MELDADEXSampleTest: the database of the Store Entity Framework sample programs
-- (010 011 016 019 031 040 059 060 067 069 071 076 083 085 086 089 091 093) and of
-- MELDADEX.Store.Core.EntityFramework. The tables and columns that they use.

create table dbo.Department (
    ID int identity(1,1) not null primary key,
    Code nvarchar(255) not null unique,
    Name nvarchar(255) null
)

create table dbo.Category (
    ID int identity(1,1) not null primary key,
    Code nvarchar(255) not null unique,
    Name nvarchar(255) null
)

create table dbo.Item (
    ID int identity(1,1) not null primary key,
    ItemLookupCode nvarchar(255) not null unique,
    Description nvarchar(255) null,
    SubDescription1 nvarchar(255) null,
    SubDescription2 nvarchar(255) null,
    SubDescription3 nvarchar(255) null,
    ItemType int not null default 0,
    DateCreated datetime null,
    Quantity float not null default 0,
    Price money not null default 0,
    DepartmentID int null references dbo.Department (ID),
    CategoryID int null references dbo.Category (ID),
    LastCounted datetime null,
    Cost money not null default 0,
    BinLocation nvarchar(20) null,
    Inactive bit not null default 0,
    SupplierID int null,
    DBTimeStamp timestamp
)

-- One component (ItemID) of a kit item (KitItemID).
create table dbo.Kit (
    ID int identity(1,1) not null primary key,
    KitItemID int not null references dbo.Item (ID),
    ItemID int not null references dbo.Item (ID),
    Quantity float not null default 1
)

create table dbo.[Transaction] (
    TransactionNumber int identity(1,1) not null primary key,
    Total money not null default 0
)

create table dbo.TransactionEntry (
    ID int identity(1,1) not null primary key,
    TransactionNumber int not null references dbo.[Transaction] (TransactionNumber),
    ItemID int not null references dbo.Item (ID),
    TransactionTime datetime not null,
    Quantity float not null default 0,
    Price money not null default 0,
    ReturnReasonCodeID int not null default 0
)

create table dbo.AuditLog (
    ID int identity(1,1) not null primary key,
    UserID int not null,
    Operation int not null,
    RecordID int null,
    AdditionalInfo nvarchar(255) null,
    DBDateTime datetime not null
)

-- Physical inventory (092; its item columns are above): the items' aliases, the
-- movements since a count (sales and returns, stock transfers), and the counts themselves.

create table dbo.Alias (
    ID int identity(1,1) not null primary key,
    ItemID int not null references dbo.Item (ID),
    Alias nvarchar(25) not null,
    DBTimeStamp timestamp
)

create table dbo.ReasonCode (
    ID int identity(1,1) not null primary key,
    Code nvarchar(17) not null,
    Description nvarchar(30) null,
    Type int not null default 0
)

create table dbo.Supplier (
    ID int identity(1,1) not null primary key,
    Code nvarchar(17) not null,
    SupplierName nvarchar(30) null
)

create table dbo.SupplierList (
    ID int identity(1,1) not null primary key,
    ItemID int not null references dbo.Item (ID),
    SupplierID int not null references dbo.Supplier (ID)
)

create table dbo.Configuration (
    StoreID int not null
)

create table dbo.PhysicalInventory (
    ID int identity(1,1) not null primary key,
    Code nvarchar(20) not null,
    Description nvarchar(50) null,
    Status int not null default 0,
    OpenTime datetime not null,
    LastRefresh datetime null,
    CloseTime datetime null
)

create table dbo.PhysicalInventoryEntry (
    ID int identity(1,1) not null primary key,
    PhysicalInventoryID int not null references dbo.PhysicalInventory (ID),
    ItemID int not null references dbo.Item (ID),
    StoreID int not null default 0,
    CountTime datetime null,
    QuantityCounted float not null default 0,
    QuantityRefreshed float not null default 0,
    QuantitySold float not null default 0,
    QuantityReturned float not null default 0,
    QuantityXferIn float not null default 0,
    QuantityXferOut float not null default 0,
    QuantityAdjusted float not null default 0,
    QuantityToOffline float not null default 0,
    QuantityFromOffline float not null default 0,
    BinLocation nvarchar(20) null,
    Price money not null default 0,
    Cost money not null default 0,
    ReasonCodeID int not null default 0
)

create table dbo.InventoryTransferLog (
    ID int identity(1,1) not null primary key,
    ItemID int not null,
    DetailID int not null default 0,
    StoreID int not null default 0,
    CashierID int not null default 0,
    ReasonCodeID int not null default 0,
    ReferenceID int not null default 0,
    ReferenceEntryID int not null default 0,
    Quantity float not null default 0,
    ComputedQuantity float not null default 0,
    DateTransferred datetime not null,
    Type int not null default 0,
    Cost money not null default 0,
    SyncGuid uniqueidentifier null
)
