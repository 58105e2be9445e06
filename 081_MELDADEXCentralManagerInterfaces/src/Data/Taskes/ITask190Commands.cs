/*
 * Updates quantities for a list of Task190Model rows inside a caller's transaction.
 */
using MELDADEX.Central.Models.Taskes;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace MELDADEX.Central.Manager.Interfaces.Data.Taskes
{
    public interface ITask190Commands
    {
        Task UpdateQuantity(IMeldadexTransactionContext context, List<Task190Model> models);
    }
}
