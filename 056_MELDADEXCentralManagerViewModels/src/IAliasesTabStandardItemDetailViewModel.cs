/*
 * Declares the alias tab's contract: load a set of AliasModel values, refresh the list, track one
 * selection by ID, and add an alias asynchronously with a success result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// The item screen's alias tab.
    /// </summary>
    public interface IAliasesTabStandardItemDetailViewModel
    {
        void LoadAliases(IEnumerable<AliasModel> aliasModels);
        void RefreshAliasList();
        int SelectedAliasID { get; set; }
        AliasModel SelectedAlias { get; }
        Task<bool> TryAddNewAliasAsync(string alias);
    }
}
