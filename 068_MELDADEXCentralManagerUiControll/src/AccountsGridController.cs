/*
 * Supplies the grid screen for AR accounts. GetDataAsync fetches accounts through the injected
 * query service, projects each onto a fixed set of columns and turns the result into a DataSet,
 * also stored in the inherited _dataSet field. The overrides set the title, use ID as row key and
 * sort by Number ascending by default. GenerateDataContextForRowWithId turns a chosen row ID into
 * a DetailContext over the current rows, and GetOperationPermissions grants add, plus update for a
 * non-empty row.
 */
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Data;
using MELDADEX.Central.Manager.Services.Legacy;
using MELDADEX.Central.Manager.IoC;
using System;
using System.Linq;
using MELDADEX.APP.Resources;
using System.Windows.Forms;
using MELDADEX.Central.Communication;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.Central.Manager.UiControllers.ARHelper;
using MELDADEX.APP.BO;
using Infragistics.Win;
using System.Runtime.Remoting.Proxies;
using MELDADEX.RMS.AR.Forms;
using MELDADEX.RMS.AR.BO;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class AccountsGridController : BaseGridController
    {
        private readonly IARAccountQueries _accountQueries;

        public AccountsGridController(IARAccountQueries accountQueries)
        {
            _accountQueries = accountQueries;
        }

        public override string Title
        {
            get { return AppResource.FRM_ACCOUNT; }
        }

        public override string RowIdKey
        {
            get { return nameof(AR_AccountModel.ID); }
        }

        protected override string DefaultSelectedColumnKey
        {
            get { return nameof(AR_AccountModel.Number); }
        }

        protected override bool DefaultSelectedIsDesc
        {
            get { return false; }
        }

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            // Reads rows from the DataTable under the view, so the array is in table order, not in
            // the view's sort or filter order; CurrentRowIndex refers to this array.
            var rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // rowId 0 gives index -1 with no search. For any other ID the search casts each row's
            // ID value to int, which throws if the column holds DBNull or a non-int type.
            var index = rowId == 0
                ? -1
                : rows.GetIndexOf(r => (int)r[nameof(AR_AccountModel.ID)] == rowId);

            var rowContext = new DetailContext
            {
                GridRows = rows,
                CurrentRowIndex = index,
                GridController = this,
                ID = rowId,
                IsCopy = _IsCopy
            };

            return rowContext;
        }

        public async override Task<DataSet> GetDataAsync()
        {
            var accounts = await _accountQueries.GetAccountAsync();

            // The anonymous projection decides which account members reach the DataSet; a member
            // not listed here never reaches the grid. ID must stay in it because
            // GenerateDataContextForRowWithId and RowIdKey refer to the ID column by that name.
            return _dataSet = accounts
                .Select(a => new
                {
                    a.ID,
                    a.Number,
                    a.Type,
                    a.Name,
                    a.Status,
                    a.BillingAccountCode,
                    a.Balance,
                    a.Group,
                    a.PaymentTerm,
                    a.FinanceCharge,
                    a.PhoneNumber,
                    a.EMail,
                    a.StatementType,
                    a.PayTermsID,
                    a.ApplicationMethod,
                    a.CreditLimitCheck,
                    a.FinChargeID,
                    a.GroupID,
                    a.ManagerID,
                    a.Zip,
                    a.MobileNumber,
                    a.Role,
                    a.State,
                    a.Address1,
                    a.Address2,
                    a.City,
                    a.ClosingBalance,
                    a.ClosingDate,
                    a.Company,
                    a.Country,
                    a.CreditLimit,
                    a.DateOpened,
                    a.FaxNumber,
                    a.HomePage,
                    a.JobTitle,
                    a.LastActivity,
                    a.LastName,
                    a.FirstName,
                    a.LastUpdated,
                    a.Title
                })
                .ToDataSet();
        }

        public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
        {
            // Unlike the group and manager grids, copy is never granted here: an empty rowData
            // allows only add, a non-empty one add and update.
            return rowData.Count <= 0
                ? OperationPermission.AllowAdd
                : OperationPermission.AllowAdd | OperationPermission.AllowUpdate;
        }
    }
}
