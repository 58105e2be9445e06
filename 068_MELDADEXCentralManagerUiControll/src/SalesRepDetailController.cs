/*
 * Drives the sales rep edit form and keeps two objects in step: the SalesRepModel and a
 * SalesRepModelExt whose Inactive flag lives in XML extended properties. InitializeAsync loads or
 * creates both and copies them into the view, and it has to run before a save.
 * TrySaveOrGetErrorMessageAsync copies the view back, validates, and inserts or updates both in
 * one transaction, then refreshes the parent grid and rebuilds bgp from it. Rows are identified by
 * AutoID throughout, matching the grid's key column. Grid row navigation reloads the form through
 * InitializeByDataRowAsync.
 */
namespace MELDADEX.Central.Manager.UiControllers
{
	using System;
	using System.Linq;
	using System.Threading.Tasks;
	using Interfaces;
	using Interfaces.Data;
	using Models;
	using Models.ExtendedProperties;
	using APP.Resources;
	using ViewModels;

	public class SalesRepDetailController : BaseDetailController<DetailContext>, IParentGridManipulator
	{
		/// <summary>
		/// Name of the extended property that holds the inactive flag.
		/// </summary>
		private const string inactive_propertyName = "Inactive";

        private readonly IMiscellaneousQueries _miscQueries;
        private readonly IDataProvider _data;
		private readonly ISalesRepQueries _queries;
		private readonly ISalesRepCommands _commands;
		private readonly IMeldadexLogger _logger;
        private readonly ISyncGuidGenerator _syncGuidGenerator;
		private SalesRepModel _SalesRep;
		private SalesRepModelExt extendedObject;
		private ISalesRepDetailViewModel _view;

		public SalesRepModel SalesRep
		{
			get { return _SalesRep; }
		}

		public SalesRepDetailController(IMiscellaneousQueries miscQueries, IDataProvider data, ISalesRepQueries queries, ISalesRepCommands commands, IMeldadexLogger logger, ISyncGuidGenerator syncGuidGenerator)
		{
			_miscQueries = miscQueries;
			_data = data;
			_queries = queries;
			_commands = commands;
			_logger = logger;		
            _syncGuidGenerator = syncGuidGenerator;
		}

		public async Task InitializeAsync(ISalesRepDetailViewModel view, DetailContext context)
		{
			_view = view;
			SetContext(context);

			if (context.IsNew)
			{
				_SalesRep = new SalesRepModel()
				{
                    SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0)
				};
				extendedObject = new SalesRepModelExt()
				{
					Inactive = false
				};
			}
			else
			{
				bgp.GridController.SelectRecordWithID(context.ID);
				_SalesRep = await _queries.GetSalesRepByIdAsync(context.ID);
				extendedObject = await _queries.GetSalesRepExtAsync(context.ID);
				// A rep without extended data is treated as active; with data, Inactive is true
				// only when an Inactive property exists and its value is true.
				if (extendedObject != null)
				{
					ExtendedModelHelper.ParseXmlData(extendedObject);
					var data = extendedObject.ExtendedProperties.FirstOrDefault(x => x.PropertyName.Equals(inactive_propertyName));
					extendedObject.Inactive = data != null && (bool)data.Value;
				}
				else
				{
					extendedObject = new SalesRepModelExt()
					{
						Inactive = false
					};
				}
			}

			_view.Number = _SalesRep.Number;
			_view.Name = _SalesRep.Name;
			_view.Telephone = _SalesRep.Telephone;
			_view.PercentOfSale = _SalesRep.PercentOfSale;
			_view.PercentOfProfit = _SalesRep.PercentOfProfit;
			_view.FixedRate = _SalesRep.FixedRate;
			_view.StoreID = _SalesRep.StoreID;
			_view.EmailAddress = _SalesRep.EmailAddress;
			// ID, HQID and AutoID pass through the view and are copied back on save, so the view's
			// AutoID later decides whether the save inserts or updates.
			_view.ID = _SalesRep.ID;
			_view.HQID = _SalesRep.HQID;
			_view.AutoID = _SalesRep.AutoID;
			// The view's Inactive checkbox reads the extended object, not the model.
			_view.Inactive = extendedObject.Inactive;
		}

		private void AssignCurrentSalesRepFieldsFromView()
		{
			_SalesRep.Number = _view.Number;
			_SalesRep.Name = _view.Name;
			_SalesRep.Telephone = _view.Telephone;
			_SalesRep.PercentOfSale = _view.PercentOfSale;
			_SalesRep.PercentOfProfit = _view.PercentOfProfit;
			_SalesRep.FixedRate = _view.FixedRate;
			_SalesRep.StoreID = _view.StoreID;
			_SalesRep.EmailAddress = _view.EmailAddress;
			_SalesRep.ID = _view.ID;
			_SalesRep.AutoID = _view.AutoID;
			_SalesRep.HQID = _view.HQID;
			extendedObject.Inactive = _view.Inactive;
		}

		/// <summary>
		/// Returns the first failing check's message, or null when all pass. Number must be present
		/// and unique: an existing rep with that number fails the check only when its AutoID
		/// differs, so editing rep 12 under its own number passes. Length limits follow: Number 10,
		/// Name 30, EmailAddress 255 and Telephone 30 characters, where Count() counts the string's
		/// characters.
		/// </summary>
		private async Task<string> ValidateOrGetErrorMessageAsync()
		{
			if(_SalesRep.Number == null || string.IsNullOrEmpty(_SalesRep.Number))
			{
				return string.Format(CentralResource.MSG_BLANK_NOTALLOW, AppResource.SALESREP_COLUMN_NUMBER);
			}

			var salerepNumber = await _queries.GetByNumberAsync(_SalesRep.Number);
			if (salerepNumber != null && salerepNumber.AutoID != _SalesRep.AutoID)
			{
				return string.Format(AppResource.MSG_NOT_UNIQUE, AppResource.SALESREP_COLUMN_NUMBER);
			}

			if(_SalesRep.Number != null && _SalesRep.Number.Count() > 10)
			{
				return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.SALESREP_COLUMN_NUMBER, "10");
			}
			if (_SalesRep.Name != null && _SalesRep.Name.Count() > 30)
			{
				return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.LBL_PROPERTYNAME, "30");
			}
			if (_SalesRep.EmailAddress != null && _SalesRep.EmailAddress.Count() > 255)
			{
				return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.LBL_EMAIL, "255");
			}

			if (_SalesRep.Telephone != null && _SalesRep.Telephone.Count() > 30)
			{
				return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.SALESREP_COLUMN_TELEPHONE, "30");
			}
			return null;
		}

		public async Task<string> TrySaveOrGetErrorMessageAsync()
		{
			if (_SalesRep == null)
			{
				throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);
			}

			AssignCurrentSalesRepFieldsFromView();

			var error = await ValidateOrGetErrorMessageAsync();
			if (error != null)
			{
				return error;
			}

			using (var context = await _data.StartTransactionContextAsync())
			{
				try
				{
					// AutoID 0 means the rep was never stored; the insert's returned model
					// replaces _SalesRep, and the extended object is saved with the rep in both
					// branches.
					if (_SalesRep.AutoID == 0)
					{
						_SalesRep = await _commands.InsertSalesRepAsync(context, _SalesRep, extendedObject);
					}
					else
					{
						await _commands.UpdateSalesRepAsync(context, _SalesRep, extendedObject);
					}

					await context.EndTransactionAsync();
				}
				catch (Exception ex)
				{
					// Recorded on the context, logged and rethrown, so the grid refresh and
					// reselection below are skipped.
					context.Error = ex;
					await _logger.LogErrorAsync(ex);
					throw;
				}
			}

			// The refresh runs first so an inserted row is already in the grid when it is selected
			// and bgp is rebuilt from it. An inserted rep still has AutoID 0, but the insert returned
			// its AutoID as ID.
			await bgp.GridController.RefreshDataAsync();
			var rowId = _SalesRep.AutoID == 0 ? _SalesRep.ID : _SalesRep.AutoID;
			bgp.GridController.SelectRecordWithID(rowId);
			bgp.SetFrom(bgp.GridController.GenerateDataContextForRowWithId(rowId, false));

			return null;
		}

		#region IParentGridManipulator implementation

		public DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
		{
			throw new NotImplementedException();
		}

		public async Task RefreshDataAsync()
		{
			await InitializeAsync(_view, bgp);
		}

		public void SelectRecordWithID(object currentRecordId)
		{
			throw new NotImplementedException();
		}

		#endregion

		protected override Task InitializeByDataRowAsync(int rowIndex)
		{
			// Out-of-range indexes leave the form unchanged; otherwise the row's AutoID, the
			// grid's key column, becomes bgp.ID before reloading.
			if (rowIndex < 0 || rowIndex >= bgp.GridRows.Length) { return Task.FromResult(0); }

			var row = bgp.GridRows[bgp.CurrentRowIndex = rowIndex];
			bgp.ID = (int)row["AutoID"];

			return InitializeAsync(_view, bgp);
		}
	}
}
