/*
 * Lists central user roles in a grid sorted by Code ascending, keyed by the ID column. Detail
 * contexts opened from the grid carry every current row, the selected row's index and a set of
 * access rules flattened from the UI option menu configuration. The rules are built on first use
 * and cached in _rules for the controller's lifetime, so later configuration changes are not
 * picked up.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.APP.Common;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data.Sercurity;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Models.Enums;
using MELDADEX.RMSPOP.Common;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.ViewModels.Config;
using System.Collections;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class ManagerUserRolesGridController : BaseGridController
    {
        private ICentralUserRolesQueries _roleQueries;
        private IUiConfigManager _configMgr;
        /// <summary>
        /// Cache for GetAccessRules; null until the first detail context is generated.
        /// </summary>
        private IEnumerable<rrAccessRule> _rules;
        public ManagerUserRolesGridController(ICentralUserRolesQueries userRoleQueries, IUiConfigManager configManager)
        {
            _roleQueries = userRoleQueries;
            _configMgr = configManager;
        }

        public override string Title
        {
            get
            {
                return MELDADEX.APP.Resources.AppResource.FRM_MANAGER_USER_ROLES;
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

        /// <summary>
        /// A rowId of 0 means a new role and gives index -1; otherwise the index of the row whose
        /// ID matches. Rows are read again from the current data view on every call.
        /// </summary>
        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            var rowIdx = rowId == 0 ? -1 : rows.GetIndexOf(r => (int)r["ID"] == rowId);
            return new UserRolesDetailContext
            {
                GridRows = rows,
                CurrentRowIndex = rowIdx,
                GridController = this,
                ID = rowId,
                Rules = GetAccessRules(),
                IsCopy = _IsCopy
            };
        }
        /// <summary>
        /// Only ID, Code, Name and LastUpdated are kept, and the result is stored in _dataSet
        /// before being returned.
        /// </summary>
        public override async Task<DataSet> GetDataAsync()
        {
            var rows = await _roleQueries.GetUserRoleByUserAsync(PrivilegesType.CentralUsers);
            return _dataSet = rows.Select(d => new { d.ID, d.Code, d.Name, d.LastUpdated }).ToDataSet();
        }
        /// <summary>
        /// An empty row, meaning none is selected, allows only Create; any selected row allows
        /// every operation.
        /// </summary>
        public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
        {
            if (rowData.Count <= 0)
            {
                return OperationPermission.Create;
            }
            return OperationPermission.AllOperations;
        }
        private IEnumerable<rrAccessRule> GetAccessRules()
        {
            if (_rules != null)
                return _rules;

            var cfg = _configMgr.GetConfig();

            Func<ConfigOption, string, IEnumerable<rrAccessRule>> rulesHandler = null;
            // Each menu yields a rule for itself, keyed by its token or by
            // AccessTokenHelper.Create of the parent key and token, then one rule per child. For
            // top menu A with leaf B, the keys are "A" and Create("A","B").
            rulesHandler = (currentMenu, parentKey) =>
            {
                string key = string.IsNullOrEmpty(parentKey) ? currentMenu.Token : AccessTokenHelper.Create(parentKey, currentMenu.Token);
                if (currentMenu.Items == null)
                {
                    return new rrAccessRule[]
                    {
                        new rrAccessRule(key, currentMenu.Name, false, false)
                    };
                }

                var rules = new List<rrAccessRule>();
                rules.Add(new rrAccessRule(key, currentMenu.Name, false, false));
                foreach (var option in currentMenu.Items)
                {
                    // Leaf options without a token get no rule; options that have sub-items
                    // recurse, with this menu's own token as their parent key.
                    if (option.Items == null)
                    {
                        if (option.Token != null)
                        {
                            rules.Add(new rrAccessRule(AccessTokenHelper.Create(key, option.Token), option.Name, false, false));
                        }
                    }
                    else
                    {
                        rules.AddRange(rulesHandler(option, currentMenu.Token));
                    }
                }
                return rules.ToArray();
            };

            var allRules = new List<rrAccessRule>();
            foreach (var i in cfg.OptionsMenu.Items)
            {
                allRules.AddRange(rulesHandler(i, string.Empty));
            }
            _rules = allRules;
            return _rules;
        }
    }
}
