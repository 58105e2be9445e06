/*
 * Supplies the reason code grid: GetDataAsync reads all reason codes, keeps ID, Code, Description,
 * Type, StartDate and EndDate for each, and stores the resulting DataSet in _dataSet as well as
 * returning it. The grid sorts by Code ascending by default. Detail contexts are built from the
 * rows loaded into the current view's table, so the data must be loaded before a context is
 * requested.
 */
using AsyncIO;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class ReasonCodesGridController : BaseGridController
    {
        private readonly IReasonCodeQueries _reasonCodeQueries;

        public ReasonCodesGridController(IReasonCodeQueries reasonCodeQueries)
        {
            _reasonCodeQueries = reasonCodeQueries;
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
            get { return "Reason Codes"; }
        }

        public override string RowIdKey
        {
            get { return "ID"; }
        }

        public override async Task<DataSet> GetDataAsync()
        {
            var reasonCodes = await _reasonCodeQueries.GetReasonCodesAsync();
            var set =
                reasonCodes.Select(
                    d =>
                        new
                        {
                            d.ID,
                            d.Code,
                            d.Description,
                            d.Type,
                            d.StartDate,
                            d.EndDate
                        }).ToDataSet();
            _dataSet =set;
            return _dataSet;
        }        

        public override OperationPermission GetOperationPermissions(IDictionary<string, Object> rowData)
        {
            // With no row data only adding is allowed; any row with data also enables find and
            // edit.
            if (rowData.Count <= 0)
                return OperationPermission.Add;

            return (OperationPermission.Find | OperationPermission.Add | OperationPermission.Edit);
        }

        public override DetailContext GenerateDataContextForRowWithId(int rowId,bool _IsCopy)
        {
            // Rows come from the table behind the current view, in table order rather than in the
            // view's sort or filter order.
            DataRow[] rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // Row ID 0 means no grid row and gives index -1; otherwise the index is found by
            // matching the ID column, read as an int.
            int currentRowIndex = (rowId == 0 ? -1 : rows.GetIndexOf(r => (int)r["ID"] == rowId));
            return new DetailContext
            {
                GridRows = rows,
                CurrentRowIndex = currentRowIndex,
                GridController = this,
                ID = rowId,
                IsCopy=_IsCopy
            };
        }
    }
}
