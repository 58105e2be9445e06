/*
 * Presents suppliers in a grid, and also serves as a store lookup for other controllers.
 * GetDataAsync projects a fixed set of supplier fields into the cached data set, and BasicFilter
 * limits rows by the Inactive flag according to the grid status. GenerateDataContextForRowWithId
 * builds the detail-form context. setStoresAsync loads store ids for a supplier's SyncGuid into
 * storeCount, and getStoresAsync returns them. Those two calls must happen in that order on the
 * same instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;

using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using static MELDADEX.Central.Manager.Interfaces.Extensions.ArrayExtensions;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.Services.Helpers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Models.Item;
using MELDADEX.RMS.AR.BO;


namespace MELDADEX.Central.Manager.UiControllers
{
    public class SuppliersGridController : BaseGridController
    {
        private readonly ISupplierQueries _supplierQueries;
        /// <summary>
        /// Store ids from the last setStoresAsync call; null until that call completes.
        /// </summary>
        IEnumerable<int> storeCount;

        public SuppliersGridController(ISupplierQueries supplierQueries)
        {
            _supplierQueries = supplierQueries;
        }

        protected override string DefaultSelectedColumnKey
        {
            get { return "Code"; }
        }

        protected override bool DefaultSelectedIsDesc
        {
            get { return false; }
        }

        public override string Title
        {
            get { return AppResource.MERCH_SUPPLIERS; }
        }

        public override string RowIdKey
        {
            get { return "ID"; }
        }

        protected override string BasicFilter
        {
            get { return StatusToInactiveIn(_viewModel.GridStatus); }
        }

        public override async Task<DataSet> GetDataAsync()
        {

            var suppliers = await this._supplierQueries.GetSuppliersAsync();
            // This projection defines the grid's columns. ID has to be there as the row key and
            // Inactive for the status filter.
            this._dataSet = suppliers.Select(d => new
            {
                d.ID,
                d.Code,
                d.SupplierName,
                d.ContactName,
                d.PhoneNumber,
                d.FaxNumber,
                d.City,
                d.State,
                d.Zip,
                d.Country,
                d.EmailAddress,
                d.AccountNumber,
                d.Terms,
                d.WebPageAddress,
                d.CurrencyID,
                d.SyncGuid,
                d.Address1,
                d.Address2,
                d.TaxNumber,
                d.Inactive
            })
            .ToDataSet();
            return this._dataSet;
        }

        public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
        {
            // Any non-empty row data means a selected row, which adds Edit and Delete to Add.
            if (rowData.Count > 0)
                return OperationPermission.Edit | OperationPermission.Delete | OperationPermission.Add;
            return OperationPermission.Add;
        }

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            // Rows come from the underlying table, so CurrentRowIndex is a position in table order
            // rather than in the sorted view.
            var dataRows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();

            // An id of 0 marks a new supplier and gets index -1.
            var currentIndex = rowId == 0 ? -1
                : dataRows.GetIndexOf(r => (int)r["ID"] == rowId);


            return new DetailContext
            {
                GridRows = dataRows,
                CurrentRowIndex = currentIndex,
                GridController = this,
                ID = rowId,
                IsCopy = _IsCopy
            };
        }

        public async Task setStoresAsync(Guid SyncGuid)
        {
            try
            {
                // Each call replaces the earlier result, so getStoresAsync always reflects the
                // latest supplier loaded.
                storeCount = await _supplierQueries.GetSupplierStores(SyncGuid);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public IEnumerable<int> getStoresAsync()
        {
            return storeCount;
        }

        /// <summary>
        /// Active maps to "Inactive &lt;&gt; 1" and Inactive maps to "Inactive = 1". Any other
        /// status gives an empty expression.
        /// </summary>
        private string StatusToInactiveIn(StatusInfo status)
        {
            switch (status)
            {
                case StatusInfo.Active:
                    return " Inactive <> 1 ";

                case StatusInfo.Inactive:
                    return " Inactive = 1 ";
            }

            return "";
        }
    }
}
