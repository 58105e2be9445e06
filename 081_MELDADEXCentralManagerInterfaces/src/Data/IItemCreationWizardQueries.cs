/*
 * Declares the read contract behind the item creation wizard: wizard rows, configuration, item
 * classes, dimensions, matrix attribute order, user fields and supplier lookups. Several members
 * take caller-supplied query text as a string rather than typed arguments. Only parameterless or
 * id-based members take typed keys.
 */
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;
using MELDADEX.RMSPOP.Forms;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
  public interface IItemCreationWizardQueries
  {
    Task<IEnumerable<ItemCreationWizardModel>> GetItemCreationWizardAsync();

    Task<ItemCreationWizardModel> GetItemCreationWizarByIdAsync(int iID);

    /// <summary>
    /// Returns a sequence of DataSets rather than a single one.
    /// </summary>
    Task<IEnumerable<DataSet>> GetIWC_ITEM_ID_ZEROAsync();

    /// <summary>
    /// Returns one ItemCreationWizardModel for the query text supplied by the caller.
    /// </summary>
    Task<ItemCreationWizardModel> GetLastLookupCodeNo(string strQuery);

    Task<IEnumerable<ItemCreationWizardModel>> GetItemCreationWizard_CustomizeAsync(string strQuery);

    Task<IEnumerable<IdAndName>> GetCodeAndNameForSupplierssAsync();

    Task<IEnumerable<ICW_ConfigModel>> GetICW_Config(string strQuery);

    Task<ItemModel> GetItems_CustomizeAsync(string strQuery);

    Task<ItemClassModel> GetItemsClass_CustomizeAsync(string strQuery);

    Task<SupplierItemModel> GetSupplierItem_CustomizeAsync(string strQuery);

    Task<IEnumerable<IdAndName>> GetListForSubDescription(int Index);

    Task<SupplierModel> GetCurrencyIDFormSupplierID(int Index);

    /// <summary>
    /// Returns an int from caller-supplied query text.
    /// </summary>
    Task<int> GetItemClassComponentIDByIdAsync(string strQuery);

    /// <summary>
    /// Takes no arguments and returns a single int.
    /// </summary>
    Task<int> GetTOPIDFromICW_ItemClassModel();

    Task<ICW_ItemClassModel> GetICWItemClassByIdAsync(int iID);

    Task<IEnumerable<ICW_ItemClassModel>> GetItemClass_CustomizeAsync(string strQuery);

    /// <summary>
    /// Keyed by both a dimension id and a detail string.
    /// </summary>
    Task<ICW_DimDetailModel> GetDetailDimensionByIdandDetailAsync(int iDimID, string sDetail);

    Task<int> GetDimensionByIdAsync(string sTitle);

    /// <summary>
    /// Keyed by four values: attribute, code, dimension number and item class id.
    /// </summary>
    Task<MatrixAttributeDisplayOrderModel> GetMatrixAttributeDispOrderAsync(string sAttribute, string sCode, int iDim, int iItemClassID);

    /// <summary>
    /// Keyed by a sync Guid and returns a sequence of ints, not a single count.
    /// </summary>
    Task<IEnumerable<int>> GetStoreCount(System.Guid SyncGuid);

    Task<IEnumerable<borUserField>> GetUserFieldsAsync(int ID);

    Task<IEnumerable<IdAndName>> GetUserFieldAttributesbyIDAsync(int ID);

    Task<ICW_DimensionModel> GetDimentionByID(int ID);

  }
}
