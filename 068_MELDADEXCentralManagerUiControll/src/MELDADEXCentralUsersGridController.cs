/*
 * Supplies the central-user grid. It loads every user through the injected query service and
 * flattens each one into a row with ID, Account, UserName, UserRoleID and CentralRoleName. The
 * result is kept in the base class's _dataSet. Rows sort by Account ascending by default and are
 * keyed by the ID column, which is also used to find the row a detail form opens on.
 */
using System.Data;

using System.Linq;

using System.Threading.Tasks;

using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;

using MELDADEX.Central.Manager.Interfaces.Extensions;

using MELDADEX.Central.Manager.Services.Extensions;

using MELDADEX.Central.Manager.ViewModels;

using MELDADEX.Central.Manager.ViewModels.Enums;

using MELDADEX.APP.Resources;



namespace MELDADEX.Central.Manager.UiControllers

{

    public class MELDADEXCentralUsersGridController : BaseGridController

    {

        protected override string DefaultSelectedColumnKey { get { return "Account"; } }

        protected override bool DefaultSelectedIsDesc { get { return false; } }



        private readonly IHQUserQueries _hqUserQueries;



        public MELDADEXCentralUsersGridController(IHQUserQueries hqUserQueries)

        {

            this._hqUserQueries = hqUserQueries;

        }





        public override string Title { get { return CentralResource.LBL_CENTRALUSER; } }

        public override string RowIdKey {get {return "ID";} }



        public override async Task<DataSet> GetDataAsync()

        {

            var models = await _hqUserQueries.GetAllAsync();

            return this._dataSet = models.Select(d => new { ID = d.ID, Account = d.Account, UserName = d.UserName, UserRoleID = d.UserRoleID, CentralRoleName = d.CentralRoleName}).ToDataSet();

        }



        public override OperationPermission GetOperationPermissions(System.Collections.Generic.IDictionary<string, object> rowData)

        {

            // With no row selected, only adding is offered; any selected row allows add, edit and
            // delete.
            if (rowData.Count < 1) return OperationPermission.Add;



            return OperationPermission.Add | OperationPermission.Edit | OperationPermission.Delete;

        }



        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)

        {

            var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();

            // A rowId of 0 stands for a new record and maps to index -1; otherwise GetIndexOf is
            // asked for the row whose ID column equals rowId.
            var rowIndex = rowId == 0 ? -1 : rows.GetIndexOf(r => (int) r["ID"] == rowId);

            // The context carries every grid row and the current index, so the detail form can
            // move between rows.
            return new CentralUserModel { GridRows = rows, CurrentRowIndex = rowIndex, GridController = this, ID = rowId, IsCopy = _IsCopy };

        }

    }

}
