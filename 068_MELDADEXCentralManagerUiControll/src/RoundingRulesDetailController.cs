/*
 * Loads the price rounding rows, saves an edited set back in one transaction, and builds the
 * Infragistics value lists that the rounding grid's dropdown columns use. InitializeAsync sets the
 * context and caches the loaded rows in the public _priceRounding field. The save method works on
 * whatever array the caller passes in. The save chooses between insert and update according to
 * whether any rounding rows already exist.
 */
using System.Threading.Tasks;
using System;
using System.Linq;

using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.APP.Resources;
using Infragistics.Win;
using System.Collections;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class RoundingRulesDetailController : BaseDetailController<DetailContext>
    {
        private readonly IDataProvider _data;
        private readonly IMeldadexLogger _logger;
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        private readonly IPriceRoundingQueries _queries;
        private readonly IPriceRoundingCommand _command;
        /// <summary>
        /// Starts as five null entries and is replaced by the loaded rows when InitializeAsync
        /// runs.
        /// </summary>
        public PriceRoundingModel[] _priceRounding = new PriceRoundingModel[5];

        public RoundingRulesDetailController(IDataProvider data,
                                             IPriceRoundingQueries queries,
                                             IPriceRoundingCommand command,
                                             IMeldadexLogger logger,
                                             ISyncGuidGenerator syncGuidGenerator)
        {
            _data = data;
            _queries = queries;
            _command = command;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
        }

        public async Task<PriceRoundingModel[]> InitializeAsync(DetailContext context)
        {
            SetContext(context);
            var _priceRoundings = await _queries.GetPriceRounding();
            // The loaded rows are both cached in the field and returned for the caller to bind.
            return _priceRounding = _priceRoundings.ToArray();
        }

        public async Task<string> TrySaveOrGetErrorMessageAsync(PriceRoundingModel[] _priceRounding)
        {
            // A null array is rejected with an exception before any transaction is opened.
            if (_priceRounding == null)
                throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);
            using (var context = await _data.StartTransactionContextAsync())
                try
                {
                    // The existence check runs through the query object, which does not receive
                    // the transaction context. With no stored rows, every element is inserted;
                    // otherwise every element is updated.
                    if ((await _queries.GetPriceRounding()).Count() == 0)
                    {
                        foreach(var priceRounding in _priceRounding)
                        {
                            await _command.InsertPriceRoundingValues(context, priceRounding);
                        }                        
                    }
                    else
                    {
                        foreach (var priceRounding in _priceRounding)
                        {
                            await _command.UpdatePriceRoundingValues(context, priceRounding);
                        }
                    }
                    // The commit happens only after every element has been written. Any failure
                    // records the exception on the context, logs it and rethrows it.
                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    throw;
                }
            // Success returns null to keep the same contract as the other detail controllers,
            // where a non-null string is an error message.
            return null;
        }

        public ValueList FillAction()
        {
            ValueList valueListColorType = new ValueList();
            // The stored operator codes are 0 to 3, which map to the symbols +, -, * and /.
            valueListColorType.ValueListItems.Add((int)0, "+");
            valueListColorType.ValueListItems.Add((int)1, "-");
            valueListColorType.ValueListItems.Add((int)2, "*");
            valueListColorType.ValueListItems.Add((int)3, "/");
            return valueListColorType;
        }

        public ValueList FillRoundingItem()
        {
            ValueList valueListColorType = new ValueList();
            // Each item is added with a single value, so the four options are told apart by that
            // value, in this order.
            valueListColorType.ValueListItems.Add(AppResource.LBL_DONT_ROUND_RESULT);
            valueListColorType.ValueListItems.Add(AppResource.LBL_ROUND_RESULT_CONFI_RULES);
            valueListColorType.ValueListItems.Add(AppResource.LBL_ROUND_RESULT_UP);
            valueListColorType.ValueListItems.Add(AppResource.LBL_ROUND_RESULT_DOWN);
            return valueListColorType;
        }

        public ValueList FillOrderType()
        {
            ValueList valueListOrderType = new ValueList();
            // Order type values start at 1: 1 applies the formula to the selection and 2 applies
            // it to all rows.
            valueListOrderType.ValueListItems.Add(1, AppResource.LBL_APPLY_FORMULA_TO_THIS_SELECTION);
            valueListOrderType.ValueListItems.Add(2, AppResource.LBL_APPLY_FORMULA_TO_ALL_ROWS);
            return valueListOrderType;
        }

        public ValueList FillPriceType(Hashtable _htfieldDetails)
        {
            ValueList valueListOrderType = new ValueList();
            int i = 0;
            // The values come from a running counter in the order the Hashtable enumerates, which
            // that class does not define. Three keys would get the values 0, 1 and 2, with each
            // key's text shown.
            foreach (DictionaryEntry dr in _htfieldDetails)
            {
                valueListOrderType.ValueListItems.Add(i, Convert.ToString(dr.Key));
                i++;
            }
            return valueListOrderType;
        }

    }
}
