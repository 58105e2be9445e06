/*
 * Runs the central-user-role grid. It lists central-user roles with ID, code, name and last
 * update, sorted by code. Each detail context it builds carries the access rules, and the first
 * request builds them from the UI configuration's options menu. That build walks the menu
 * recursively into a flat list of token paths, adds the central access tokens and caches the
 * result for later contexts.
 */
using System;
using System.Collections.Generic;
using Unity;

namespace MELDADEX.Central.Manager.UiControllers {
    using System.Data;
    using System.Linq;
    using System.Threading.Tasks;

    using APP.Common;
    using APP.Resources;

    using Central.Manager.Interfaces;
    using Central.Manager.Interfaces.Data.Sercurity;
    using Central.Manager.Interfaces.Extensions;
    using Central.Manager.Services.Data.Sercurity;
    using Central.Manager.Services.Extensions;
    using Central.Manager.ViewModels;
    using Central.Manager.ViewModels.Config;
    using Central.Manager.ViewModels.Enums;
    using Central.Models.Enums;
    using Central.Models.Security;

    public class CentralUserRolesGridController : BaseGridController {
        private ICentralUserRolesQueries _roleQueries;
        private IUiConfigManager _configMgr;
        private IEnumerable<rrAccessRule> _rules;

        public CentralUserRolesGridController(ICentralUserRolesQueries userRoleQueries, IUiConfigManager configManager)
        {
            _roleQueries = userRoleQueries;
            _configMgr = configManager;
        }

        public override string Title =>
            CentralResource.LBL_CENTRAL_USER_ROLES;

        public override string RowIdKey => "ID";
        protected override string DefaultSelectedColumnKey => "Code";
        protected override bool DefaultSelectedIsDesc => false;

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy) {
            var gridRows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            var currentRowIndex = (rowId == 0) ? -1 : gridRows.GetIndexOf(r => (int)r["ID"] == rowId);
            var context = new UserRolesDetailContext {
                GridRows = gridRows,
                CurrentRowIndex = currentRowIndex,
                GridController = this,
                ID = rowId,
                IsCopy = _IsCopy,
                Rules = GetAccessRules()
            };
            
            return context;
        }
        public override async Task<DataSet> GetDataAsync() {
            var roles = await _roleQueries.GetUserRoleByUserAsync(PrivilegesType.CentralUser);
            // Only these four fields become columns; the int ID read when building contexts comes
            // from here.
            var data = from d in roles
                       select new { d.ID, d.Code, d.Name, d.LastUpdated };

            return _dataSet = data.ToDataSet();
        }

        public override OperationPermission GetOperationPermissions(System.Collections.Generic.IDictionary<string, object> rowData)
        {
            // Non-empty row data yields only Approve; empty row data yields All.
            if (rowData.Count > 0)
            {
                return OperationPermission.Approve;
            }
            return OperationPermission.All;
        }


        private IEnumerable<rrAccessRule> GetAccessRules() {

            // After the first call the cached list is returned, so later configuration changes do
            // not reach this instance.
            if (_rules != null) {
                return _rules;
            }

            var config = _configMgr.GetConfig();

            //do root rules handler
            Func<ConfigOption, string, IEnumerable<rrAccessRule>> rulesHandler = null;
            rulesHandler = (currentMenu, parentKey) => {
            
                //skip rule if token is empty
                if (string.IsNullOrEmpty(currentMenu.Token)) {
                    // A node without a token adds nothing, and its children are skipped too.
                    return null;
                }
                
                //create ne token path
                var token = string.IsNullOrEmpty(parentKey) ?
                    currentMenu.Token :
                    AccessTokenHelper.Create(parentKey, currentMenu.Token);

                //if nex node has no sub items create specific rule
                if (currentMenu.Items == null) {
                    // A node with no children becomes a single rule.
                    return new[] { new rrAccessRule(token, currentMenu.Name, false, false) };
                }

                var defaultList = new List<rrAccessRule>();
                defaultList.Add(new rrAccessRule(token, currentMenu.Name, false, false));

                //loop next nodes
                foreach (var subMenu in currentMenu.Items) {
                    //for leaf child node
                    //create specific rule
                    if (subMenu.Items == null) {
                        // Only a null token is skipped here; an empty one still yields a rule.
                        if (subMenu.Token!=null)
                            defaultList.Add(new rrAccessRule(
                                AccessTokenHelper.Create(token, subMenu.Token),
                                subMenu.Name, 
                                false, false));
                        continue;
                    }

                    // Children that have children of their own are walked with this path as
                    // parent, so rules come depth-first, each parent before its descendants.
                    var rs = rulesHandler(subMenu, token);
                    if (rs != null) {
                        defaultList.AddRange(rs);
                    }
                }

                return defaultList.ToArray();
            };


            //Loop in each context token
            var listRules = new List<rrAccessRule>();
            foreach (var rm in config.OptionsMenu.Items) {

                // The handler returns null only for an empty token, and AddRange would throw on
                // null, so such items are filtered out here.
                if (!string.IsNullOrEmpty(rm.Token)) {
                    listRules.AddRange( rulesHandler(rm, string.Empty));
                }
            }

            //Append custom rules
            listRules.AddRange( CentralAccessTokens.Build());

            // Every context receives this same list instance.
            _rules = listRules;
            return _rules;
        }

    }
}
