/*
 * Builds the supplier discount entry dialog in code on a form it is handed, gathers the user's
 * choices into a SupplierDiscountViewModel and closes the dialog on save. The caller constructs
 * it, calls SetContext, then Initialize(form, container), which creates and lays out every control
 * and hooks the shared ribbon toolbar and the form's Load event. On load the controller is given
 * this object as its view and the context, and it can fill the entry type and UOM combos through
 * the ISupplierDiscountAddDetailViewModel members. After that a fresh _model is created. The entry
 * type combo, the code lookup button and the save tools all read and write that same _model, and
 * getCurrentModel hands it back to the caller once the dialog closes.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Core;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Helper;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;
using MELDADEX.RMSPOP.Common;
using MELDADEX.RMSPOP.Forms;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.Interfaces;
using CancellException = MELDADEX.APP.Core.CancelException;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Serves both as the view manager that builds frmSupplierDiscountAdd and as the view the
    /// controller talks to, so controls, context and model all live in this one object.
    /// </summary>
    public sealed class SupplierDiscountAddDetailFormViewManager : IViewManager<frmSupplierDiscountAdd>, ISupplierDiscountAddDetailViewModel
    {
        #region Constructor

        /// <summary>
        /// Only stores the collaborators; no controls exist until Initialize runs.
        /// </summary>
        public SupplierDiscountAddDetailFormViewManager(BaseCardViewManager cardViewManager, SupplierDiscountAddDetailController controller, ISyncGuidGenerator syncGuidGenerator)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
            _syncGuidGenerator = syncGuidGenerator;
        }
        #endregion

        #region Methodology

        /// <summary>
        /// Returns this so the call can be chained; it must run before the form loads, because
        /// OnFormLoadAsync, the item lookup and SetToModel all read _context._suppModel.
        /// </summary>
        public SupplierDiscountAddDetailFormViewManager SetContext(SupplierDiscountDetailContext context)
        {
            _context = context;
            return this;
        }

        /// <summary>
        /// Builds the whole control tree by hand; it must be called once, before the form is shown,
        /// since the Load handler and every control event are wired here.
        /// </summary>
        public void Initialize(frmSupplierDiscountAdd form, System.ComponentModel.IContainer container)
        {
            _form = form;
            // Runs first because the code below configures _cardViewManager.ToolBar, which the
            // card view manager sets up for this form.
            _cardViewManager.Initialize(form, container);

            #region CardViewFormControls Setting
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSupplierDiscountAdd));
            this.lblDiscount = new System.Windows.Forms.Label();
            this.lblMinQuantity = new System.Windows.Forms.Label();
            this.lblUOM = new System.Windows.Forms.Label();
            this.lblEndingDate = new System.Windows.Forms.Label();
            this.lblStartingDate = new System.Windows.Forms.Label();
            this.datEndingDate = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.numMinQuantity = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.cmbUOM = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.datStartingDate = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.txtCode = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmbEntryType = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblCode = new System.Windows.Forms.Label();
            this.lblEntryType = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.numDiscount = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datEndingDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinQuantity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbUOM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datStartingDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEntryType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDiscount)).BeginInit();
            // Layout is suspended while the controls are added and positioned, and is resumed with
            // ResumeLayout/PerformLayout at the end so the form lays out only once.
            this._form.SuspendLayout();
            // 
            // _cardViewManager.ToolBar
            // 
            this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            // The same icon is applied to both the ribbon application menu's content area and its
            // header.
            appearance2.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance2;
            appearance3.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance3;
            this._cardViewManager.ToolBar.Ribbon.Visible = true;

            this._cardViewManager.ToolBar.ToolbarSettings.ForceSerialization = true;

            // Every tool click on the shared ribbon is routed to OnToolBarToolClick, which handles
            // the save tools and refresh.
            this._cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;
            // 
            // lblDiscount
            // 
            this.lblDiscount.Location = new System.Drawing.Point(15, 288);
            this.lblDiscount.Name = "lblDiscount";
            this.lblDiscount.Size = new System.Drawing.Size(104, 16);
            this.lblDiscount.TabIndex = 50;
            this.lblDiscount.Text = "Discount:";
            // 
            // lblMinQuantity
            // 
            this.lblMinQuantity.Location = new System.Drawing.Point(15, 340);
            this.lblMinQuantity.Name = "lblMinQuantity";
            this.lblMinQuantity.Size = new System.Drawing.Size(104, 16);
            this.lblMinQuantity.TabIndex = 48;
            this.lblMinQuantity.Text = "Min Qty.:";
            // 
            // lblUOM
            // 
            this.lblUOM.Location = new System.Drawing.Point(15, 316);
            this.lblUOM.Name = "lblUOM";
            this.lblUOM.Size = new System.Drawing.Size(104, 16);
            this.lblUOM.TabIndex = 47;
            this.lblUOM.Text = "UOM:";
            // 
            // lblEndingDate
            // 
            this.lblEndingDate.Location = new System.Drawing.Point(15, 262);
            this.lblEndingDate.Name = "lblEndingDate";
            this.lblEndingDate.Size = new System.Drawing.Size(104, 16);
            this.lblEndingDate.TabIndex = 46;
            this.lblEndingDate.Text = "Ending Date:";
            // 
            // lblStartingDate
            // 
            this.lblStartingDate.Location = new System.Drawing.Point(15, 237);
            this.lblStartingDate.Name = "lblStartingDate";
            this.lblStartingDate.Size = new System.Drawing.Size(104, 16);
            this.lblStartingDate.TabIndex = 45;
            this.lblStartingDate.Text = "Starting Date:";
            // 
            // datEndingDate
            // 
            this.datEndingDate.Location = new System.Drawing.Point(125, 258);
            this.datEndingDate.Name = "datEndingDate";
            this.datEndingDate.Size = new System.Drawing.Size(104, 21);
            this.datEndingDate.TabIndex = 4;
            // Starts empty; SetToModel turns an empty ending date into a null EndingDate, which
            // means no end.
            this.datEndingDate.Value = null;
            // 
            // numMinQuantity
            // 
            this.numMinQuantity.Location = new System.Drawing.Point(125, 338);
            this.numMinQuantity.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numMinQuantity.MinValue = 0;
            this.numMinQuantity.Name = "numMinQuantity";
            this.numMinQuantity.Size = new System.Drawing.Size(104, 21);
            this.numMinQuantity.TabIndex = 7;
            this.numMinQuantity.TabNavigation = Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation.NextControl;
            // On focus the editor is passed to GridHelper.ActivateNumEditor, like numDiscount
            // further down.
            this.numMinQuantity.Enter += numMinQuantity_Enter;
            // 
            // cmbUOM
            // 
            this.cmbUOM.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            this.cmbUOM.DropDownListAlignment = Infragistics.Win.DropDownListAlignment.Left;
            this.cmbUOM.DropDownListWidth = -1;
            this.cmbUOM.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbUOM.Location = new System.Drawing.Point(125, 312);
            this.cmbUOM.Name = "cmbUOM";
            this.cmbUOM.Size = new System.Drawing.Size(104, 21);
            this.cmbUOM.TabIndex = 6;
            // The list given through SetUOM is IdAndName items, so Id is the stored value and Name
            // the shown text; SetToModel reads them back as DataValue and DisplayText.
            this.cmbUOM.ValueMember = "Id";
            this.cmbUOM.DisplayMember = "Name";
            // 
            // datStartingDate
            // 
            this.datStartingDate.Location = new System.Drawing.Point(125, 233);
            this.datStartingDate.Name = "datStartingDate";
            this.datStartingDate.Size = new System.Drawing.Size(104, 21);
            this.datStartingDate.TabIndex = 3;
            // Null start date is stored as null; the date check in SetToModel treats it as
            // DateTime.MinValue.
            this.datStartingDate.Value = null;
            // 
            // txtCode
            //
            Infragistics.Win.UltraWinEditors.EditorButton txtCode1 = new Infragistics.Win.UltraWinEditors.EditorButton("FL");
            this.txtCode.ButtonsRight.Add(txtCode1);
            this.txtCode.Location = new System.Drawing.Point(125, 182);
            // At most 25 characters can be typed; a lookup result is written to Text directly by
            // the lookup handler.
            this.txtCode.MaxLength = 25;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(220, 21);
            this.txtCode.TabIndex = 1;
            this.txtCode.EditorButtonClick += txtCode_EditorButtonClick;
            this.txtCode.Validating += txtCode_Validating;
            // 
            // cmbEntryType
            // 
            this.cmbEntryType.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbEntryType.Location = new System.Drawing.Point(125, 157);
            this.cmbEntryType.Name = "cmbEntryType";
            this.cmbEntryType.Size = new System.Drawing.Size(104, 21);
            this.cmbEntryType.TabIndex = 0;
            // Closing the list moves focus to the code box, and leaving the combo runs the
            // validation that resets the entry when the type changes.
            this.cmbEntryType.AfterCloseUp += cmbEntryType_AfterCloseUp;
            this.cmbEntryType.Validating += cmbEntryType_Validating;
            this.cmbEntryType.ValueMember = "Id";
            this.cmbEntryType.DisplayMember = "Name";
            // 
            // lblCode
            // 
            this.lblCode.Location = new System.Drawing.Point(15, 185);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(104, 16);
            this.lblCode.TabIndex = 54;
            this.lblCode.Text = "Code:";
            // 
            // lblEntryType
            // 
            this.lblEntryType.Location = new System.Drawing.Point(15, 159);
            this.lblEntryType.Name = "lblEntryType";
            this.lblEntryType.Size = new System.Drawing.Size(91, 16);
            this.lblEntryType.TabIndex = 53;
            this.lblEntryType.Text = "Type:";
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(15, 210);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(104, 16);
            this.lblName.TabIndex = 61;
            this.lblName.Text = "Description:";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(125, 207);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            // The description box is read-only and skipped by Tab; it is only filled from the
            // lookup result or cleared when the entry type changes.
            this.txtName.ReadOnly = true;
            this.txtName.Size = new System.Drawing.Size(220, 21);
            this.txtName.TabIndex = 2;
            this.txtName.TabStop = false;
            // 
            // numDiscount
            // 
            this.numDiscount.FormatString = "";
            this.numDiscount.Location = new System.Drawing.Point(125, 285);
            this.numDiscount.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            // The mask accepts up to two digits on each side of the decimal point and shows the
            // percent literal, so 12.5 is shown as 12.50%; the value range is bounded to 0–100.
            this.numDiscount.MaskInput = "nn.nn%";
            this.numDiscount.MaxValue = 100;
            this.numDiscount.MinValue = 0;
            this.numDiscount.Name = "numDiscount";
            // Values are doubles here, and SetToModel narrows them to float when copying into the
            // model.
            this.numDiscount.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.numDiscount.Size = new System.Drawing.Size(104, 21);
            this.numDiscount.TabIndex = 5;
            this.numDiscount.TabNavigation = Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation.NextControl;
            this.numDiscount.Enter += numDiscount_Enter;
            // 
            // frmSupplierDiscountAdd
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.ClientSize = new System.Drawing.Size(458, 381);
            this._form.Controls.Add(this.numDiscount);
            this._form.Controls.Add(this.lblName);
            this._form.Controls.Add(this.txtName);
            this._form.Controls.Add(this.txtCode);
            this._form.Controls.Add(this.cmbEntryType);
            this._form.Controls.Add(this.lblCode);
            this._form.Controls.Add(this.lblEntryType);
            this._form.Controls.Add(this.lblDiscount);
            this._form.Controls.Add(this.lblMinQuantity);
            this._form.Controls.Add(this.lblUOM);
            this._form.Controls.Add(this.lblEndingDate);
            this._form.Controls.Add(this.lblStartingDate);
            this._form.Controls.Add(this.datEndingDate);
            this._form.Controls.Add(this.numMinQuantity);
            this._form.Controls.Add(this.cmbUOM);
            this._form.Controls.Add(this.datStartingDate);
            this._form.Icon = Properties.Resources.SupplierIcon;
            // The minimum size matches the client height set above, so the dialog cannot be shrunk
            // below its laid-out fields.
            this._form.MinimumSize = new System.Drawing.Size(358, 381);
            this._form.Name = "frmSupplierDiscountAdd";
            this._form.ShowInTaskbar = false;
            this._form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            // Controller initialization and model creation are deferred to Load, so they run only
            // when the form is actually shown.
            form.Load += OnFormLoadAsync;

            // Each control is moved to index 0 in turn, so the last one handled (numDiscount) ends
            // up frontmost in the z-order and datStartingDate furthest back among these.
            this._form.Controls.SetChildIndex(this.datStartingDate, 0);
            this._form.Controls.SetChildIndex(this.cmbUOM, 0);
            this._form.Controls.SetChildIndex(this.numMinQuantity, 0);
            this._form.Controls.SetChildIndex(this.datEndingDate, 0);
            this._form.Controls.SetChildIndex(this.lblStartingDate, 0);
            this._form.Controls.SetChildIndex(this.lblEndingDate, 0);
            this._form.Controls.SetChildIndex(this.lblUOM, 0);
            this._form.Controls.SetChildIndex(this.lblMinQuantity, 0);
            this._form.Controls.SetChildIndex(this.lblDiscount, 0);
            this._form.Controls.SetChildIndex(this.lblEntryType, 0);
            this._form.Controls.SetChildIndex(this.lblCode, 0);
            this._form.Controls.SetChildIndex(this.cmbEntryType, 0);
            this._form.Controls.SetChildIndex(this.txtCode, 0);
            this._form.Controls.SetChildIndex(this.txtName, 0);
            this._form.Controls.SetChildIndex(this.lblName, 0);
            this._form.Controls.SetChildIndex(this.numDiscount, 0);
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datEndingDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinQuantity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbUOM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datStartingDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEntryType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDiscount)).EndInit();
            // Pairs with SuspendLayout above; PerformLayout then applies the deferred layout in
            // one pass.
            this._form.ResumeLayout(false);
            this._form.PerformLayout();

            #endregion
        }

        /// <summary>
        /// Once a type is picked from the list, the cursor jumps to the code box so the user can
        /// open the lookup, but only while that box is enabled.
        /// </summary>
        private void cmbEntryType_AfterCloseUp(object sender, EventArgs e)
        {
            if (this.txtCode.Enabled == true)
            {
                this.txtCode.Focus();
            }
        }
        /// <summary>
        /// Runs when focus leaves the type combo; it uses _model, so it relies on the Load handler
        /// having created the model.
        /// </summary>
        private void cmbEntryType_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool result = false ;

            try
            {
                #region Validations
                // With no item selected, including free text that matched nothing, the new type is
                // 0.
                SupplierDiscountEntryType newEntryType = 0;
                if (this.cmbEntryType.SelectedIndex != -1)
                    newEntryType = (SupplierDiscountEntryType)this.cmbEntryType.Value;

                // When the type differs, the old type's entry is dropped from _model, and the code
                // and name boxes and the UOM combo are reloaded from _model.
                if (!_model.EntryType.Equals((int)newEntryType))
                {
                    _model.EntryType = (int)newEntryType;
                    _model.EntryID = 0;
                    _model.EntryCode = null;
                    _model.EntryName = null;

                    // Type 0 leaves no lookup to match against, so the code box becomes read-only;
                    // any real type makes it editable again.
                    this.txtCode.ReadOnly = _model.EntryType == 0;

                    this.txtCode.Text = _model.EntryCode;
                    this.txtName.Text = _model.EntryName;
                    this.cmbUOM.Value = _model.UOMID;

                }

                // Reached only when no ValidationException was raised; otherwise result stays
                // false and the block below restores the combo.
                result = true;

                #endregion
            }
            catch (ValidationException ex)
            {
                // Validation problems are reported to the user instead of propagating, and then
                // the combo is rolled back below.
                Global.HandleValidation(ex.Message);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // On failure the combo is set back to the type still held in _model and Cancel keeps
            // focus in the combo, so view and model stay in step.
            if (!result)
            {
                this.cmbEntryType.Value = _model.EntryType;
                e.Cancel = true;
            }
        }

        private void txtCode_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        /// <summary>
        /// Opens a lookup dialog for the current entry type and copies the chosen record into both
        /// _model and the code and name boxes.
        /// </summary>
        private void txtCode_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {

            #region Find

            try
            {
                // Only the "FL" button added in Initialize triggers a lookup.
                if (e.Button.Key != "FL")
                {
                    return;
                }

                if (_model.EntryType == 0)
                    _model.EntryType = 0;

                // The switch uses the type stored in _model by the validating handler, so type 0
                // or any value without a case opens no lookup and changes nothing.
                switch (_model.EntryType)
                {
                    case (int)SupplierDiscountEntryType.Department:
                        LookupManager departmentLookup = new LookupManager();
                        // Departments are looked up with no filter, so every department is
                        // offered.
                        var deptModel = departmentLookup.ViewLookupDialog<DepartmentModel>(DataSourceKind.Departments, null);

                        // A null result means nothing was chosen; _model and the boxes keep their
                        // previous entry.
                        if (deptModel == null) return;

                        _model.EntryID = deptModel.ID;
                        _model.EntryCode = deptModel.Code;
                        _model.EntryName = deptModel.Name;

                        this.txtCode.Text = deptModel.Code;
                        this.txtName.Text = deptModel.Name;

                        break;
                    case (int)SupplierDiscountEntryType.Category:
                        LookupManager categoryLookup = new LookupManager();
                        var categModel = categoryLookup.ViewLookupDialog<CategoryModel>(DataSourceKind.Categories, null);

                        if (categModel == null) return;

                        _model.EntryID = categModel.ID;
                        _model.EntryCode = categModel.Code;
                        _model.EntryName = categModel.Name;

                        this.txtCode.Text = categModel.Code;
                        this.txtName.Text = categModel.Name;
                        break;
                    case (int)SupplierDiscountEntryType.Item:
                        LookupManager itemLookup = new LookupManager();
                        // Items are limited to the current supplier by a filter string; for
                        // supplier ID 42 the filter is "SupplierID = 42".
                        var itemModel = itemLookup.ViewLookupDialog<ItemModel>(DataSourceKind.Items, "SupplierID = " + _context._suppModel.ID);

                        if(itemModel == null) return;

                        // An item with ID 0 is treated the same as no selection, and nothing is
                        // copied.
                        if (itemModel.ID == 0) return;

                        _model.EntryID = itemModel.ID;
                        // For items the code shown is ItemLookupCode and the name is Description,
                        // whereas departments and categories use Code and Name.
                        _model.EntryCode = itemModel.ItemLookupCode;
                        _model.EntryName = itemModel.Description;

                        this.txtCode.Text = itemModel.ItemLookupCode;
                        this.txtName.Text = itemModel.Description;
                        break;
                }

            }
            catch (CancellException)
            {

            }
            catch (ValidationException ex)
            {
                // Lookup validation errors are shown to the user, and the entry already in _model
                // is left as it was.
                Global.HandleValidation(ex.Message);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            #endregion

        }

        /// <summary>
        /// Passes the quantity editor to GridHelper.ActivateNumEditor whenever it receives focus.
        /// </summary>
        private void numMinQuantity_Enter(object sender, EventArgs e)
        {
            GridHelper.ActivateNumEditor(this.numMinQuantity);
        }
        private void numDiscount_Enter(object sender, EventArgs e)
        {
            GridHelper.ActivateNumEditor(this.numDiscount);
        }
        #endregion
        #region Event Subscribing

        /// <summary>
        /// As an async void event handler, it lets the form finish showing while the controller
        /// call is awaited; _model stays null until that call completes, so handlers that use
        /// _model depend on reaching this point.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            await _controller.InitializeAsync(this, _context);

            // A new model is created on each load, with a sync GUID from the generator called with
            // 0; nothing from a previous dialog carries over.
            _model = new SupplierDiscountViewModel()
            {
                SyncGuid = _syncGuidGenerator.GenerateSyncGuid(0)
            };

            // SAVE3 and REFRESH are hidden on the shared toolbar, leaving SAVE1 and SAVE2 as the
            // save paths that OnToolBarToolClick handles.
            _cardViewManager.ToolBar.Tools["SAVE3"].SharedProps.Visible = false;
            _cardViewManager.ToolBar.Tools["REFRESH"].SharedProps.Visible = false;
            if (_context._suppModel != null)
            {
                // The title names the supplier, for example "Supplier Discount: S01 - Main
                // Supplier" for code S01.
                _form.Text = string.Format("{0}: {1} - {2}", "Supplier Discount", _context._suppModel.Code, _context._suppModel.SupplierName);
            }
            else
            {
                // Without a supplier the title keeps its layout with empty parts: "Supplier
                // Discount:  - ".
                _form.Text = string.Format("{0}: {1} - {2}", "Supplier Discount", "", "");
            }
            // Initial focus goes to the code box, not to the type combo that comes first in tab
            // order.
            _form.ActiveControl = this.txtCode;
        }

        /// <summary>
        /// The controller supplies the UOM list here; the Id and Name members bound in Initialize
        /// decide what is stored and shown.
        /// </summary>
        void ISupplierDiscountAddDetailViewModel.SetUOM(System.Collections.Generic.IEnumerable<IdAndName> uoms)
        {
            this.cmbUOM.DataSource = uoms;
        }

        /// <summary>
        /// Copies every control into _model and returns false only when the date check fails, in
        /// which case the model is left untouched.
        /// </summary>
        private bool SetToModel()
        {
            bool ok = true;

            #region Validations

            // Convert.ToDateTime turns a null editor value into DateTime.MinValue, so an empty
            // starting date always passes; an empty ending date is open-ended and is not checked.
            // On failure nothing is written to _model and the dialog stays open.
            if (this.datEndingDate.Value != null && Convert.ToDateTime(this.datStartingDate.Value) > Convert.ToDateTime(this.datEndingDate.Value))
            {
                Global.HandleValidation(CentralResource.MSG_INVALID_STARTDATE_ENDDATE);
                ok = false;
                return ok;
            }
            // The supplier comes from the context, not from any control on the form.
            _model.SupplierID = _context._suppModel.ID;

            // As in cmbEntryType_Validating, no selected type (nothing chosen, or free text) is 0.
            _model.EntryType = this.cmbEntryType.SelectedIndex != -1 ? (int)this.cmbEntryType.Value : 0;
            // Code and name are taken as the boxes show them, while EntryID keeps the value set by
            // the lookup or reset by the type change.
            _model.EntryCode = this.txtCode.Text;
            _model.EntryName = this.txtName.Text;
            // Null editor values become null dates, so an empty start or end date is stored as
            // missing rather than as a default date.
            if (this.datStartingDate.Value == null)
                _model.StartingDate = null;
            else
                _model.StartingDate = Convert.ToDateTime(this.datStartingDate.Value);
            if (this.datEndingDate.Value == null)
                _model.EndingDate = null;
            else
                _model.EndingDate = Convert.ToDateTime(this.datEndingDate.Value);

            // With no UOM selected the model gets ID 0 and a null code; otherwise both the ID and
            // the shown text are stored.
            if (this.cmbUOM.SelectedItem != null)
            {
                _model.UOMID = (int)this.cmbUOM.SelectedItem.DataValue;
                _model.UOMCode = this.cmbUOM.SelectedItem.DisplayText;
            }
            else
            {
                _model.UOMID = 0;
                _model.UOMCode = null;
            }
            _model.MinQuantity = (float)Convert.ToDouble(this.numMinQuantity.Value);
            _model.Discount = (float)Convert.ToDouble(this.numDiscount.Value);
            #endregion
            return ok;
        }

        /// <summary>
        /// Returns the same model instance that SetToModel fills; the caller reads it after the
        /// dialog closes with OK or Retry, and it is null until the form has loaded.
        /// </summary>
        public SupplierDiscountViewModel getCurrentModel
        {
            get
            {
                return _model;
            }
        }

        /// <summary>
        /// Both save tools validate and copy the inputs first, and on failure they return without
        /// setting DialogResult, so the dialog stays open.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "SAVE1":
                    if (!SetToModel()) return;
                    // Setting DialogResult on a modal WinForms form closes it; OK and Retry let
                    // the caller tell SAVE1 from SAVE2.
                    _form.DialogResult = DialogResult.OK;
                    break;
                case "SAVE2":
                    if (!SetToModel()) return;
                    _form.DialogResult = DialogResult.Retry;
                    break;
                // Defers to the controller, which already holds this view from InitializeAsync.
                case "Refresh":
                    await _controller.RefreshDataAsync();
                    break;
          
            }
        }
        #endregion
        #region Property

        /// <summary>
        /// Shared card view manager that owns the ribbon toolbar; it is initialized against the
        /// form in Initialize.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        private readonly SupplierDiscountAddDetailController _controller;

        /// <summary>
        /// Set in Initialize; every layout and title change goes through this reference.
        /// </summary>
        private frmSupplierDiscountAdd _form;
        /// <summary>
        /// Set by SetContext; holds the supplier (_suppModel) this discount belongs to.
        /// </summary>
        private SupplierDiscountDetailContext _context;
        /// <summary>
        /// Created in OnFormLoadAsync and then filled in place by the type change, the lookup and
        /// SetToModel.
        /// </summary>
        private SupplierDiscountViewModel _model;

        /// <summary>
        /// Used once per load to stamp the new model's SyncGuid.
        /// </summary>
        private readonly ISyncGuidGenerator _syncGuidGenerator;
        #endregion

        #region Gui Controls handling
        /// <summary>
        /// Controls created in Initialize; they are fields so the event handlers and SetToModel can
        /// reach them.
        /// </summary>
        private System.Windows.Forms.Label lblMinQuantity;
        private System.Windows.Forms.Label lblUOM;
        private System.Windows.Forms.Label lblEndingDate;
        private System.Windows.Forms.Label lblStartingDate;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor datEndingDate;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numMinQuantity;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbUOM;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor datStartingDate;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCode;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbEntryType;
        private System.Windows.Forms.Label lblCode;
        private System.Windows.Forms.Label lblEntryType;
        private System.Windows.Forms.Label lblDiscount;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numDiscount;
        private System.Windows.Forms.Label lblName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
        #endregion 

        /// <summary>
        /// Write-only for the controller: the given array becomes the type combo's list, with its
        /// Id and Name bound in Initialize.
        /// </summary>
        IdAndName[] ISupplierDiscountAddDetailViewModel.EntryTypes { set { this.cmbEntryType.DataSource = value; } }

        /// <summary>
        /// Builds a new IdAndName from the combo's selected item each time it is read, with the
        /// value cast to int and the shown text as the name.
        /// </summary>
        IdAndName ISupplierDiscountAddDetailViewModel.currentEntryType {
            get
            {

                return new IdAndName
                {
                    Id = (int) this.cmbEntryType.SelectedItem.DataValue,
                    Name = this.cmbEntryType.SelectedItem.DisplayText
                };

            }
        }

       
    }
}
