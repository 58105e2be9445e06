/*
 * Supplies the grid that lists either invoices or credit notes, depending on the view model's
 * basic-filter text. GetDataAsync turns that text into a query flag, fetches the documents and
 * projects them into a DataSet whose columns the grid shows. GetTitle reads the same text for the
 * caption. BasicFilter further restricts rows by store, rows are sorted descending by Number, and
 * they are offered for viewing only. GenerateDataContextForRowWithId builds the context that the
 * detail controller opens with.
 */
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Invoice_CreditNote;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Invoice_CreditNotes;
using MELDADEX.Framework;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class InvoicesAndCreditNotesGridController : BaseGridController
    {

        #region Services Injetion

        private readonly IInvoice_CreditNotesQueries _invoice_CreditNotesQueries;

        #endregion

        #region Constructors

        public InvoicesAndCreditNotesGridController(
            IInvoice_CreditNotesQueries invoice_CreditNotesQueries)
        {
            _invoice_CreditNotesQueries = invoice_CreditNotesQueries;
        }

        #endregion

        #region Views - things that view interacts with

        public override string Title { get { return GetTitle(); } }

        public override string RowIdKey { get { return "ID"; } }

        #endregion

        #region Abstract implements

        /// <summary>
        /// The store is read from the view model each time the filter is requested.
        /// </summary>
        protected override string BasicFilter { get { return StoreFilter(_viewModel.StoreID); } }
        protected override string DefaultSelectedColumnKey { get { return "Number"; } }
        protected override bool DefaultSelectedIsDesc { get { return true; } }

        #endregion

        #region Actions methods

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            var currentRows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // rowId is matched against the AutoID column, which the DataSet from GetDataAsync
            // carries. rowId 0 skips the search and gives index -1.
            var currentRowIndex = rowId == 0 ? -1 : currentRows.GetIndexOf(r => (int)r["AutoID"] == rowId);
            return new DetailContext
            {
                GridRows = currentRows,
                CurrentRowIndex = currentRowIndex,
                GridController = this,
                ID = rowId,
                IsCopy = _IsCopy
            };

        }

        /// <summary>
        /// Get all invoice data
        /// </summary>
        /// <returns></returns>
        public override async Task<DataSet> GetDataAsync()
        {
            // 0 is sent when the filter text equals "invoices" in any letter case, and 1 for any
            // other text such as "creditnotes". With no view model the flag stays 0.
            int filterInOrStocker = 0;
            if (_viewModel != null)
            {
                // The view model must implement IGridFormWithBasicFilterViewModel, or the cast
                // throws.
                filterInOrStocker = ((IGridFormWithBasicFilterViewModel)_viewModel).BasicFilter.ToLower() == "invoices" ? 0 : 1;
            }

            var data = await _invoice_CreditNotesQueries.GetInvoicesAsync(filterInOrStocker);

            // The anonymous projection fixes the grid's columns. The result is kept in _dataSet as
            // well as returned.
            return _dataSet = data.Select(d => new
            {
                d.AutoID, d.ID, d.StoreID, d.StoreName, d.Number, d.SupplierID, d.SupplierCode, d.SupplierInvNo,
                d.SupplierInvDate, d.DatePosted, d.Reference, d.PurchaserID, d.PurchaserCode, d.Status, d.UserID,
                d.DateCreated, d.PayTermID, d.CurrencyID, d.ExchangeRate, d.InvDiscMode, d.InvDiscValue, d.Comment,
                d.SupplierInvAmt
            }).ToDataSet();
        }

        public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
        {
            // An empty row dictionary allows nothing, and any other row allows only viewing, so
            // this grid offers no create or update.
            return rowData.Count <= 0 ? OperationPermission.None : OperationPermission.View;
        }
        #endregion

        #region Private methods
        private string GetTitle()
        {

            // The text is compared in lower case, so "Invoices" and "INVOICES" both match. Any
            // text other than the two names gives an empty title.
            switch (((IGridFormWithBasicFilterViewModel)_viewModel).BasicFilter.ToLower())
            {
                case "invoices":
                    return CentralResource.LBL_INVOICES;
                case "creditnotes":
                    return AppResource.INV_CR_NOTE;
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// Example: StoreID 0 gives "StoreID &lt;&gt; 0", which keeps every row with a non-zero
        /// store. StoreID 5 gives "StoreID = 5".
        /// </summary>
        private string StoreFilter(int StoreID)
        {
            if (StoreID == 0)
                return "StoreID <> " + StoreID;
            else
                return "StoreID = " + StoreID;
        }
        #endregion
    }
}
