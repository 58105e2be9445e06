namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// Each name carries its number, as in Worksheet330_InventoryTransfer = 330, so keep the name
    /// and value in step. Members are listed out of numeric order, and no member is 0.
    /// </summary>
    public enum WorksheetStyle
    {
        Worksheet251_UpdateInvItemPrices = 251,
        Worksheet252_UpdateInvMatrixItemPrices = 252,
        Worksheet303_ChangeItemOrderingInfo = 303,
        Worksheet304_ChangeItemsPricesRegular = 304,
        Worksheet308_ChangeItemRestockingInfo = 308,
        Worksheet320_ChangeItemSalesTax = 320,
        Worksheet330_InventoryTransfer = 330,
        Worksheet340_POPlanner = 340,
        Worksheet351_UpdateInventoryChangeItemPriceCostRegular = 351,
        Worksheet200_Supplier = 200,
        Worksheet501_FullItemCount = 501,
        Worksheet261_DownloadItems = 261,
        Worksheet321_ChangeItemBlockSales = 321, //Not included in 'Run Without Shutting Down'
        Worksheet322_ChangeItemDiscounts = 322,  //Not included in 'Run Without Shutting Down'
        Future,
        WorksheetAdjustItemPricesnotCost = Worksheet304_ChangeItemsPricesRegular,
        WorksheetItemSalesTax = Worksheet320_ChangeItemSalesTax,
        InventoryTransferTransferOrder = Worksheet330_InventoryTransfer,
        PurchaseOrderPurchaseOrderPlanner = Worksheet340_POPlanner,
        MerchandiseMovementWithPO = 360,
        MerchandiseMovementWithOutPO = 361,
        // The worksheet purchase order dialog's names: a purchase order worksheet, a transfer (out).
        PurchaseOrder = Worksheet340_POPlanner,
        Inventory = Worksheet330_InventoryTransfer,
        // The styles the worksheet card names beside these: its ordering guidance (GMROI) styles.
        Cards,
        Program,
        BuyPlan,
        OrderingGuide,
        DiscountBuyPlan,
        PromoPlan,
        MasterPOPPlanner = Worksheet340_POPlanner,
        // The list of worksheets' names of the same two.
        Transfers = Worksheet330_InventoryTransfer,
        Order = Worksheet340_POPlanner,
    }
}
