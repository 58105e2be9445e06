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
    CategoryID int null references dbo.Category (ID)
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
    TransactionTime datetime not null
)

create table dbo.AuditLog (
    ID int identity(1,1) not null primary key,
    UserID int not null,
    Operation int not null,
    RecordID int null,
    AdditionalInfo nvarchar(255) null,
    DBDateTime datetime not null
)
