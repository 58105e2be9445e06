/*
 * Declares the asynchronous write contract used by the item creation wizard for its own rows,
 * items, supplier items, item classes, class components and matrix attribute display order, each
 * call taking the caller's transaction context.
 */
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;
using MELDADEX.RMSPOP.Forms;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
  public interface IItemCreationWizardCommands
  {
    Task InsertICWItemAsync(IMeldadexTransactionContext context, ItemCreationWizardModel item);

    Task UpdateICWItemAsync(IMeldadexTransactionContext context, ItemCreationWizardModel item);

    Task UpdateGCAsync(IMeldadexTransactionContext context, System.Guid syncID);

    /// <summary>
    /// Returns an int, whereas IItemCommands.InsertItemAsync returns an ItemModel for the same
    /// ItemModel argument.
    /// </summary>
    Task<int> InsertItemAsync(IMeldadexTransactionContext context, ItemModel item);

    Task InsertSupplierItemAsync(IMeldadexTransactionContext context, SupplierItemModel item);

    Task UpdateSupplierItemAsync(IMeldadexTransactionContext context, SupplierItemModel item);

    /// <summary>
    /// Takes statement text from the caller as a string, in addition to the model.
    /// </summary>
    Task UpdateICWItemAsync_Custamize(IMeldadexTransactionContext context, ItemCreationWizardModel item, string sqlquery);

    /// <summary>
    /// Takes statement text as a string and no model or id.
    /// </summary>
    Task DeleteICWItemAsync(IMeldadexTransactionContext context, string strSQL);

    Task InsertICWItemClassAsync(IMeldadexTransactionContext context, ICW_ItemClassModel iClass);

    /// <summary>
    /// Returns an int; InsertICWItemClassAsync returns no result.
    /// </summary>
    Task<int> InsertItemClassAsync(IMeldadexTransactionContext context, ItemClassModel itemClass);

    Task InsertItemClassComponentAsync(IMeldadexTransactionContext context, ItemClassComponentModel _ICCMoels);

    Task InsertMatrixAttributeDisplayOrderAsync(IMeldadexTransactionContext context, MatrixAttributeDisplayOrderModel _MADOModel);
  }
}
