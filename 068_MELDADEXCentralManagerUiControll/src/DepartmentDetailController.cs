/*
 * Drives the edit form for one department and its category list. InitializeAsync either creates a
 * blank department or loads an existing one with its categories, then fills the view.
 * TrySaveOrGetErrorMessageAsync copies the view back, validates, and writes inside a transaction.
 * It then refreshes the parent grid and repoints this controller's context at the saved row. The
 * class also serves as grid controller for the category list, building child detail contexts from
 * the view's category rows. InitializeAsync must run before saving, since the save throws while no
 * department is loaded.
 */
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Models.Item;
using MELDADEX.APP.Resources;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.UiControllers
{
    public sealed class DepartmentDetailController : BaseDetailController<DetailContext>, IParentGridManipulator
    {
        private readonly IDataProvider _data;
        private readonly IDepartmentQueries _queries;
        private readonly IDepartmentCommands _commands;
        private readonly IMeldadexLogger _logger;
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        private DepartmentModel _department;
        private CategoryModel[] _categories;
        private IDepartmentDetailViewModel _view;

        public DepartmentDetailController(IDataProvider data,
            IDepartmentQueries queries, IDepartmentCommands commands, IMeldadexLogger logger, ISyncGuidGenerator syncGuidGenerator)
        {
            _data = data;
            _queries = queries;
            _commands = commands;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
        }

        public async Task InitializeAsync(IDepartmentDetailViewModel view, DetailContext context)
        {
            _view = view;
            SetContext(context);

            if (context.IsNew)
            {
                // A new department gets its sync guid at once and an empty category array, so the
                // view can bind without a query. The new-category button stays disabled while the
                // context is new.
                _department = new DepartmentModel{ SyncGuid = _syncGuidGenerator.GenerateSyncGuid() };
                _categories = new CategoryModel[0];
            }
            else
            {
                // Highlights the edited record in the parent grid before the department and its
                // categories are loaded.
                Context.GridController.SelectRecordWithID(context.ID);
                _department = await _queries.GetDepartmentByIdAsync(context.ID);
                _categories = (await _queries.GetCategoriesByDepartmentIdAsync(context.ID)).ToArray();
            }

            _view.NewCategoryButtonEnabled = !context.IsNew;
            _view.Name = _department.Name;
            _view.Code = _department.Code;
            // Categories are projected to ID, Code and Name and turned into a DataSet.
            // GenerateDataContextForRowWithId later reads table 0 of it and looks rows up by the
            // ID column.
            _view.Categories = _categories.Select(c => new { c.ID, c.Code, c.Name }).ToDataSet();
        }

        private void AssignCurrentDepartmentFieldsFromView()
        {
            _department.Name = _view.Name;
            _department.Code = _view.Code;
        }

        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
            // _department is null until InitializeAsync has set it.
            if (_department == null)
                throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);

            AssignCurrentDepartmentFieldsFromView();

            // Validation runs after the view values are copied, so it checks what the user typed.
            // A non-null message is returned without touching the database.
            var validationErrorMessage = await ValidateOrGetErrorMessageAsync();
            if (validationErrorMessage != null)
                return validationErrorMessage;

            using (IMeldadexTransactionContext context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    // ID 0 marks a department not yet stored. Insert returns the stored model,
                    // whose ID is used below to reselect the row.
                    if (_department.ID == 0)
                        _department = await _commands.InsertDepartmentAsync(context, _department);
                    else
                        await _commands.UpdateDepartmentAsync(context, _department);

                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    // The exception is recorded on the transaction context before logging and
                    // rethrowing, so EndTransactionAsync is skipped. The using block disposes the
                    // context either way.
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    throw;
                }
            }

            // After the commit the parent grid is reloaded so the new or changed row is present.
            // That row is then selected, and this controller's context is rebuilt from it.
            await Context.GridController.RefreshDataAsync();
            Context.GridController.SelectRecordWithID(_department.ID);
            Context.SetFrom(Context.GridController.GenerateDataContextForRowWithId(_department.ID,false));
            return null;
        }

        public ChildDetailContext GetDetailContext(System.Data.DataRowView selectedRow)
        {
            // A null selected row gives ID 0, which means a new category. The cast expects the ID
            // column to hold a boxed int.
            return (ChildDetailContext)GenerateDataContextForRowWithId((int?)selectedRow?["ID"] ?? 0, false);
        }

        public DetailContext GenerateDataContextForRowWithId(int rowId,bool _IsCopy)
        {
            var gridRows = _view.Categories.Tables[0].Rows.Cast<System.Data.DataRow>().ToArray();
            // ID 0 gives index -1, meaning no current row; otherwise this is the index of the row
            // whose ID matches. For example, rows with IDs 5, 9 and 12 and a rowId of 9 give index
            // 1.
            int currentRowIndex = (rowId == 0) ? -1 : gridRows.GetIndexOf(r => (int)r["ID"] == rowId);

            return new ChildDetailContext
            {
                ID = rowId,
                ParentID = _department.ID,
                GridRows = gridRows,
                CurrentRowIndex = currentRowIndex,
                GridController = this,
                IsCopy=_IsCopy
            };
        }

        public void SelectRecordWithID(object recordId)
        {
            _view.SelectRecordWithID(recordId);
        }

        /// <summary>
        /// Checks run in order and the first failure wins: blank code, blank name, code over 17
        /// characters, name over 30, then another department with the same code. The query excludes
        /// this department by its ID. For example, an 18-character code returns the length message
        /// filled with "17".
        /// </summary>
        private async Task<string> ValidateOrGetErrorMessageAsync()
        {
            if (string.IsNullOrEmpty(_department.Code))
                return AppResource.MSG_CODEBLANK;

            if (string.IsNullOrEmpty(_department.Name))
                return AppResource.VAL_SHIP_ADDR_NAME;

            if (_department.Code.Count() > 17)
                return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.FRM_SELECT_CODE, "17");

            if (_department.Name.Count() > 30)
                return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.FRM_SELECT_NAME, "30");

            var existingDepartments = await _queries.HasOtherDepartmentWithCodeAsync(_department.ID, _department.Code);
            if (existingDepartments)
                return AppResource.VAL_CODEUNIQUE;

            return null;
        }

        public async Task RefreshDataAsync()
        {
            await InitializeAsync(_view, Context);
        }

        protected override Task InitializeByDataRowAsync(int rowIndex)
        {
            // An index outside the grid rows leaves the form unchanged and returns an already
            // completed task.
            if (rowIndex < 0 || rowIndex >= Context.GridRows.Length)
                return Task.FromResult(0);

            // Stores the new index in the context and takes that row's ID before reloading the
            // form for it.
            var dr = Context.GridRows[Context.CurrentRowIndex = rowIndex];

            Context.ID = (int)dr["ID"];
            return InitializeAsync(_view, Context);
        }

    }
}
