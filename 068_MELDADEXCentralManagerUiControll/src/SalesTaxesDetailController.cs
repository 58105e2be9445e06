/*
 * Edits one sales-tax definition in a detail form and saves it back. InitializeAsync creates a new
 * model or loads the stored one, then copies its fields and its eleven partial-dollar brackets
 * into the view. TrySaveOrGetErrorMessageAsync copies the view back, validates, inserts or updates
 * inside a transaction and refreshes the parent grid. As a grid manipulator it supports only
 * RefreshDataAsync, which reloads the form. InitializeAsync must run before any save.
 */
using System.Collections.Generic;


using System.Linq;

using System.Threading.Tasks;

using MELDADEX.Central.Manager.Interfaces;

using MELDADEX.Central.Manager.Interfaces.Data;

using MELDADEX.Central.Manager.ViewModels;

using MELDADEX.Central.Models;

using MELDADEX.Central.Models.Item;

using MELDADEX.APP.Resources;



namespace MELDADEX.Central.Manager.UiControllers

{
    public class SalesTaxesDetailController : BaseDetailController<DetailContext>, IParentGridManipulator

    {

        private ISalesTaxModel _view;



        private readonly IDataProvider _data;

        private readonly ISalesTaxesQueries _queries;

        private readonly ISalesTaxesCommand _commands;

        private readonly IMeldadexLogger _logger;

        private readonly ISyncGuidGenerator _syncGuidGenerator;



        /// <summary>
        /// The model being edited; it stays null until InitializeAsync runs, and the save checks
        /// for that.
        /// </summary>
        private SalesTaxModel _salesTax;



        public SalesTaxesDetailController(IDataProvider data, ISalesTaxesQueries queries, ISalesTaxesCommand commands,

            IMeldadexLogger logger, ISyncGuidGenerator syncGuidGenerator)

        {

            _data     = data;

            _queries  = queries;

            _commands = commands;

            _logger   = logger;

            _syncGuidGenerator = syncGuidGenerator;

        }



        public async Task InitializeAsync(ISalesTaxModel view, DetailContext context)

        {

            this._view  = view;

            SetContext(context);

            // A new tax gets a fresh sync GUID; saving inserts it as long as its ID is 0.
            if (context.IsNew)

                this._salesTax = new SalesTaxModel { SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0)};

            else

            {

                Context.GridController.SelectRecordWithID(context.ID);

                _salesTax      = await _queries.GetSalesTaxByIDAsync(context.ID);

            }



            this._view.Code         = _salesTax.Code;

            this._view.Description  = _salesTax.Description;

            this._view.ItemMinimum  = _salesTax.ItemMinimum;

            this._view.ItemMaximum  = _salesTax.ItemMaximum;

            this._view.FixedAmount  = _salesTax.FixedAmount;

            this._view.Percentage   = _salesTax.Percentage;

            this._view.ApplyOverMinimum = _salesTax.ApplyOverMinimum;

            this._view.IncludePreviousTax = _salesTax.IncludePreviousTax;

            this._view.UsePartialDollar = _salesTax.UsePartialDollar;

            // ToList gives the view its own list, so adding or removing rows there leaves the
            // model's list alone. Saving still reads rows 0 to 10 by position.
            this._view._PartialTaxTable = SetParialTable(_salesTax).ToList();

        }



        /// <summary>
        /// Builds the eleven partial-dollar rows, pairing Bracket00 to Bracket10 with the cent
        /// amounts 0.00 to 0.10, e.g. row 3 holds Bracket03 with 0.03. The list is stored on the
        /// model and returned.
        /// </summary>
        private List<PartialTaxTable> SetParialTable(SalesTaxModel _salesTax)

        {

            _salesTax._partialTaxTable = new List<PartialTaxTable>();

            _salesTax._partialTaxTable.Add(new PartialTaxTable(_salesTax.Bracket00, (decimal)0.00));

            _salesTax._partialTaxTable.Add(new PartialTaxTable(_salesTax.Bracket01, (decimal)0.01));

            _salesTax._partialTaxTable.Add(new PartialTaxTable(_salesTax.Bracket02, (decimal)0.02));

            _salesTax._partialTaxTable.Add(new PartialTaxTable(_salesTax.Bracket03, (decimal)0.03));

            _salesTax._partialTaxTable.Add(new PartialTaxTable(_salesTax.Bracket04, (decimal)0.04));

            _salesTax._partialTaxTable.Add(new PartialTaxTable(_salesTax.Bracket05, (decimal)0.05));

            _salesTax._partialTaxTable.Add(new PartialTaxTable(_salesTax.Bracket06, (decimal)0.06));

            _salesTax._partialTaxTable.Add(new PartialTaxTable(_salesTax.Bracket07, (decimal)0.07));

            _salesTax._partialTaxTable.Add(new PartialTaxTable(_salesTax.Bracket08, (decimal)0.08));

            _salesTax._partialTaxTable.Add(new PartialTaxTable(_salesTax.Bracket09, (decimal)0.09));

            _salesTax._partialTaxTable.Add(new PartialTaxTable(_salesTax.Bracket10, (decimal)0.10));

            return _salesTax._partialTaxTable;

        }

        #region IParentGridManipulator Implementation



        public DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)

        {

            // This controller is not a grid, so building a row context is not supported.
            throw new System.NotSupportedException();

        }



        public async Task RefreshDataAsync()

        {

            // Refreshing just reinitializes with the current view and context, re-reading the
            // stored record when it is not new.
            await this.InitializeAsync(_view, this.Context);

        }



        public void SelectRecordWithID(object currentRecordId)

        {

            throw new System.NotSupportedException();

        }



        protected override Task InitializeByDataRowAsync(int rowIndex)

        {

            // An index outside the grid is ignored. Otherwise that row becomes current, its ID
            // column becomes the context ID and the form is reloaded.
            if (rowIndex < 0 || rowIndex >= this.Context.GridRows.Length) return Task.FromResult<int>(0);

            var row = Context.GridRows[this.Context.CurrentRowIndex = rowIndex];

            this.Context.ID = (int) row["ID"];

            return this.InitializeAsync(_view, this.Context);

        }



        #endregion



        /// <summary>
        /// Reads every editable field back from the view. Bracket values come from UpperBracket of
        /// rows 0 to 10 by position, so the row order built by SetParialTable must be kept.
        /// </summary>
        private void AssignCurrentItemTaxFieldsFromView()

        {

            _salesTax.Code              = _view.Code;

            _salesTax.Description       = _view.Description;

            _salesTax.ItemMaximum       = _view.ItemMaximum;

            _salesTax.ItemMinimum       = _view.ItemMinimum;

            _salesTax.Percentage        = _view.Percentage;

            _salesTax.FixedAmount       = _view.FixedAmount;

            _salesTax.ApplyOverMinimum  = _view.ApplyOverMinimum;

            _salesTax.IncludePreviousTax= _view.IncludePreviousTax;

            _salesTax.UsePartialDollar  = _view.UsePartialDollar;

            _salesTax.Bracket00       = _view._PartialTaxTable[0].UpperBracket;

            _salesTax.Bracket01       = _view._PartialTaxTable[1].UpperBracket;

            _salesTax.Bracket02       = _view._PartialTaxTable[2].UpperBracket;

            _salesTax.Bracket03       = _view._PartialTaxTable[3].UpperBracket;

            _salesTax.Bracket04       = _view._PartialTaxTable[4].UpperBracket;

            _salesTax.Bracket05       = _view._PartialTaxTable[5].UpperBracket;

            _salesTax.Bracket06       = _view._PartialTaxTable[6].UpperBracket;

            _salesTax.Bracket07       = _view._PartialTaxTable[7].UpperBracket;

            _salesTax.Bracket08       = _view._PartialTaxTable[8].UpperBracket;

            _salesTax.Bracket09       = _view._PartialTaxTable[9].UpperBracket;

            _salesTax.Bracket10       = _view._PartialTaxTable[10].UpperBracket;

        }



        public async Task<string> TrySaveOrGetErrorMessageAsync()

        {

            // Saving before InitializeAsync has created or loaded a model is refused with an
            // exception.
            if (this._salesTax == null) throw new System.InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);



            AssignCurrentItemTaxFieldsFromView();



            // A validation failure returns its message and nothing is written.
            var errorMessage = await ValidateOrGetErrorMessageAsync();

            if (errorMessage != null)  return errorMessage;



            using (var context = await this._data.StartTransactionContextAsync())

            {

                try

                {

                    // ID 0 means the record is not stored yet. The insert returns the stored
                    // model, which replaces the local one so its new ID is used below; any other
                    // ID is updated in place.
                    if(this._salesTax.ID == 0)

                        this._salesTax = await _commands.InsertSalesTaxAsync(context, this._salesTax);

                    else

                        await _commands.UpdateSalesTax(context, this._salesTax);



                    await context.EndTransactionAsync();

                }

                catch (System.Exception ex)

                {

                    // On failure the error is recorded on the transaction context before the using
                    // block disposes it, then logged and rethrown.
                    context.Error = ex;

                    await _logger.LogErrorAsync(ex);

                    throw;

                }

            }



            // After a successful save, the parent grid is reloaded, the saved record selected and
            // the context rebuilt, so row navigation matches the refreshed rows.
            await this.Context.GridController.RefreshDataAsync();

            this.Context.GridController.SelectRecordWithID(_salesTax.ID);

            this.Context.SetFrom(this.Context.GridController.GenerateDataContextForRowWithId(_salesTax.ID, false));



            // null tells the caller the save succeeded.
            return null;

        }



        /// <summary>
        /// Returns the first failing rule's message, or null. Code and description must be
        /// non-blank after trimming and at most 17 and 25 characters long.
        /// </summary>
        private async Task<string> ValidateOrGetErrorMessageAsync()

        {

            if (string.IsNullOrEmpty(_salesTax.Code.Trim()))

                return string.Format(CentralResource.MSG_BLANK_NOTALLOW, AppResource.FRM_SELECT_CODE);



            if(_salesTax.Code.Trim().Count() > 17)

                return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.FRM_SELECT_CODE, "17");



            if (string.IsNullOrEmpty(_salesTax.Description.Trim()))

                return string.Format(CentralResource.MSG_BLANK_NOTALLOW, AppResource.FLD_ITEM_DESC);



            if(_salesTax.Description.Trim().Count() > 25) {

                return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.FLD_ITEM_DESC, "25");

            }



            // The current ID is passed so a record never clashes with itself; no other tax may
            // share both the trimmed code and description.
            if (await _queries.HasOtherSalesTaxWithCodeAndDescAsync(_salesTax.ID, _salesTax.Code.Trim(), _salesTax.Description.Trim()))

                return string.Format(AppResource.MSG_NOT_UNIQUE, AppResource.FRM_SELECT_CODE);



            return null; // no error message for valid name

        }

    }

}
