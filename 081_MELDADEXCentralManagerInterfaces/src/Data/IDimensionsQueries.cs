/*
 * Declares dimension reads with no transaction context: lists, lookups by id or name, and
 * duplicate checks for names and attributes.
 */
using MELDADEX.Central.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IDimensionsQueries
    {
        Task<IEnumerable<DimensionModel>> GetDimensionsAsync();
        Task<IEnumerable<DimensionAttributeModel>> GetDimensionAttributesByDimensionIdAsync(int dimensionId);
        Task<DimensionModel> GetDimensionsAsyncByID(int ID);
        Task<DimensionModel> GetDimensionsAsyncByName(string dimName, string description);
        /// <summary>
        /// excludeDimensionId is nullable, so null is a valid argument here.
        /// </summary>
        Task<bool> CheckDimensionNameDuplicatesAsync(string dimName, int? excludeDimensionId);
        Task<IEnumerable<DimensionAttributeModel>> GetDimensionAttributesAsyncByID(int ID);
        /// <summary>
        /// Takes both an id and a dimension id and returns an int.
        /// </summary>
        Task<int> GetDimensionAttributeIDAsyncByID(int ID, int dimID);
        /// <summary>
        /// Takes a dimension id and an array of attributes, and returns a string array instead of a
        /// bool.
        /// </summary>
        Task<string[]> CheckBatchDimensionAttributeAndCodeDuplicatesAsync(int dimensionId, DimensionAttributeModel[] attributesToCheck);
    }
}
