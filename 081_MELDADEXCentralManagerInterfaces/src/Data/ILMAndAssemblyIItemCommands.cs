/*
 * Declares the write contract for item classes and their components, plus item updates and class
 * jobs, each taking the caller's transaction context. Both inserts hand the model back, while
 * updates and deletes return no result.
 */
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
  public interface ILMAndAssemblyIItemCommands
  {
    /// <summary>
    /// Returns the ItemClassModel from the insert; InsertItemClassComponentAsync likewise returns
    /// its ItemClassComponentModel.
    /// </summary>
    Task<ItemClassModel> InsertItemClassAsync(IMeldadexTransactionContext context, ItemClassModel itemClassModel);

    /// <summary>
    /// Has no Async suffix but returns a Task that must be awaited, as do UpdateItemClassComponent,
    /// UpdateItem and DeleteItemClassComponent.
    /// </summary>
    Task UpdateItemClass(IMeldadexTransactionContext context, ItemClassModel itemClassModel);

    Task<ItemClassComponentModel> InsertItemClassComponentAsync(IMeldadexTransactionContext context, ItemClassComponentModel ClassComponentModel);

    Task UpdateItemClassComponent(IMeldadexTransactionContext context, ItemClassComponentModel classComponentModel);

    Task UpdateItem(IMeldadexTransactionContext context, ItemModel item);

    /// <summary>
    /// The trailing params object[] takes any number of extra arguments, including none, with no
    /// type constraint.
    /// </summary>
    Task InsertItemClassJobAsync(IMeldadexTransactionContext context, ItemClassModel itemClass, params object[] parameters);

    Task UpdateItemClassJobAsync(IMeldadexTransactionContext context, ItemClassModel itemClass, params object[] parameters);

    Task DeleteItemClassComponent(IMeldadexTransactionContext context, int id);
  }
}
