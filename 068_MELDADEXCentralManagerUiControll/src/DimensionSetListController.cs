/*
 * Supplies a grid of dimensions: GetDataAsync fetches the dimensions through the queries object,
 * keeps ID, DimensionName and Description for each, and turns them into a DataSet held in the base
 * class's _dataSet as well as returned. The grid sorts by DimensionName ascending by default and
 * enables no operations on any row. Detail contexts are built from the rows currently loaded, so
 * GetDataAsync has to have filled the grid before a context is asked for.
 */
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class DimensionSetListController : BaseGridController
    {
        private readonly IDimensionsQueries _queries;

        public DimensionSetListController(IDimensionsQueries queries)
        {
            _queries = queries;
        }

        protected override string DefaultSelectedColumnKey
        {
            get { return "DimensionName"; }
        }

        protected override bool DefaultSelectedIsDesc
        {
            get { return false; }
        }

        public override string Title
        {
            get { return "Dimension"; }
        }

        public override string RowIdKey
        {
            get { return "ID"; }
        }

        public override async Task<DataSet> GetDataAsync()
        {
            var dimensions = await _queries.GetDimensionsAsync();
            var set =
                dimensions.Select(
                    d =>
                        new
                        {
                            d.ID,
                            d.DimensionName,
                            d.Description
                        }).ToDataSet();

            _dataSet = set;
            return _dataSet;
        }

        public override OperationPermission GetOperationPermissions(System.Collections.Generic.IDictionary<string, object> rowData)
        {
            // Returned for every row whatever its data, so no add, edit or find action is enabled
            // from this grid.
            return OperationPermission.None;
        }

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            DataRow[] rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // A row ID of 0 stands for a record with no grid row and gives index -1; any other ID
            // takes the position of the row whose ID column, read as an int, matches.
            int currentRowIndex = (rowId == 0 ? -1 : rows.GetIndexOf(r => (int)r["ID"] == rowId));
            return new DetailContext
            {
                GridRows = rows,
                CurrentRowIndex = currentRowIndex,
                GridController = this,
                ID = rowId,
                IsCopy = _IsCopy
            };
        }
    }
}
