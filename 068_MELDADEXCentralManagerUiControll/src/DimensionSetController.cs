/*
 * Loads a dimension set and its attributes into an edit view, then turns the view's edited name,
 * description and attribute grid back into models, validates them and writes them in one
 * transaction. InitializeAsync must run first: it fills the model field that
 * TrySaveOrGetErrorMessageAsync checks for null and then overwrites with values read from the
 * view. Saving builds one attribute model per grid row, runs field checks, in-grid duplicate
 * checks and one batch database duplicate query, and returns the first failure as a message string
 * instead of throwing. Persistence errors are recorded on the transaction context and rethrown.
 */
namespace MELDADEX.Central.Manager.UiControllers {
	using System;
	using System.Threading.Tasks;

	using Interfaces;
	using Interfaces.Data;

	using MELDADEX.APP.Resources;

	using Services.Extensions;
	using Services.Helpers;

	using ViewModels;

	using Models;

	public class DimensionSetController : BaseDetailController<DetailContext>, IParentGridManipulator {
		private readonly IDataProvider _data;
		private readonly ISyncGuidGenerator _syncGuidGenerator;
		private readonly IDimensionsQueries _queries;
		private readonly IDimensionsCommands _commands;

		private IDimensionSetViewModel _view;

		/// <summary>
		/// Null until InitializeAsync runs; the save method uses that null as its guard.
		/// </summary>
		private DimensionModel _DimModel;
		/// <summary>
		/// Rebuilt from the view's grid on every save.
		/// </summary>
		private DimensionAttributeModel[] _DimAttModel;

		public DimensionSetController(IDataProvider data, IDimensionsQueries queries, IDimensionsCommands commands, ISyncGuidGenerator syncGuidGenerator) {
			_data = data;
			_queries = queries;
			_commands = commands;
			_syncGuidGenerator = syncGuidGenerator;
		}

		public async Task InitializeAsync(IDimensionSetViewModel view, DetailContext context) {
			_view = view;
			SetContext(context);
			if (context.IsNew) {
				// A new set gets its sync GUID here. Whether the save inserts or updates is
				// decided later by the ID copied from bgp at the start of the save.
				_DimModel = new DimensionModel { SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0) };
			}
			else {
				_DimModel = await _queries.GetDimensionsAsyncByID(context.ID);
			}

			_view.DimSet = _DimModel.DimensionName;
			_view.Dim = _DimModel.Description;

			SetAttributes();
		}

		private async void SetAttributes() {
			// Attributes are read by the model's ID and converted for the grid; if the conversion
			// yields null, the conversion of an empty array is used instead, so the view is not
			// handed null.
			var attData = (await _queries.GetDimensionAttributesAsyncByID(_DimModel.ID)).ToDataSet();
			if (attData == null) {
				_DimAttModel = new DimensionAttributeModel[0];
				attData = _DimAttModel.ToDataSet();
			}
			_view.Attributes = attData;
		}

	    public DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
	    {
	        throw new NotImplementedException();
	    }

	    public async Task<string> TrySaveOrGetErrorMessageAsync() {
			if (_DimModel == null) {
				throw new InvalidOperationException("Please first call controller InitializeAsync method");
			}
			// The model's ID and each attribute's DimensionID come from bgp.ID, not from the model
			// loaded at initialization, and that ID selects insert or update below.
			_DimModel.ID = bgp.ID;
			_DimModel.DimensionName = _view.DimSet;
			_DimModel.Description = _view.Dim;
			// One attribute model per row of the first table; an empty grid gives a zero-length
			// array, which validation rejects.
			_DimAttModel = new DimensionAttributeModel[_view.Attributes.Tables[0].Rows.Count];
			for (var DimAtt = 0; DimAtt < _DimAttModel.Length; DimAtt++) {
				_DimAttModel[DimAtt] = new DimensionAttributeModel();
				// Convert.ToString turns DBNull into an empty string, so an empty ID cell leaves
				// the model's ID at its default.
				if (!string.IsNullOrEmpty(Convert.ToString(_view.Attributes.Tables[0].Rows[DimAtt]["ID"]))) {
					_DimAttModel[DimAtt].ID = Convert.ToInt32(_view.Attributes.Tables[0].Rows[DimAtt]["ID"]);
				}
				// Display order is the 1-based row position, e.g. the third row gets 3.
				_DimAttModel[DimAtt].DisplayOrder = DimAtt + 1;
				_DimAttModel[DimAtt].Attribute = Convert.ToString(_view.Attributes.Tables[0].Rows[DimAtt]["Attribute"]);
				_DimAttModel[DimAtt].Code = Convert.ToString(_view.Attributes.Tables[0].Rows[DimAtt]["Code"]);
				_DimAttModel[DimAtt].DimensionID = bgp.ID;
				if (!string.IsNullOrEmpty(Convert.ToString(_view.Attributes.Tables[0].Rows[DimAtt]["SyncGuid"]))) {
					// The cell is cast straight to Guid, so a non-empty SyncGuid cell must already
					// hold a Guid.
					_DimAttModel[DimAtt].SyncGuid = (Guid)(_view.Attributes.Tables[0].Rows[DimAtt]["SyncGuid"]);
				}
			}
			// Validation runs before the blank-cell loop, so a missing name or a duplicate is
			// reported ahead of an empty cell.
			var validationError = await ValidateOrGetErrorMessageAsync();
			if (validationError != null) {
				return validationError;
			}
			for (var DimAtt = 0; DimAtt < _DimAttModel.Length; DimAtt++) {
				if ((string.IsNullOrEmpty(_DimAttModel[DimAtt].Attribute)) || (string.IsNullOrEmpty(_DimAttModel[DimAtt].Code))) {
					return "Cell cannot be blank.";
				}
			}
			// EndTransactionAsync is the last step in the try block, reached only after every
			// insert and update has completed.
			using (new DeferSynchronize(DataOperationManager)) {
				using (var context = await _data.StartTransactionContextAsync()) {
					try {
						if (_DimModel.ID == 0) {
							// The inserted model's ID is written back to bgp.ID and onto every
							// attribute, and each attribute gets a new sync GUID, replacing any
							// read from the grid.
							_DimModel = await _commands.InsertDimensionAsync(context, _DimModel);
							bgp.ID = _DimModel.ID;
							for (var i = 0; i < _DimAttModel.Length; i++) {
								_DimAttModel[i].DimensionID = _DimModel.ID;
								_DimAttModel[i].SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0);
								await _commands.InsertDimensionAttributeAsync(context, _DimAttModel[i]);
							}
						}
						else {
							await _commands.UpdateDimensionAsync(context, _DimModel);
							for (var i = 0; i < _DimAttModel.Length; i++) {
								_DimAttModel[i].DimensionID = _DimModel.ID;
								// A positive result from the lookup by attribute ID and dimension
								// ID means the row is updated; any other result inserts it with a
								// new sync GUID.
								if (await _queries.GetDimensionAttributeIDAsyncByID(_DimAttModel[i].ID, _DimAttModel[i].DimensionID) > 0) {
									await _commands.UpdateDimensionAttributesAsync(context, _DimAttModel[i]);
								}
								else {
									_DimAttModel[i].SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0);
									await _commands.InsertDimensionAttributeAsync(context, _DimAttModel[i]);
								}
							}
						}
						await context.EndTransactionAsync();
					}
					catch(Exception e) {
						// The exception is stored on the context and rethrown unchanged to the
						// caller.
						context.Error = e;
						throw;
					}
				}
			}
			// Null signals success; every validation failure above returns a message instead.
			return null;
		}

		private async Task<string> ValidateOrGetErrorMessageAsync() {
			if (string.IsNullOrEmpty(_DimModel.DimensionName)) {
				return "Dimension set cannot be blank.";
			}
			if (string.IsNullOrEmpty(_DimModel.Description)) {
				return "Dimension description cannot be blank.";
			}
			if (_DimAttModel.Length == 0) {
				return "Dimension should have at least one attribute and code.";
			}
			// The current ID is passed to the duplicate-name query when bgp is not new, and null
			// otherwise.
			int? id = !bgp.IsNew ? _DimModel.ID : (int?)null;
			if (await _queries.CheckDimensionNameDuplicatesAsync(_DimModel.DimensionName, id)) {
				return AppResource.MSG_DIMENSIONNAME_UNIQUE;
			}
			string validationError = await ValidateAttributeUniquenessAsync();
			if (!string.IsNullOrEmpty(validationError)) {
				return validationError;
			}

			return null;
		}

		/// <summary>
		/// Duplicates are compared after trimming and ignoring case, so "Red " and "red" clash, and
		/// the first clash found is reported. The batch query runs only when the grid itself has
		/// none.
		/// </summary>
		private async Task<string> ValidateAttributeUniquenessAsync() {
			// 1. Check for duplicates within the current dimension
			for (int i = 0; i < _DimAttModel.Length; i++) {
				var currentAttr = _DimAttModel[i];

				// Check attribute uniqueness within current dimension
				if (!string.IsNullOrEmpty(currentAttr.Attribute)) {
					for (int j = i + 1; j < _DimAttModel.Length; j++) {
						if (!string.IsNullOrEmpty(_DimAttModel[j].Attribute) &&
							string.Equals(currentAttr.Attribute.Trim(), _DimAttModel[j].Attribute.Trim(), StringComparison.OrdinalIgnoreCase)) {
							return $"The attribute value '{currentAttr.Attribute}' appears multiple times in the current dimension.";
						}
					}
				}

				// Check code uniqueness within current dimension
				if (!string.IsNullOrEmpty(currentAttr.Code)) {
					for (int j = i + 1; j < _DimAttModel.Length; j++) {
						if (!string.IsNullOrEmpty(_DimAttModel[j].Code) &&
							string.Equals(currentAttr.Code.Trim(), _DimAttModel[j].Code.Trim(), StringComparison.OrdinalIgnoreCase)) {
							return $"The code value '{currentAttr.Code}' appears multiple times in the current dimension.";
						}
					}
				}
			}

			// 2. Check for duplicates against the database with a single batch query
			var duplicates = await _queries.CheckBatchDimensionAttributeAndCodeDuplicatesAsync(
				_DimModel.ID, _DimAttModel);

			if (duplicates.Length > 0) {
				// Return the first found duplicate with appropriate message
				foreach (var duplicate in duplicates) {
					// Entries with neither prefix are passed over, so a result holding only such
					// entries counts as no duplicate.
					if (duplicate.StartsWith("ATTR:")) {
						var attributeValue = duplicate.Substring(5); // Remove "ATTR:" prefix
						return $"The attribute value '{attributeValue}' already exists in this dimension.";
					}
					else if (duplicate.StartsWith("CODE:")) {
						var codeValue = duplicate.Substring(5); // Remove "CODE:" prefix
						return $"The code value '{codeValue}' already exists in this dimension.";
					}
				}
			}
			return null;
		}

		public void SelectRecordWithID(object currentRecordId) {
			throw new NotImplementedException();
		}

		public Task RefreshDataAsync() {
			throw new NotImplementedException();
		}
	}
}
