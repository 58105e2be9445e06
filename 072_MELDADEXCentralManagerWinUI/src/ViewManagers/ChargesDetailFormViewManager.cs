/*
 * Builds and runs the charge detail card in code. It lays out the controls, exposes them to a
 * ChargesDetailController through IChargesDetailViewModel, and turns toolbar clicks into
 * controller calls. The constructor takes the shared card view manager and the controller.
 * Initialize then builds the form and hooks Load and ToolClick. SetContext must supply the
 * DetailContext before the form loads, because the Load handler passes it to the controller and
 * uses its ID to set up store groups for the "POA_Charge" table. LastUpdated, ExtCode, Priority
 * and Assignment are auto-properties with no control behind them, so their values are kept only in
 * this object.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Forms.Helper;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models;
using MELDADEX.Central.WinUI.Shared.Extensions;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Acts as both the view manager and the view model, so the controller reads and writes the
    /// form's fields through this same object.
    /// </summary>
    public sealed class ChargesDetailFormViewManager : IViewManager<ChargesDetailForm>, IChargesDetailViewModel
    {
        #region Fiels

        /// <summary>
        /// Supplies the toolbar, the change tracking and the store-group setup used below.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        private readonly ChargesDetailController _controller;
        /// <summary>
        /// Assigned only in Initialize; CloseView and the SAVE1 branch call Close on it, so
        /// Initialize must come first.
        /// </summary>
        private ChargesDetailForm _form;
        private IContainer components;

        #endregion

        #region ViewControls

        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl1;
        private UltraCheckEditor chkInactive;
        private UltraTextEditor txtExtDescription;
        private UltraTextEditor txtDescription;
        private UltraTextEditor txtCode;
        private UltraTabControl ultraTC;
        private Label lbltxtExtDescription;
        private Label lblDescription;
        private Label lblCode;
        private UltraComboEditor cmbItemTax;
        private Label lblItemTax;

        #endregion

        #region Constructor

        public ChargesDetailFormViewManager(BaseCardViewManager cardViewManager, ChargesDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        #endregion

        #region IChargesDetailViewModel Members

        /// <summary>
        /// Auto-property: the controller can store a value here, but nothing on the form shows it.
        /// </summary>
        DateTime IChargesDetailViewModel.LastUpdated { get; set; }

        string IChargesDetailViewModel.Code
        {
            // Reads trim surrounding spaces but writes keep them, so after setting " AB " the
            // getter returns "AB".
            get => txtCode.Text.Trim();
            set => txtCode.Text = value;
        }

        string IChargesDetailViewModel.ExtCode { get; set; }

        string IChargesDetailViewModel.Description
        {
            get => txtDescription.Text.Trim();
            set => txtDescription.Text = value;
        }

        string IChargesDetailViewModel.ExtendedDescription
        {
            get => txtExtDescription.Text.Trim();
            set => txtExtDescription.Text = value;
        }

        int IChargesDetailViewModel.TaxGroupID
        {
            // The combo's ValueMember is IdAndName.Id, so this reads and writes the Id of the
            // selected tax entry, not its display name.
            get => cmbItemTax.GetValue<int>();
            set => cmbItemTax.SetValue(value);
        }

        IdAndName[] IChargesDetailViewModel.ItemTax
        {
            // Returns whatever array the setter last assigned, cast back from the combo's
            // DataSource.
            get => (IdAndName[]) cmbItemTax.DataSource;
            set
            {
                // After the list is bound, the first entry is selected so the combo never starts
                // without a value.
                cmbItemTax.DataSource = value;
                cmbItemTax.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Like Assignment below, this is an auto-property with no control behind it.
        /// </summary>
        int IChargesDetailViewModel.Priority { get; set; }

        int IChargesDetailViewModel.Assignment { get; set; }

        bool IChargesDetailViewModel.Inactive
        {
            get => chkInactive.Checked;
            set => chkInactive.Checked = value;
        }

        #endregion

        #region IViewManager Members

        public void CloseView()
        {
            _form.Close();
        }

        #endregion

        private DetailContext _context;

        /// <summary>
        /// Returns this so it can be chained after construction; it must be called before the
        /// form's Load event fires.
        /// </summary>
        public ChargesDetailFormViewManager SetContext(DetailContext context)
        {
            _context = context;
            return this;
        }

        /// <summary>
        /// async void because it is a WinForms event handler. The controller is initialised first,
        /// and then store groups are set up for the context's ID on "POA_Charge", using the default
        /// key field "ID".
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            await _controller.InitializeAsync(this, _context);
            await
                    _cardViewManager.InitialiseStoreGroupsAsync(_controller, _context.ID, "POA_Charge");
        }

        /// <summary>
        /// Dispatches on the tool's Key string; keys with no case are ignored. Each save branch
        /// asks the controller for an error message, and null means success.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            string errorMessage;

            switch (e.Tool.Key)
            {
                // Save and close: on failure the save buttons are refreshed, the error is shown
                // and the form stays open; on success the form closes.
                case "SAVE1":
                    errorMessage = await _controller.TrySaveOrGetErrorMessageAsync();
                    if (errorMessage != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons();
                        MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                    }
                    else
                    {
                        _form.Close();
                    }

                    break;

                // Save and start again: unlike the other saves, failure refreshes the save buttons
                // with the extra arguments (null, true).
                case "SAVE2":
                    errorMessage = await _controller.TrySaveOrGetErrorMessageAsync();
                    if (errorMessage != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, true);
                        MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                    }
                    else
                    {
                        // Change tracking is cleared before re-initialising, so the reload does
                        // not count as edits.
                        _cardViewManager.changeTracking.ResetCache();

                        // The context ID is set to zero before the controller is initialised
                        // again, so the form reloads against ID 0 instead of the record just
                        // saved.
                        _context.ID = 0;
                        await _controller.InitializeAsync(this, _context);
                    }

                    break;

                // Save and stay: on success it re-initialises with the unchanged context,
                // reloading the same ID.
                case "SAVE3":
                    errorMessage = await _controller.TrySaveOrGetErrorMessageAsync();
                    if (errorMessage != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons();
                        MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                    }
                    else
                    {
                        _cardViewManager.changeTracking.ResetCache();
                        await _controller.InitializeAsync(this, _context);
                    }

                    break;

                // Refresh and the four navigation keys pass straight to the controller, which
                // fills the form again through this view model.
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
        /// Called with the form being built. The card view manager is initialised with the form
        /// first, because its ToolBar is configured further down.
        /// </summary>
        public void Initialize(ChargesDetailForm form, IContainer container)
        {
            _form = form;
            _cardViewManager.Initialize(form, container);

            #region Infragistics Attributs

            var appearance11 = new Infragistics.Win.Appearance();
            var appearance12 = new Infragistics.Win.Appearance();
            var tab1 = new UltraTab();
            new ComponentResourceManager(typeof(DetailModel));
            ultraTabPageControl1 = new UltraTabPageControl();
            cmbItemTax = new UltraComboEditor();
            lblItemTax = new Label();
            chkInactive = new UltraCheckEditor();
            lbltxtExtDescription = new Label();
            lblDescription = new Label();
            lblCode = new Label();
            txtExtDescription = new UltraTextEditor();
            txtDescription = new UltraTextEditor();
            txtCode = new UltraTextEditor();
            ultraTC = new UltraTabControl();
            ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();

            #endregion

            ((ISupportInitialize) (_cardViewManager.ToolBar))
                    .BeginInit();
            // Each BeginInit and SuspendLayout here is matched by an EndInit and ResumeLayout at
            // the end of the method, so property changes are applied as one batch.
            ultraTabPageControl1.SuspendLayout();
            ((ISupportInitialize) (cmbItemTax))
                    .BeginInit();
            ((ISupportInitialize) (chkInactive))
                    .BeginInit();
            ((ISupportInitialize) (txtExtDescription))
                    .BeginInit();
            ((ISupportInitialize) (txtDescription))
                    .BeginInit();
            ((ISupportInitialize) (txtCode))
                    .BeginInit();
            ((ISupportInitialize) (ultraTC))
                    .BeginInit();
            ultraTC.SuspendLayout();
            form.SuspendLayout();
            #region Infragistics Attributs
            _cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            appearance11.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance11;
            appearance12.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance12;
            _cardViewManager.ToolBar.Ribbon.Visible = true;
            _cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowFloating = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowHiding = DefaultableBoolean.False;
            // Every toolbar click on this form reaches OnToolBarToolClick.
            _cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;
            #endregion

            //ultraTabPageControl1
            #region Infragistics Attributs
            ultraTabPageControl1.Controls.Add(cmbItemTax);
            ultraTabPageControl1.Controls.Add(lblItemTax);
            ultraTabPageControl1.Controls.Add(chkInactive);
            ultraTabPageControl1.Controls.Add(lbltxtExtDescription);
            ultraTabPageControl1.Controls.Add(lblDescription);
            ultraTabPageControl1.Controls.Add(lblCode);
            ultraTabPageControl1.Controls.Add(txtExtDescription);
            ultraTabPageControl1.Controls.Add(txtDescription);
            ultraTabPageControl1.Controls.Add(txtCode);
            ultraTabPageControl1.Location = new System.Drawing.Point(1, 20);
            ultraTabPageControl1.Name = "ultraTabPageControl1";
            ultraTabPageControl1.Size = new System.Drawing.Size(483, 212);
            //cmbItemTax
            cmbItemTax.AlwaysInEditMode = true;

            cmbItemTax.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.SuggestAppend;
            // Binding Id as value and Name as display text is what TaxGroupID and ItemTax above
            // rely on.
            cmbItemTax.ValueMember = nameof(IdAndName.Id);
            cmbItemTax.DisplayMember = nameof(IdAndName.Name);

            cmbItemTax.DropDownListAlignment = DropDownListAlignment.Left;
            cmbItemTax.DropDownListWidth = -1;
            // DropDownList allows only list entries, and Nullable false prevents clearing the
            // selection.
            cmbItemTax.DropDownStyle = DropDownStyle.DropDownList;
            cmbItemTax.Location = new System.Drawing.Point(119, 156);
            cmbItemTax.MaxLength = 10;
            cmbItemTax.Name = "cmbItemTax";
            cmbItemTax.Nullable = false;
            cmbItemTax.Size = new System.Drawing.Size(116, 21);
            cmbItemTax.SortStyle = ValueListSortStyle.Ascending;
            cmbItemTax.TabIndex = 3;
            // lblItemTax
            lblItemTax.Location = new System.Drawing.Point(11, 158);
            lblItemTax.Name = "lblItemTax";
            lblItemTax.Size = new System.Drawing.Size(100, 16);
            lblItemTax.TabIndex = 6;
            lblItemTax.Text = AppResource.COL_TAX_CODE + ":";
            // chkInactive
            chkInactive.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            chkInactive.Location = new System.Drawing.Point(11, 184);
            chkInactive.Name = "chkInactive";
            chkInactive.RightToLeft = RightToLeft.No;
            chkInactive.Size = new System.Drawing.Size(121, 20);
            chkInactive.TabIndex = 4;
            chkInactive.Text = AppResource.LBL_INACTIVE;
            // lbltxtExtDescription
            lbltxtExtDescription.Location = new System.Drawing.Point(11, 64);
            lbltxtExtDescription.Name = "lbltxtExtDescription";
            lbltxtExtDescription.Size = new System.Drawing.Size(100, 16);
            lbltxtExtDescription.Text = AppResource.LBL_EXT_DESC + ":";
            // lblDescription
            lblDescription.Location = new System.Drawing.Point(11, 38);
            lblDescription.Name = "lblDescription";
            lblDescription.Size = new System.Drawing.Size(100, 16);
            lblDescription.Text = AppResource.LBL_GENERAL_DESCRIPTION + ":";
            // lblCode
            lblCode.Location = new System.Drawing.Point(11, 10);
            lblCode.Name = "lblCode";
            lblCode.Size = new System.Drawing.Size(100, 16);
            lblCode.Text = AppResource.FRM_SELECT_CODE + ":";
            // txtExtDescription
            txtExtDescription.Location = new System.Drawing.Point(119, 64);
            txtExtDescription.MaxLength = 255;
            txtExtDescription.Multiline = true;
            txtExtDescription.Name = "txtExtDescription";
            txtExtDescription.Size = new System.Drawing.Size(357, 86);
            txtExtDescription.TabIndex = 2;
            // txtDescription
            txtDescription.Location = new System.Drawing.Point(119, 36);
            // These lengths cap typed input: 30 characters for the description and 255 for the
            // multiline extended description.
            txtDescription.MaxLength = 30;
            txtDescription.Name = "txtDescription";
            txtDescription.Size = new System.Drawing.Size(357, 21);
            txtDescription.TabIndex = 1;
            txtDescription.WordWrap = false;
            // txtCode
            txtCode.CharacterCasing = CharacterCasing.Upper;
            txtCode.Location = new System.Drawing.Point(119, 8);
            txtCode.MaxLength = 20;
            txtCode.Name = "txtCode";
            txtCode.Size = new System.Drawing.Size(180, 21);
            txtCode.TabIndex = 0;
            txtCode.WordWrap = false;
            // ultraTC
            ultraTC.Controls.Add(ultraTabSharedControlsPage1);
            ultraTC.Controls.Add(ultraTabPageControl1);
            // Fill docking takes over from the Location and Size set below once layout runs.
            ultraTC.Dock = DockStyle.Fill;
            ultraTC.Location = new System.Drawing.Point(8, 151);
            ultraTC.Name = "ultraTC";
            // The shared controls page is parked at -10000,-10000 so it stays off-screen; only the
            // "GN" tab's page is shown.
            ultraTC.SharedControlsPage = ultraTabSharedControlsPage1;
            ultraTC.Size = new System.Drawing.Size(485, 233);
            ultraTC.Style = UltraTabControlStyle.Office2010InsetTab;
            ultraTC.TabIndex = 0;
            tab1.Key = "GN";
            tab1.TabPage = ultraTabPageControl1;
            tab1.Text = AppResource.LBL_GENERAL;
            ultraTC.Tabs.AddRange(new[]
                            {
                                tab1
                            });
            ultraTC.TabStop = false;
            // ultraTabSharedControlsPage1
            ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            ultraTabSharedControlsPage1.Size = new System.Drawing.Size(483, 212);
            // form
            form.ClientSize = new System.Drawing.Size(517, 400);
            form.Controls.Add(ultraTC);
            // Index 0 puts the tab control first in the z-order; WinForms docks in reverse
            // z-order, so Fill gets the space left after the other docked controls.
            form.Controls.SetChildIndex(ultraTC, 0);
            form.FormBorderStyle = FormBorderStyle.FixedSingle;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            form.Icon = Resources.Payment_Terms_2_161;
            form.MinimumSize = new System.Drawing.Size(358, 389);
            form.Name = "Charge";
            form.Text = AppResource.CARD_FORM_CAPTION;
            // Store-group setup runs on Load rather than here, so it depends on SetContext having
            // supplied the context by then.
            form.Load += OnFormLoadAsync;
            #endregion

            ((ISupportInitialize) (_cardViewManager.ToolBar))
                    .EndInit();
            // Layout resumes without an immediate pass and then runs one explicitly, so the page
            // is arranged once with all its children added.
            ultraTabPageControl1.ResumeLayout(false);
            ultraTabPageControl1.PerformLayout();
            ((ISupportInitialize) (cmbItemTax))
                    .EndInit();
            ((ISupportInitialize) (chkInactive))
                    .EndInit();
            ((ISupportInitialize) (txtExtDescription))
                    .EndInit();
            ((ISupportInitialize) (txtDescription))
                    .EndInit();
            ((ISupportInitialize) (txtCode))
                    .EndInit();
            ((ISupportInitialize) (ultraTC))
                    .EndInit();
            ultraTC.ResumeLayout(false);
            form.ResumeLayout(false);
        }
    }
}
