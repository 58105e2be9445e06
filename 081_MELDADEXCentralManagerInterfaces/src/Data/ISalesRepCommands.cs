/*
 * Writes sales reps within a caller-supplied transaction, with insert and update overloads that
 * also take a SalesRepModelExt of extended properties.
 */
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.ExtendedProperties;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface ISalesRepCommands
    {
        Task DeleteSalesRepAsync(IMeldadexTransactionContext context, int SalesRepsId);
        Task UpdateSalesRepAsync(IMeldadexTransactionContext context, SalesRepModel SalesReps);
       
        Task<SalesRepModel> InsertSalesRepAsync(IMeldadexTransactionContext context, SalesRepModel SalesReps);
        /// <summary>
        /// Overload that passes the base model and its extended-properties model together in one
        /// write.
        /// </summary>
        Task<SalesRepModel> InsertSalesRepAsync(IMeldadexTransactionContext context, SalesRepModel SalesRep, SalesRepModelExt salesRepExt);

        Task UpdateSalesRepAsync(IMeldadexTransactionContext context, SalesRepModel SalesRep, SalesRepModelExt salesRepExt);


      }
}
