/*
 * Drives the supplier detail screen. InitializeAsync loads either a new supplier with a fresh sync
 * GUID and an empty POA_SupplierModel, or an existing supplier by ID. It then fills the view and
 * sets the custom captions. Saving copies every view field back into the model, requires a
 * supplier name, checks the code for duplicates inside a transaction, then inserts or updates
 * depending on the ID. After a committed save the parent grid is refreshed, the saved row is
 * reselected and the shared context is rebuilt from it. InitializeAsync must run first, or the
 * save throws InvalidOperationException.
 */
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;
using System;
using System.Data;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.UiControllers
{
    public sealed class SupplierDetailController :
        BaseDetailController<DetailContext>
    {
        private readonly IDataProvider _data;
        private readonly ISupplierQueries _queries;
        private readonly ISupplierCommands _commands;
        private readonly IMeldadexLogger _logger;

        private readonly ISyncGuidGenerator _syncGuidGenerator;

        /// <summary>
        /// Stays null until InitializeAsync has run. The save checks this, and
        /// PopulateToModelFromView does nothing while it is null.
        /// </summary>
        private SupplierModel _supplier;

        private ISupplierDetailViewModel _view;
        private readonly IMiscellaneousQueries _miscQueries;
        /// <summary>
        /// Holds the same DetailContext passed to SetContext. This class reads its grid and rows
        /// through this field.
        /// </summary>
        private DetailContext _context;

        public SupplierDetailController(
            IDataProvider data,
            ISupplierQueries queries,
            ISupplierCommands commands,
            IMeldadexLogger logger,
            IMiscellaneousQueries miscQueries,
            ISyncGuidGenerator syncGuidGenerator)
        {
            _data = data;
            _queries = queries;
            _commands = commands;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
            _miscQueries = miscQueries;
        }
        public async Task InitializeAsync(
            ISupplierDetailViewModel view, DetailContext context)
        {
            _view = view;
            SetContext(context);
            _context = context;
            if (context.IsNew)
            {
                _supplier = new SupplierModel
                {
                    SyncGuid = _syncGuidGenerator.GenerateSyncGuid()
                };
                // A new supplier always gets a POA_SupplierModel, so the view and the mapping
                // below can set its tax group, minimum order value and inactive flag.
                _supplier.POASupplier = new POA_SupplierModel();
            }
            else
            {
                _context.GridController.SelectRecordWithID(context.ID);
                _supplier = await _queries.GetSupplierByIdAsync(context.ID);
            }
            // The model is loaded into the view before the captions are fetched and applied.
            _view.LoadFields(_supplier);
            _view.SetCaptions(await _miscQueries.GetCustomCaptionsAsync());
        }

        public void PopulateToModelFromView()
        {
            // Returns without changes when called before initialization, so the model is never
            // built from a missing view.
            if (_view == null || _supplier == null)
            {
                return;
            }
            _supplier.AccountNumber = _view.AccountNumber;
            _supplier.Address1 = _view.Address1;
            _supplier.Address2 = _view.Address2;
            _supplier.City = _view.City;
            _supplier.Code = _view.Code;
            _supplier.ContactName = _view.ContactName;
            _supplier.Country = _view.Country;
            _supplier.CurrencyID = _view.CurrencyID;
            _supplier.CustomDate1 = _view.CustomDate1;
            _supplier.CustomDate2 = _view.CustomDate2;
            _supplier.CustomDate3 = _view.CustomDate3;
            _supplier.CustomDate4 = _view.CustomDate4;
            _supplier.CustomDate5 = _view.CustomDate5;
            _supplier.CustomNumber1 = _view.CustomNumber1;
            _supplier.CustomNumber2 = _view.CustomNumber2;
            _supplier.CustomNumber3 = _view.CustomNumber3;
            _supplier.CustomNumber4 = _view.CustomNumber4;
            _supplier.CustomNumber5 = _view.CustomNumber5;
            _supplier.CustomText1 = _view.CustomText1;
            _supplier.CustomText2 = _view.CustomText2;
            _supplier.CustomText3 = _view.CustomText3;
            _supplier.CustomText4 = _view.CustomText4;
            _supplier.CustomText5 = _view.CustomText5;
            _supplier.EmailAddress = _view.EmailAddress;
            _supplier.FaxNumber = _view.FaxNumber;
            _supplier.HQID = _view.HQID;
            // ID comes from the view, and the save branches on it, with 0 meaning insert.
            _supplier.ID = _view.ID;
            _supplier.LastUpdated = _view.LastUpdated;
            _supplier.Notes = _view.Notes;
            _supplier.PhoneNumber = _view.PhoneNumber;
            _supplier.State = _view.State;
            _supplier.TaxNumber = _view.TaxNumber;
            _supplier.Terms = _view.Terms;
            _supplier.WebPageAddress = _view.WebPageAddress;
            _supplier.Zip = _view.Zip;
            _supplier.SupplierName = _view.SupplierName;
            // A loaded supplier may lack a POA record, so one is created before its three fields
            // are written.
            if (_supplier.POASupplier == null)
            {
                _supplier.POASupplier = new POA_SupplierModel();
            }
            _supplier.POASupplier.TaxGroupID = _view.TaxGroupID;
            _supplier.POASupplier.MinOrderValue = _view.MinOrderValue;
            _supplier.POASupplier.Inactive = _view.Inactive;
        }

        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
            if (_supplier == null)
            {
                throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);
            }

            // The view is copied into the model first, so validation and the commands see the
            // on-screen values.
            PopulateToModelFromView();
            var Message = await ValidateOrGetErrorMessageAsync();
            if (Message != null)
            {
                return Message;
            }
            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    // The duplicate-code check runs inside the transaction. Any non-null result
                    // stops the save with the uniqueness message.
                    if (await _commands.CheckExistedCode(context, _supplier.ID, _supplier.Code) != null)
                    {
                        // Returning here leaves the using block without EndTransactionAsync, so
                        // the context is disposed without committing.
                        return string.Format(AppResource.UNIQUE_MSG, AppResource.INV_SUPPLIER);
                    }
                    if (_supplier.ID == 0)
                    {
                        _supplier = await _commands.InsertSupplierAsync(
                            context, _supplier);
                        // The new ID is written to both the view and the context. A later
                        // PopulateToModelFromView then reads it back, and a repeat save takes the
                        // update branch.
                        _view.ID = _supplier.ID;
                        _context.ID = _supplier.ID;
                    }
                    else
                    {
                        await _commands.UpdateSupplierAsync(
                            context, _supplier);
                    }

                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    throw;
                }
            }
            // Runs only after a committed save. The grid is refreshed before the context is
            // rebuilt from its rows, so the saved supplier can be found.
            await _context.GridController.RefreshDataAsync();
            _context.GridController.SelectRecordWithID(_supplier.ID);
            _context.SetFrom(_context.GridController
                .GenerateDataContextForRowWithId(_supplier.ID, false));
            return null;
        }

        public ChildDetailContext GetDetailContext(DataRowView selectedRow)
        {
            // A null row gives a null Id, which becomes 0 through default(int).
            var Id = (int?)selectedRow?[nameof(SupplierModel.ID)];
            return (ChildDetailContext)GenerateDataContextForRowWithId(Id ?? default(int));
        }

        public DetailContext GenerateDataContextForRowWithId(int rowId)
        {
            return null;
        }

        public void SelectRecordWithID(int recordId)
        {
        }

        /// <summary>
        /// The only rule checked is that the supplier name must be non-empty.
        /// </summary>
        private async Task<string> ValidateOrGetErrorMessageAsync()
        {
            if (string.IsNullOrEmpty(_supplier.SupplierName))
            {
                return AppResource.MSG_SUPPLIERNAME_BLANK;
            }
            return null;
        }

        public async Task RefreshDataAsync()
        {
            await this.InitializeAsync(_view, _context);
        }

        protected override Task InitializeByDataRowAsync(int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= _context.GridRows.Length)
                return Task.FromResult(0);

            // CurrentRowIndex is updated in the same step as the row is read, and the row's ID
            // then drives the reload.
            var row = _context.GridRows[_context.CurrentRowIndex = rowIndex];
            _context.ID = (int)row["ID"];
            return this.InitializeAsync(_view, _context);
        }

        public SupplierModel GetCurrentModel()
        {
            // The model is read back from the view, so the returned object carries the view's
            // values for every mapped field, unsaved edits included.
            PopulateToModelFromView();
            return _supplier;
        }
    }
}
