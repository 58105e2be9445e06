-- PROC_CrTblKeys @TableName: puts back the primary and unique keys of the table that PROC_DropTblKeys kept in
-- CollationKeys, and forgets them.
IF OBJECT_ID('dbo.PROC_CrTblKeys') IS NOT NULL DROP PROCEDURE dbo.PROC_CrTblKeys
GO
CREATE PROCEDURE dbo.PROC_CrTblKeys @TableName sysname
AS
BEGIN
    DECLARE @KeyName sysname, @KeyType nvarchar(20), @KeyColumns nvarchar(max), @sql nvarchar(max)
    DECLARE keptKeys CURSOR LOCAL STATIC FOR
        SELECT KeyName, KeyType, KeyColumns FROM dbo.CollationKeys
        WHERE TableName = @TableName AND KeyType IN ('PRIMARY KEY', 'UNIQUE')
    OPEN keptKeys
    FETCH NEXT FROM keptKeys INTO @KeyName, @KeyType, @KeyColumns
    WHILE @@FETCH_STATUS = 0
    BEGIN
        SET @sql = 'ALTER TABLE ' + QUOTENAME(@TableName) + ' ADD CONSTRAINT ' + QUOTENAME(@KeyName) + ' ' + @KeyType + ' (' + @KeyColumns + ')'
        EXEC (@sql)
        DELETE FROM dbo.CollationKeys WHERE TableName = @TableName AND KeyName = @KeyName
        FETCH NEXT FROM keptKeys INTO @KeyName, @KeyType, @KeyColumns
    END
    CLOSE keptKeys
    DEALLOCATE keptKeys
END
GO
