/*
 * Backs the schedules list. GetDataAsync loads schedule models through the schedule queries,
 * converts them to a DataSet and caches it in _dataSet. The grid sorts by Description ascending by
 * default and keys rows by the ID column. GenerateDataContextForRowWithId builds the DetailContext
 * that ScheduleDetailController uses to load a schedule and move between rows.
 */
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Data.Schedules;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Models.Item;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.UiControllers
{ 
    public class SchedulesGridController : BaseGridController
    {
        private readonly IScheduleQueries _scheduleQueries;

        public SchedulesGridController(IScheduleQueries scheduleQueries):base()
        {
            _scheduleQueries = scheduleQueries;
        }


        protected override string DefaultSelectedColumnKey
        {
            get
            {
                return "Description";
            }
        }

        protected override bool DefaultSelectedIsDesc
        {
            get
            {
                return false;
            }
        }

        public override string Title
        {
            get
            {
                return MELDADEX.APP.Resources.AppResource.SETUP_SCHEDULES;
            }
        }

        public override string RowIdKey
        {
            get
            {
                return "ID";
            }
        }


        public async override Task<System.Data.DataSet> GetDataAsync()
        {
            var schedules = await _scheduleQueries.GetModelsAsync();

            // The converted set is both cached in _dataSet and returned.
            return _dataSet = schedules.ToDataSet();
        }

        /// <summary>
        /// Any non-empty row dictionary allows view, edit, delete and copy; an empty one allows
        /// only add.
        /// </summary>
        public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
        {
            if(rowData.Count>0)
                return OperationPermission.View | OperationPermission.Edit | OperationPermission.Delete | OperationPermission.Copy;
            return OperationPermission.Add;
        }

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            // Rows come from the current data view's underlying table, so their order follows the
            // table, not the view's sort.
            var rows = this.GetCurrentDataView().Table.Rows.Cast<System.Data.DataRow>().ToArray();
            // rowId 0 means no saved row and gives index -1; otherwise GetIndexOf finds the row
            // whose int ID column equals rowId. ScheduleDetailController.InitializeByDataRowAsync
            // ignores an index outside these rows.
            var index = rowId == 0 ? -1 : rows.GetIndexOf(r => (int)r["ID"] == rowId);
            return new DetailContext
            {
                GridRows = rows,
                CurrentRowIndex = index,
                GridController = this,
                ID = rowId,
                IsCopy = _IsCopy,
            };

        }

    }
}
