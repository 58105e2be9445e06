/*
 * Supplies customer rows to a grid and narrows them by account-number search. GetDataAsync loads
 * every customer for the view model's status into the inherited _dataSet. After an edit,
 * RefreshDataOfCurrentRecord swaps one row in that cached table and asks the view model to
 * re-sort. GenerateDataContextForRowWithId builds the detail-form context from the current view's
 * rows. Extended search matches account aliases from a separate query and then filters the default
 * view of _dataSet to the matching account numbers.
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
using static MELDADEX.Central.Manager.Interfaces.Extensions.ArrayExtensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Models;
using MELDADEX.RMS.AR.BO;


namespace MELDADEX.Central.Manager.UiControllers
{
    public class CustomersGridController : BaseGridController
    {
        private readonly ICustomerQueries _customerQueries;

        public CustomersGridController(ICustomerQueries customerQueries)
        {
            _customerQueries = customerQueries;
        }

        protected override string DefaultSelectedColumnKey
        {
            get { return "AccountNumber"; }
        }

        protected override bool DefaultSelectedIsDesc
        {
            get { return false; }
        }

        public override string Title
        {
            get { return AppResource.RADIO_CUSTOMERS; }
        }

        public override string RowIdKey
        {
            get { return "AutoID"; }
        }

        public override async Task<DataSet> GetDataAsync()
        {            
           // Passes 0 as the customer id, whereas the refresh path passes one row's AutoID, so
           // here the query is asked for the whole list.
           return await this._customerQueries.GetSingleOrAllCustomerDataAsync(0, _viewModel.GridStatus);
        }
        
        public async override Task RefreshDataOfCurrentRecord(KeyValuePair<string, object> fieldNameAndValue)
        {
            // Reloads only the edited customer, always with Active status whatever the grid's
            // status is.
            var newData = await this._customerQueries.GetSingleOrAllCustomerDataAsync(Convert.ToInt32(fieldNameAndValue.Value),StatusInfo.Active);
            var gridsource = this._dataSet.Tables[0];

            // The value is converted to int so the filter reads as a number, e.g. "AutoID=42".
            var rowsToReplace = gridsource.Select("AutoID=" + Convert.ToInt32(fieldNameAndValue.Value).ToString());
            if (rowsToReplace != null && rowsToReplace.Length > 0)
            {
                foreach (var row in rowsToReplace)
                {
                    this._dataSet.Tables[0].Rows.Remove(row);
                }
            }

            // Builds the replacement from the grid table's own columns, copying each by name from
            // the first fetched row. Every grid column must exist in the fetched table and at
            // least one row must come back, or the indexing throws.
            var newRow = this._dataSet.Tables[0].NewRow();

            foreach (DataColumn col in this._dataSet.Tables[0].Columns)
            {
                newRow[col.ColumnName] = newData.Tables[0].Rows[0][col.ColumnName];
            }
            // The row is appended at the end, so RefreshSort is what puts it back in order.
            this._dataSet.Tables[0].Rows.Add(newRow);

            ((IGridFormExtended)this._viewModel).RefreshSort();
        }

        public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
        {
            // Any non-empty row data enables Edit and Delete as well as Add; an empty dictionary
            // means no row is selected, so only Add is allowed.
            if (rowData.Count > 0)
                return OperationPermission.Edit | OperationPermission.Delete | OperationPermission.Add;
            return OperationPermission.Add;
        }

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            // Rows are taken in the view's current sort and filter order, so CurrentRowIndex
            // matches what the user sees.
            var dataRows = GetCurrentDataView().Cast<DataRowView>().Select(v => v.Row).ToArray();

            // An id of 0 stands for a new record and gets index -1.
            var currentIndex = rowId == 0 ? -1
                : dataRows.GetIndexOf(r => (int)r["AutoID"] == rowId);


            return new DetailContext
            {
                GridRows = dataRows,
                CurrentRowIndex = currentIndex,
                GridController = this,
                ID = rowId,
                IsCopy = _IsCopy
            };
        }

        //Perform Extended Search
        public override async Task PerformExtendedSearchAsync(string columnKey, string searchText)
        {
            await SearchExtended(columnKey, searchText);
        }

        private async Task SearchExtended(string searchColumn, string searchCriteria)
        {
            // Only columns whose key contains "accountnumber", ignoring case, are searched; for
            // any other column the method returns without changing the grid.
            if (!searchColumn.ToLower().Contains("accountnumber"))
            {
                return;
            }

            
            var data = await _customerQueries.SelectCustAccNumAliasSearch(searchCriteria);
            var newsearchCriteria = VerifySearchText(searchCriteria);


            DataTable dt = new DataTable();
            dt = data.Tables[0];
            bool IsExactMatch = false;
            // Tries three alias tiers in turn: exact, then starts-with, then contains.
            // IsExactMatch is set only when the first tier hits.
            DataRow[] foundRows = dt.Select(String.Format("AccountAlias ='{0}'", newsearchCriteria)); //Exact match

            if (foundRows.Length == 0)
            {
                //start with search criteria
                foundRows = dt.Select(String.Format("AccountAlias Like '{0}%'", newsearchCriteria));
            }
            else
            {
                IsExactMatch = true;
            }

            if (foundRows.Length == 0)
            {
                //Contains search criteria
                foundRows = dt.Select(String.Format("AccountAlias like '%{0}%'", newsearchCriteria));
            }

            if (foundRows.Length != 0)
            {
                // Quotes each matched account number, so rows A1 and B2 give "'A1','B2'" after the
                // Aggregate below. Aggregate has no seed, which is only safe because foundRows is
                // non-empty here.
                var index = foundRows.AsEnumerable()
                                     .Select(fld => fld.Field<string>("AccountNumber"))
                                     .Select(fld => "'" + fld + "'")
                                     .ToArray();

                DataView dataview = _dataSet.Tables[0].DefaultView;
                var criteria = index.Aggregate((a, b) => a + "," + b);
                // On an exact alias hit, the grid is limited to exactly those accounts.
                if (IsExactMatch == true) //Exact match
                {
                    dataview.RowFilter = string.Format("{0} in ({1})", searchColumn, criteria);
                }
                // Each fallback applies only while the view is empty: first the column must start
                // with the text and also be in the list, then it may either contain the text or be
                // in the list.
                if (dataview.Count == 0)
                {
                    dataview.RowFilter = string.Format("{0} like '{1}%' AND {0} in ({2})", searchColumn, newsearchCriteria, criteria);
                }
                if (dataview.Count == 0)
                {
                    dataview.RowFilter = string.Format("{0} like '%{1}%' OR {0} in ({2})", searchColumn, newsearchCriteria, criteria);
                }

                // The view model's data source is reassigned only when at least one row passes the
                // last filter applied.
                if (dataview.Count > 0)
                {
                    _viewModel.GridDataSource = dataview;
                }
            }
        }
    }
}
