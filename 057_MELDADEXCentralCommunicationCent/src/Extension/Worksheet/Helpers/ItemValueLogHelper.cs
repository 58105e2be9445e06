/*
 * Generates a T-SQL upsert for one item's ItemValueLog row at StoreID 0. The item ID and the new
 * amount arrive as SQL expressions or parameter names and are pasted into the text. A new row
 * takes MAX(ID) + 1 as its ID and reads its OldAmount from the item's current Price or Cost.
 */
namespace MELDADEX.Central.Communication.Central.Extension.Worksheet.Helpers
{
    public static class ItemValueLogHelper
    {
        public static string GenerateInsertOrUpdateQuery(string amountType, string itemIdParam, string newAmountParam)
        {
            // Only "P", matched case-insensitively, selects Price; "p" reads Price, while "C" or
            // any other value reads Cost. The field name also forms the local variable names, for
            // example @newPriceID. A null amountType throws here.
            var itemFieldName = amountType.ToUpper() == "P" ? "Price" : "Cost";
            var newIdVarName = "@new" + itemFieldName + "ID";
            var oldAmountVarName = "@old" + itemFieldName;
            // Single quotes are doubled because the amount type is embedded as a string literal.
            var amountTypeLiteral = amountType.Replace("'", "''");

            // An existing row is only updated when its NewAmount differs from the new amount.
            var query = $@"
                IF EXISTS (SELECT 1 FROM ItemValueLog WHERE ItemID = {itemIdParam} AND StoreID = 0 AND AmountType = '{amountTypeLiteral}')
                BEGIN
                    UPDATE ItemValueLog
                    SET OldAmount = NewAmount, NewAmount = {newAmountParam}, LastUpdated = GETDATE()
                    WHERE ItemID = {itemIdParam} AND StoreID = 0 AND AmountType = '{amountTypeLiteral}' AND NewAmount <> {newAmountParam}
                END
                ELSE
                BEGIN
                    DECLARE {newIdVarName} INT;
                    SELECT {newIdVarName} = ISNULL(MAX(ID), 0) + 1 FROM ItemValueLog;

                    DECLARE {oldAmountVarName} MONEY;
                    SELECT {oldAmountVarName} = {itemFieldName} FROM Item WHERE ID = {itemIdParam};

                    INSERT INTO ItemValueLog (ID, ItemID, StoreID, OldAmount, NewAmount, AmountType, LastUpdated)
                    VALUES ({newIdVarName}, {itemIdParam}, 0, {oldAmountVarName}, {newAmountParam}, '{amountTypeLiteral}', GETDATE());
                END";

            return query;
        }
    }
}
