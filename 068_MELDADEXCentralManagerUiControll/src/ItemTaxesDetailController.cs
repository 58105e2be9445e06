/*
 * Edits a single item-tax record made of a code, a description, options and ten tax-slot pairs.
 * InitializeAsync creates a fresh model or loads the existing one and copies it onto the view.
 * TrySaveOrGetErrorMessageAsync copies the view back, validates, and inserts or updates inside a
 * transaction. It then refreshes the parent grid and re-points the context at the saved row. As an
 * IParentGridManipulator, only RefreshDataAsync works, by reinitializing; InitializeByDataRowAsync
 * moves the form to another grid row.
 */
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models.Item;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using APP_Resource = MELDADEX.APP.Resources.AppResource;
using Central_Resource = MELDADEX.APP.Resources.CentralResource;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class ItemTaxesDetailController : BaseDetailController<DetailContext>, IParentGridManipulator
    {
        private IItemTaxModel _view;
        private readonly IMiscellaneousQueries _miscQueries;
        /// <summary>
        /// Null until InitializeAsync runs. Saving checks this before touching the view.
        /// </summary>
        private ItemTaxModel _itemTax;
        private readonly IDataProvider _data;
        private readonly IItemTaxesQueries _queries;
        private readonly IItemTaxesCommand _commands;
        private readonly IMeldadexLogger _logger;
        private readonly ISyncGuidGenerator _syncGuidGenerator;

        public ItemTaxesDetailController(
            IDataProvider data,
            IItemTaxesQueries queries,
            IItemTaxesCommand commands,
            IMeldadexLogger logger,
            ISyncGuidGenerator syncGuidGenerator
        )
        {
           _data = data;
            _queries = queries;
            _commands = commands;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
        }

        public async Task InitializeAsync(IItemTaxModel view, DetailContext context)
        {
            _view = view;

            SetContext(context);

            if (context.IsNew)
            {
                // A new record gets a generated SyncGuid and its ID is left unset. Save inserts
                // whenever the ID is 0.
                _itemTax = new ItemTaxModel { SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0) };
            }
            else
            {
                // Highlights the record's row in the parent grid, then loads the record by the
                // context ID.
                bgp.GridController.SelectRecordWithID(context.ID);
                _itemTax = await _queries.GetItemTaxByIDAsync(context.ID);
            }
            // Every field is copied, including all ten tax-ID and show-on-receipt pairs.
            // AssignCurrentItemTaxFieldsFromView copies the same set back.
            _view.Code = _itemTax.Code;
            _view.Description = _itemTax.Description;
            _view.Options = _itemTax.Options;
            _view.TaxID01 = _itemTax.TaxID01;
            _view.ShowOnReceipt01 = _itemTax.ShowOnReceipt01;
            _view.TaxID02 = _itemTax.TaxID02;
            _view.ShowOnReceipt02 = _itemTax.ShowOnReceipt02;
            _view.TaxID03 = _itemTax.TaxID03;
            _view.ShowOnReceipt03 = _itemTax.ShowOnReceipt03;
            _view.TaxID04 = _itemTax.TaxID04;
            _view.ShowOnReceipt04 = _itemTax.ShowOnReceipt04;
            _view.TaxID05 = _itemTax.TaxID05;
            _view.ShowOnReceipt05 = _itemTax.ShowOnReceipt05;
            _view.TaxID06 = _itemTax.TaxID06;
            _view.ShowOnReceipt06 = _itemTax.ShowOnReceipt06;
            _view.TaxID07 = _itemTax.TaxID07;
            _view.ShowOnReceipt07 = _itemTax.ShowOnReceipt07;
            _view.TaxID08 = _itemTax.TaxID08;
            _view.ShowOnReceipt08 = _itemTax.ShowOnReceipt08;
            _view.TaxID09 = _itemTax.TaxID09;
            _view.ShowOnReceipt09 = _itemTax.ShowOnReceipt09;
            _view.TaxID10 = _itemTax.TaxID10;
            _view.ShowOnReceipt10 = _itemTax.ShowOnReceipt10;
        }

        /// <summary>
        /// Checks run in order, and the first failure's message is returned; null means the record
        /// is valid. Lengths are measured after trimming, but the model keeps the text as entered.
        /// Example: a code of "  ABC  " counts as 3 characters and passes, while an 18-character
        /// code fails the 17 limit. A null Code or Description throws, because Trim is called
        /// before the empty test.
        /// </summary>
        private async Task<string> ValidateOrGetErrorMessageAsync()
        {
            if (string.IsNullOrEmpty(_itemTax.Code.Trim()))
                return string.Format(Central_Resource.MSG_BLANK_NOTALLOW, APP_Resource.FRM_SELECT_CODE);

            if (_itemTax.Code.Trim().Count() > 17)
                return string.Format(Central_Resource.LBL_FIELDLENGTH_VALIDATION, APP_Resource.FRM_SELECT_CODE, "17");

            if (string.IsNullOrEmpty(_itemTax.Description.Trim()))
                return string.Format(Central_Resource.MSG_BLANK_NOTALLOW, APP_Resource.FLD_ITEM_DESC);

            if (_itemTax.Description.Trim().Count() > 20)
                return string.Format(Central_Resource.LBL_FIELDLENGTH_VALIDATION, APP_Resource.FLD_ITEM_DESC, "20");

            // The record's own ID is passed so the record is not counted as a duplicate of itself.
            // Code and description are passed trimmed.
            if (await _queries.HasOtherItemTaxWithCodeAsync(_itemTax.ID, _itemTax.Code.Trim()))
                return string.Format(APP_Resource.MSG_NOT_UNIQUE, APP_Resource.FRM_SELECT_CODE);
            
            if (await _queries.HasOtherItemTaxWithDescAsync(_itemTax.ID, _itemTax.Description.Trim()))
                return string.Format(APP_Resource.MSG_NOT_UNIQUE, APP_Resource.DESCRIPTION_CAPTION);


            return null;
        }

        private void AssignCurrentItemTaxFieldsFromView()
        {
            _itemTax.Code = _view.Code;
            _itemTax.Description = _view.Description;
            _itemTax.Options = _view.Options;
            _itemTax.TaxID01 = _view.TaxID01;
            _itemTax.ShowOnReceipt01 = _view.ShowOnReceipt01;
            _itemTax.TaxID02 = _view.TaxID02;
            _itemTax.ShowOnReceipt02 = _view.ShowOnReceipt02;
            _itemTax.TaxID03 = _view.TaxID03;
            _itemTax.ShowOnReceipt03 = _view.ShowOnReceipt03;
            _itemTax.TaxID04 = _view.TaxID04;
            _itemTax.ShowOnReceipt04 = _view.ShowOnReceipt04;
            _itemTax.TaxID05 = _view.TaxID05;
            _itemTax.ShowOnReceipt05 = _view.ShowOnReceipt05;
            _itemTax.TaxID06 = _view.TaxID06;
            _itemTax.ShowOnReceipt06 = _view.ShowOnReceipt06;
            _itemTax.TaxID07 = _view.TaxID07;
            _itemTax.ShowOnReceipt07 = _view.ShowOnReceipt07;
            _itemTax.TaxID08 = _view.TaxID08;
            _itemTax.ShowOnReceipt08 = _view.ShowOnReceipt08;
            _itemTax.TaxID09 = _view.TaxID09;
            _itemTax.ShowOnReceipt09 = _view.ShowOnReceipt09;
            _itemTax.TaxID10 = _view.TaxID10;
            _itemTax.ShowOnReceipt10 = _view.ShowOnReceipt10;

        }

        /// <summary>
        /// Returns a validation message without touching the data store, or null after a successful
        /// save. Throws if InitializeAsync was never called.
        /// </summary>
        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
            if (_itemTax == null)
                throw new InvalidOperationException("Please first call controller InitializeAsync method");
            AssignCurrentItemTaxFieldsFromView();

            var errorMessage = await ValidateOrGetErrorMessageAsync();
            if (errorMessage != null)
                return errorMessage;

            // EndTransactionAsync is only reached when the insert or update succeeds. On failure,
            // the exception is stored on the context, logged and rethrown before the using block
            // disposes the context.
            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    if (_itemTax.ID == 0)
                    {
                        // The insert returns the stored record. It replaces _itemTax so that the
                        // new ID is used for the grid selection below.
                        _itemTax = await _commands.InsertItemTaxAsync(context, _itemTax);
                    }
                    else
                    {
                        await _commands.UpdateItemTaxes(context, _itemTax);
                    }
                    await context.EndTransactionAsync();
                }
                catch (Exception e)
                {
                    context.Error = e;
                    await _logger.LogErrorAsync(e);
                    throw;
                }
            }
             // Runs only after a successful save. The grid is reloaded so the saved row exists,
             // then that row is selected. Finally the context is rebuilt from the grid for that ID
             // with copy mode off.
             await bgp.GridController.RefreshDataAsync();

            bgp.GridController.SelectRecordWithID(_itemTax.ID);
            bgp.SetFrom(bgp.GridController.GenerateDataContextForRowWithId(_itemTax.ID, false));

            return null;
        }

        public async Task<IEnumerable<SalesTaxModel>> GetSalesTaxes()
        {
            var result = await _queries.GetIdAndNameOfSalesTaxes();
             
            return result;
        }
        
        /// <summary>
        /// This controller cannot build row contexts or select records as a grid would, so both
        /// calls throw.
        /// </summary>
        public DetailContext GenerateDataContextForRowWithId(int rowId,bool _IsCopy)
        {
            throw new NotSupportedException();
        }

        public async Task RefreshDataAsync()
        {
            // Reloads the form from the stored context, re-reading the record whose ID it
            // currently holds.
            await InitializeAsync(_view, bgp);
        }

        public void SelectRecordWithID(object currentRecordId)
        {
            throw new NotSupportedException();
        }

        protected override Task InitializeByDataRowAsync(int rowIndex)
        {
            // Out-of-range indexes leave everything unchanged and return a completed task.
            // Example: with 5 grid rows, index 5 is ignored. Index 4 becomes the current index,
            // the row's ID becomes the context ID, and the form reloads.
            if (rowIndex < 0 || rowIndex >= bgp.GridRows.Length)
                return Task.FromResult(0);
            // The assignment inside the indexer stores the new current index before the row is
            // read.
            var currentRow = bgp.GridRows[bgp.CurrentRowIndex = rowIndex];
            bgp.ID = (int)currentRow["ID"];

            return InitializeAsync(_view, bgp);
        }
    }
}
