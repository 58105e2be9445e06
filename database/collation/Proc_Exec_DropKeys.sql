-- Proc_Exec_DropKeys: keeps and drops the primary and unique keys of every table of the database (PROC_DropTblKeys).
IF OBJECT_ID('dbo.Proc_Exec_DropKeys') IS NOT NULL DROP PROCEDURE dbo.Proc_Exec_DropKeys
GO
CREATE PROCEDURE dbo.Proc_Exec_DropKeys
AS
BEGIN
    DECLARE @TableName sysname
    DECLARE allTables CURSOR LOCAL STATIC FOR
        SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES
        WHERE TABLE_TYPE = 'BASE TABLE' AND TABLE_SCHEMA = 'dbo'
    OPEN allTables
    FETCH NEXT FROM allTables INTO @TableName
    WHILE @@FETCH_STATUS = 0
    BEGIN
        EXEC dbo.PROC_DropTblKeys @TableName
        FETCH NEXT FROM allTables INTO @TableName
    END
    CLOSE allTables
    DEALLOCATE allTables
END
GO
