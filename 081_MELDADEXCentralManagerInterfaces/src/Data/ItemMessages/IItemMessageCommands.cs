/*
 * Insert, update and delete of item messages within a caller's transaction, where only insert
 * returns a model.
 */
using MELDADEX.Central.Models.Item;
using System.Threading.Tasks;
namespace MELDADEX.Central.Manager.Interfaces.Data.ItemMessages
{
    public interface IItemMessageCommands
    {
        Task<ItemMessageModel> InsertItemMessageAsync(IMeldadexTransactionContext context, ItemMessageModel iemMessage);
        Task UpdateItemMessageAsync(IMeldadexTransactionContext context, ItemMessageModel iemMessage);
        /// <summary>
        /// The only key passed for deletion is an int named departmentId.
        /// </summary>
        Task DeleteItemMessageAsync(IMeldadexTransactionContext context, int departmentId);
    }
}
