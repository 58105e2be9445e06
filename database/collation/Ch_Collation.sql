-- Gives the text columns (char, varchar, nchar, nvarchar) of every table the new collation (@NewCollation, which the
-- collation card puts in): their keys are kept and dropped first (Proc_Exec_DropKeys) and put back after
-- (PROC_Exec_CrTblKeys).
EXEC dbo.Proc_Exec_DropKeys
GO
DECLARE @Collation sysname, @TableName sysname, @ColumnName sysname, @DataType sysname, @Length int, @Nullable varchar(3), @sql nvarchar(max)
SET @Collation = @NewCollation
DECLARE textColumns CURSOR LOCAL STATIC FOR
    SELECT c.TABLE_NAME, c.COLUMN_NAME, c.DATA_TYPE, c.CHARACTER_MAXIMUM_LENGTH, c.IS_NULLABLE
    FROM INFORMATION_SCHEMA.COLUMNS c JOIN INFORMATION_SCHEMA.TABLES t ON t.TABLE_NAME = c.TABLE_NAME
    WHERE t.TABLE_TYPE = 'BASE TABLE' AND c.DATA_TYPE IN ('char', 'varchar', 'nchar', 'nvarchar')
OPEN textColumns
FETCH NEXT FROM textColumns INTO @TableName, @ColumnName, @DataType, @Length, @Nullable
WHILE @@FETCH_STATUS = 0
BEGIN
    SET @sql = 'ALTER TABLE ' + QUOTENAME(@TableName) + ' ALTER COLUMN ' + QUOTENAME(@ColumnName) + ' ' + @DataType
        + '(' + CASE WHEN @Length = -1 THEN 'max' ELSE CAST(@Length AS varchar(10)) END + ') COLLATE ' + @Collation
        + CASE WHEN @Nullable = 'NO' THEN ' NOT NULL' ELSE ' NULL' END
    EXEC (@sql)
    FETCH NEXT FROM textColumns INTO @TableName, @ColumnName, @DataType, @Length, @Nullable
END
CLOSE textColumns
DEALLOCATE textColumns
GO
EXEC dbo.PROC_Exec_CrTblKeys
GO
