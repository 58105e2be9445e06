/*
 * Builds the item price (supplier cost) detail form's controls at runtime inside a frmItemPrice
 * and also serves as the view model the ItemPriceDetailController works against. Initialize must
 * run first, and SetContext must be called before the form loads, because the Load handler passes
 * the context to the controller and reads its selectedUOM and FormName. The controller receives
 * this object and fills the supplier, currency and unit lists through write-only setters, while
 * the getters turn editor and combo values into typed fields. Toolbar clicks validate the entry
 * held by the controller: SAVE1 closes the form with OK, while SAVE2 appends the entry to the
 * context's list and reloads the form for another entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Implements both the view-manager contract for the form and the view-model interface, so the
    /// same instance is handed to the controller as the view it reads and writes.
    /// </summary>
    public sealed class ItemPriceDetailFormViewManager : IViewManager<frmItemPrice>, IItemPriceDetailViewModel
    {
        #region DECLARATIONS

        /// <summary>
        /// Supplies the ribbon toolbar and the change tracking used after failed saves; it is
        /// initialized against the form before any control here is created.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        /// <summary>
        /// Stays null until SetContext runs, and both the Load handler and validation dereference
        /// it.
        /// </summary>
        private ItemPriceDetailContext _context;
        private frmItemPrice _form;
        private Label lblSupplier;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor _cmbSupplier;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor _cmbCurrency;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor _cmbUOM;
        private Label lblStartingDate;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor _datEndingDate;
        private Label lblEndingDate;
        private Label lblUOM;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor _numMinQuantity;
        private Label lblMinQuantity;
        private Label lblCurrency;
        private Label lblUnitCost;
        private readonly ItemPriceDetailController _controller;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor _numUnitCost;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor _datStartingDate;

        #endregion DECLARATIONS

        /// <summary>
        /// Only stores the collaborators; no controls exist until Initialize is called.
        /// </summary>
        public ItemPriceDetailFormViewManager(BaseCardViewManager cardViewManager, ItemPriceDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        /// <summary>
        /// Creates and lays out every control by hand. The card view manager is initialized first
        /// so its ToolBar exists before BeginInit, and the BeginInit/EndInit pairs plus
        /// SuspendLayout keep each control from reacting until all its properties are set.
        /// </summary>
        public void Initialize(frmItemPrice form, IContainer container)
        {
            _form = form;
            _cardViewManager.Initialize(form, container);
            var ribbonAppearance = new Infragistics.Win.Appearance();
            var haderAppearance = new Infragistics.Win.Appearance();
            lblSupplier = new Label();
            _cmbSupplier = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            _cmbCurrency = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            _cmbUOM = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            _numMinQuantity = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            _datEndingDate = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            lblStartingDate = new Label();
            lblEndingDate = new Label();
            lblUOM = new Label();
            lblMinQuantity = new Label();
            lblCurrency = new Label();
            lblUnitCost = new Label();
            _numUnitCost = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            _datStartingDate = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            ((ISupportInitialize)(_cardViewManager.ToolBar)).BeginInit();
            ((ISupportInitialize)(_cmbSupplier)).BeginInit();
            ((ISupportInitialize)(_cmbCurrency)).BeginInit();
            ((ISupportInitialize)(_cmbUOM)).BeginInit();
            ((ISupportInitialize)(_numMinQuantity)).BeginInit();
            ((ISupportInitialize)(_datEndingDate)).BeginInit();
            ((ISupportInitialize)(_numUnitCost)).BeginInit();
            ((ISupportInitialize)(_datStartingDate)).BeginInit();
            _form.SuspendLayout();
            // 
            // toolbarsManager
            // 
            _cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            ribbonAppearance.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = ribbonAppearance;
            haderAppearance.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = haderAppearance;
            _cardViewManager.ToolBar.Ribbon.Visible = true;
            _cardViewManager.ToolBar.ToolbarSettings.ForceSerialization = true;
            // Every ribbon tool click is routed to OnToolBarToolClick, which acts only on the
            // SAVE1 and SAVE2 keys.
            _cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;
            // 
            // lblSupplier
            // 
            lblSupplier.Location = new System.Drawing.Point(15, 167);
            lblSupplier.Name = "lblSupplier";
            lblSupplier.Size = new System.Drawing.Size(100, 16);
            lblSupplier.TabIndex = 21;
            lblSupplier.Text = "Supplier Code:";
            // 
            // _cmbSupplier
            // 
            _cmbSupplier.DropDownListAlignment = Infragistics.Win.DropDownListAlignment.Left;
            _cmbSupplier.DropDownListWidth = -1;
            _cmbSupplier.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            _cmbSupplier.Location = new System.Drawing.Point(112, 165);
            _cmbSupplier.Name = "cmbSupplier";
            _cmbSupplier.Size = new System.Drawing.Size(148, 21);
            _cmbSupplier.SortStyle = Infragistics.Win.ValueListSortStyle.Ascending;
            _cmbSupplier.TabIndex = 0;
            // These member names match IdAndName's Id and Name, which is what SupplierID and
            // SupplierCode read back as DataValue and DisplayText.
            _cmbSupplier.ValueMember = "Id";
            _cmbSupplier.DisplayMember = "Name";
            // 
            // _cmbCurrency
            // 
            _cmbCurrency.DropDownListAlignment = Infragistics.Win.DropDownListAlignment.Left;
            _cmbCurrency.DropDownListWidth = -1;
            _cmbCurrency.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            _cmbCurrency.Location = new System.Drawing.Point(358, 250);
            _cmbCurrency.Name = "cmbCurrency";
            _cmbCurrency.Size = new System.Drawing.Size(100, 21);
            _cmbCurrency.SortStyle = Infragistics.Win.ValueListSortStyle.Ascending;
            // No value or display member is set here; the Currency setter sets them to ID and Code
            // before binding.
            _cmbCurrency.TabIndex = 6;



            // 
            // _cmbUOM
            // 
            _cmbUOM.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
            _cmbUOM.DropDownListAlignment = Infragistics.Win.DropDownListAlignment.Left;
            _cmbUOM.DropDownListWidth = -1;
            _cmbUOM.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            _cmbUOM.Location = new System.Drawing.Point(358, 195);
            _cmbUOM.Name = "cmbUOM";
            _cmbUOM.ValueMember = "Id";
            _cmbUOM.DisplayMember = "Code";
            _cmbUOM.Size = new System.Drawing.Size(100, 21);
            _cmbUOM.TabIndex = 4;
            // 
            // _numMinQuantity
            // 
            _numMinQuantity.Location = new System.Drawing.Point(358, 223);
            _numMinQuantity.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            // A lower bound of zero keeps the minimum quantity from going negative in the editor.
            _numMinQuantity.MinValue = 0;
            _numMinQuantity.Name = "numMinQuantity";
            _numMinQuantity.PromptChar = ' ';
            _numMinQuantity.Size = new System.Drawing.Size(100, 21);
            _numMinQuantity.TabIndex = 5;
            _numMinQuantity.TabNavigation = Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation.NextControl;
            // 
            // _datEndingDate
            // 
            _datEndingDate.Location = new System.Drawing.Point(112, 221);
            _datEndingDate.Name = "datEndingDate";
            _datEndingDate.Size = new System.Drawing.Size(88, 21);
            _datEndingDate.TabIndex = 2;
            // Starts empty, so dtEndDate yields null until the user picks a date.
            _datEndingDate.Value = null;
            // 
            // lblStartingDate
            // 
            lblStartingDate.Location = new System.Drawing.Point(15, 195);
            lblStartingDate.Name = "lblStartingDate";
            lblStartingDate.Size = new System.Drawing.Size(91, 16);
            lblStartingDate.TabIndex = 31;
            lblStartingDate.Text = "Starting Date:";
            // 
            // lblEndingDate
            // 
            lblEndingDate.Location = new System.Drawing.Point(15, 223);
            lblEndingDate.Name = "lblEndingDate";
            lblEndingDate.Size = new System.Drawing.Size(69, 16);
            lblEndingDate.TabIndex = 32;
            lblEndingDate.Text = "Ending Date:";
            // 
            // lblUOM
            // 
            lblUOM.Location = new System.Drawing.Point(266, 195);
            lblUOM.Name = "lblUOM";
            lblUOM.Size = new System.Drawing.Size(86, 16);
            lblUOM.TabIndex = 33;
            lblUOM.Text = "UOM:";
            // 
            // lblMinQuantity
            // 
            lblMinQuantity.Location = new System.Drawing.Point(266, 223);
            lblMinQuantity.Name = "lblMinQuantity";
            lblMinQuantity.Size = new System.Drawing.Size(86, 16);
            lblMinQuantity.TabIndex = 34;
            lblMinQuantity.Text = "Min Qty.:";
            // 
            // lblCurrency
            // 
            lblCurrency.Location = new System.Drawing.Point(266, 251);
            lblCurrency.Name = "lblCurrency";
            lblCurrency.Size = new System.Drawing.Size(86, 16);
            lblCurrency.TabIndex = 35;
            lblCurrency.Text = "Currency Code:";
            // 
            // lblUnitCost
            // 
            lblUnitCost.Location = new System.Drawing.Point(15, 251);
            lblUnitCost.Name = "lblUnitCost";
            lblUnitCost.Size = new System.Drawing.Size(69, 16);
            lblUnitCost.TabIndex = 36;
            lblUnitCost.Text = "Cost:";
            // 
            // _numUnitCost
            // 
            _numUnitCost.Location = new System.Drawing.Point(112, 249);
            _numUnitCost.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            // The decimal built from four zero parts is zero, which gives the cost the same
            // non-negative lower bound as the quantity.
            _numUnitCost.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            _numUnitCost.Name = "numUnitCost";
            _numUnitCost.PromptChar = ' ';
            _numUnitCost.Size = new System.Drawing.Size(100, 21);
            _numUnitCost.TabIndex = 3;
            _numUnitCost.TabNavigation = Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation.NextControl;
            // 
            // _datStartingDate
            // 
            _datStartingDate.Location = new System.Drawing.Point(112, 193);
            _datStartingDate.Name = "datStartingDate";
            _datStartingDate.Size = new System.Drawing.Size(88, 21);
            // This has the highest tab index of the editors, so tabbing reaches it after cost,
            // unit, quantity and currency.
            _datStartingDate.TabIndex = 37;
            _datStartingDate.Value = null;
            // Any change to the starting date enables the ending-date editor, and nothing in this
            // class disables it again.
            _datStartingDate.ValueChanged += datStartingDate_ValueChanged_1;
            // 
            // frmItemPriceAdd
            // 
            _form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            _form.ClientSize = new System.Drawing.Size(499, 285);
            // Controls are added in one order and then brought to the front one at a time below.
            _form.Controls.Add(_datStartingDate);



            _form.Controls.Add(_numUnitCost);
            _form.Controls.Add(lblUnitCost);
            _form.Controls.Add(lblCurrency);
            _form.Controls.Add(lblMinQuantity);
            _form.Controls.Add(lblUOM);
            _form.Controls.Add(lblEndingDate);
            _form.Controls.Add(lblStartingDate);
            _form.Controls.Add(_datEndingDate);
            _form.Controls.Add(_numMinQuantity);
            _form.Controls.Add(_cmbUOM);
            _form.Controls.Add(_cmbCurrency);
            _form.Controls.Add(lblSupplier);
            _form.Controls.Add(_cmbSupplier);
            _form.Icon = Resources.ItemsIcon;
            _form.MinimumSize = new System.Drawing.Size(499, 272);
            _form.Name = "frmItemPriceAdd";
            // Loading waits for the form's Load event, so the context only has to be set before
            // the form is shown, not before Initialize.
            _form.Load += OnFormLoadAsync;
            _form.ShowInTaskbar = false;
            _form.StartPosition = FormStartPosition.CenterParent;
            // Each SetChildIndex(…, 0) moves that control to the front of the z-order, so after
            // all fourteen calls _datStartingDate is frontmost, _cmbSupplier is the deepest of
            // them, and any controls added earlier sit behind all of them.
            _form.Controls.SetChildIndex(_cmbSupplier, 0);
            _form.Controls.SetChildIndex(lblSupplier, 0);
            _form.Controls.SetChildIndex(_cmbCurrency, 0);
            _form.Controls.SetChildIndex(_cmbUOM, 0);
            _form.Controls.SetChildIndex(_numMinQuantity, 0);
            _form.Controls.SetChildIndex(_datEndingDate, 0);
            _form.Controls.SetChildIndex(lblStartingDate, 0);
            _form.Controls.SetChildIndex(lblEndingDate, 0);
            _form.Controls.SetChildIndex(lblUOM, 0);
            _form.Controls.SetChildIndex(lblMinQuantity, 0);
            _form.Controls.SetChildIndex(lblCurrency, 0);
            _form.Controls.SetChildIndex(lblUnitCost, 0);
            _form.Controls.SetChildIndex(_numUnitCost, 0);
            _form.Controls.SetChildIndex(_datStartingDate, 0);
            ((ISupportInitialize)(_cardViewManager.ToolBar)).EndInit();
            ((ISupportInitialize)(_cmbSupplier)).EndInit();
            ((ISupportInitialize)(_cmbCurrency)).EndInit();
            ((ISupportInitialize)(_cmbUOM)).EndInit();
            ((ISupportInitialize)(_numMinQuantity)).EndInit();
            ((ISupportInitialize)(_datEndingDate)).EndInit();
            ((ISupportInitialize)(_numUnitCost)).EndInit();
            ((ISupportInitialize)(_datStartingDate)).EndInit();
            // Layout is resumed without running it and then performed once, so all the positions
            // set above are applied in a single pass.
            _form.ResumeLayout(false);
            _form.PerformLayout();
        }

        /// <summary>
        /// Returns this so a caller can chain the context assignment onto the manager before
        /// showing the form.
        /// </summary>
        public ItemPriceDetailFormViewManager SetContext(ItemPriceDetailContext context)
        {
            _context = context;

            return this;
        }

        /// <summary>
        /// Runs as an async void event handler. It hides the SAVE2, SAVE3 and Refresh tools, resets
        /// the unit list, awaits the controller's load, and only then matches the unit and sets the
        /// caption and focus.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["SAVE"].Tools["SAVE2"].InstanceProps.Visible = DefaultableBoolean.False;
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["SAVE"].Tools["SAVE3"].InstanceProps.Visible = DefaultableBoolean.False;
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["SAVE"].Tools["Refresh"].InstanceProps.Visible = DefaultableBoolean.False;
            _cmbUOM.Items.Clear();
            // The blank item carries data value 0, the same value UOMID reports when nothing is
            // selected.
            _cmbUOM.Items.Add(0, " ");
            _cmbCurrency.SelectedIndex = 1; 


            // Awaited so that the supplier, currency and unit lists are already bound when the
            // unit matching below runs.
            await _controller.InitializeAsync(this, _context);

            // When a unit code is given, the first item whose shown text equals it exactly is
            // selected; otherwise the selection made by the UOM setter stays. For example,
            // selectedUOM "KG" only matches an item displayed as "KG".
            if (!string.IsNullOrWhiteSpace(_context.selectedUOM))
            {
                foreach (ValueListItem item in _cmbUOM.Items)
                {
                    if (item.DisplayText == _context.selectedUOM)
                    {
                        _cmbUOM.SelectedItem = item;
                        break;
                    }
                }
            }
            // The caption uses the context's FormName, so a null FormName leaves just the prefix.
            _form.Text = "Item Cost: " + _context.FormName;
            _form.ActiveControl = _cmbSupplier;
        }

        /// <summary>
        /// Binds the supplier list and selects its first entry only when the array has items, so a
        /// null or empty array leaves nothing selected.
        /// </summary>
        IdAndName[] IItemPriceDetailViewModel.Supplier
        {
            set
            {
                _cmbSupplier.DataSource = value;
                if (value != null && value.Length > 0)
                {
                    _cmbSupplier.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// The getter casts the bound DataSource back to the sequence the setter assigned, and
        /// returns null when nothing has been bound.
        /// </summary>
        IEnumerable<CurrencyModel> IItemPriceDetailViewModel.Currency
        {
            get
            {
                return (IEnumerable<CurrencyModel>)_cmbCurrency.DataSource;
            }
            set
            {
                // Setting the members before DataSource makes the binding use ID and Code from the
                // start.
                _cmbCurrency.ValueMember = "ID";
                _cmbCurrency.DisplayMember = "Code";
                _cmbCurrency.DataSource = value;
                if (value != null)
                {
                    _cmbCurrency.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Converts the editor's boxed value to a DateTime, or returns null when the editor is
        /// empty.
        /// </summary>
        DateTime? IItemPriceDetailViewModel.dtStartDate
        {
            get
            {
                if(_datStartingDate.Value != null)
                    return Convert.ToDateTime(_datStartingDate.Value);
                return null;
            }
        }

        DateTime? IItemPriceDetailViewModel.dtEndDate
        {
            get
            {
                if (_datEndingDate.Value != null)
                    return Convert.ToDateTime(_datEndingDate.Value);
                return null;
            }
        }

        /// <summary>
        /// Convert.ToDecimal maps a null editor value to 0, so an empty cost reads as 0 rather than
        /// failing.
        /// </summary>
        decimal IItemPriceDetailViewModel.cost
        {
            get { return Convert.ToDecimal(_numUnitCost.Value); }
        }

        double IItemPriceDetailViewModel.MinQty
        {
            get
            {
                return Convert.ToDouble(_numMinQuantity.Value);
            }
        }

        /// <summary>
        /// Reads SelectedItem directly, so a supplier must be selected before this is read; the
        /// same holds for SupplierCode.
        /// </summary>
        int IItemPriceDetailViewModel.SupplierID
        {
            get { return Convert.ToInt32(_cmbSupplier.SelectedItem.DataValue); }
        }

        string IItemPriceDetailViewModel.SupplierCode
        {
            get { return _cmbSupplier.SelectedItem.DisplayText; }
        }

        /// <summary>
        /// Also dereferences SelectedItem, so a currency must be selected before this or
        /// CurrencyCode is read.
        /// </summary>
        int IItemPriceDetailViewModel.CurrencyID
        {
            get { return Convert.ToInt32(_cmbCurrency.SelectedItem.DataValue); }
        }

        string IItemPriceDetailViewModel.CurrencyCode
        {
            get { return _cmbCurrency.SelectedItem.DisplayText; }
        }
        /// <summary>
        /// Returns 0 when no unit is selected. Otherwise the data value passes through
        /// Convert.ToInt16 and is widened to int.
        /// </summary>
        int IItemPriceDetailViewModel.UOMID
        {
            get
            {
                if (_cmbUOM.SelectedItem == null)
                    return 0;
                else
                {
                    return Convert.ToInt16(_cmbUOM.SelectedItem.DataValue);
                }
            }
        }

        /// <summary>
        /// Gives an empty string when no unit is selected, to pair with UOMID's 0.
        /// </summary>
        string IItemPriceDetailViewModel.UOMCode
        {
            get
            {
                if (_cmbUOM.SelectedItem == null)
                    return string.Empty;
                else{
                    return _cmbUOM.SelectedItem.DisplayText;
                }
            }
        }
        /// <summary>
        /// Binds the unit list and selects its first entry only for a non-empty array.
        /// </summary>
        IdCodeName[] IItemPriceDetailViewModel.UOM
        {
            set
            {
                _cmbUOM.DataSource = value;
                if (value != null && value.Length > 0)
                {
                    _cmbUOM.SelectedIndex = 0;
                }
            }
        }

        private void datStartingDate_ValueChanged_1(object sender, EventArgs e)
        {
            _datEndingDate.Enabled = true;
        }

        /// <summary>
        /// The entry being edited is built and held by the controller. Validation and the SAVE2
        /// branch both read it from here.
        /// </summary>
        public SupplierCostViewModel NewSupplierCost
        {
            get { return _controller.getSupplierCost; }
        }

        /// <summary>
        /// On SAVE1, a valid entry sets DialogResult to OK, which closes a form shown modally. An
        /// invalid one refreshes the save buttons and shows the message as a stop-icon box unless
        /// the message is blank.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            string errorMessage;
            switch (e.Tool.Key)
            {
                case "SAVE1":
                    if ((errorMessage = ValidateCurrentSupplierCost()) == null)
                    {
                        _form.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                        if (string.IsNullOrWhiteSpace(errorMessage))
                            return;
                        MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    break;
                // On failure, SAVE2 refreshes the save buttons with true as the second argument
                // instead of null. On success it resets the change cache, sets the context ID to
                // 0, appends the entry so later duplicate checks include it, and reloads the form
                // through the controller with the same context.
                case "SAVE2":
                    if ((errorMessage = ValidateCurrentSupplierCost()) != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, true);
                        if (!string.IsNullOrWhiteSpace(errorMessage))
                            MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    _cardViewManager.changeTracking.ResetCache();
                    _context.ID = 0;
                    _context.lstSupplierCost.Add(NewSupplierCost);
                    await _controller.InitializeAsync(this, _context);
                    break;
            }
        }

        /// <summary>
        /// Returns null when the entry is acceptable and a message otherwise. The date range is
        /// checked first, so an inverted range returns before any duplicate check.
        /// </summary>
        private string ValidateCurrentSupplierCost()
        {
            string errorMessage = null;
            var newSupplierCostModel = NewSupplierCost;
            // Dates are compared only when both are present, so an entry with no end date, or no
            // start date, passes this step. For example, a start on day 10 with an end on day 5
            // returns the invalid-range message.
            if (newSupplierCostModel.StartingDate != null)
            {
                if (newSupplierCostModel.EndingDate != null)
                {
                    if (newSupplierCostModel.StartingDate > newSupplierCostModel.EndingDate)
                        return CentralResource.MSG_INVALID_STARTDATE_ENDDATE;
                }
            }
            // Scans the context's list of existing costs. For example, a live entry with supplier
            // 7, the same starting date, currency 2, unit 3 and minimum quantity 5 as the new one
            // fails, while a deleted entry with those same values is skipped.
            foreach (var lstCost in _context.lstSupplierCost)
            {
                // An entry not deleted with the same supplier, starting date, currency, unit and
                // minimum quantity is a duplicate, as the item's save checks them.
                if (!lstCost.IsDeleted && lstCost.SupplierID == newSupplierCostModel.SupplierID && lstCost.StartingDate == newSupplierCostModel.StartingDate
                    && lstCost.CurrencyID == newSupplierCostModel.CurrencyID && lstCost.UOMID == newSupplierCostModel.UOMID && lstCost.MinQuantity == newSupplierCostModel.MinQuantity)
                {
                    // The first match stops the scan; this message is non-blank, so the click
                    // handler always shows it.
                    errorMessage = "Must be uniqe Record !!";
                    break;
                }
            }
            return errorMessage;
        }
    }
}
