-- After the collation change, when the AR ledger is there: the foreign keys that pre_CollationChange kept in
-- CollationKeys are put back, and forgotten.
DECLARE @KeyName sysname, @TableName sysname, @KeyColumns nvarchar(max), @RefTable sysname, @RefColumns nvarchar(max), @sql nvarchar(max)
DECLARE keptReferences CURSOR LOCAL STATIC FOR
    SELECT KeyName, TableName, KeyColumns, RefTable, RefColumns FROM dbo.CollationKeys WHERE KeyType = 'FOREIGN KEY'
OPEN keptReferences
FETCH NEXT FROM keptReferences INTO @KeyName, @TableName, @KeyColumns, @RefTable, @RefColumns
WHILE @@FETCH_STATUS = 0
BEGIN
    SET @sql = 'ALTER TABLE ' + QUOTENAME(@TableName) + ' ADD CONSTRAINT ' + QUOTENAME(@KeyName)
        + ' FOREIGN KEY (' + @KeyColumns + ') REFERENCES ' + QUOTENAME(@RefTable) + ' (' + @RefColumns + ')'
    EXEC (@sql)
    DELETE FROM dbo.CollationKeys WHERE TableName = @TableName AND KeyName = @KeyName
    FETCH NEXT FROM keptReferences INTO @KeyName, @TableName, @KeyColumns, @RefTable, @RefColumns
END
CLOSE keptReferences
DEALLOCATE keptReferences
GO
