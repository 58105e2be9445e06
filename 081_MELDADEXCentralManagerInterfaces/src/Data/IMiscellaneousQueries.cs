/*
 * Declares lookup reads shared across screens: id and name lists for tenders, departments,
 * categories, taxes, suppliers and stores, custom captions, store availability checks, item
 * sub-descriptions, languages and prompt values. GetSyncGuidAsync is offered both with and without
 * a transaction context. Most members return IdAndName sequences.
 */
using MELDADEX.Central.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
  public interface IMiscellaneousQueries
  {
    Task<IEnumerable<IdAndName>> GetIdAndNameForTendersAsync();


    /// <summary>
    /// Takes an item id and an IsGlobal flag.
    /// </summary>
    Task<IEnumerable<IdAndName>> GetTendersByGlobalItem(int ItemID, bool IsGlobal);

    Task<IEnumerable<IdAndName>> GetIdAndNameForDepartmentsAsync();

    /// <summary>
    /// Keyed by department id; GetIdAndNameForALLCategories takes no key.
    /// </summary>
    Task<IEnumerable<IdAndName>> GetIdAndNameForCategoriesofDepartmentAsync(int departmentID);

    Task<IEnumerable<IdAndName>> GetIdAndNameForALLCategories();

    Task<IEnumerable<IdAndName>> GetIdAndNameForTaxesAsync();

    Task<IEnumerable<CustomCaptionModel>> GetCustomCaptionsAsync();

    Task<System.Guid> GetSyncGuidAsync(IMeldadexTransactionContext context, string tableName, int id);
    /// <summary>
    /// The overload without a transaction context for the same table and id lookup.
    /// </summary>
    Task<System.Guid> GetSyncGuidAsync(string tableName, int id);

    Task<IEnumerable<IdAndName>> GetIdAndNameForItemTaxesAsync();

    Task<IEnumerable<IdAndName>> GetIdAndNameForSupplierssAsync();

    Task<IEnumerable<IdAndName>> GetIdAndNameForStoresAsync();

    /// <summary>
    /// Returns IdCodeName rather than IdAndName, as does GetIDCodeNameTask.
    /// </summary>
    Task<IEnumerable<IdCodeName>> GetIDCodeNameForPurchaseUOMAsync();

    Task<IEnumerable<IdCodeName>> GetIDCodeNameTask(string code);

    Task<IEnumerable<IdAndName>> GetIdAndNameWithConcatnatedForActiveStoresAsync();

    /// <summary>
    /// Identifies the entity by sync Guid and entity name; the overload below uses an int id
    /// instead.
    /// </summary>
    Task<bool> CheckStoreAvailabilityOfEntityByEntitySyncGuid(int storeId, Guid entitySyncGuid, string entityName);
    Task<bool> CheckStoreAvailabilityOfEntityByEntityId(int storeId, int entityId, string entityName);
    /// <summary>
    /// Returns a dictionary keyed by short, each key mapping to a sequence of strings.
    /// </summary>
    Task<Dictionary<short, IEnumerable<string>>> GetItemSubDescriptions();

    /// <summary>
    /// The languages items can be described in (MELDADEX_Language).
    /// </summary>
    Task<IEnumerable<IdAndName>> GetLanguageList();

    /// <summary>
    /// The titles, countries and states customers already use, which the customer screen offers.
    /// </summary>
    Task<System.Data.DataTable> GetPromptsAndCaptionsAsync();
  }
}
