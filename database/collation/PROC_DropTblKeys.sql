-- PROC_DropTblKeys @TableName: keeps the table's primary and unique keys (name, kind and columns in order) in
-- CollationKeys, and drops them, so that the collation of their text columns can change (the collation card, 007/052).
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
IF OBJECT_ID('dbo.PROC_DropTblKeys') IS NOT NULL DROP PROCEDURE dbo.PROC_DropTblKeys
GO
CREATE PROCEDURE dbo.PROC_DropTblKeys @TableName sysname
AS
BEGIN
    DECLARE @KeyName sysname, @KeyType nvarchar(20), @sql nvarchar(max)
    DECLARE tableKeys CURSOR LOCAL STATIC FOR
        SELECT CONSTRAINT_NAME, CONSTRAINT_TYPE FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS
        WHERE TABLE_NAME = @TableName AND CONSTRAINT_TYPE IN ('PRIMARY KEY', 'UNIQUE')
    OPEN tableKeys
    FETCH NEXT FROM tableKeys INTO @KeyName, @KeyType
    WHILE @@FETCH_STATUS = 0
    BEGIN
        INSERT INTO dbo.CollationKeys (TableName, KeyName, KeyType, KeyColumns)
        SELECT @TableName, @KeyName, @KeyType, STUFF((SELECT ', ' + QUOTENAME(COLUMN_NAME) FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE
            WHERE TABLE_NAME = @TableName AND CONSTRAINT_NAME = @KeyName ORDER BY ORDINAL_POSITION FOR XML PATH('')), 1, 2, '')
        SET @sql = 'ALTER TABLE ' + QUOTENAME(@TableName) + ' DROP CONSTRAINT ' + QUOTENAME(@KeyName)
        EXEC (@sql)
        FETCH NEXT FROM tableKeys INTO @KeyName, @KeyType
    END
    CLOSE tableKeys
    DEALLOCATE tableKeys
END
GO
