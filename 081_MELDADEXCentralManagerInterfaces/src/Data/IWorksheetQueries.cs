/*
 * Read-side contract for worksheets: listing them, loading one by id, and fetching each kind of
 * worksheet detail (stores, price updates, restocking, taxes, history, purchase orders, suppliers,
 * block sales, discounts, downloads). Nearly every detail query is keyed by a worksheet id, so a
 * caller can load the header with GetWorksheetByIdAsync and then pull only the sections it needs.
 * The purchase-order charges query is the only one with an overload that takes a transaction
 * context.
 */
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;

using System.Collections.Generic;
using System.Threading.Tasks;
using System;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
  public interface IWorksheetQueries
  {
    Task<IEnumerable<WorksheetViewModel>> GetAllWorksheetsAsync();
    /// <summary>
    /// Both filters are nullable, so either can be left unset.
    /// </summary>
    Task<IEnumerable<WorksheetViewModel>> GetWorksheetsByStyleAsync(int? style, DateTime? effectiveDate);
    Task<IEnumerable<WorksheetStoreModel>> GetWorksheetStoresAsync();
    Task<WorksheetModel> GetWorksheetByIdAsync(int worksheetId);
    Task<IEnumerable<WorksheetStoreModel>> GetWorksheetStoresByWorksheetIdAsync(int worksheetId);
    Task<IEnumerable<WorksheetUpdateItemPricesView>> GetWorksheetUpdateItemPricesViewByWorksheetIdAsync(int worksheetId);
    Task<IEnumerable<WorksheetUpdateItemPricesView>> GetWorksheetUpdateItemPricesRegularAsync(int worksheetId);
    Task<IEnumerable<WorksheetUpdateItemRestockModel>> GetWorksheetRestockingInfoAsync(int worksheetId);
    Task<IEnumerable<WorksheetItemSalesTaxView>>GetWorksheetItemTaxByWorksheetIdAsync(int worksheetId);
    Task<IEnumerable<WorksheetHistoryModel>> GetWorksheetHistoryByWorksheetIdAsync(int worksheetId);
    Task<WorksheetUpdateItemPricesModel> GetWorksheetUpdateItemPricesByIdAsync(int worksheetUpdateItemPricesId);
    /// <summary>
    /// Keyed by a parameter named worksheetPurchaseId rather than worksheetId.
    /// </summary>
    Task<IEnumerable<WorksheetPurchaseOrderModel>> GetWorksheetPurchaseOrderByWorksheetIdAsync(int worksheetPurchaseId);
    /// <summary>
    /// Overload for use inside a caller's transaction; the overload below takes only the id.
    /// </summary>
    Task<IEnumerable<WorksheetPurchaseOrderModel>> GetWorksheetPurchaseOrderChargesByWorksheetIdAsync(IMeldadexTransactionContext context, int worksheetPurchaseId);
    Task<IEnumerable<WorksheetPurchaseOrderModel>> GetWorksheetPurchaseOrderChargesByWorksheetIdAsync(int worksheetPurchaseId);
    Task<string> GetPlannerTypeAsync(int worksheetID);
    Task<IEnumerable<WorkSheet_SupplierList>> GetWorksheetSupplierListByIdAsync(int worksheetId);
    Task<IEnumerable<WorkSheet_SupplierUpdate>> GetWorksheetSupplierUpdateByIdAsync(int worksheetId);

    /// <summary>
    /// Neither this method nor the next takes a filter argument, so choosing which worksheets to
    /// return rests with the implementation.
    /// </summary>
    Task<IEnumerable<WorksheetModel>> GetWorkSheetForApprove();
    Task<IEnumerable<WorksheetModel>> GetWorkSheetForAcknowledge();
    /// <summary>
    /// Returns the master PO number as a string, whereas
    /// IWorksheetPOPlannerQueries.GetNextMasterPONumberAsync returns an int.
    /// </summary>
    Task<string> GetWorksheetMasterPONumber(int worksheetId);
    Task<IEnumerable<WorksheetDownloadItemModel>> GetWorkhseetDownloadItemsByWorksheetIdAsync(int worksheetId);

        Task<IEnumerable<WorksheetUpdateItemPricesView>> GetWorksheet351UpdateItemPricesRegularViewByWorksheetIdAsync(int worksheetId);

    /// <summary>
    /// Looks up a supplier from a worksheet id, not from a supplier id.
    /// </summary>
    Task<SupplierModel> LoadSupplierAsync(int worksheetId);

    Task<IEnumerable<Worksheet_ItemBlockSalesModel>> GetWorksheetItemBlockSalesByWorksheetIdAsync(int worksheetId);

    /// <summary>
    /// Returns id-and-name pairs as a List.
    /// </summary>
    Task<List<IdAndName>> GetSchedulesAsync();

    Task<IEnumerable<Worksheet_ItemDiscountModel>> GetWorksheetItemDiscountByWorksheetIdAsync(int worksheetId);

    Task<QuantityDiscountModel> GetQuantityDiscountAsync(int ID);

    /// <summary>
    /// Being params, it accepts any number of QuantityDiscountType values, including none.
    /// </summary>
    Task<List<IdAndName>> GetQuantityDiscountsByTypeAsync(params QuantityDiscountType[] types);

    /// <summary>
    /// The discounts a worksheet can give items: head office's quantity discounts and pricing
    /// tables.
    /// </summary>
    Task<UserDiscountModel[]> GetUserDiscountsAsync();
  }
}
