/*
 * Edits one quantity discount in a detail pane tied to a discount grid. InitializeAsync loads an
 * existing discount or creates a new one, then fills the view, including two four-row grids built
 * by UnitPrice and PercentOff. TrySaveOrGetErrorMessageAsync copies the view back into the model,
 * validates it, inserts or updates it inside a transaction, and then refreshes and re-selects the
 * grid row. _discount and _discountType are shared state set by InitializeAsync, so it must run
 * before saving or OnTypeChangeClearControl. Grid navigation goes through
 * InitializeByDataRowAsync, which runs InitializeAsync again for the chosen row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.Interfaces.Extensions;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.UiControllers
{
    public partial class DiscountDetailManipulator:BaseDetailController<DetailContext>,IParentGridManipulator
    {
        private readonly IDataProvider _data;

        private readonly IDiscountQueries _queries;

        private readonly IDiscountCommands _commands;

        private readonly IMeldadexLogger _logger;

        private readonly ISyncGuidGenerator _syncGuidGenerator;

        /// <summary>
        /// The model being edited. It is null until InitializeAsync runs, and an insert replaces it
        /// with the returned model.
        /// </summary>
        private QuantityDiscountModel _discount;

        private IDiscountDetailViewModel _view;

        /// <summary>
        /// Type as it was when the record was loaded. Changing the type in the view does not update
        /// it. UnitPrice, PercentOff and OnTypeChangeClearControl compare against it to decide
        /// whether stored values are shown or zeroed.
        /// </summary>
        private QuantityDiscountType _discountType;

        // Constructors #####################################################################################################

        public DiscountDetailManipulator(IDataProvider data, IDiscountQueries queries, IDiscountCommands commands, IMeldadexLogger logger,ISyncGuidGenerator syncGuidGenerator)
        {
            _data = data;
            _queries = queries;
            _commands = commands;
            _logger = logger;
            _syncGuidGenerator = syncGuidGenerator;
        }
        /// <summary>
        /// Returns the first failing message, or null when all checks pass. The local checks run
        /// first, so the database uniqueness query runs only if they all pass.
        /// </summary>
        private async Task<string> ValidateOrGetErrorMessageAsync()
        {
            if (string.IsNullOrEmpty(_discount.Description))
                return AppResource.MSG_POLE_BLANKMESSAGE;
            // Both promo types need strictly positive Quantity1 and Quantity2, so a zero or
            // negative value in either field fails.
            if ((_discount.Type == QuantityDiscountType.QtyPromoUnitPriceToEach)
                || (_discount.Type == QuantityDiscountType.QtyPromoPercentOff))
            {
                if (_discount.Quantity1 <= 0 || _discount.Quantity2 <= 0)
                    return AppResource.MSG_DISCOUNT_QTYGRETERTHANZERO;
            }
            if (_discount.Type == QuantityDiscountType.SelectedItemsPrice)
            {
                // Collects the four tier quantities so each one can be compared against the rest.
                var arrQuantity = new List<double>();
                arrQuantity.Add(_discount.Quantity1);
                arrQuantity.Add(_discount.Quantity2);
                arrQuantity.Add(_discount.Quantity3);
                arrQuantity.Add(_discount.Quantity4);
                for (int i = 0; i < arrQuantity.Count; ++i)
                {
                    var qu = arrQuantity[i];
                    if (qu > 0)
                    {
                        // Positive quantities must be distinct, while zeros may repeat. Example:
                        // quantities 2, 3, 2, 0 fail at i = 0 because 2 occurs twice.
                        if (arrQuantity.Where(x => x == qu).Count() > 1)
                            return AppResource.MSG_DUPLICATENOTZEROQUANTITY_NOTALLOW;
                    }
                    // A tier with zero quantity must have zero regular price. Only Price1 to
                    // Price4 are checked here, not the A/B/C level prices.
                    if ((i == 0) && (qu == 0))
                    {
                        if (_discount.Price1 != decimal.Zero)
                            return AppResource.MSG_QUANTITYPRICE_NONZERO;
                    }
                    if ((i == 1) && (qu == 0))
                    {
                        if (_discount.Price2 != decimal.Zero)
                            return AppResource.MSG_QUANTITYPRICE_NONZERO;
                    }
                    if ((i == 2) && (qu == 0))
                    {
                        if (_discount.Price3 != decimal.Zero)
                            return AppResource.MSG_QUANTITYPRICE_NONZERO;
                    }
                    if ((i == 3) && (qu == 0))
                    {
                        if (_discount.Price4 != decimal.Zero)
                            return AppResource.MSG_QUANTITYPRICE_NONZERO;
                    }
                }
            }
            // For Basic, a tier with zero quantity must have a zero percent value in its first
            // column. The same message as the price check is reused.
            if (_discount.Type == QuantityDiscountType.Basic)
            {
                if ((_discount.Quantity1 == 0) && (_discount.PercentOffPrice1 != 0))
                {
                    return AppResource.MSG_QUANTITYPRICE_NONZERO;
                }
                if ((_discount.Quantity2 == 0) && (_discount.PercentOffPrice2 != 0))
                {
                    return AppResource.MSG_QUANTITYPRICE_NONZERO;
                }
                if ((_discount.Quantity3 == 0) && (_discount.PercentOffPrice3 != 0))
                {
                    return AppResource.MSG_QUANTITYPRICE_NONZERO;
                }
                if ((_discount.Quantity4 == 0) && (_discount.PercentOffPrice4 != 0))
                {
                    return AppResource.MSG_QUANTITYPRICE_NONZERO;
                }
            }
            // The discount's own ID is passed so that it is not counted as a conflicting record.
            if (await _queries.HasOtherDiscountWithDescriptionAsync(_discount.ID, _discount.Description))
                return CentralResource.LBL_DESCRIPTION_UNIQUE;
            return null;
        }
        /// <summary>
        /// Copies the view into _discount. In both grids, column 0 is the quantity, column 1 the
        /// regular value and columns 2 to 4 levels A to C, and rows 0 to 3 are the four tiers.
        /// DBNull cells become 0. The conditional operator evaluates only the chosen branch, so
        /// each grid is read only when the type matches, and it must then have at least four rows
        /// and five columns.
        /// </summary>
        private void AssignCurrentDiscounttFieldsFromView()
        {
            _discount.Description = _view.Description;
            _discount.DiscountOddItems= _view.DiscountOddItems;
            _discount.Type = _view.Type;
            // Price fields come from the unit-price grid only for SelectedItemsPrice. For any
            // other type they are zeroed, which clears prices left over from that type.
            _discount.Price1 = _discount.Type == QuantityDiscountType.SelectedItemsPrice ? 
                Convert.ToDecimal(_view.dsMixAndMatchUnitPrice.Tables[0].Rows[0][1] == DBNull.Value ? 0 : _view.dsMixAndMatchUnitPrice.Tables[0].Rows[0][1]) : 
            decimal.Zero;
            _discount.Price1A = _discount.Type == QuantityDiscountType.SelectedItemsPrice ? 
                Convert.ToDecimal(_view.dsMixAndMatchUnitPrice.Tables[0].Rows[0][2] == DBNull.Value ? 0 : _view.dsMixAndMatchUnitPrice.Tables[0].Rows[0][2]) : decimal.Zero;
            _discount.Price1B = _discount.Type == QuantityDiscountType.SelectedItemsPrice ? 
                Convert.ToDecimal(_view.dsMixAndMatchUnitPrice.Tables[0].Rows[0][3]==DBNull.Value?0:_view.dsMixAndMatchUnitPrice.Tables[0].Rows[0][3]) : decimal.Zero;
            _discount.Price1C = _discount.Type == QuantityDiscountType.SelectedItemsPrice ? 
                Convert.ToDecimal(_view.dsMixAndMatchUnitPrice.Tables[0].Rows[0][4]==DBNull.Value?0:_view.dsMixAndMatchUnitPrice.Tables[0].Rows[0][4]) : decimal.Zero;
            _discount.Price2 = _discount.Type == QuantityDiscountType.SelectedItemsPrice ?
                Convert.ToDecimal(_view.dsMixAndMatchUnitPrice.Tables[0].Rows[1][1] == DBNull.Value ? 0 : _view.dsMixAndMatchUnitPrice.Tables[0].Rows[1][1]) :
            decimal.Zero;
            _discount.Price2A = _discount.Type == QuantityDiscountType.SelectedItemsPrice ?
                Convert.ToDecimal(_view.dsMixAndMatchUnitPrice.Tables[0].Rows[1][2] == DBNull.Value ? 0 : _view.dsMixAndMatchUnitPrice.Tables[0].Rows[1][2]) : decimal.Zero;
            _discount.Price2B = _discount.Type == QuantityDiscountType.SelectedItemsPrice ?
                Convert.ToDecimal(_view.dsMixAndMatchUnitPrice.Tables[0].Rows[1][3] == DBNull.Value ? 0 : _view.dsMixAndMatchUnitPrice.Tables[0].Rows[1][3]) : decimal.Zero;
            _discount.Price2C = _discount.Type == QuantityDiscountType.SelectedItemsPrice ?
                Convert.ToDecimal(_view.dsMixAndMatchUnitPrice.Tables[0].Rows[1][4] == DBNull.Value ? 0 : _view.dsMixAndMatchUnitPrice.Tables[0].Rows[1][4]) : decimal.Zero;
            _discount.Price3 = _discount.Type == QuantityDiscountType.SelectedItemsPrice ?
                Convert.ToDecimal(_view.dsMixAndMatchUnitPrice.Tables[0].Rows[2][1] == DBNull.Value ? 0 : _view.dsMixAndMatchUnitPrice.Tables[0].Rows[2][1]) :
            decimal.Zero;
            _discount.Price3A = _discount.Type == QuantityDiscountType.SelectedItemsPrice ?
                Convert.ToDecimal(_view.dsMixAndMatchUnitPrice.Tables[0].Rows[2][2] == DBNull.Value ? 0 : _view.dsMixAndMatchUnitPrice.Tables[0].Rows[2][2]) : decimal.Zero;
            _discount.Price3B = _discount.Type == QuantityDiscountType.SelectedItemsPrice ?
                Convert.ToDecimal(_view.dsMixAndMatchUnitPrice.Tables[0].Rows[2][3] == DBNull.Value ? 0 : _view.dsMixAndMatchUnitPrice.Tables[0].Rows[2][3]) : decimal.Zero;
            _discount.Price3C = _discount.Type == QuantityDiscountType.SelectedItemsPrice ?
                Convert.ToDecimal(_view.dsMixAndMatchUnitPrice.Tables[0].Rows[2][4] == DBNull.Value ? 0 : _view.dsMixAndMatchUnitPrice.Tables[0].Rows[2][4]) : decimal.Zero;
            _discount.Price4 = _discount.Type == QuantityDiscountType.SelectedItemsPrice ?
                Convert.ToDecimal(_view.dsMixAndMatchUnitPrice.Tables[0].Rows[3][1] == DBNull.Value ? 0 : _view.dsMixAndMatchUnitPrice.Tables[0].Rows[3][1]) :
            decimal.Zero;
            _discount.Price4A = _discount.Type == QuantityDiscountType.SelectedItemsPrice ?
                Convert.ToDecimal(_view.dsMixAndMatchUnitPrice.Tables[0].Rows[3][2] == DBNull.Value ? 0 : _view.dsMixAndMatchUnitPrice.Tables[0].Rows[3][2]) : decimal.Zero;
            _discount.Price4B = _discount.Type == QuantityDiscountType.SelectedItemsPrice ?
                Convert.ToDecimal(_view.dsMixAndMatchUnitPrice.Tables[0].Rows[3][3] == DBNull.Value ? 0 : _view.dsMixAndMatchUnitPrice.Tables[0].Rows[3][3]) : decimal.Zero;
            _discount.Price4C = _discount.Type == QuantityDiscountType.SelectedItemsPrice ?
                Convert.ToDecimal(_view.dsMixAndMatchUnitPrice.Tables[0].Rows[3][4] == DBNull.Value ? 0 : _view.dsMixAndMatchUnitPrice.Tables[0].Rows[3][4]) : decimal.Zero;
            // Percent fields come from the percent-off grid only for Basic, and are zeroed for
            // every other type.
            _discount.PercentOffPrice1 = _discount.Type == QuantityDiscountType.Basic ?
                Convert.ToDouble(_view.dsMixAndMatchPercentOff.Tables[0].Rows[0][1] == DBNull.Value ? 0 : _view.dsMixAndMatchPercentOff.Tables[0].Rows[0][1]) :
            0;
            _discount.PercentOffPrice1A = _discount.Type == QuantityDiscountType.Basic ?
                Convert.ToDouble(_view.dsMixAndMatchPercentOff.Tables[0].Rows[0][2] == DBNull.Value ? 0 : _view.dsMixAndMatchPercentOff.Tables[0].Rows[0][2]) : 0;
            _discount.PercentOffPrice1B = _discount.Type == QuantityDiscountType.Basic ?
                Convert.ToDouble(_view.dsMixAndMatchPercentOff.Tables[0].Rows[0][3] == DBNull.Value ? 0 : _view.dsMixAndMatchPercentOff.Tables[0].Rows[0][3]) : 0;
            _discount.PercentOffPrice1C = _discount.Type == QuantityDiscountType.Basic ?
                Convert.ToDouble(_view.dsMixAndMatchPercentOff.Tables[0].Rows[0][4] == DBNull.Value ? 0 : _view.dsMixAndMatchPercentOff.Tables[0].Rows[0][4]) : 0;
            _discount.PercentOffPrice2 = _discount.Type == QuantityDiscountType.Basic ?
                Convert.ToDouble(_view.dsMixAndMatchPercentOff.Tables[0].Rows[1][1] == DBNull.Value ? 0 : _view.dsMixAndMatchPercentOff.Tables[0].Rows[1][1]) :
            0;
            _discount.PercentOffPrice2A = _discount.Type == QuantityDiscountType.Basic ?
                Convert.ToDouble(_view.dsMixAndMatchPercentOff.Tables[0].Rows[1][2] == DBNull.Value ? 0 : _view.dsMixAndMatchPercentOff.Tables[0].Rows[1][2]) : 0;
            _discount.PercentOffPrice2B = _discount.Type == QuantityDiscountType.Basic ?
                Convert.ToDouble(_view.dsMixAndMatchPercentOff.Tables[0].Rows[1][3] == DBNull.Value ? 0 : _view.dsMixAndMatchPercentOff.Tables[0].Rows[1][3]) : 0;
            _discount.PercentOffPrice2C = _discount.Type == QuantityDiscountType.Basic ?
                Convert.ToDouble(_view.dsMixAndMatchPercentOff.Tables[0].Rows[1][4] == DBNull.Value ? 0 : _view.dsMixAndMatchPercentOff.Tables[0].Rows[1][4]) : 0;
            _discount.PercentOffPrice3 = _discount.Type == QuantityDiscountType.Basic ?
                Convert.ToDouble(_view.dsMixAndMatchPercentOff.Tables[0].Rows[2][1] == DBNull.Value ? 0 : _view.dsMixAndMatchPercentOff.Tables[0].Rows[2][1]) :
            0;
            _discount.PercentOffPrice3A = _discount.Type == QuantityDiscountType.Basic ?
                Convert.ToDouble(_view.dsMixAndMatchPercentOff.Tables[0].Rows[2][2] == DBNull.Value ? 0 : _view.dsMixAndMatchPercentOff.Tables[0].Rows[2][2]) : 0;
            _discount.PercentOffPrice3B = _discount.Type == QuantityDiscountType.Basic ?
                Convert.ToDouble(_view.dsMixAndMatchPercentOff.Tables[0].Rows[2][3] == DBNull.Value ? 0 : _view.dsMixAndMatchPercentOff.Tables[0].Rows[2][3]) : 0;
            _discount.PercentOffPrice3C = _discount.Type == QuantityDiscountType.Basic ?
                Convert.ToDouble(_view.dsMixAndMatchPercentOff.Tables[0].Rows[2][4] == DBNull.Value ? 0 : _view.dsMixAndMatchPercentOff.Tables[0].Rows[2][4]) : 0;
            _discount.PercentOffPrice4 = _discount.Type == QuantityDiscountType.Basic ?
                Convert.ToDouble(_view.dsMixAndMatchPercentOff.Tables[0].Rows[3][1] == DBNull.Value ? 0 : _view.dsMixAndMatchPercentOff.Tables[0].Rows[3][1]) :
            0;
            _discount.PercentOffPrice4A = _discount.Type == QuantityDiscountType.Basic ?
                Convert.ToDouble(_view.dsMixAndMatchPercentOff.Tables[0].Rows[3][2] == DBNull.Value ? 0 : _view.dsMixAndMatchPercentOff.Tables[0].Rows[3][2]) : 0;
            _discount.PercentOffPrice4B = _discount.Type == QuantityDiscountType.Basic ?
                Convert.ToDouble(_view.dsMixAndMatchPercentOff.Tables[0].Rows[3][3] == DBNull.Value ? 0 : _view.dsMixAndMatchPercentOff.Tables[0].Rows[3][3]) : 0;
            _discount.PercentOffPrice4C = _discount.Type == QuantityDiscountType.Basic ?
                Convert.ToDouble(_view.dsMixAndMatchPercentOff.Tables[0].Rows[3][4] == DBNull.Value ? 0 : _view.dsMixAndMatchPercentOff.Tables[0].Rows[3][4]) : 0;
            // Quantities come from whichever grid matches the type. The early return keeps the
            // promo assignments below from overwriting them.
            if (_discount.Type == QuantityDiscountType.SelectedItemsPrice)
            {
                _discount.Quantity1 = Convert.ToDouble(_view.dsMixAndMatchUnitPrice.Tables[0].Rows[0][0] == DBNull.Value ? 0 : _view.dsMixAndMatchUnitPrice.Tables[0].Rows[0][0]);
                _discount.Quantity2 = Convert.ToDouble(_view.dsMixAndMatchUnitPrice.Tables[0].Rows[1][0] == DBNull.Value ? 0 : _view.dsMixAndMatchUnitPrice.Tables[0].Rows[1][0]);
                _discount.Quantity3 = Convert.ToDouble(_view.dsMixAndMatchUnitPrice.Tables[0].Rows[2][0] == DBNull.Value ? 0 : _view.dsMixAndMatchUnitPrice.Tables[0].Rows[2][0]);
                _discount.Quantity4 = Convert.ToDouble(_view.dsMixAndMatchUnitPrice.Tables[0].Rows[3][0] == DBNull.Value ? 0 : _view.dsMixAndMatchUnitPrice.Tables[0].Rows[3][0]);
                return;
            }
            else if (_discount.Type == QuantityDiscountType.Basic)
            {
                _discount.Quantity1 = Convert.ToDouble(_view.dsMixAndMatchPercentOff.Tables[0].Rows[0][0] == DBNull.Value ? 0 : _view.dsMixAndMatchPercentOff.Tables[0].Rows[0][0]);
                _discount.Quantity2 = Convert.ToDouble(_view.dsMixAndMatchPercentOff.Tables[0].Rows[1][0] == DBNull.Value ? 0 : _view.dsMixAndMatchPercentOff.Tables[0].Rows[1][0]);
                _discount.Quantity3 = Convert.ToDouble(_view.dsMixAndMatchPercentOff.Tables[0].Rows[2][0] == DBNull.Value ? 0 : _view.dsMixAndMatchPercentOff.Tables[0].Rows[2][0]);
                _discount.Quantity4 = Convert.ToDouble(_view.dsMixAndMatchPercentOff.Tables[0].Rows[3][0] == DBNull.Value ? 0 : _view.dsMixAndMatchPercentOff.Tables[0].Rows[3][0]);
                return;
            }
            // The promo types read their quantities from single fields. Price2 and
            // PercentOffPrice2 were zeroed above, and only the one matching the type is refilled
            // here.
            _discount.Quantity1 = _view.Quantity1;
            _discount.Quantity2 = _view.Quantity2;
            _discount.Price2 = _discount.Type == QuantityDiscountType.QtyPromoUnitPriceToEach ? _view.Price2 : decimal.Zero;
            _discount.PercentOffPrice2 = _discount.Type == QuantityDiscountType.QtyPromoPercentOff ? _view.PercentOffPrice2 : 0;
        }

        /// <summary>
        /// Builds a one-table DataSet with four rows, in the column order that
        /// AssignCurrentDiscounttFieldsFromView reads. Quantities appear only when the loaded type
        /// is SelectedItemsPrice and are 0 otherwise.
        /// </summary>
        public DataSet UnitPrice(QuantityDiscountModel qd)
        {
            DataSet ds = new DataSet();
            System.Data.DataTable table = new System.Data.DataTable();
            table.Columns.Add("Quantity", typeof(Double));
            table.Columns.Add("Reg. Price", typeof(decimal));
            table.Columns.Add("Level A", typeof(decimal));
            table.Columns.Add("Level B", typeof(decimal));
            table.Columns.Add("Level C", typeof(decimal));
            table.Rows.Add(_discountType == QuantityDiscountType.SelectedItemsPrice ? qd.Quantity1 : 0, qd.Price1, qd.Price1A, qd.Price1B, qd.Price1C);
            // Price2 also holds the promo unit price (see the assignment from _view.Price2), so
            // row 2's regular price is blanked when the loaded type is not SelectedItemsPrice.
            table.Rows.Add(_discountType == QuantityDiscountType.SelectedItemsPrice ? qd.Quantity2 : 0,
                _discountType == QuantityDiscountType.SelectedItemsPrice ? qd.Price2 : 0, qd.Price2A, qd.Price2B, qd.Price2C);
            table.Rows.Add(_discountType == QuantityDiscountType.SelectedItemsPrice ? qd.Quantity3 : 0, qd.Price3, qd.Price3A, qd.Price3B, qd.Price3C);
            table.Rows.Add(_discountType == QuantityDiscountType.SelectedItemsPrice ? qd.Quantity4 : 0, qd.Price4, qd.Price4A, qd.Price4B, qd.Price4C);
            ds.Tables.Add(table);
            return ds;
        }
        /// <summary>
        /// Same layout as UnitPrice, holding percent values and keyed to Basic. Quantities are
        /// shown only when the loaded type is Basic.
        /// </summary>
        public DataSet PercentOff(QuantityDiscountModel qd)
        {
            DataSet ds = new DataSet();
            System.Data.DataTable table = new System.Data.DataTable();
            table.Columns.Add("Quantity", typeof(Double));
            table.Columns.Add("Reg. Price", typeof(decimal));
            table.Columns.Add("Level A", typeof(decimal));
            table.Columns.Add("Level B", typeof(decimal));
            table.Columns.Add("Level C", typeof(decimal));
            table.Rows.Add(_discountType == QuantityDiscountType.Basic ? qd.Quantity1 : 0, qd.PercentOffPrice1, qd.PercentOffPrice1A, qd.PercentOffPrice1B
                , qd.PercentOffPrice1C);
            // PercentOffPrice2 is shared with QtyPromoPercentOff, so it is blanked unless the
            // loaded type is Basic.
            table.Rows.Add(_discountType == QuantityDiscountType.Basic ? qd.Quantity2 : 0, _discountType == QuantityDiscountType.Basic ? qd.PercentOffPrice2 : 0, qd.PercentOffPrice2A, qd.PercentOffPrice2B
                , qd.PercentOffPrice2C);
            table.Rows.Add(_discountType == QuantityDiscountType.Basic ? qd.Quantity3 : 0, qd.PercentOffPrice3, qd.PercentOffPrice3A, qd.PercentOffPrice3B
                , qd.PercentOffPrice3C);
            table.Rows.Add(_discountType == QuantityDiscountType.Basic ? qd.Quantity4 : 0, qd.PercentOffPrice4, qd.PercentOffPrice4A, qd.PercentOffPrice4B
                , qd.PercentOffPrice4C);
            ds.Tables.Add(table);
            return ds;
        }

        /// <summary>
        /// Resets the view when the user picks a type: quantity fields keep their stored values
        /// only if the picked type equals the loaded type, and are cleared otherwise. The grids are
        /// always rebuilt from the stored model against the loaded type. Example: loaded
        /// QtyPromoUnitPriceToEach with Price2 = 3, then switching to QtyPromoPercentOff, shows
        /// quantities 0 and PercentOffPrice2 0 and leaves the Price2 view field untouched.
        /// </summary>
        public void OnTypeChangeClearControl(QuantityDiscountType quantityDiscountType)
        {
            _view.Quantity1 = _discountType == quantityDiscountType ? _discount.Quantity1 : 0;
            _view.Quantity2 = ((_discountType == quantityDiscountType)) ? _discount.Quantity2 : 0;
            _view.dsMixAndMatchPercentOff = PercentOff(_discount);
            _view.dsMixAndMatchUnitPrice = UnitPrice(_discount);
            if (quantityDiscountType == QuantityDiscountType.QtyPromoUnitPriceToEach)
                _view.Price2 = _discountType == quantityDiscountType ? _discount.Price2 : decimal.Zero;
            else if (quantityDiscountType == QuantityDiscountType.QtyPromoPercentOff)
                _view.PercentOffPrice2 = _discountType == quantityDiscountType ? _discount.PercentOffPrice2 : 0;
        }
        //View methods #####################################################################################################
        public async Task InitializeAsync(IDiscountDetailViewModel view, DetailContext context)
        {
            _view = view;
            SetContext(context);
            if (context.IsNew)
            {
                // A new discount defaults to SelectedItemsPrice with a fresh sync GUID and default
                // text. Its ID is left unset, and saving inserts whenever ID is 0.
                _discount = new QuantityDiscountModel
                {
                    SyncGuid=_syncGuidGenerator.GenerateSyncGuid(),
                    Type = QuantityDiscountType.SelectedItemsPrice,
                    Description = AppResource.QUANTITYDIS_TEXT,
                };
            }
            else
            {
                // Highlights the record's row in the grid before its data is fetched.
                bgp.GridController.SelectRecordWithID(context.ID);
                _discount = await _queries.GetDiscountByIdAsync(context.ID);
            }
            // Must be set before the grids are built, because PercentOff and UnitPrice read it.
            _discountType = _discount.Type;
            _view.Type = _discount.Type;
            _view.dsMixAndMatchPercentOff = PercentOff(_discount);
            _view.dsMixAndMatchUnitPrice = UnitPrice(_discount);
            _view.Description = _discount.Description;
            _view.DiscountOddItems= _discount.DiscountOddItems;
        }
        public async Task<string> TrySaveOrGetErrorMessageAsync()
        {
            // A null model means InitializeAsync has not completed yet.
            if (_discount == null)
                throw new InvalidOperationException(CentralResource.MSG_CALLCONTROLLER_ASYNCMETHOD);
            // The view is copied into the model before validation, so the model holds the edited
            // values even when validation fails.
            AssignCurrentDiscounttFieldsFromView();
            string error;
            if ((error = await ValidateOrGetErrorMessageAsync()) != null)
                return error;
            using (var context = await _data.StartTransactionContextAsync())
            {
                try
                {
                    // ID 0 means the record is not stored yet. The inserted model replaces
                    // _discount so that its new ID is used below.
                    if (_discount.ID == 0)
                    {
                        _discount = await _commands.InsertDiscountAsync(context, _discount);
                    }
                    else
                    {
                        await _commands.UpdateDiscountAsync(context, _discount);
                    }
                    // The transaction is ended only on success. On an exception, the error is
                    // recorded on the context, logged and rethrown, and the grid refresh below is
                    // skipped.
                    await context.EndTransactionAsync();
                }
                catch (Exception ex)
                {
                    context.Error = ex;
                    await _logger.LogErrorAsync(ex);
                    throw;
                }
            }
            // Reloads the grid and then rebuilds the context from the refreshed rows, so
            // CurrentRowIndex points at the saved record.
            await bgp.GridController.RefreshDataAsync();
            bgp.GridController.SelectRecordWithID(_discount.ID);
            bgp.SetFrom(bgp.GridController.GenerateDataContextForRowWithId(_discount.ID, false));
            return null;
        }
        /// <summary>
        /// An out-of-range index returns a completed task and leaves the current record unchanged.
        /// </summary>
        protected override Task InitializeByDataRowAsync(int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= bgp.GridRows.Length)
            {
                return Task.FromResult(0);
            }
            // Updates CurrentRowIndex in the same expression, then reads the row's ID column,
            // which must hold an int, and reloads with bgp as the context.
            var row = bgp.GridRows[bgp.CurrentRowIndex = rowIndex];
            bgp.ID =(int) row["ID"];
            return InitializeAsync(_view, bgp);
        }
        public async Task RefreshDataAsync()
        {
            // Reloads the current record from storage, discarding unsaved view edits.
            await InitializeAsync(_view, bgp);
        }

        public DetailContext GenerateDataContextForRowWithId(int rowId, bool _IsCopy)
        {
            // Delegates to the grid controller that owns the rows.
            return bgp.GridController.GenerateDataContextForRowWithId(rowId, _IsCopy);
        }

        public void SelectRecordWithID(object currentRecordId)
        {
            bgp.GridController.SelectRecordWithID(currentRecordId);
        }
    }
}
