/*
 * Reads AR_StatementTypeModel records as an enumerable through one parameterless asynchronous
 * call.
 */
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.ARModel;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IStatementTypeQueries
    {
        Task<IEnumerable<AR_StatementTypeModel>> GetStatementTypeAsync();
    }
}
