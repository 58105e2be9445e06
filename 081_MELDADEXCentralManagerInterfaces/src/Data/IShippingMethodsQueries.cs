/*
 * Reads shipping methods as models, either as a list or by id or code, and checks whether another
 * method already uses a code.
 */
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IShippingMethodsQueries
    {
        Task<IEnumerable<ShippingMethodsModel>> GetShippingMethodsAsync();
        Task<ShippingMethodsModel> GetShippingMethodsByIdAsync(int ShippingMethodId);
        Task<bool> HasOtherShippingMethodsWithCodeAsync(int ShippingMethodId, string code);
        /// <summary>
        /// Returns shipping methods as an untyped ADO.NET DataSet instead of models.
        /// </summary>
        Task<DataSet> GetDataSetShippingMethodsAsync();
        Task<ShippingMethodsModel> GetShippingMethodsByCode(string code);
    }
}
