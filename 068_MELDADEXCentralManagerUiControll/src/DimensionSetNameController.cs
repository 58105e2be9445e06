/*
 * Creates a dimension set from a name and a DimensionDetailContext, or saves an already loaded
 * set, writing the set and its attributes through the dimension commands inside a transaction.
 * InitializeAsync loads or creates the model. SaveDimension replaces that model with a new one,
 * checks the name and description against an existing dimension, builds attribute models from the
 * context's first table and then calls TrySaveOrGetErrorMessageAsync, which writes the shared
 * model and attribute array. Validation problems come back as message strings, while persistence
 * errors are stored on the transaction context and rethrown.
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

	public class DimensionSetNameController : BaseDetailController<DetailContext>, IParentGridManipulator {
		private readonly IDataProvider _data;
		private readonly ISyncGuidGenerator _syncGuidGenerator;
		private readonly IDimensionsQueries _queries;
		private readonly IDimensionsCommands _commands;

		private IDimensionSetNameViewModel _view;

		private DimensionModel _DimModel;
		private DimensionAttributeModel[] _DimAttModel;

		public DimensionSetNameController(IDataProvider data, IDimensionsQueries queries, IDimensionsCommands commands, ISyncGuidGenerator syncGuidGenerator) {
			_data = data;
			_queries = queries;
			_commands = commands;
			_syncGuidGenerator = syncGuidGenerator;
		}

		public async Task InitializeAsync(IDimensionSetNameViewModel view, DetailContext context) {
			_view = view;
			SetContext(context);
			if (context.IsNew) {
				_DimModel = new DimensionModel { SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0) };
			}
			else {
				_DimModel = await _queries.GetDimensionsAsyncByID(context.ID);
			}
		}

		/// <summary>
		/// Writes whatever model and attribute array the fields hold and does no validation of its
		/// own; SaveDimension validates before calling it.
		/// </summary>
		public async Task<string> TrySaveOrGetErrorMessageAsync() {
			if (_DimModel == null) {
				throw new InvalidOperationException("Please first call controller InitializeAsync method");
			}
			using (new DeferSynchronize(DataOperationManager)) {
				using (var context = await _data.StartTransactionContextAsync()) {
					try {
						// A model with ID 0 is inserted together with every attribute, and each
						// attribute's sync GUID is regenerated here, replacing the one
						// SaveDimension assigned.
						if (_DimModel.ID == 0) {
							_DimModel = await _commands.InsertDimensionAsync(context, _DimModel);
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
								// A positive lookup result updates the attribute; any other result
								// inserts it with a new sync GUID.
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
						context.Error = e;
						throw;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Checks only the required name and description and that at least one row exists;
		/// duplicate names are checked by the lookup in SaveDimension.
		/// </summary>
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
			return null;
		}

		/// <summary>
		/// Returns null on success or a message naming the first problem found.
		/// </summary>
		public async Task<string> SaveDimension(string name, DimensionDetailContext dimDetailContext) {
			using (var context = await _data.StartTransactionContextAsync()) {
				try {
					// Each call starts from a new model with a fresh sync GUID, discarding the
					// model loaded by InitializeAsync, so the write below takes the insert path.
					_DimModel = new DimensionModel { SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0) };
					_DimModel.Description = dimDetailContext.DimensionText;
					_DimModel.DimensionName = name;
					var dimAtt = dimDetailContext.DimensionAttributes;
					_DimAttModel = new DimensionAttributeModel[dimAtt.Tables[0].Rows.Count];
					// If the lookup returns a dimension whose name matches, the name message wins;
					// otherwise a matching description is reported.
					var dim = await _queries.GetDimensionsAsyncByName(_DimModel.DimensionName, _DimModel.Description);
					if (dim != null) {
						if (dim.DimensionName == _DimModel.DimensionName) {
							return String.Format("The Dimension '{0}' already exists.", _DimModel.DimensionName);
						}
						if (dim.Description == _DimModel.Description) {
							return String.Format("The Dimension '{0}' already exists.", _DimModel.Description);
						}
					}
					// At this point the array is sized but its rows are not yet built, so only its
					// length is tested, e.g. a table with 0 rows fails.
					string validationError = await ValidateOrGetErrorMessageAsync();
					if (validationError != null) {
						return validationError;
					}
					for (var i = 0; i < _DimAttModel.Length; i++) {
						_DimAttModel[i] = new DimensionAttributeModel();
						if (!string.IsNullOrEmpty(Convert.ToString(dimAtt.Tables[0].Rows[i]["ID"]))) {
							_DimAttModel[i].ID = Convert.ToInt32(dimAtt.Tables[0].Rows[i]["ID"]);
						}
						_DimAttModel[i].DisplayOrder = i + 1;
						_DimAttModel[i].Attribute = Convert.ToString(dimAtt.Tables[0].Rows[i]["Attribute"]);
						_DimAttModel[i].Code = Convert.ToString(dimAtt.Tables[0].Rows[i]["Code"]);
						// The SyncGuid column is optional here: if it is missing or the cell is
						// empty, a new GUID is generated.
						if (dimAtt.Tables[0].Rows[i].Table.Columns.Contains("SyncGuid") && !string.IsNullOrEmpty(Convert.ToString(dimAtt.Tables[0].Rows[i]["SyncGuid"]))) {
							_DimAttModel[i].SyncGuid = (Guid)(dimAtt.Tables[0].Rows[i]["SyncGuid"]);
						}
						else {
							_DimAttModel[i].SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0);
						}
						// The first row with a blank attribute or code ends the call before
						// anything is written.
						if ((string.IsNullOrEmpty(_DimAttModel[i].Attribute)) || (string.IsNullOrEmpty(_DimAttModel[i].Code))) {
							validationError = "Cell cannot be blank.";
						}
						if (validationError != null) {
							return validationError;
						}
					}
					// This call starts its own transaction context through the data provider, and
					// its returned message is not used.
					await TrySaveOrGetErrorMessageAsync();
					await context.EndTransactionAsync();
				}
				catch(Exception e) {
					context.Error = e;
					throw;
				}
			}
			return null;
		}

		public Task RefreshDataAsync() {
			throw new NotImplementedException();
		}

		public void SelectRecordWithID(object currentRecordId) {
			throw new NotImplementedException();
		}

		public DetailContext GenerateDataContextForRowWithId(int rowId, bool IsCopy = false) {
			throw new NotImplementedException();
		}
	}
}
