-- PROC_Exec_CrTblKeys: puts back the primary and unique keys of every table that Proc_Exec_DropKeys dropped
-- (PROC_CrTblKeys).
IF OBJECT_ID('dbo.PROC_Exec_CrTblKeys') IS NOT NULL DROP PROCEDURE dbo.PROC_Exec_CrTblKeys
GO
CREATE PROCEDURE dbo.PROC_Exec_CrTblKeys
AS
BEGIN
    DECLARE @TableName sysname
    DECLARE keptTables CURSOR LOCAL STATIC FOR
        SELECT DISTINCT TableName FROM dbo.CollationKeys WHERE KeyType IN ('PRIMARY KEY', 'UNIQUE')
    OPEN keptTables
    FETCH NEXT FROM keptTables INTO @TableName
    WHILE @@FETCH_STATUS = 0
    BEGIN
        EXEC dbo.PROC_CrTblKeys @TableName
        FETCH NEXT FROM keptTables INTO @TableName
    END
    CLOSE keptTables
    DEALLOCATE keptTables
END
GO
