using System;
using System.Data;
using MELDADEX.APP.BO;
using MELDADEX.APP.DB;
using MELDADEX.APP.Resources;
using MELDADEX.RMSPOP.Common;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    /// The role picker of the cashier card: the application roles of one kind (the list type is
    /// MELDADEX_ApplicationRole.PrivilegesType: 0 store manager roles, 1 POS roles), every column of
    /// the chosen role handed back in the lookup's row.
    /// </summary>
    public class frmUserRoleList : frmBaseList
    {
        private readonly int _listType;

        public frmUserRoleList(int listType)
        {
            _listType = listType;
            Text = AppResource.FRM_POS_USER_ROLES;
        }

        protected override void InitForm()
        {
            _listView.Query.Select = new rrSelectQuery("A.*", "FROM [" + _listView.Table.Name + "] AS A", null);
            _listView.SystFilters.AddFilter(new rrTableColumn("PrivilegesType", rrTableColumnType.Integer),
                rrFilterComparisionOperator.Equals, _listType);
        }

        protected override void RowToObject(ILookupable lookup, DataRowView drv)
        {
            var role = (recLookup)lookup;
            role.ID = Convert.ToInt32(drv["ID"]);
            role.Code = Convert.ToString(drv["Code"]);
            role.Name = Convert.ToString(drv["Name"]);
            role.ObjectType = drv;
        }
    }
}
