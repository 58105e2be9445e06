/*
 * Declares customer reads on top of IQueries<CustomerModel>, by account number or id, with
 * purchase history and DataSet-based searches.
 */
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Customer;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface ICustomerQueries : IQueries<CustomerModel>
    {
        Task<CustomerModel> GetModelByAccountNumberAsync(string accountNumber);
        Task<CustomerModel> GetFullModelByAccountNumberAsync(string accountNumber);
        Task<CustomerModel> GetFullModelByIDAsync(int id);
        Task<IEnumerable<PurchaseHistoryModel>> GetPurchaseHistoryListByCustID(int custID);
        /// <summary>
        /// With no arguments this is called with AutoId 0 and StatusInfo.Active, and results come
        /// back as an untyped DataSet.
        /// </summary>
        Task<DataSet> GetSingleOrAllCustomerDataAsync(int AutoId = 0, StatusInfo statusInfo = StatusInfo.Active);
        /// <summary>
        /// Returns a DataSet for a single search string, so callers read columns by name.
        /// </summary>
        Task<DataSet> SelectCustAccNumAliasSearch(string Search);
    }
}
