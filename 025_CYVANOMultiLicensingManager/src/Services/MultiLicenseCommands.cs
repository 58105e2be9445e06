/*
 * Holds SQL text for stocktake work: creating and deleting batches, adding and recounting item
 * entries, refreshing stock figures from Item, managing handheld scan rows, creating purchase
 * orders with their lines, and writing Pic_Conf entries. Each statement uses named @ parameters,
 * so values are bound by name, as Dapper does. Several inserts end with SELECT Ident_current, so
 * one call both inserts and returns the table's latest identity value.
 */
using Dapper;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using CYVANO.MultiLicensingManager.Interfaces.MultiLicense;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;



namespace CYVANO.MultiLicensingManager.Services
{ 
    public sealed class MultiLicenseCommands : IMultiLicenseCommands
    {
         #region Stocktake8 const sql insert queries
        /// <summary>
        /// The trailing SELECT returns the newest ST_Batch identity, which serves as the BatchID
        /// for ST_ItemEntry and ST_HhEntry rows.
        /// </summary>
        const string SqlInsertStocktakeBatch = @"
            INSERT INTO ST_Batch (StoreID, LocationID, Options, Status, OpeningTime) VALUES ( @StoreID, @LocationID, @Options, @Status, @OpeningTime) 
            SELECT Ident_current('ST_Batch')";

        const string sqlInsertStocktakeItem = @"INSERT INTO ST_ItemEntry (BatchID, ItemID, Quantity, QtyCommitted, QtyOffline, ParentItem, ParentQuantity) 
            VALUES (@BatchID, @ItemID, @Quantity, @QtyCommitted, @QtyOffline, @ParentItem, @ParentQuantity) SELECT Ident_current('ST_ItemEntry')";

        const string SqlDeleteStocktake = @"DELETE FROM ST_ItemEntry WHERE (BatchID = @ID) 
                             DELETE FROM ST_HhEntry WHERE (BatchID = @ID) DELETE FROM ST_Batch WHERE (ID = @ID)";

        const string sqlInsertStocktakeOrder = @"INSERT INTO PurchaseOrder (POType,PONumber,POTitle,[To],ShipTo,[Status],StoreID,DateCreated,RequiredDate,LastUpdated) 
            VALUES (@POType,@PONumber,@POTitle,@AddrTo,@ShipTo,@Status,@StoreID,@DateCreated,@RequiredDate,getDate()) SELECT Ident_current('PurchaseOrder')";

        const string sqlInsertStocktakeOrderItem = @"INSERT INTO PurchaseOrderEntry (PurchaseOrderID, StoreID, ItemID, ItemDescription, Price, QuantityOrdered, LastUpdated) 
            VALUES (@PurchaseOrderID, @StoreID, @ItemID, @Description, @Price, @Quantity, getDate()) SELECT Ident_current('PurchaseOrderEntry')";

 
        const string sqlUpdatetStocktakeBatchMode = "UPDATE ST_Batch SET CalcMode =@CalcMode WHERE (ID =@ID)";

        const string UpdateStocktakeItemParentchildAsync = @"UPDATE ST_ItemEntry SET QtyCount =@QtyCount , Discrepancy = (CASE Quantity - @QtyCount  WHEN 0 THEN (CASE WHEN Comment IS NULL THEN NULL ELSE 0 END) ELSE @QtyCount - Quantity END) WHERE (ID = @ID)";

        const string sqlDeleteStocktakeItem = "DELETE FROM ST_ItemEntry WHERE BatchID =@BatchID ";

        /// <summary>
        /// QtyOffline sums matching InventoryOffline rows, and ISNULL makes it 0 when an item has
        /// none.
        /// </summary>
        private string UpdateStock = "UPDATE ST_ItemEntry SET QtyCommitted = Item.QuantityCommitted, QtyOffline = (SELECT ISNULL(SUM(Quantity),0) FROM InventoryOffline WHERE ItemID = Item.ID), Quantity = Item.Quantity FROM ST_ItemEntry INNER JOIN Item ON ST_ItemEntry.ItemID = Item.ID Where(ST_ItemEntry.BatchID = @BatchID)";

        /// <summary>
        /// Only rows still at Status 0 for that lookup code change, so rows that already have a
        /// status keep their values.
        /// </summary>
        const string UpdateStocktakeHHItemAsync = @"UPDATE ST_HhEntry SET ItemID = @ItemID, Status = @Status WHERE (BatchID = @BatchID) AND (ItemLookupCode = @ItemLookupCode) And (Status = 0) ";

        const string DeleteStocktakeHHItemAsync = "DELETE FROM ST_HhEntry WHERE (BatchID = @BatchID) AND (Status = @Status)";

        const string InsertStocktakeHHItemAsync = "INSERT INTO ST_HhEntry (BatchID, ItemLookupCode, HandHeldNo, Quantity, CountDate, AreaNo) VALUES (@BatchID, @ItemLookupCode, @HandHeldNo, @Quantity,@CountDate,@AreaNo) ";

        const string InsertPicConfigAsync = "INSERT INTO  Pic_Conf (ID,Value)VALUES(@ID,@Value)";

        const string DeletePicConfigAsync = "Delete from  Pic_Conf WHERE ID=@ID ";

        const string UpdateStocktakeHHItemScanAsync = "UPDATE ST_HhEntry SET HandHeldNo=@HandHeldNo, Quantity=@Quantity, CountDate=@CountDate WHERE ID=@ID";

        const string DeleteStocktakeHHItemScanAsync = "DELETE FROM ST_HhEntry WHERE ID=@ID";

        #endregion 
    }
}
