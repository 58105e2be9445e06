/*
 * Drives the detail form for a category that belongs to a department. Either InitializeAsync
 * overload creates a new CategoryModel or loads an existing one, then copies its fields into the
 * view. TrySaveOrGetErrorMessageAsync reads the view back, validates, checks the store-group
 * reference, and inserts or updates inside a transaction. It then refreshes the grid and selects
 * the saved row. An initialize call must come first, because saving throws while _category is
 * null. bgp, the detail context, carries the grid rows and grid controller that refresh and row
 * navigation use.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services.Helpers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;


namespace MELDADEX.Central.Manager.UiControllers
{
    public class DepartmentCategoryDetailController : BaseDetailController<DetailContext>
    {
        private readonly IDataProvider _data;
        private readonly IDepartmentQueries _queries;
        private readonly IDepartmentCommands _commands;
        private readonly IMeldadexLogger _logger;
        private readonly ISyncGuidGenerator _syncGuidGenerator;

        /// <summary>
        /// Set by either InitializeAsync overload; save reads the edited values back from it.
        /// </summary>
        private IDepartmentCategoryDetailViewModel _view;

        private CategoryModel _category;
        // ReSharper disable once NotAccessedField.Local
        private DepartmentModel _department;

        public DepartmentCategoryDetailController(IDataProvider data, IDepartmentQueries queries, IDepartmentCommands commands, IMeldadexLogger logger, ISyncGuidGenerator syncGuidGenerator)
        {
            _data = data;
            _queries = queries;
            _commands = commands;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
        }

        /// <summary>
        /// Child-context variant: ParentID names the department, and a new category is given a
        /// fresh SyncGuid and that DepartmentID.
        /// </summary>
        public async Task InitializeAsync(IDepartmentCategoryDetailViewModel view, ChildDetailContext context)
        {
            _view = view;

            SetContext(context);

            if (context.IsNew)
            {
                _category = new CategoryModel {SyncGuid = _syncGuidGenerator.GenerateSyncGuid(), DepartmentID = context.ParentID};
            }
            else
            {
             _category = await _queries.GetCategoryByIdAsync(context.ID);
             }

            _department = await _queries.GetDepartmentByIdAsync(context.ParentID);
           


            _view.Name = this._category.Name;
            _view.Code = this._category.Code;

           // Each department is labelled as name plus code, e.g. name Dairy with code D1 becomes
           // "Dairy (D1)".
           var departments = (await _queries.GetDepartmentsAsync())
                .Select(d => new IdAndName(d.ID, d.Name + " (" + d.Code + ")") )
                .ToArray();
            _view.Departments = departments;

            
            // A category with DepartmentID 0 defaults to the first listed department when the list
            // is not empty; otherwise it keeps its own id.
            _view.DepartmentID = this._category.DepartmentID == 0 && departments.Length != 0
                ? departments[0].Id
                : this._category.DepartmentID;
            
        }

        private void AssignCurrentDepartmentCategoryFieldsFromView()
        {
            this._category.Name = this._view.Name.Trim();
            this._category.Code = this._view.Code.Trim();
        
            this._category.DepartmentID = this._view.DepartmentID;
        }

        /// <summary>
        /// Returns null on success and a message when validation fails. It returns an empty string
        /// when the store-group check fails, and in that case nothing is saved. Database errors are
        /// logged and rethrown.
        /// </summary>
        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
            // The cast to object makes this a plain reference check, bypassing any equality
            // operator on the model.
            if ((object)_category == null)
            {
                throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);
            }

            // The view is copied into the model before validation, so the checks see the trimmed
            // values.
            AssignCurrentDepartmentCategoryFieldsFromView();

            var message = await ValidateOrGetErrorMessageAsync();
            if (message != null)
            {
                return message;
            }

            var checkStoreGroupReference = await StoreGroupReferenceHelper.Instance.CheckStoreGroupReference(_category);

            if (!checkStoreGroupReference)
            {
                return string.Empty;
            }

            // EndTransactionAsync is reached only if the command succeeds. On failure the
            // exception is stored on transaction.Error before the using block disposes the
            // transaction.
            using (IMeldadexTransactionContext transaction = await _data.StartTransactionContextAsync())
            {

                try
                {
                    if (_category.ID == 0)
                    {
                        // The insert's returned model replaces _category, so the new ID is the one
                        // selected in the grid afterwards.
                        _category = await _commands.InsertCategoryAsync(transaction, _category);
                    }
                    else
                    {
                        await _commands.UpdateCategoryAsync(transaction, _category);
                    }
                    
                    await transaction.EndTransactionAsync();
                }
                catch (Exception e)
                {
                    transaction.Error = e;
                    await _logger.LogErrorAsync(e);
                    throw;
                }
            }

        
            // The grid is reloaded before selection so that a newly inserted row exists to be
            // selected.
            await bgp.GridController.RefreshDataAsync();
            bgp.GridController.SelectRecordWithID(_category.ID);

            
            return null; // save was successful


           
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure wins: blank code, blank name, code
        /// over 17 characters, name over 30, no department, then a code already used by another
        /// category. An 18-character code, for example, yields the length message with "17".
        /// </summary>
        private async Task<string> ValidateOrGetErrorMessageAsync()
        {
            if (string.IsNullOrEmpty(_category.Code.Trim()))
            {
                return AppResource.MSG_CODEBLANK;
            }

            if (string.IsNullOrEmpty(_category.Name.Trim()))
            {
                return AppResource.VAL_SHIP_ADDR_NAME;
            }

            if (_category.Code.Count() > 17)
            {
                return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.FRM_SELECT_CODE, "17");
            }

            if (_category.Name.Count() > 30)
            {
                return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.FRM_SELECT_NAME, "30");
            }

            if (_category.DepartmentID <= 0)
            {
                return AppResource.VAL_SELECTDEPT;
            }

            // Passing the category's own ID lets an existing record keep its code without tripping
            // the uniqueness check.
            if (await _queries.HasOtherDepartmentCategoryWithCodeAsync(_category.ID, _category.Code))
            {
                return AppResource.VAL_CODEUNIQUE;
            }

            return null;
        }


        /// <summary>
        /// Reloads through the DetailContext overload using the stored view and context.
        /// </summary>
        public async Task RefreshDataAsync()
        {
            await InitializeAsync(_view,bgp);
        }

        /// <summary>
        /// Grid-opened variant: a new category keeps DepartmentID 0, and this path does not fill
        /// the department list. An existing category is selected in the grid before it is loaded.
        /// </summary>
        public async Task InitializeAsync(IDepartmentCategoryDetailViewModel view, DetailContext context)
        {
            _view = view;

            SetContext(context);

            if (context.IsNew)
            {
                _category = new CategoryModel { SyncGuid = _syncGuidGenerator.GenerateSyncGuid() };
            }
            else
            {
              bgp.GridController.SelectRecordWithID(context.ID);
              _category = await _queries.GetCategoryByIdAsync(context.ID);
            }

            _view.Name = this._category.Name;
            _view.Code = this._category.Code;
            _view.DepartmentID = this._category.DepartmentID;
        }

        protected override Task InitializeByDataRowAsync(int rowIndex)
        {
            // An index outside the grid rows completes without changing anything.
            if (rowIndex < 0 || rowIndex >= bgp.GridRows.Length)
            {
                return Task.FromResult(0);
            }

            // The assignment inside the index also moves CurrentRowIndex, and the row's "ID"
            // column becomes the record to load.
            var dataRow = bgp.GridRows[bgp.CurrentRowIndex = rowIndex];
            bgp.ID = (int)dataRow["ID"];

            return InitializeAsync(_view, bgp);
        }

    }
}
