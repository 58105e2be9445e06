/*
 * Fills the customer import grid from a customer-import object returned by the account receivable
 * detail form controller. GetDataAsync loads that object on the first call, copies its list into
 * an array and turns the array into the grid's DataSet. OpenImportCustomerForm loads a fresh
 * object and list, which the next GetDataAsync shows. GenerateDataContextForRowWithId passes the
 * grid rows, the matching row index and the same BO to the detail form.
 */
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Enums;
using MELDADEX.Central.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.RMS.AR.BO;

namespace MELDADEX.Central.Manager.UiControllers
{
    /// Grid controller for showing the list of customer accounts to import.

    public class ImportCustomersGridController : BaseGridController
    {
        
        	IConnectionStringFactory _csf;
	/// <summary>
	/// Cached grid data; null forces GetDataAsync to load BO and the list first.
	/// </summary>
	public DataSet _dsImportCustomer;     
	public borRmsCustImport[] _importCustomerList;
	public boRmsCustImport BO;
    private IARAccountQueries _arAccountQueries;
	public bool ImportBalance;
	private AccountReceivableDetailFormController _arDetailController;
	public ImportCustomersGridController(
	IConnectionStringFactory csf, IARAccountQueries arAccountQueries,	AccountReceivableDetailFormController arDetailFormController)
	{
		_csf = csf;
		_dsImportCustomer = null;
		_arAccountQueries = arAccountQueries;
		_arDetailController = arDetailFormController;
	}
        #region Title
        public override string Title => MELDADEX.APP.Resources.CentralResource.LBL_CUSTOMER_IMPORT_ACCOUNTS;

        #endregion Title

        #region RowIdKey
        public override string RowIdKey => "ID";

        #endregion RowIdKey

        #region DefaultSelectedColumnKey
        protected override string DefaultSelectedColumnKey
        {
            get { return "AccountNumber"; }
        }
        #endregion DefaultSelectedColumnKey

        #region DefaultSelectedIsDesc
        protected override bool DefaultSelectedIsDesc
        {
            get { return false; }
        }
        #endregion DefaultSelectedIsDesc
        #region Edit from GridController

        public override DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            DataRow[] rows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // Finds the row whose "AutoID" equals rowId and keeps its position; when no row
            // matches, CurrentRowIndex becomes -1.
            Tuple<int, DataRow> row = rows.Select((r, i) => Tuple.Create(i, r)).FirstOrDefault(t => (int)t.Item2["AutoID"] == rowId);
            DetailContext result = new ImportCustomerDetailContext()
            {
                GridRows = rows,
                CurrentRowIndex = row?.Item1 ?? -1,
                GridController = this,
				BO=BO,
            };
            return result;
        }
		/// <summary>
		/// GetDataAsync rebuilds the DataSet from _importCustomerList on every call, so a list
		/// loaded here appears on the next refresh.
		/// </summary>
		public async Task OpenImportCustomerForm()
		{
			BO = await _arDetailController.OpenImportCustomerForm();
			_importCustomerList = new borRmsCustImport[BO.List.Count];
			BO.List.CopyTo(_importCustomerList, 0);
		}
		public override async Task<DataSet> GetDataAsync()
		{
			// Only the first call, or a call after the cache is cleared, loads BO from the form
			// controller.
			if (_dsImportCustomer == null)
			{
				BO = await _arDetailController.OpenImportCustomerForm();
				_importCustomerList = new borRmsCustImport[BO.List.Count];
				BO.List.CopyTo(_importCustomerList, 0);
			}                
			
			// ImportBalance keeps its previous value when BO has no Parameters.
			if (BO.Parameters != null)
			{
				ImportBalance = BO.Parameters.ImportBalance;
			}
			// Both branches convert the array; an empty BO list gives a zero-length array and so
			// an empty DataSet.
			if (BO.List.Count == 0)
			{
				_importCustomerList = new borRmsCustImport[0];
			_dsImportCustomer = _importCustomerList.ToDataSet();
			}
			else
			{
			_dsImportCustomer = _importCustomerList.ToDataSet();
			}
			return _dsImportCustomer;
		}

		#endregion Edit from GridController
		public override OperationPermission GetOperationPermissions(IDictionary<string, object> rowData)
        {
            // Every row gets Release permission, whatever its data.
            return OperationPermission.Release;
        }
    }
}
