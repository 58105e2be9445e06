/*
 * Declares ICW dimension reads without a transaction context: all dimensions, the details for one
 * DID, and one dimension by DID.
 */
using MELDADEX.Central.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IDimentionMatrixICWQueries
    {
        Task<IEnumerable<ICW_DimensionModel>> GetDimAsync();
        Task<IEnumerable<ICW_DimDetailModel>> GetDimDetailsByIDAsync(int DID);
        Task<ICW_DimensionModel> GetDimByIDAsync(int DID);
    }
}
