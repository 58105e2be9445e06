/*
 * Reads tender types, their denominations, currency id-name pairs and voucher items, and checks
 * for clashes with other tender types.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface ITenderTypeQueries
    {
        Task<IEnumerable<TenderModel>> GetTenderTypesAsync();
        /// <summary>
        /// The only read here that takes a transaction context, so it runs inside the caller's
        /// transaction; the row is chosen by table name and integer id.
        /// </summary>
        Task<Guid> GetSyncGuidAsync(IMeldadexTransactionContext context, string tableName, int id);
        Task<TenderModel> GetTenderTypeByIDAsync(int ID);
        Task<IEnumerable<TenderDenominationsModel>> GetTenderDenominationsByIDAsync(int TenderID);
        Task<IEnumerable<IdAndName>> GetIdAndNameForCurrency();
        Task<bool> HasOtherTenderTypeWithCodeAsync(int ID, string Code, string Description, int ScanCode);
        Task<IEnumerable<ItemModel>> GetVoucherItem(int TenderID);
    }
}
