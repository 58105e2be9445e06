/*
 * Feeds the user roles grid with central-security roles only and builds the context that the role
 * detail screen pages through. GetDataAsync projects each role into a row with a fixed set of
 * columns and stores the DataSet in _dataSet. The ID column serves as both RowIdKey and the key
 * the detail controller reads from each row.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

using MELDADEX.APP.Common;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Security;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class POSUserRolesGridController : BaseGridController
    {
        private ICentralUserRolesQueries _userRoleQueries;
        private IUiConfigManager _configMgr;
        private System.Collections.Generic.IEnumerable<rrAccessRule> _rules;

        public POSUserRolesGridController(ICentralUserRolesQueries userRoleQueries, IUiConfigManager configMgr)
        {
            _configMgr = configMgr;
            _userRoleQueries = userRoleQueries;
        }

        public override string Title
        {
            get
            {
                return AppResource.LBL_USER_ROLES;
            }
        }

        public override string RowIdKey
        {
            get
            {
                return "ID";
            }
        }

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

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            // Rows are taken from the underlying table rather than the view, so the array and
            // CurrentRowIndex follow table order and include rows that the grid's filter hides.
            var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // A rowId of 0 gives -1, meaning no current row.
            var rowIndex = rowId == 0 ? -1 : rows.GetIndexOf(r => (int)r["ID"] == rowId);
            // The context is created as UserRolesDetailContext but returned through the
            // DetailContext type the base class expects.
            return (DetailContext)new UserRolesDetailContext()
            {
                GridRows = rows,
                CurrentRowIndex = rowIndex,
                GridController = this,
                ID = rowId,
                IsCopy = _IsCopy
            };
        }

        public override async Task<DataSet> GetDataAsync()
        {
            // Only roles of the CentralSecurity privilege type are loaded, which is the same type
            // the detail controller assigns when it saves.
            var userRoles = await _userRoleQueries.GetUserRoleByUserAsync(PrivilegesType.CentralSecurity);
            return _dataSet = userRoles.Select(d => new
            {
                d.ID,
                d.Code,                
                d.Name,
                d.MaxOverShortAmount,
                d.MaxOverShortPercent,
                d.LastUpdated,                
                d.OverShortLimitType,
            }).ToDataSet();
        }


        public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
        {
            var canCreate = rowData.Count > 0;
            // When a row is present, Create and ViewDetail are allowed, otherwise only Create.
            // Update is never granted from this grid.
            return canCreate ? OperationPermission.Create | OperationPermission.ViewDetail : OperationPermission.Create;
        }
    }
}
