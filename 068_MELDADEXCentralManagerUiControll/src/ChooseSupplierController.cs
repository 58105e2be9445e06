/*
 * Grid controller for the supplier list, sorted by Code in ascending order with no basic filter.
 * GetDataAsync loads all suppliers, keeps a fixed set of fields as a DataSet and keeps the result
 * in _dataSet. GenerateDataContextForRowWithId turns a selected ID into an ItemDetailContext that
 * holds every table row and the selected row's position.
 */
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models.Item;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.UiControllers
{
    public sealed class ChooseSupplierController : BaseGridController
    {
        #region Private Variables

        private readonly ISupplierQueries _supplierQueries;

        #endregion

        #region Constructors
        public override string Title { get; } = "Suppliers";
        public override string RowIdKey { get; } = "ID";

        public ChooseSupplierController(ISupplierQueries supplierQueries) 
        {
            _supplierQueries = supplierQueries;
        }

        #endregion

        #region Protected
        protected override string DefaultSelectedColumnKey
        {
            get
            {
                return "Code";
            }
        }

        protected override bool DefaultSelectedIsDesc
        {
            get
            {
                return false;
            }
        }
        protected override string BasicFilter { get{ return "";}}
        public int ParentItemID { get; set; }
        #endregion

        #region Public Methods
        public override async Task<DataSet> GetDataAsync()
        {
            var queryResult = await _supplierQueries.GetSuppliersAsync();

            // The result is both kept in _dataSet and returned. The ID field here is the column
            // that RowIdKey names and that GenerateDataContextForRowWithId reads.
            return _dataSet = queryResult.Select(d => new
            {
                d.ID,
                d.Code,
                d.SupplierName,
                d.ContactName,
                d.AccountNumber, 
                d.City,
                d.State,
                d.Zip,
                d.PhoneNumber,
                d.FaxNumber,
            }).ToDataSet();
        }

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            // Table.Rows lists the rows of the underlying table, so indexes count table positions
            // and ignore the current view's sort and filter.
            var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // Pairs each row with its index. Example: if ID 7 is in the third row the result is
            // index 2; if no row matches, FirstOrDefault gives null and CurrentRowIndex becomes
            // -1. The cast needs ID to hold an int.
            var currentRow = rows
                .Select((r, i) => Tuple.Create(i, r))
                .FirstOrDefault(t => (int)t.Item2["ID"] == rowId);
            
            return new ItemDetailContext
            {
                GridRows = rows,
                CurrentRowIndex = currentRow?.Item1 ?? -1,
                GridController = this,
                ID = rowId,
                IsCopy = _IsCopy
            };
        }
        #endregion
    }
}
