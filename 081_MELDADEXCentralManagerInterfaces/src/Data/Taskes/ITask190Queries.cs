/*
 * Generic queries for Task190Model plus retrieval of the rows for one store id.
 */
using MELDADEX.Central.Models.Taskes;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace MELDADEX.Central.Manager.Interfaces.Data.Taskes
{
    public interface ITask190Queries : IQueries<Task190Model>
    {
        Task<IEnumerable<Task190Model>> GetModelsByStoreID(int storeID);
    }
}
