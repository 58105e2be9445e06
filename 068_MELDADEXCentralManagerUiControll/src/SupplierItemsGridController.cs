/*
 * Lists the items of one supplier. GetDataAsync loads the supplier item list and keeps both the
 * list and its data set. BasicFilter limits rows to one supplier id, read from the view model's
 * basic filter on first use. Deleting looks up the entry in the loaded list and fetches its
 * supplier. It then has a resolved SuppliersGridController attach the supplier's stores before the
 * item manager removes the entry. GetDataAsync must therefore run before any delete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.Services.Helpers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Interface;
using MELDADEX.Central.Models.Item;
using MELDADEX.RMS.AR.BO;


namespace MELDADEX.Central.Manager.UiControllers
{
    public class SupplierItemsGridController : BaseGridController
    {
        

        /// <summary>
        /// Supplier id as text, cached after the first read from the view model.
        /// </summary>
        public string _CurrnetSupplierID;

        public override string Title { get; } = "Supplier Items";

        public override string RowIdKey { get; } = "ItemLookupCode";

        private readonly ISupplierItemQueries _Suppitems;

        private readonly IItemsManager itemManager;

        private readonly ISupplierQueries _supplierQueries;

        public SupplierItemsGridController(ISupplierItemQueries Suppitems, ISupplierQueries supplierQueries, IItemsManager itemManager)
        {
            _Suppitems = Suppitems;
            _supplierQueries = supplierQueries;
            this.itemManager = itemManager;
        }

        protected override string DefaultSelectedColumnKey
        {
            get { return "ItemLookupCode"; }
        }

        protected override string BasicFilter
        {
            get
            {
                // For supplier id 12 this gives "SupplierID =12".
                return "SupplierID =" + getCurrnetSupplier();
            }
        }

        protected override bool DefaultSelectedIsDesc
        {
            get { return false; }
        }


        /// <summary>
        /// nameof(SNo) is the string "SNo", so rows are matched on that column. Rows come from the
        /// underlying table in table order, not in the view's sort order.
        /// </summary>
        public override DetailContext GenerateDataContextForRowWithId(int SNo, bool _IsCopy)
        {
            var dataRows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();

            var match = dataRows.Select((r, i) => Tuple.Create(i, r))
                .FirstOrDefault(t => (int)t.Item2[nameof(SNo)] == SNo);


            // With no match, the index is -1, ID is 0, ItemType falls back to Normal and
            // ItemLookupCode becomes an empty string.
            return new ItemDetailContext
            {
                GridRows = dataRows,
                CurrentRowIndex = match?.Item1 ?? -1,
                GridController = this,
                ID = Convert.ToInt32(match?.Item2[nameof(ISupplierItemModel.ItemID)]),
                ItemType = (ItemType)(match?.Item2[nameof(ISupplierItemModel.ItemType)] ?? ItemType.Normal),
                SNo = SNo,
                ItemLookupCode = Convert.ToString(match?.Item2[nameof(ISupplierItemModel.ItemLookupCode)]),
                IsCopy = _IsCopy
            };
        }

        IEnumerable<SupplierItemListViewModel> supplierList;
        public override async Task<DataSet> GetDataAsync()
        {
          // The alias variant of the list is requested when the basic filter text contains
          // "alias", ignoring case.
          bool containAlias    =  ((IGridController)this).BaseBasicFilter.ToLower().Contains("alias");
          // Kept in a field so that OnDeleteDataAfterConfirm can find entries by Id.
          supplierList = await _Suppitems.GetSupplierItemListByIdsAsync(containAlias);
         this._dataSet = supplierList.ToDataSet();
         return this._dataSet;
        }

        /// <summary>
        /// Returns false if the Id is not in the loaded list or the supplier is not found.
        /// Otherwise it copies the supplier's stores onto the entry and lets the item manager
        /// delete it.
        /// </summary>
        protected async override Task<bool> OnDeleteDataAfterConfirm(IDictionary<string, object> fields)
        {
            var id = (int)fields["Id"];

            var supplierList = this.supplierList.FirstOrDefault(o => o.Id == id);
            if (supplierList == null)
            {
                return false;
            }

            var supplier = await this.CurrnetSupplier(supplierList.SupplierId);
       
            if (supplier == null)
            {
                return false;
            }

            supplierList.Stores = ((IEntityStoreGroupAssociatedStores)supplier).Stores;

            return await itemManager.DeleteSupplierList((SupplierItemModel)supplierList, true);
        }

        /// <summary>
        /// A null cached id with no view model converts to 0.
        /// </summary>
        private int getCurrnetSupplier()
        {
            if (string.IsNullOrEmpty(this._CurrnetSupplierID))
            {
                if (this._viewModel != null)
                {
                    this._CurrnetSupplierID = ((IGridFormWithBasicFilterViewModel)(object)this._viewModel).BasicFilter;
                }
            }

            return Convert.ToInt32(this._CurrnetSupplierID);
        }

        /// <summary>
        /// Returns null when the supplier is not found. Otherwise a SuppliersGridController loads
        /// the store ids for the supplier's SyncGuid, and Stores is set from its getStoresAsync.
        /// </summary>
        public async Task<SupplierModel> CurrnetSupplier(int SuppID)
        {
            var supp = await _supplierQueries.GetSupplierByIdAsync(SuppID);
            if (supp != null)
            {

                SuppliersGridController _nevigator = ServiceFactory.Default.Resolve<SuppliersGridController>();
                await _nevigator.setStoresAsync(supp.SyncGuid);
                ((IEntityStoreGroupAssociatedStores)supp).Stores = _nevigator.getStoresAsync;
            }
            return supp;
        }



    }
}
