/*
 * Declares read-only alias lookups that take no transaction context, so they cannot join a
 * caller's open transaction.
 */
using MELDADEX.Central.Models.Item;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IAliasQueries
    {
        Task<IEnumerable<AliasModel>> GetAliasesByItemIdAsync(int itemId);
        Task<bool> HasOtherAliasOrItemLookupCodeAsync(int aliasId, string alias);
    }
}
