/*
 * Drives a customer detail view: InitializeAsync loads a customer (or builds a new one) into the
 * shared _customer field and pushes its fields into the view. TrySaveOrGetErrorMessageAsync pulls
 * the edits back, validates them and writes them in one transaction. InitializeAsync must run
 * first, because saving throws while _customer is null. GetDefaultAccountNumber caches the
 * configuration in _configuration, which the save later uses to advance the stored auto-number
 * counter. After a save, the grid row for the customer is reloaded and reselected so the list
 * matches the stored record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.Services.Helpers;
using MELDADEX.Central.Manager.Services.Legacy;
using MELDADEX.Central.Manager.UiControllers.Helper;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Configuration;
using MELDADEX.Central.Models.Customer;
using MELDADEX.Central.Models.Enums;
using MELDADEX.RMSPOP.Common;
using MELDADEX.RMS.AR.Forms;

namespace MELDADEX.Central.Manager.UiControllers
{

    public class CustomerDetailController : BaseDetailController<DetailContext>
    {
        private readonly IDataProvider _data;
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        private readonly ICustomerQueries _queries;
        private readonly ICustomerCommands _commands;
        private readonly IConfigurationQueries _configQueries;
        private readonly IConfigurationCommands _configCommands;
        private readonly IMiscellaneousQueries _miscQueries;
        private readonly IARAccountQueries _arQueries;
        private readonly IMeldadexLogger _logger;
        private readonly IRHSettings _settings;

        /// <summary>
        /// Customer being edited; replaced on every initialization and by the returned model after
        /// an insert, so its AutoID is the stored one once saving finishes.
        /// </summary>
        private CustomerModel _customer;
        private ICustomerDetailViewModel _view;
        /// <summary>
        /// Set only by GetDefaultAccountNumber; while it is null the save does not touch the
        /// auto-number counter.
        /// </summary>
        private ConfigurationModel _configuration;
        /// <summary>
        /// AR account id read when an existing customer is loaded; initializing a new customer
        /// leaves the earlier value in place. Used by ARAccountExists, by AR account updates and
        /// when opening the account card.
        /// </summary>
        private int _accountID;
        private AccountReceivableDetailFormController _arController;

        public CustomerDetailController(IDataProvider data,
            ISyncGuidGenerator syncGuidGenerator,
            ICustomerQueries queries,
            ICustomerCommands commands,
            IConfigurationQueries configQueries,
            IConfigurationCommands configCommands,
            IMiscellaneousQueries miscQueries,
            IARAccountQueries accountQueries,
            IMeldadexLogger logger, AccountReceivableDetailFormController arController)
        {
            _data = data;
            _syncGuidGenerator = syncGuidGenerator;
            _queries = queries;
            _commands = commands;
            _configQueries = configQueries;
            _configCommands = configCommands;
            _miscQueries = miscQueries;
            _arQueries = accountQueries;
            _logger = logger;
            _arController = arController;
        }

        public bool ARAccountExists => _accountID > 0;

        /// <summary>
        /// Assigns the view and context, then either builds a new model with a fresh sync GUID and
        /// the current time or loads the full stored model and its AR account id by context.ID. The
        /// view is filled last, after _customer is set, since AssignViewFromCustomerModelAsync
        /// reads from it.
        /// </summary>
        public async Task InitializeAsync(ICustomerDetailViewModel view, DetailContext context)
        {
            _view = view;

            SetContext(context);

            if (context.IsNew)
            {
                _customer = new CustomerModel
                {
                    SyncGuid = _syncGuidGenerator.GenerateSyncGuid(),
                    LastUpdated = DateTime.Now
                };
            }
            else
            {
                _customer = await _queries.GetFullModelByIDAsync(context.ID);
                _accountID = await _arQueries.GetARAccount(_customer.AutoID);
            }

            await AssignViewFromCustomerModelAsync();
        }

        public async Task RefreshDataAsync()
        {
            // Re-runs initialization with GridModel as the context, which reloads the record and
            // overwrites any unsaved edits in the view.
            await InitializeAsync(_view, GridModel);
        }

        public async Task<string> GetDefaultAccountNumber()
        {
            _configuration = await _configQueries.GetCurrentConfigAsync();

            // The counter is not advanced here; the save writes it back only after the record is
            // stored. Example: StoreID 3 and NextAutoAccountNumber 41 give temp 42 and the
            // 12-character result "000030000042". D5 and D7 pad with zeros but never truncate
            // longer values.
            var temp = _configuration.NextAutoAccountNumber + 1;
            return $"{_configuration.StoreID:D5}{temp:D7}";
        }

        public async Task<bool> IsDuplicateAccountNumber(string accountNumber)
        {
            var customer = await _queries.GetModelByAccountNumberAsync(accountNumber);

            // A match on the current record itself is not a duplicate, so re-saving an unchanged
            // number passes.
            return customer != null && customer.AutoID != _customer.AutoID;
        }

        /// <summary>
        /// Returns null when saved, otherwise a message for the user; database exceptions are
        /// logged and rethrown instead. It shows a MessageBox, so it belongs on the UI thread.
        /// </summary>
        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
            if (_customer == null)
            {
                throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);
            }

            // View values are copied first so every check below sees the user's current edits.
            AssignCurrentCustomerFieldsFromView();

            // Check to see if the alias field is blank.
            if (_customer.CustomerAliasCollection != null && _customer.CustomerAliasCollection.Any())
            {
                // Any alias that is empty or only whitespace blocks the whole save.
                if (_customer.CustomerAliasCollection.Any(x => x.AccountAlias.Trim().Length == 0))
                {
                    return "Alias cannot be blank, or contain only spaces!";
                }
            }

            var isAutoAccount = false;

            if (string.IsNullOrWhiteSpace(_customer.AccountNumber))
            {
                // A blank account number either gets a generated one after the user agrees, or
                // stops the save with an error.
                if (MessageBox.Show(CentralResource.LBL_AUTOGENERATE_ACCOUNTNUMBER, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    _customer.AccountNumber = await GetDefaultAccountNumber();
                    isAutoAccount = true;
                }
                else
                {
                    return AppResource.VAL_ACC_NUM_CANNOT_BLANK;
                }
            }

            // Runs after the account number is settled, so a generated number is also checked for
            // duplicates.
            var error = await ValidateOrGetErrorMessageAsync();

            if (error != null)
            {
                return error;
            }

            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    using (new DeferSynchronize(DataOperationManager, context))
                    {
                        // ID 0 means insert; the insert returns the stored model, which replaces
                        // _customer so the AR record and grid refresh below use its AutoID.
                        if (_customer.ID == 0)
                            _customer = await _commands.InsertCustomerAsync(context, _customer);
                        else
                            await _commands.UpdateCustomerAsync(context, _customer);
                    }

                    if (isAutoAccount && _configuration != null)
                    {
                        // Reads the seven digits after the five-digit store prefix of the
                        // generated number; for "000030000042" that is "0000042", stored as 42. If
                        // parsing fails, the configuration is still written with its unchanged
                        // counter.
                        var txtAccountNo = _customer.AccountNumber.Substring(5, 7);
                        var AccNo = 0;
                        if (int.TryParse(txtAccountNo, out AccNo))
                        {
                            _configuration.NextAutoAccountNumber = AccNo;
                        }

                        await _configCommands.UpdateNextAutoAccountNumberAsync(context, _configuration);
                    }

                    // Both AR flags come from the view and are written inside the same transaction
                    // as the customer.
                    if (_view.CreateNewARAccount)
                        await _commands.InsertARAccountRecordAsync(context, _customer);

                    if (_view.UpdateExistingARAccount)
                        await _commands.UpdateARAccountRecordAsync(context, _customer, _accountID);

                    // Reached only when all writes succeed; on any exception the catch records it
                    // on context.Error before the context is disposed.
                    await context.EndTransactionAsync();


                }
                catch (Exception exception)
                {
                    context.Error = exception;
                    await _logger.LogErrorAsync(exception);
                    throw;
                }
            }

            // The grid is refreshed only after the transaction block completes: the row is
            // reloaded by AutoID, selected, and GridModel is rebuilt from that row.
            if (GridModel.GridController != null)
            {
                await ((IGridMainpulatorCustom)GridModel.GridController).RefreshDataOfCurrentRecord(
                    new KeyValuePair<string, object>("AutoID", _customer.AutoID));

                GridModel.GridController.SelectRecordWithID(_customer.AutoID);

                GridModel.SetFrom(GridModel.GridController.GenerateDataContextForRowWithId(_customer.AutoID));
            }

            return null;

        }

        public async Task CopyFileAndGetNewFilePathAsync(string filePath)
        {
            // A blank path from the helper leaves the current picture unchanged.
            var newPath = await ImageHelper.CopyFileAndGetNewFilePathAsync(filePath);

            if (!string.IsNullOrWhiteSpace(newPath))
            {
                _customer.PictureName = newPath;
                _view.PictureName = newPath;
            }
        }

        public Task TryRemoveItemPictureAsync()
        {
            // Only the in-memory model and view are cleared; the stored record changes on the next
            // save.
            _customer.PictureName = null;
            _view.PictureName = null;
            return Task.FromResult(0);
        }

        protected override Task InitializeByDataRowAsync(int rowIndex)
        {
            // An out-of-range index is ignored and leaves the current record loaded.
            if (rowIndex < 0 || rowIndex >= GridModel.GridRows.Length)
            {
                return Task.FromResult(0);
            }

            // Updates CurrentRowIndex and reads the row in one step; the row's AutoID becomes the
            // ID that InitializeAsync loads. Example: rowIndex 2 holding AutoID 57 loads customer
            // 57.
            var row = GridModel.GridRows[(GridModel.CurrentRowIndex = rowIndex)];

            GridModel.ID = (int)row["AutoID"];

            return InitializeAsync(_view, GridModel);
        }

        /// <summary>
        /// Checks run in order and the first failure is returned. The account number may have up to
        /// 20 characters, the first name up to 30 and the last name up to 50. The email must be
        /// well formed unless it is empty, and duplicate account numbers are checked last.
        /// </summary>
        private async Task<string> ValidateOrGetErrorMessageAsync()
        {
            string result = null;
            if(_customer.AccountNumber.Count() > 20)
            {
                return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.COL_ACCOUNT_NUMBER, "20");
            }

            if (_customer.FirstName.Count() > 30)
            {
                return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.CUST_LBL_FNAME, "30");
            }

            if (_customer.LastName.Count() > 50)
            {
                return string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.CUST_LBL_LNAME, "50");
            }

            if (!_customer.EmailAddress.Equals(string.Empty) && !CommonHelper.ValidateEmailAddress(_customer.EmailAddress))
            {
                return AppResource.MSG_VALIDEMAIL;
            }

            // For a new customer (AutoID 0) the number clashes if any customer already has it, or
            // if an AR account has it and a new AR account is requested.
            if (_customer.AutoID == 0) //create new
            {
                var existCustomerWithAccountNumber = await _queries.GetModelByAccountNumberAsync(_customer.AccountNumber);
                var existARaccount = await _arQueries.GetAccountByNumberAsync(_customer.AccountNumber);
                if (existCustomerWithAccountNumber != null || (existARaccount != null && _view.CreateNewARAccount))
                {
                    result = AppResource.VAL_DUPLICATE_ACC_NUM;
                }
            }
            else //updating
            {
                // When updating, only a clash with an existing AR account is checked, and only if
                // a new AR account is requested; other customers with the same number are not
                // checked here.
                if (_view.CreateNewARAccount && (await _arQueries.GetAccountByNumberAsync(_customer.AccountNumber) != null))
                {
                    result = AppResource.VAL_DUPLICATE_ACC_NUM;
                }
            }

            return await Task.FromResult(result);
        }

        private void AssignCurrentCustomerFieldsFromView()
        {
            // Copies every editable field from the view; LastUpdated is stamped with the current
            // time on each call, so a save always refreshes it.
            _customer.AccountNumber = _view.AccountNumber;
            _customer.Title = _view.Title;
            _customer.FirstName = _view.FirstName;
            _customer.LastName = _view.LastName;
            _customer.Company = _view.Company;
            _customer.Address = _view.Address;
            _customer.Address2 = _view.Address2;
            _customer.City = _view.City;
            _customer.State = _view.State;
            _customer.Zip = _view.Zip;
            _customer.Country = _view.Country;
            _customer.PhoneNumber = _view.PhoneNumber;
            _customer.FaxNumber = _view.FaxNumber;
            _customer.EmailAddress = _view.EmailAddress;
            _customer.CustomText1 = _view.CustomText1;
            _customer.CustomText2 = _view.CustomText2;
            _customer.CustomText3 = _view.CustomText3;
            _customer.CustomText4 = _view.CustomText4;
            _customer.CustomText5 = _view.CustomText5;
            _customer.CustomNumber1 = _view.CustomNumber1;
            _customer.CustomNumber2 = _view.CustomNumber2;
            _customer.CustomNumber3 = _view.CustomNumber3;
            _customer.CustomNumber4 = _view.CustomNumber4;
            _customer.CustomNumber5 = _view.CustomNumber5;
            _customer.CustomDate1 = _view.CustomDate1;
            _customer.CustomDate2 = _view.CustomDate2;
            _customer.CustomDate3 = _view.CustomDate3;
            _customer.CustomDate4 = _view.CustomDate4;
            _customer.CustomDate5 = _view.CustomDate5;
            _customer.Employee = _view.Employee;
            _customer.TaxExempt = _view.TaxExempt;
            _customer.TaxNumber = _view.TaxNumber;
            _customer.PictureName = _view.PictureName;
            _customer.Notes = _view.Notes;
            _customer.CurrentDiscount = _view.CurrentDiscount;
            // The view holds the price level as an int, which is cast back to the enum.
            _customer.PriceLevel = (PriceLevel)_view.PriceLevel;
            _customer.LastUpdated = DateTime.Now;
        }

        private async Task AssignViewFromCustomerModelAsync()
        {
            // Captions are fetched before any field is set and feed the title, country and state
            // menus below.
            var captions = await _miscQueries.GetPromptsAndCaptionsAsync();

            _view.AccountNumber = _customer.AccountNumber;
            _view.Title = _customer.Title;
            _view.FirstName = _customer.FirstName;
            _view.LastName = _customer.LastName;
            _view.Company = _customer.Company;
            _view.Address = _customer.Address;
            _view.Address2 = _customer.Address2;
            _view.City = _customer.City;
            _view.State = _customer.State;
            _view.Zip = _customer.Zip;
            _view.Country = _customer.Country;
            _view.PhoneNumber = _customer.PhoneNumber;
            _view.FaxNumber = _customer.FaxNumber;
            _view.EmailAddress = _customer.EmailAddress;
            _view.CustomText1 = _customer.CustomText1;
            _view.CustomText2 = _customer.CustomText2;
            _view.CustomText3 = _customer.CustomText3;
            _view.CustomText4 = _customer.CustomText4;
            _view.CustomText5 = _customer.CustomText5;
            _view.CustomNumber1 = _customer.CustomNumber1;
            _view.CustomNumber2 = _customer.CustomNumber2;
            _view.CustomNumber3 = _customer.CustomNumber3;
            _view.CustomNumber4 = _customer.CustomNumber4;
            _view.CustomNumber5 = _customer.CustomNumber5;
            _view.CustomDate1 = _customer.CustomDate1;
            _view.CustomDate2 = _customer.CustomDate2;
            _view.CustomDate3 = _customer.CustomDate3;
            _view.CustomDate4 = _customer.CustomDate4;
            _view.CustomDate5 = _customer.CustomDate5;
            _view.Employee = _customer.Employee;
            _view.TaxExempt = _customer.TaxExempt;
            _view.TaxNumber = _customer.TaxNumber;
            _view.PictureName = _customer.PictureName;
            _view.Notes = _customer.Notes;
            _view.CurrentDiscount = _customer.CurrentDiscount;
            _view.PriceLevel = (int)_customer.PriceLevel;
            _view.LastUpdated = _customer.LastUpdated;

            // One menu entry per PriceLevel value, pairing its number with its enum name.
            _view.PriceLevelMenu =
                Enum.GetValues(typeof(PriceLevel)).Cast<PriceLevel>().Select(pl => new IdAndName((int)pl, pl.ToString()));

            _view.TitleMenu = MeldadexCentralExtensions.GetTitles(captions, true, true, false);
            _view.CountryMenu = MeldadexCentralExtensions.GetCountries(captions, true);
            _view.StateMenu = MeldadexCentralExtensions.GetStates(captions, true);
        }

        public CustomerModel CurrentCustomer => _customer;

        public bool AccountNumberChanged { get; set; }
        public string AccountNumberOriginal { get; set; }
        public async Task OpenARAccountAsync()
        {
            // Opens the account card for _accountID synchronously; the returned task is already
            // complete.
            _arController.OpenCardForm<frmAccountCard>(_accountID);
            await Task.FromResult(0);
        }
    }
}
