/*
 * Declares reads for item classes: the class by id, its components and attribute items, a
 * duplicate check and an existence check.
 */
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
  public interface ILMAndAssemblyIItemQueries
  {
    //for LM and Assembly Item
    Task<ItemClassModel> GetItemClassByIDAsync(int ID);

    Task<IEnumerable<ItemClassComponentModel>> GetItemClassComponentByItemClassIDAsync(int ItemClassID);

    Task<IEnumerable<ItemModel>> GetItemClassCompAttributeByItemClassIDAsync(int ItemClassID);

    /// <summary>
    /// Takes the current ID with ItemLookupCode so the record being edited is told apart from
    /// others with that code.
    /// </summary>
    Task<bool> HasOtherLMAndAssemblyItemWithCodeAndDescAsync(int ID, string ItemLookupCode);

    /// <summary>
    /// Takes query text from the caller together with the lookup code and returns a bool.
    /// </summary>
    Task<bool> CheckRecordExistInDBAsync(string sqlQuery, string ItemLookupCode);
  }
}
