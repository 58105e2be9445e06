/*
 * Builds the quantity-discount detail form and acts as the controller's view. Initialize creates
 * the controls and layout in code and wires the toolbar click, option-set change and form Load
 * handlers. On Load, the controller initializes using the context given by SetContext, then store
 * groups are set up. The controller reads and writes the record through the explicit
 * IDiscountDetailViewModel members. Some of these map onto editors or the two mix-and-match grids,
 * and the rest are plain auto-properties held here. The selected discount type decides which
 * inputs are visible and how the shared price/percent editor is masked, and SetContext and
 * Initialize must both run before the form is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models.Enums;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// The controller receives this object as its view and works through the explicitly implemented
    /// interface members, so those members are reachable only through an interface reference, not
    /// through this class type.
    /// </summary>
    public sealed class DiscountDetailFormViewManager : IViewManager<DiscountDetailForm>, IDiscountDetailViewModel, IBaseToolbarViewModel, IBaseViewModel
    {

        #region constructors
        /// <summary>
        /// Only stores the collaborators; no control exists until Initialize runs, so none of the
        /// interface members that touch controls may be used before then.
        /// </summary>
        public DiscountDetailFormViewManager(BaseCardViewManager cardViewManager, DiscountDetailManipulator controller)
        {
            this._cardViewManager = cardViewManager;
            this._controller = controller;
        }
        #endregion constructors

        #region private properties

        /// <summary>
        /// Becomes true only in CloseView, just before that method closes the form.
        /// </summary>
        private bool _allowToClose = false;
        /// <summary>
        /// Supplies the shared ribbon toolbar and the store-group setup; its own Initialize must
        /// have run before this class reads its ToolBar.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        /// <summary>
        /// Loads, saves and navigates records, and fills this view through the interface members;
        /// every toolbar action and the Load handler delegate to it.
        /// </summary>
        private readonly DiscountDetailManipulator _controller;
        /// <summary>
        /// The form passed to Initialize; null until then, so CloseView and the SAVE1 action depend
        /// on Initialize having run.
        /// </summary>
        private DiscountDetailForm _form;
        /// <summary>
        /// Set by SetContext; its ID is read when store groups are set up on Load and is reset to 0
        /// by the SAVE2 action.
        /// </summary>
        private DetailContext _context;
        /// <summary>
        /// Most control fields are assigned in Initialize rather than in their declarations, so
        /// they are null until it runs.
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.Misc.UltraPanel ultraPanel1;
        private Infragistics.Win.Misc.UltraPanel ultraPanel2;
        private Infragistics.Win.Misc.UltraLabel lblDescription;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDescription;
        private Infragistics.Win.Misc.UltraGroupBox ugrpType;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet ultraOptionsType;
        private Infragistics.Win.Misc.UltraLabel lblPricingSchedule;
        private Infragistics.Win.Misc.UltraLabel lblQuantityToBuyAtFullPrice;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtQuantityToBuyAtFullPrice;
        private Infragistics.Win.Misc.UltraLabel lblQuantityToGetAtDiscount;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtQuantityToGetAtDiscount;
        private Infragistics.Win.Misc.UltraLabel lblDiscountPricePercent;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtDiscountPricePercent;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkbDiscountOddItems;
        /// <summary>
        /// Both grids sit at the same position and size on the panel;
        /// EvaluateControlsToEnableOrDisable makes at most one of them visible, based on the
        /// selected type.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridMixAndMatchUnitPrice;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridMixAndMatchPercentOff;
        private Infragistics.Win.Misc.UltraLabel lblPercent;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        /// <summary>
        /// The four option items for the discount type; their data values and captions are set in
        /// Initialize, and the order in which they are added there fixes their order in the option
        /// set.
        /// </summary>
        private ValueListItem valueListItem1 = new ValueListItem();
        private ValueListItem valueListItem2 = new ValueListItem();
        private ValueListItem valueListItem3 = new ValueListItem();
        private ValueListItem valueListItem4 = new ValueListItem();

        #endregion private properties

        #region public interface implementation

        /// <summary>
        /// Getter returns whatever DataSet the percent-off grid is bound to, which is null after
        /// ClearControls; the cast throws if the grid is bound to something other than a DataSet.
        /// </summary>
        DataSet IDiscountDetailViewModel.dsMixAndMatchPercentOff
        {
            get
            {
                return (DataSet)ultraGridMixAndMatchPercentOff.DataSource;
            }

            set
            {
                // Binding must come first, because the band columns styled in the loop below are
                // only built from the data source once the grid is bound.
                ultraGridMixAndMatchPercentOff.DataSource = value;
                ultraGridMixAndMatchPercentOff.Refresh();

                // Band 0 holds the columns of the bound data's top-level table; only columns whose
                // keys match the five cases below are restyled, and any other column keeps the
                // grid's defaults.
                foreach (Infragistics.Win.UltraWinGrid.UltraGridColumn column in ultraGridMixAndMatchPercentOff.DisplayLayout.Bands[0].Columns)
                {
                    switch (column.Key)
                    {
                        case "Quantity":
                            column.Header.Caption = AppResource.LBL_QUANTITY;
                            column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                            // Quantity mask allows up to eleven integer digits and two decimals,
                            // with no percent literal because this column is a count, not a rate.
                            column.MaskInput = "nnnnnnnnnnn.nn";
                            column.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
                            // A space prompt character leaves unfilled mask positions blank
                            // instead of showing placeholder characters.
                            column.PromptChar = ' ';
                            break;
                        case "Reg. Price":
                            column.Header.Caption = AppResource.LBL_REG_PRICE;
                            column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                            // Same numeric mask with a trailing percent literal; IncludeLiterals
                            // keeps that percent sign in the displayed cell text, so the regular
                            // price column reads as a percentage in this grid.
                            column.MaskInput = "nnnnnnnnnnn.nn%";
                            column.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
                            column.PromptChar = ' ';
                            break;
                        // Price levels A to C get the same percent mask and right alignment as the
                        // regular price column; only their header captions differ.
                        case "Level A":
                            column.Header.Caption = AppResource.LBL_LEVEL_A;
                            column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                            column.MaskInput = "nnnnnnnnnnn.nn%";
                            column.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
                            column.PromptChar = ' ';
                            break;
                        case "Level B":
                            column.Header.Caption = AppResource.LBL_LEVEL_B;
                            column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                            column.MaskInput = "nnnnnnnnnnn.nn%";
                            column.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
                            column.PromptChar = ' ';
                            break;
                        case "Level C":
                            column.Header.Caption = AppResource.LBL_LEVEL_C;
                            column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                            column.MaskInput = "nnnnnnnnnnn.nn%";
                            column.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
                            column.PromptChar = ' ';
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Same binding and column pass as the percent-off grid, but the price columns hold
        /// amounts: they get no percent literal and additionally get a currency format.
        /// </summary>
        DataSet IDiscountDetailViewModel.dsMixAndMatchUnitPrice
        {
            get
            {
                return (DataSet)ultraGridMixAndMatchUnitPrice.DataSource;
            }
            set
            {
                ultraGridMixAndMatchUnitPrice.DataSource = value;
                ultraGridMixAndMatchUnitPrice.Refresh();

                foreach (Infragistics.Win.UltraWinGrid.UltraGridColumn column in ultraGridMixAndMatchUnitPrice.DisplayLayout.Bands[0].Columns)
                {
                    switch (column.Key)
                    {
                        case "Quantity":
                            column.Header.Caption = AppResource.LBL_QUANTITY;
                            column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                            column.MaskInput = "nnnnnnnnnnn.nn";
                            column.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
                            column.PromptChar = ' ';
                            break;
                        case "Reg. Price":
                            column.Header.Caption = AppResource.LBL_REG_PRICE;
                            column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                            column.MaskInput = "nnnnnnnnnnn.nn";
                            // Format "c" is the standard .NET currency format string, so the price
                            // shows with the current culture's currency symbol and decimals.
                            column.Format = "c";
                            column.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
                            column.PromptChar = ' ';
                            break;
                        case "Level A":
                            column.Header.Caption = AppResource.LBL_LEVEL_A;
                            column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                            column.MaskInput = "nnnnnnnnnnn.nn";
                            column.Format = "c";
                            column.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
                            column.PromptChar = ' ';
                            break;
                        case "Level B":
                            column.Header.Caption = AppResource.LBL_LEVEL_B;
                            column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                            column.MaskInput = "nnnnnnnnnnn.nn";
                            column.Format = "c";
                            column.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
                            column.PromptChar = ' ';
                            break;
                        case "Level C":
                            column.Header.Caption = AppResource.LBL_LEVEL_C;
                            column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                            column.MaskInput = "nnnnnnnnnnn.nn";
                            column.Format = "c";
                            column.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
                            column.PromptChar = ' ';
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Getter trims leading and trailing white space, so " Promo " reads back as "Promo";
        /// setter stores the text unchanged. The editor's MaxLength of 30, set in Initialize,
        /// limits typed input.
        /// </summary>
        string IDiscountDetailViewModel.Description
        {
            get { return txtDescription.Text.Trim(); }
            set { txtDescription.Text = value; }
        }
        /// <summary>
        /// Maps directly onto the odd-items check box, which is visible only for the two
        /// mix-and-match types.
        /// </summary>
        bool IDiscountDetailViewModel.DiscountOddItems
        {
            get { return chkbDiscountOddItems.Checked; }
            set { chkbDiscountOddItems.Checked = value; }
        }
        double IDiscountDetailViewModel.Quantity1
        {
            get { return Convert.ToDouble(txtQuantityToBuyAtFullPrice.Value); }
            set { txtQuantityToBuyAtFullPrice.Value = value; }
        }
        /// <summary>
        /// Price1 to Price1C, and the other auto-properties that follow, live only in this object:
        /// no control shows or edits them, so the controller reads back exactly what it last wrote.
        /// </summary>
        decimal IDiscountDetailViewModel.Price1 { get; set; }
        decimal IDiscountDetailViewModel.Price1A { get; set; }
        decimal IDiscountDetailViewModel.Price1B { get; set; }
        decimal IDiscountDetailViewModel.Price1C { get; set; }

        /// <summary>
        /// Reads the get-at-discount editor the same way as Quantity1; a null value also reads as
        /// 0.
        /// </summary>
        double IDiscountDetailViewModel.Quantity2
        {
            get { return Convert.ToDouble(txtQuantityToGetAtDiscount.Value); }
            set { txtQuantityToGetAtDiscount.Value = value; }
        }

        /// <summary>
        /// Shares txtDiscountPricePercent with PercentOffPrice2. The getter converts the editor's
        /// value whatever type is selected, so with type PercentOff and 15 entered, Price2 also
        /// reads 15.
        /// </summary>
        decimal IDiscountDetailViewModel.Price2
        {
            get
            {
                return Convert.ToDecimal(txtDiscountPricePercent.Value);
            }
            set
            {
                // The setter depends on the currently selected type, so Type must be set first.
                // With any type other than DiscountPrice, the editor is set to 0 instead of the
                // given value.
                if ((QuantityDiscountType)ultraOptionsType.Value == QuantityDiscountType.DiscountPrice)
                {
                    txtDiscountPricePercent.Value = value;
                }
                else
                {
                    txtDiscountPricePercent.Value = 0;
                }
            }
        }

        /// <summary>
        /// The option set's Value is the checked item's DataValue, which Initialize sets to a
        /// QuantityDiscountType value, so it unboxes directly; the cast throws if Value is null.
        /// </summary>
        QuantityDiscountType IDiscountDetailViewModel.Type
        {
            get
            {
                return (QuantityDiscountType)ultraOptionsType.Value;
            }
            set
            {
                // Assigning Value can raise ValueChanged, which runs OnTypeValueChanged with its
                // mask switch and controller notification; the explicit call below refreshes
                // visibility even when the assigned type equals the current one.
                ultraOptionsType.Value = value;
                EvaluateControlsToEnableOrDisable();
            }
        }

        /// <summary>
        /// Levels A to C of tier 2 and all of tiers 3 and 4 have no editor on this form and are
        /// only held in these auto-properties.
        /// </summary>
        decimal IDiscountDetailViewModel.Price2A { get; set; }
        decimal IDiscountDetailViewModel.Price2B { get; set; }
        decimal IDiscountDetailViewModel.Price2C { get; set; }

        double IDiscountDetailViewModel.Quantity3 { get; set; }
        decimal IDiscountDetailViewModel.Price3 { get; set; }
        decimal IDiscountDetailViewModel.Price3A { get; set; }
        decimal IDiscountDetailViewModel.Price3B { get; set; }
        decimal IDiscountDetailViewModel.Price3C { get; set; }

        double IDiscountDetailViewModel.Quantity4 { get; set; }
        decimal IDiscountDetailViewModel.Price4 { get; set; }
        decimal IDiscountDetailViewModel.Price4A { get; set; }
        decimal IDiscountDetailViewModel.Price4B { get; set; }
        decimal IDiscountDetailViewModel.Price4C { get; set; }


        /// <summary>
        /// Percent-off values for tier 1 and its levels are likewise held only here, with no
        /// control behind them.
        /// </summary>
        double IDiscountDetailViewModel.PercentOffPrice1 { get; set; }
        double IDiscountDetailViewModel.PercentOffPrice1A { get; set; }
        double IDiscountDetailViewModel.PercentOffPrice1B { get; set; }
        double IDiscountDetailViewModel.PercentOffPrice1C { get; set; }


        /// <summary>
        /// Reads the same shared editor as Price2, converted to double instead of decimal.
        /// </summary>
        double IDiscountDetailViewModel.PercentOffPrice2
        {
            get
            {
                return Convert.ToDouble(txtDiscountPricePercent.Value);
            }
            set
            {
                // Mirror of Price2's setter: it keeps the value only while PercentOff is selected
                // and otherwise writes 0. Under DiscountPrice, calling this after Price2
                // overwrites the shown discount price with 0.
                if ((QuantityDiscountType)ultraOptionsType.Value == QuantityDiscountType.PercentOff)
                {
                    txtDiscountPricePercent.Value = value;
                }
                else
                {
                    txtDiscountPricePercent.Value = 0;
                }
            }
        }
        double IDiscountDetailViewModel.PercentOffPrice2A { get; set; }
        double IDiscountDetailViewModel.PercentOffPrice2B { get; set; }
        double IDiscountDetailViewModel.PercentOffPrice2C { get; set; }

        double IDiscountDetailViewModel.PercentOffPrice3 { get; set; }
        double IDiscountDetailViewModel.PercentOffPrice3A { get; set; }
        double IDiscountDetailViewModel.PercentOffPrice3B { get; set; }
        double IDiscountDetailViewModel.PercentOffPrice3C { get; set; }

        double IDiscountDetailViewModel.PercentOffPrice4 { get; set; }
        double IDiscountDetailViewModel.PercentOffPrice4A { get; set; }
        double IDiscountDetailViewModel.PercentOffPrice4B { get; set; }
        double IDiscountDetailViewModel.PercentOffPrice4C { get; set; }

        #endregion public interface implementation
        /// <summary>
        /// Stores the context and returns this so the call can be chained. It must run before the
        /// form loads, because OnFormLoadAsync reads _context.ID and the SAVE2 action writes it.
        /// </summary>
        public DiscountDetailFormViewManager SetContext(DetailContext context)
        {
            _context = context;
            return this;
        }

        #region event handling methods
        /// <summary>
        /// Handles every click on the shared ribbon toolbar by matching the tool key; keys not
        /// listed in the switch do nothing.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {

            // Leaving edit mode on both grids first commits any cell still being typed into, so
            // that the save or navigation below works with the entered value rather than the one
            // before the edit.
            ultraGridMixAndMatchUnitPrice.PerformAction(UltraGridAction.ExitEditMode);
            ultraGridMixAndMatchPercentOff.PerformAction(UltraGridAction.ExitEditMode);
            string errorMessage = null;
            switch (e.Tool.Key)
            {
                case "SAVE1":
                    // SAVE1 saves and then closes. A non-null result is the error text: it is
                    // shown, and the method returns, leaving the form open with the user's input
                    // intact.
                    if ((errorMessage = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // Reached only after a successful save, so a failed save never closes the
                    // form.
                    _form.Close();
                    break;
                case "SAVE2":
                    if ((errorMessage = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // SAVE2 saves, then sets the context ID to 0 and reinitializes. For example,
                    // after saving the record with ID 12, the controller is initialized again with
                    // ID 0.
                    _context.ID = 0;
                    await _controller.InitializeAsync(this, _context);
                    break;
                case "SAVE3":
                    if ((errorMessage = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // SAVE3 saves and reinitializes with the context as it stands, without
                    // changing its ID here.
                    await _controller.InitializeAsync(this, _context);
                    break;
                // Refresh and the four navigation keys go straight to the controller without
                // saving first, so unsaved edits are not written by these actions.
                case "Refresh":
                    await _controller.RefreshDataAsync();
                    break;
                case "PREV":
                    await _controller.PrevAsync();
                    break;
                case "NEXT":
                    await _controller.NextAsync();
                    break;
                case "FIRST":
                    await _controller.FirstAsync();
                    break;
                case "LAST":
                    await _controller.LastAsync();
                    break;

            }
        }

        /// <summary>
        /// Derives visibility from the selected type alone. For example, MixMatchUnitPrice hides
        /// the three label/editor pairs and shows only the unit-price grid and the odd-items check
        /// box. PercentOff shows the three pairs, hides both grids and the check box, and relabels
        /// the shared editor.
        /// </summary>
        void EvaluateControlsToEnableOrDisable()
        {
            // Convert.ToInt16 accepts the boxed enum from the option set, and the cast turns the
            // resulting number back into the enum.
            QuantityDiscountType quantityOptionSelected = (QuantityDiscountType)Convert.ToInt16(ultraOptionsType.Value);


            // The three label/editor pairs share one condition: each is shown only for the two
            // simple types, DiscountPrice and PercentOff.
            lblQuantityToBuyAtFullPrice.Visible = quantityOptionSelected == QuantityDiscountType.DiscountPrice || quantityOptionSelected == QuantityDiscountType.PercentOff;
            txtQuantityToBuyAtFullPrice.Visible = quantityOptionSelected == QuantityDiscountType.DiscountPrice || quantityOptionSelected == QuantityDiscountType.PercentOff;

            lblQuantityToGetAtDiscount.Visible = quantityOptionSelected == QuantityDiscountType.DiscountPrice || quantityOptionSelected == QuantityDiscountType.PercentOff;
            txtQuantityToGetAtDiscount.Visible = quantityOptionSelected == QuantityDiscountType.DiscountPrice || quantityOptionSelected == QuantityDiscountType.PercentOff;

            lblDiscountPricePercent.Visible = quantityOptionSelected == QuantityDiscountType.DiscountPrice || quantityOptionSelected == QuantityDiscountType.PercentOff;
            txtDiscountPricePercent.Visible = quantityOptionSelected == QuantityDiscountType.DiscountPrice || quantityOptionSelected == QuantityDiscountType.PercentOff;

            // The two grids share one position, so showing only the grid matching the type keeps
            // the other from covering it; for the simple types both are hidden.
            if (quantityOptionSelected == QuantityDiscountType.MixMatchUnitPrice)
            {
                ultraGridMixAndMatchUnitPrice.Visible = true;
            }
            else
            {
                ultraGridMixAndMatchUnitPrice.Visible = false;
            }

            if (quantityOptionSelected == QuantityDiscountType.MixMatchPercentOff)
            {
                ultraGridMixAndMatchPercentOff.Visible = true;
            }
            else
            {
                ultraGridMixAndMatchPercentOff.Visible = false;
            }

            // The odd-items option applies only to the two mix-and-match types and is hidden for
            // the simple ones.
            chkbDiscountOddItems.Visible = quantityOptionSelected == QuantityDiscountType.MixMatchUnitPrice || quantityOptionSelected == QuantityDiscountType.MixMatchPercentOff;

            // Only the two simple types relabel the shared editor. For mix-and-match types the
            // label keeps its previous text, but it is hidden by the lines above.
            if (quantityOptionSelected == QuantityDiscountType.DiscountPrice)
            {
                lblDiscountPricePercent.Text = AppResource.QUANTITYDIS_LBL_DISCOUNTPRICE;
            }
            else if (quantityOptionSelected == QuantityDiscountType.PercentOff)
            {
                lblDiscountPricePercent.Text = AppResource.QUANTITYDIS_LBL_PERCENT + ":";
            }
        }

        /// <summary>
        /// Sets the three numeric editors to 0 and unbinds both grids; afterwards both dataset
        /// getters return null. The option set's type is left as it was.
        /// </summary>
        void ClearControls()
        {

            txtQuantityToBuyAtFullPrice.Value = 0;
            txtQuantityToGetAtDiscount.Value = 0;
            txtDiscountPricePercent.Value = 0;
            ultraGridMixAndMatchPercentOff.DataSource = null;
            ultraGridMixAndMatchUnitPrice.DataSource = null;
        }

        /// <summary>
        /// Runs when the option set's value changes, whether by the user or through the Type
        /// setter. It switches the shared editor between currency and percent input, updates
        /// visibility, and then tells the controller the new type.
        /// </summary>
        void OnTypeValueChanged(object sender, EventArgs e)
        {
            if (Convert.ToInt16(ultraOptionsType.Value) == (int)QuantityDiscountType.DiscountPrice)
            {
                // DiscountPrice takes a currency mask from the helper, called with 0 and false,
                // and a currency display format. For mix-and-match types neither branch runs, so
                // the editor keeps the mask of the last simple type.
                string mask = FormHelper.GetCurrencyMask(0, false);
                txtDiscountPricePercent.MaskInput = mask;
                txtDiscountPricePercent.FormatString = "c";
            }

            if (Convert.ToInt16(ultraOptionsType.Value) == (int)QuantityDiscountType.PercentOff)
            {
                // PercentOff takes the percent mask from the window settings helper; the empty
                // format string removes the currency format set by the other branch.
                txtDiscountPricePercent.MaskInput = FormHelper.GetWindowSetting_PercentMask();
                txtDiscountPricePercent.FormatString = "";
            }

            // Masks are switched before this call and the controller call, so the shared editor
            // already has the new mask when the controller's OnTypeChangeClearControl handler
            // runs.
            EvaluateControlsToEnableOrDisable();
            _controller.OnTypeChangeClearControl((QuantityDiscountType)Convert.ToInt16(ultraOptionsType.Value));
        }

        /// <summary>
        /// Runs when the form first loads, so data loading starts only once the form is being
        /// shown. SetContext must already have been called, because _context.ID is read below.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            await _controller.InitializeAsync(this, _context);
            // Runs only after controller initialization has completed, then sets up store groups
            // using the context ID with the "QuantityDiscount" and "ID" arguments.
            await _cardViewManager.InitialiseStoreGroupsAsync(_controller, _context.ID, "QuantityDiscount", "ID");
        }
        #endregion event handling methods

        #region public interface implementation
        /// <summary>
        /// Shows or hides a group, looked up by key, on the first non-inherited ribbon tab of the
        /// shared toolbar.
        /// </summary>
        void IBaseToolbarViewModel.SetGroupVisibility(string groupKey, bool isVisible)
        {
            _cardViewManager.ToolBar.Ribbon.NonInheritedRibbonTabs[0].Groups[groupKey].Visible = isVisible;
        }

        void IBaseToolbarViewModel.SetIconVisibility(string iconKey, bool isVisible)
        {
            // Visibility is set on the tool's shared properties, so it applies to that tool
            // wherever it appears on the toolbar.
            _cardViewManager.ToolBar.Tools[iconKey].SharedPropsInternal.Visible = isVisible;
        }

        public void SetIconEnable(string iconKey, bool isEnable)
        {
        }
        /// <summary>
        /// Sets the flag before calling Close, so it is already true while the form's closing
        /// events run.
        /// </summary>
        public void CloseView()
        {
            _allowToClose = true;
            _form.Close();
        }

        /// <summary>
        /// Builds the whole form in code, in the shape of designer-generated setup. It creates
        /// controls, begins initialization and suspends layout, configures each control, and then
        /// ends initialization and resumes layout in matching order. It must run before the form is
        /// shown, because it wires the Load, ToolClick and ValueChanged handlers, and before any
        /// interface member that reads these controls is used.
        /// </summary>
        public void Initialize(DiscountDetailForm form, IContainer container)
        {
            _form = form;
            // The card view manager is initialized first because the toolbar configured below is
            // taken from it.
            _cardViewManager.Initialize(form, container);

            // Appearance objects and grid bands are created up front and assigned to the grids
            // further down; each grid gets its own instances.
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();

            // Creates the control instances; until these assignments run, the fields they fill are
            // null.
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraPanel2 = new Infragistics.Win.Misc.UltraPanel();
            this.lblPercent = new Infragistics.Win.Misc.UltraLabel();
            this.txtDiscountPricePercent = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtQuantityToGetAtDiscount = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtQuantityToBuyAtFullPrice = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lblDescription = new Infragistics.Win.Misc.UltraLabel();
            this.lblDiscountPricePercent = new Infragistics.Win.Misc.UltraLabel();
            this.txtDescription = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblQuantityToGetAtDiscount = new Infragistics.Win.Misc.UltraLabel();
            this.ugrpType = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraOptionsType = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.lblQuantityToBuyAtFullPrice = new Infragistics.Win.Misc.UltraLabel();
            this.lblPricingSchedule = new Infragistics.Win.Misc.UltraLabel();
            this.chkbDiscountOddItems = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraGridMixAndMatchPercentOff = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraGridMixAndMatchUnitPrice = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            // Each SuspendLayout here is paired with a ResumeLayout near the end, deferring layout
            // so the many property changes below do not each trigger a relayout.
            this.ultraTabControl1.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            this.ultraPanel2.ClientArea.SuspendLayout();
            this.ultraPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDiscountPricePercent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuantityToGetAtDiscount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuantityToBuyAtFullPrice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ugrpType)).BeginInit();
            this.ugrpType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionsType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkbDiscountOddItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridMixAndMatchPercentOff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridMixAndMatchUnitPrice)).BeginInit();
            // The form itself is suspended last and resumed last, enclosing every other change.
            this._form.SuspendLayout();
            // 
            // ToolBar
            // 
            this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            // Both the application menu content area and its header reference the same icon by its
            // file name string.
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            appearance13.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance13;
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            appearance14.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance14;
            this._cardViewManager.ToolBar.Ribbon.Visible = true;
            this._cardViewManager.ToolBar.ToolbarSettings.ForceSerialization = true;
            // Subscribes to the shared toolbar's clicks; each call to Initialize adds a further
            // subscription to the same toolbar.
            this._cardViewManager.ToolBar.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.OnToolBarToolClick);
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            // Because Dock is Fill, the tab control fills the form, and docking takes precedence
            // over the location and size set here.
            this.ultraTabControl1.Location = new System.Drawing.Point(12, 152);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(503, 352);
            this.ultraTabControl1.TabIndex = 11;
            Infragistics.Win.UltraWinTabControl.UltraTab tab8 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            tab8.TabPage = this.ultraTabPageControl1;
            tab8.Text = AppResource.LBL_DISCOUNT;
            // A single tab, captioned with the discount resource text, hosts the panel that holds
            // every input.
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] { tab8 });
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(499, 326);
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.ultraPanel2);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(499, 326);
            // 
            // ultraPanel2.ClientArea
            // 
            this.ultraPanel2.ClientArea.Controls.Add(this.lblPercent);
            // The panel's client area holds all inputs on the tab, including both overlapping
            // grids.
            this.ultraPanel2.ClientArea.Controls.Add(this.txtDiscountPricePercent);
            this.ultraPanel2.ClientArea.Controls.Add(this.txtQuantityToGetAtDiscount);
            this.ultraPanel2.ClientArea.Controls.Add(this.txtQuantityToBuyAtFullPrice);
            this.ultraPanel2.ClientArea.Controls.Add(this.lblDescription);
            this.ultraPanel2.ClientArea.Controls.Add(this.lblDiscountPricePercent);
            this.ultraPanel2.ClientArea.Controls.Add(this.txtDescription);
            this.ultraPanel2.ClientArea.Controls.Add(this.lblQuantityToGetAtDiscount);
            this.ultraPanel2.ClientArea.Controls.Add(this.ugrpType);
            this.ultraPanel2.ClientArea.Controls.Add(this.lblQuantityToBuyAtFullPrice);
            this.ultraPanel2.ClientArea.Controls.Add(this.lblPricingSchedule);
            this.ultraPanel2.ClientArea.Controls.Add(this.chkbDiscountOddItems);
            this.ultraPanel2.ClientArea.Controls.Add(this.ultraGridMixAndMatchPercentOff);
            this.ultraPanel2.ClientArea.Controls.Add(this.ultraGridMixAndMatchUnitPrice);
            this.ultraPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraPanel2.Location = new System.Drawing.Point(0, 0);
            this.ultraPanel2.Name = "ultraPanel2";
            this.ultraPanel2.Size = new System.Drawing.Size(499, 326);
            this.ultraPanel2.TabIndex = 1;
            // 
            // lblPercent
            // 
            this.lblPercent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPercent.Location = new System.Drawing.Point(319, 250);
            this.lblPercent.Name = "lblPercent";
            this.lblPercent.Size = new System.Drawing.Size(19, 14);
            this.lblPercent.TabIndex = 53;
            this.lblPercent.Text = "%";
            this.lblPercent.Visible = false;
            // 
            // txtDiscountPricePercent
            // 
            this.txtDiscountPricePercent.Location = new System.Drawing.Point(207, 250);
            this.txtDiscountPricePercent.Name = "txtDiscountPricePercent";
            // NumericType Double makes the editor's Value a double, which the Price2 getter
            // converts to decimal and the PercentOffPrice2 getter to double.
            this.txtDiscountPricePercent.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.txtDiscountPricePercent.PromptChar = ' ';
            this.txtDiscountPricePercent.Size = new System.Drawing.Size(106, 21);
            this.txtDiscountPricePercent.TabIndex = 8;
            // 
            // txtQuantityToGetAtDiscount
            // 
            this.txtQuantityToGetAtDiscount.Location = new System.Drawing.Point(207, 223);
            this.txtQuantityToGetAtDiscount.Name = "txtQuantityToGetAtDiscount";
            this.txtQuantityToGetAtDiscount.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.txtQuantityToGetAtDiscount.PromptChar = ' ';
            this.txtQuantityToGetAtDiscount.Size = new System.Drawing.Size(106, 21);
            this.txtQuantityToGetAtDiscount.TabIndex = 6;
            // 
            // txtQuantityToBuyAtFullPrice
            // 
            this.txtQuantityToBuyAtFullPrice.Location = new System.Drawing.Point(207, 196);
            this.txtQuantityToBuyAtFullPrice.Name = "txtQuantityToBuyAtFullPrice";
            this.txtQuantityToBuyAtFullPrice.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.txtQuantityToBuyAtFullPrice.PromptChar = ' ';
            this.txtQuantityToBuyAtFullPrice.Size = new System.Drawing.Size(106, 21);
            this.txtQuantityToBuyAtFullPrice.TabIndex = 4;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(12, 3);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(64, 14);
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Text = AppResource.LBL_GENERAL_DESCRIPTION + ":";
            // 
            // lblDiscountPricePercent
            // 
            this.lblDiscountPricePercent.AutoSize = true;
            this.lblDiscountPricePercent.Location = new System.Drawing.Point(15, 250);
            this.lblDiscountPricePercent.Name = "lblDiscountPricePercent";
            this.lblDiscountPricePercent.Size = new System.Drawing.Size(80, 14);
            this.lblDiscountPricePercent.TabIndex = 7;
            this.lblDiscountPricePercent.Text = AppResource.QUANTITYDIS_LBL_DISCOUNTPRICE + ":";
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(12, 23);
            // Limits typed descriptions to 30 characters; the Description getter additionally
            // trims surrounding spaces.
            this.txtDescription.MaxLength = 30;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(411, 21);
            this.txtDescription.TabIndex = 1;
            // Starts with a resource text followed by a colon, and keeps it until the Description
            // setter replaces it.
            this.txtDescription.Text = AppResource.QUANTITYDIS_TEXT + ":";
            // 
            // lblQuantityToGetAtDiscount
            // 
            this.lblQuantityToGetAtDiscount.AutoSize = true;
            this.lblQuantityToGetAtDiscount.Location = new System.Drawing.Point(15, 223);
            this.lblQuantityToGetAtDiscount.Name = "lblQuantityToGetAtDiscount";
            this.lblQuantityToGetAtDiscount.Size = new System.Drawing.Size(138, 14);
            this.lblQuantityToGetAtDiscount.TabIndex = 5;
            this.lblQuantityToGetAtDiscount.Text = AppResource.QUANTITYDIS_LBL_QTYGETPRICE + ":";
            // 
            // ugrpType
            // 
            this.ugrpType.Controls.Add(this.ultraOptionsType);
            this.ugrpType.Location = new System.Drawing.Point(12, 50);
            this.ugrpType.Name = "ugrpType";
            this.ugrpType.Size = new System.Drawing.Size(251, 114);
            this.ugrpType.TabIndex = 1;
            this.ugrpType.Text = "Type";
            // 
            // ultraOptionsType
            // 
            this.ultraOptionsType.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            // Each item carries the enum value itself as DataValue, which lets the Type getter
            // unbox the option set's Value directly. Items are added in the order 1, 2, 3, 4,
            // regardless of the order in which they are configured here.
            valueListItem1.DataValue = QuantityDiscountType.MixMatchUnitPrice;
            valueListItem1.DisplayText = AppResource.DISCOUNT_MIXMATCH_UNITPRICE;
            valueListItem4.DataValue = QuantityDiscountType.PercentOff;
            valueListItem4.DisplayText = AppResource.DISCOUNT_OPTION4_LBL;
            valueListItem2.DataValue = QuantityDiscountType.MixMatchPercentOff;
            valueListItem2.DisplayText = AppResource.DISCOUNT_MIXMATCH_PERCENTOFF;
            valueListItem3.DataValue = QuantityDiscountType.DiscountPrice;
            valueListItem3.DisplayText = AppResource.DISCOUNT_OPTION3_LBL;
            this.ultraOptionsType.Items.AddRange(new Infragistics.Win.ValueListItem[] { valueListItem1, valueListItem2, valueListItem3, valueListItem4 });
            // Index 1 is valueListItem2, so MixMatchPercentOff is the initial selection until the
            // controller sets Type.
            this.ultraOptionsType.Items[1].CheckState = System.Windows.Forms.CheckState.Checked;
            this.ultraOptionsType.ItemSpacingVertical = 9;
            this.ultraOptionsType.Location = new System.Drawing.Point(11, 17);
            this.ultraOptionsType.Name = "ultraOptionsType";
            this.ultraOptionsType.Size = new System.Drawing.Size(219, 91);
            this.ultraOptionsType.TabIndex = 1;
            // Every later change of the selected type, from the user or through the Type setter,
            // runs OnTypeValueChanged.
            this.ultraOptionsType.ValueChanged += new System.EventHandler(this.OnTypeValueChanged);
            // 
            // lblQuantityToBuyAtFullPrice
            // 
            this.lblQuantityToBuyAtFullPrice.Location = new System.Drawing.Point(15, 196);
            this.lblQuantityToBuyAtFullPrice.Name = "lblQuantityToBuyAtFullPrice";
            this.lblQuantityToBuyAtFullPrice.Size = new System.Drawing.Size(155, 14);
            this.lblQuantityToBuyAtFullPrice.TabIndex = 3;
            this.lblQuantityToBuyAtFullPrice.Text = AppResource.QUANTITYDIS_LBL_QTYFULLPRICE + ":";
            // 
            // lblPricingSchedule
            // 
            this.lblPricingSchedule.AutoSize = true;
            this.lblPricingSchedule.Location = new System.Drawing.Point(11, 167);
            this.lblPricingSchedule.Name = "lblPricingSchedule";
            this.lblPricingSchedule.Size = new System.Drawing.Size(92, 14);
            this.lblPricingSchedule.TabIndex = 2;
            this.lblPricingSchedule.Text = AppResource.QUANTITYDIS_LBL_PRICINGSCH + ":";
            // 
            // chkbDiscountOddItems
            // 
            this.chkbDiscountOddItems.Location = new System.Drawing.Point(11, 302);
            this.chkbDiscountOddItems.Name = "chkbDiscountOddItems";
            this.chkbDiscountOddItems.Size = new System.Drawing.Size(307, 20);
            this.chkbDiscountOddItems.TabIndex = 9;
            this.chkbDiscountOddItems.Text = AppResource.LBL_DISCOUNT_ODD_ITEMS;
            // 
            // ultraGridMixAndMatchPercentOff
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.Appearance = appearance1;
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            // MaxRows of 4 on the band limits the percent-off grid to four rows.
            ultraGridBand1.MaxRows = 4;
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            // The group-by box is hidden, so the OutlookGroupBy view style set below shows no
            // group-by area.
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.GroupByBox.Hidden = true;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.BackwardDiagonal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Free;
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.Override.CellAppearance = appearance8;
            // Clicking a cell enters edit mode with its text selected, so typing replaces the old
            // value.
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.BackwardDiagonal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.Override.HeaderAppearance = appearance10;
            // Clicking headers sorts the rows, and multiple columns can take part in the sort.
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.Override.RowAppearance = appearance11;
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            // With no scrollbars, only the rows that fit in the grid's height can be seen; the
            // four-row limit keeps the count small.
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.Scrollbars = Infragistics.Win.UltraWinGrid.Scrollbars.None;
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraGridMixAndMatchPercentOff.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            // Same location and size as the unit-price grid, so the two overlap exactly and rely
            // on visibility switching.
            this.ultraGridMixAndMatchPercentOff.Location = new System.Drawing.Point(11, 183);
            this.ultraGridMixAndMatchPercentOff.Name = "ultraGridMixAndMatchPercentOff";
            this.ultraGridMixAndMatchPercentOff.Size = new System.Drawing.Size(413, 115);
            this.ultraGridMixAndMatchPercentOff.TabIndex = 46;
            this.ultraGridMixAndMatchPercentOff.Text = "ultraGrid1";
            // 
            // ultraGridMixAndMatchUnitPrice
            // 
            appearance16.BackColor = System.Drawing.SystemColors.Window;
            appearance16.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.Appearance = appearance16;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            // This band is likewise limited to four rows.
            ultraGridBand2.MaxRows = 4;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance17.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance17.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance17.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance17.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.GroupByBox.Appearance = appearance17;
            appearance18.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.GroupByBox.BandLabelAppearance = appearance18;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.GroupByBox.Hidden = true;
            appearance19.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance19.BackColor2 = System.Drawing.SystemColors.Control;
            appearance19.BackGradientStyle = Infragistics.Win.GradientStyle.BackwardDiagonal;
            appearance19.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.GroupByBox.PromptAppearance = appearance19;
            appearance20.BackColor = System.Drawing.SystemColors.Window;
            appearance20.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.Override.ActiveCellAppearance = appearance20;
            appearance21.BackColor = System.Drawing.SystemColors.Highlight;
            appearance21.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.Override.ActiveRowAppearance = appearance21;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Free;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance22.BackColor = System.Drawing.SystemColors.Window;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.Override.CardAreaAppearance = appearance22;
            appearance23.BorderColor = System.Drawing.Color.Silver;
            appearance23.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.Override.CellAppearance = appearance23;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.Override.CellPadding = 0;
            appearance24.BackColor = System.Drawing.SystemColors.Control;
            appearance24.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance24.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance24.BackGradientStyle = Infragistics.Win.GradientStyle.BackwardDiagonal;
            appearance24.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.Override.GroupByRowAppearance = appearance24;
            appearance25.TextHAlignAsString = "Left";
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.Override.HeaderAppearance = appearance25;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance26.BackColor = System.Drawing.SystemColors.Window;
            appearance26.BorderColor = System.Drawing.Color.Silver;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.Override.RowAppearance = appearance26;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            appearance27.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.Override.TemplateAddRowAppearance = appearance27;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.Scrollbars = Infragistics.Win.UltraWinGrid.Scrollbars.None;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraGridMixAndMatchUnitPrice.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            // Placed exactly over the percent-off grid; EvaluateControlsToEnableOrDisable decides
            // which of the two is shown.
            this.ultraGridMixAndMatchUnitPrice.Location = new System.Drawing.Point(11, 183);
            this.ultraGridMixAndMatchUnitPrice.Name = "ultraGridMixAndMatchUnitPrice";
            this.ultraGridMixAndMatchUnitPrice.Size = new System.Drawing.Size(413, 115);
            this.ultraGridMixAndMatchUnitPrice.TabIndex = 44;
            this.ultraGridMixAndMatchUnitPrice.Text = "ultraGrid1";
            // 
            // DiscountDetailForm
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(480, 518);
            // The tab control is the only control this method adds directly to the form;
            // everything else sits inside it.
            this._form.Controls.Add(this.ultraTabControl1);
            this._form.Name = "Form1";
            // The second Name assignment overrides the first, so the form ends up named
            // "frmDiscount".
            this._form.Name = "frmDiscount";
            this._form.Text = AppResource.LBL_DISCOUNT;
            // Load fires once before the form is first shown, which is when OnFormLoadAsync
            // initializes the controller and the store groups.
            this._form.Load += OnFormLoadAsync;
            this._form.Icon = Central.Manager.WinUI.Properties.Resources.DiscountsIcon_3_16;
            this._form.StartPosition = FormStartPosition.CenterScreen;
            // Moving the tab control to index 0 puts it first in the form's control order and at
            // the front of the z-order.
            this._form.Controls.SetChildIndex(this.ultraTabControl1, 0);
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            // These EndInit and ResumeLayout calls mirror the earlier BeginInit and SuspendLayout
            // calls; ResumeLayout(false) skips the immediate layout pass, and the panel's client
            // area gets an explicit PerformLayout.
            this.ultraTabControl1.ResumeLayout(false);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraPanel2.ClientArea.ResumeLayout(false);
            this.ultraPanel2.ClientArea.PerformLayout();
            this.ultraPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtDiscountPricePercent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuantityToGetAtDiscount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuantityToBuyAtFullPrice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ugrpType)).EndInit();
            this.ugrpType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraOptionsType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkbDiscountOddItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridMixAndMatchPercentOff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridMixAndMatchUnitPrice)).EndInit();
            // The form is resumed last, matching its suspension before all other configuration.
            this._form.ResumeLayout(false);
        }

        #endregion
    }
}
