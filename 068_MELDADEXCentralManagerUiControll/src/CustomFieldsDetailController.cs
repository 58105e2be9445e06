/*
 * Loads the custom caption definitions for items, suppliers and customers, and turns each set into
 * a labelled DataSet on the detail view. It writes the edited grids back inside one transaction.
 * InitializeAsync must run before saving, because it sets the marker that the save method checks
 * and caches the stored captions used to match sync GUIDs. If the store holds no captions yet,
 * saving inserts every grid row. Otherwise it builds a full list of models and sends it to the
 * update command in a single call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Manager.UiControllers
{
    public sealed class CustomFieldsDetailController : BaseDetailController<DetailContext>
    {
        private readonly IDataProvider _data;
        private readonly ICustomFieldsQueries _queries;
        private readonly ICustomFieldsCommands _commands;
        private readonly IMeldadexLogger _logger;
		private readonly ISyncGuidGenerator _syncGuidGenerator;

        private ICustomFieldsDetailViewModel _view;
        /// <summary>
        /// Set by InitializeAsync, so a null value here means the controller was never initialized.
        /// During a first-time save it is replaced with each inserted model in turn.
        /// </summary>
        private CustomCaptionModel _CustFields;
        /// <summary>
        /// Snapshot of the stored captions taken at initialization; the update path searches it by
        /// Style to reuse existing sync GUIDs.
        /// </summary>
        private List<CustomCaptionModel> _customCaptionList = new List<CustomCaptionModel>();
        public CustomFieldsDetailController(
            IDataProvider data, 
            ICustomFieldsQueries queries,
            ICustomFieldsCommands commands,
            IMeldadexLogger logger,
			ISyncGuidGenerator syncGuidGenerator)
        {
            _data = data;
            _queries = queries;
            _commands = commands;
            _logger = logger;
			_syncGuidGenerator = syncGuidGenerator;
        }

        /// <summary>
        /// The three grids are bound one after another, each replacing its own DataSet on the view.
        /// </summary>
        public async Task InitializeAsync(ICustomFieldsDetailViewModel view, DetailContext context)
        {
            _view = view;
            SetContext(context);

			_CustFields = new CustomCaptionModel {SyncGuid = _syncGuidGenerator.GenerateSyncGuid()};

			_customCaptionList = (await _queries.GetCustomFieldsAsync()).ToList();
			await this.BindData_Item();
			await this.BindData_Supplier();
			await this.BindData_Customer();
		}

		public async Task BindData_Item()
		{
			var arr = new List<CustomFields>();
			// Stored captions become id/caption pairs in query order. An empty result falls back
			// to the built-in defaults.
			var res = (await this._queries.GetCustomFieldsForItemsAsync()).Select(d => new IdAndName(d.ID, d.Caption)).ToArray();
			if (res.Length == 0)
			{
				res = Default_Item;
			}

			for (var i = 0; i < res.Length; i++)
			{
				// Row labels are numbered from one, so index 0 becomes "Sub Description 1".
				arr.Add(new CustomFields("Sub Description " + (i + 1), res[i].Name, res[i].Id));
			}


			var dt = arr.Select(c => new {Name = c.Name, Style = c.Style, Caption = c.Caption}).ToDataSet();
			this._view._Item = dt;
		}

		public async Task BindData_Supplier()
		{
			var arr = new List<CustomFields>();
			var res = (await this._queries.GetCustomFieldsForSupplierAsync()).Select(d => new IdAndName(d.ID, d.Caption)).ToArray();
			if (res.Length == 0)
			{
				res = Default_Supplier;
			}

			// The fifteen entries are read as three blocks of five: indexes 0 to 4 are text
			// fields, 5 to 9 number fields and 10 to 14 date fields.
			for (var i = 0; i <= 4; i++)
			{
				arr.Add(new CustomFields("Custom Text " + (i + 1), res[i].Name, res[i].Id));
			}

			for (var i = 5; i <= 9; i++)
			{
				// Subtracting 4 restarts the numbering, so index 5 is labelled "Custom Number 1".
				arr.Add(new CustomFields("Custom Number " + (i - 4), res[i].Name, res[i].Id));
			}

			for (var i = 10; i <= 14; i++)
			{
				// Subtracting 9 restarts the numbering, so index 10 is labelled "Custom Date 1".
				arr.Add(new CustomFields("Custom Date " + (i - 9), res[i].Name, res[i].Id));
			}

			var dt = arr.Select(c => new {Name = c.Name, Style = c.Style, Caption = c.Caption}).ToDataSet();
			this._view._Supplier = dt;
		}
		public async Task BindData_Customer()
		{
			var arr = new List<CustomFields>();
			var res = (await this._queries.GetCustomFieldsForCustomerAsync()).Select(d => new IdAndName(d.ID, d.Caption)).ToArray();
			if (res.Length == 0)
			{
				res = Default_Customer;
			}

			for (var i = 0; i <= 4; i++)
			{
				arr.Add(new CustomFields("Custom Text " + (i + 1), res[i].Name, res[i].Id));
			}

			for (var i = 5; i <= 9; i++)
			{
				arr.Add(new CustomFields("Custom Number " + (i - 4), res[i].Name, res[i].Id));
			}

			for (var i = 10; i <= 14; i++)
			{
				arr.Add(new CustomFields("Custom Date " + (i - 9), res[i].Name, res[i].Id));
			}

			var dt = arr.Select(c => new {Name = c.Name, Style = c.Style, Caption = c.Caption}).ToDataSet();
			this._view._Customer = dt;
		}

		/// <summary>
		/// Fallback ids and names used when the store returns nothing. Item, supplier and customer
		/// use separate id ranges of 16 to 18, 1 to 15 and 19 to 33.
		/// </summary>
		public static readonly IdAndName[] Default_Item = {
			GetIdAndName(16, "SubDescription1"),
			GetIdAndName(17, "SubDescription2"),
			GetIdAndName(18, "SubDescription3")
		};

		public static readonly IdAndName[] Default_Supplier = {
			GetIdAndName(1, "CustomText1"),
			GetIdAndName(2, "CustomText2"),
			GetIdAndName(3, "CustomText3"),
			GetIdAndName(4, "CustomText4"),
			GetIdAndName(5, "CustomText5"),
			GetIdAndName(6, "CustomNumber1"),
			GetIdAndName(7, "CustomNumber2"),
			GetIdAndName(8, "CustomNumber3"),
			GetIdAndName(9, "CustomNumber4"),
			GetIdAndName(10, "CustomNumber5"),
			GetIdAndName(11, "CustomDate1"),
			GetIdAndName(12, "CustomDate2"),
			GetIdAndName(13, "CustomDate3"),
			GetIdAndName(14, "CustomDate4"),
			GetIdAndName(15, "CustomDate5")
		};
		public static readonly IdAndName[] Default_Customer = {
			GetIdAndName(19, "CustomText1"),
			GetIdAndName(20, "CustomText2"),
			GetIdAndName(21, "CustomText3"),
			GetIdAndName(22, "CustomText4"),
			GetIdAndName(23, "CustomText5"),
			GetIdAndName(24, "CustomNumber1"),
			GetIdAndName(25, "CustomNumber2"),
			GetIdAndName(26, "CustomNumber3"),
			GetIdAndName(27, "CustomNumber4"),
			GetIdAndName(28, "CustomNumber5"),
			GetIdAndName(29, "CustomDate1"),
			GetIdAndName(30, "CustomDate2"),
			GetIdAndName(31, "CustomDate3"),
			GetIdAndName(32, "CustomDate4"),
			GetIdAndName(33, "CustomDate5")
		};
		/// <summary>
		/// The id is boxed and then unboxed as int, so T must actually be int; any other struct
		/// type throws InvalidCastException. Every call here passes int literals.
		/// </summary>
		private static IdAndName GetIdAndName<T>(T id, string text) where T : struct {
			return new IdAndName((int)(object)id, text);
		}

		public async Task RefreshDataAsync()
        {
            // Re-runs the whole initialization with the current view and context, which reloads
            // the caption cache and rebinds all three grids.
            await InitializeAsync(_view, context);
		}

		public async Task<string> TrySaveOrGetErrorMessageAsync()
		{
			if (_CustFields == null)
			{
				throw new InvalidOperationException("Please first call controller InitializeAsync method");
			}

			// The transaction is committed only when EndTransactionAsync is reached. An exception
			// skips the commit and records the error on the context instead.
			using (var tc = await _data.StartTransactionContextAsync())
			{
				try
				{
					var ds = new DataSet();

					// If nothing is stored in the database yet, insert the captions
					var res = (await this._queries.GetCustomFieldsAsync()).ToArray();
					// The stored captions are queried again here rather than taken from the cache,
					// and an empty result selects the insert path.
					if (res.Length == 0)
					{
						for (var i = 1; i <= 3; i++)
						{
							if (i == 1)
								ds = this._view._Item;
							else if (i == 2)
								ds = this._view._Supplier;
							else if (i == 3)
								ds = this._view._Customer;
							// Only the first table of each view DataSet is read, and it must have
							// "Caption" and "Style" columns. Style is read as a short and cast to
							// CustomCaptionStyle.
							foreach (DataRow row in ds.Tables[0].Rows)
							{
								_CustFields = new CustomCaptionModel { SyncGuid = _syncGuidGenerator.GenerateSyncGuid() };
								_CustFields.Caption = Convert.ToString(row["Caption"]);
								_CustFields.Style = (CustomCaptionStyle)Convert.ToInt16(row["Style"]);
								_CustFields = await _commands.InsertCustomFieldsAsync(tc, _CustFields);
							}
						}
					}
					else
					{
						var objList = new List<CustomCaptionModel>();
						for (var i = 1; i <= 3; i++)
						{
							if (i == 1)
								ds = this._view._Item;
							else if (i == 2)
								ds = this._view._Supplier;
							else if (i == 3)
								ds = this._view._Customer;
							foreach (DataRow row in ds.Tables[0].Rows)
							{
								var custFields = new CustomCaptionModel { SyncGuid = _syncGuidGenerator.GenerateSyncGuid() };
								custFields.Caption = Convert.ToString(row["Caption"]);
								custFields.Style = (CustomCaptionStyle)Convert.ToInt16(row["Style"]);
								// The first cached caption with the same Style lends its sync
								// GUID, so an existing record keeps its identity. With no match,
								// the newly generated GUID stays.
								custFields.SyncGuid = _customCaptionList.FirstOrDefault(c => c.Style == custFields.Style)?.SyncGuid ?? custFields.SyncGuid;
								objList.Add(custFields);
							}
						}

						await _commands.UpdateListCustomFieldsAsync(tc, objList);
					}

					await tc.EndTransactionAsync();
				}
				catch (Exception ex)
				{
					tc.Error = ex;
					await _logger.LogErrorAsync(ex);
					// Rethrows with the original stack trace kept, after the error has been logged
					// and attached to the transaction.
					ExceptionDispatchInfo.Capture(ex).Throw();
				}
			}

			// Always returns null on success. Failures reach the caller as exceptions, not as a
			// message.
			return null;
		}
    }
}
