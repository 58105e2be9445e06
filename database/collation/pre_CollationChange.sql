-- Before the collation change, when the AR ledger is there: the foreign keys that refer to AR_LedgerEntry are kept
-- in CollationKeys (their table and columns, and the columns they refer to) and dropped, so that the ledger's own
-- keys can be dropped in their turn (Proc_Exec_DropKeys).
IF OBJECT_ID('dbo.CollationKeys') IS NULL
    CREATE TABLE dbo.CollationKeys (
        TableName sysname NOT NULL,
        KeyName sysname NOT NULL,
        KeyType nvarchar(20) NOT NULL,
        KeyColumns nvarchar(max) NOT NULL,
        RefTable sysname NULL,
        RefColumns nvarchar(max) NULL
    )
GO
DECLARE @KeyName sysname, @TableName sysname, @UniqueKey sysname, @sql nvarchar(max)
DECLARE ledgerReferences CURSOR LOCAL STATIC FOR
    SELECT rc.CONSTRAINT_NAME, fk.TABLE_NAME, rc.UNIQUE_CONSTRAINT_NAME
    FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS rc
    JOIN INFORMATION_SCHEMA.TABLE_CONSTRAINTS fk ON fk.CONSTRAINT_NAME = rc.CONSTRAINT_NAME
    JOIN INFORMATION_SCHEMA.TABLE_CONSTRAINTS uk ON uk.CONSTRAINT_NAME = rc.UNIQUE_CONSTRAINT_NAME
    WHERE uk.TABLE_NAME = 'AR_LedgerEntry'
OPEN ledgerReferences
FETCH NEXT FROM ledgerReferences INTO @KeyName, @TableName, @UniqueKey
WHILE @@FETCH_STATUS = 0
BEGIN
    INSERT INTO dbo.CollationKeys (TableName, KeyName, KeyType, KeyColumns, RefTable, RefColumns)
    SELECT @TableName, @KeyName, 'FOREIGN KEY',
        STUFF((SELECT ', ' + QUOTENAME(COLUMN_NAME) FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE
            WHERE CONSTRAINT_NAME = @KeyName ORDER BY ORDINAL_POSITION FOR XML PATH('')), 1, 2, ''),
        'AR_LedgerEntry',
        STUFF((SELECT ', ' + QUOTENAME(COLUMN_NAME) FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE
            WHERE CONSTRAINT_NAME = @UniqueKey ORDER BY ORDINAL_POSITION FOR XML PATH('')), 1, 2, '')
    SET @sql = 'ALTER TABLE ' + QUOTENAME(@TableName) + ' DROP CONSTRAINT ' + QUOTENAME(@KeyName)
    EXEC (@sql)
    FETCH NEXT FROM ledgerReferences INTO @KeyName, @TableName, @UniqueKey
END
CLOSE ledgerReferences
DEALLOCATE ledgerReferences
GO
