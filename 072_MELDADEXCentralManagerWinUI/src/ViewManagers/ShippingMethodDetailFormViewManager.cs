/*
 * Builds and runs a WinForms detail window for one shipping method record, using Infragistics
 * controls on a form that is passed in. Initialize must run first, with the form: it lays out the
 * shared toolbar and a single tab holding the code, name and inactive fields, and hooks the form's
 * Load and the toolbar's ToolClick events. SetContext must supply the DetailContext before the
 * form loads, because the load handler hands it to the controller and reads its ID and IsNew. The
 * class is also its own view model, so the controller reads and writes field values through the
 * explicit interface properties, and toolbar clicks route saving, refreshing and record navigation
 * back to the controller.
 */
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
using MELDADEX.APP.Core;
using System;
using System.Windows.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;


namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed class ShippingMethodDetailFormViewManager : IViewManager<ShippingMethodsDetailForm>, IShippingMethodsDetailViewModel
    {
        /// <summary>
        /// Shared helper that owns the toolbar, the change tracking used to refresh or reset the
        /// save buttons, and the store-group loading.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        private readonly ShippingMethodDetailController _controller;
        private ShippingMethodsDetailForm _form;
        /// <summary>
        /// Supplied by SetContext; the load handler and the SAVE2 and SAVE3 branches all read it,
        /// and SAVE2 also sets its ID to 0.
        /// </summary>
        private DetailContext _context;
        /// <summary>
        /// These controls are created only in Initialize, so the view model properties below throw
        /// a NullReferenceException if they are used before Initialize runs.
        /// </summary>
        private UltraTabControl ultraTC;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl1;
        private UltraCheckEditor chkInactive;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblCode;
        private UltraTextEditor txtName;
        private UltraTextEditor txtCode;

        public ShippingMethodDetailFormViewManager(BaseCardViewManager cardViewManager, ShippingMethodDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }
        /// <summary>
        /// The getter trims the text, so the controller sees "  AB " as "AB", while the setter
        /// writes the value unchanged; txtCode also upper-cases typed input.
        /// </summary>
        string IShippingMethodsDetailViewModel.Code { get => txtCode.Text.Trim(); set => txtCode.Text = value; }
        string IShippingMethodsDetailViewModel.Name { get => txtName.Text.Trim(); set => txtName.Text = value; }
        /// <summary>
        /// Exposes the check box state as a plain bool in both directions.
        /// </summary>
        bool IShippingMethodsDetailViewModel.Inactive { get => Convert.ToBoolean(chkInactive.Checked); set => chkInactive.Checked = value; }

        /// <summary>
        /// Runs on the form's Load event. The controller is initialized first so that it fills the
        /// fields; the title then reads txtName and txtCode after they are filled, giving for
        /// example "&lt;shipping methods&gt;: Express - EXP", or the new-record label when IsNew is
        /// set.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            await _controller.InitializeAsync(this, _context);
            // Loads the store groups for the record in the context, passing fixed table and
            // key-column names together with the context ID.
            await _cardViewManager.InitialiseStoreGroupsAsync(_controller, _context.ID, "POA_ShipVia", "ID", null);
            _form.Text = AppResource.MERCH_SHIPMETHODS;
            if (!_context.IsNew)
            {
                _form.Text += ": " + txtName.Text + " - " + txtCode.Text;
            }
            else
            {
                _form.Text += ": " + AppResource.LBL_NEW;
            }
        }

        /// <summary>
        /// Dispatches on the clicked tool's key, and any key not listed here is ignored. Each of
        /// the three save variants first asks the controller to save and differs only in what
        /// happens after success.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            string sMsg;

            switch (e.Tool.Key)
            {
                case "SAVE1":
                    // The controller returns null when the save succeeds and an error message
                    // otherwise; on failure the save buttons are refreshed, the error is shown,
                    // and the form stays open with its edits.
                    if ((sMsg = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                        MessageBox.Show(sMsg, CentralResource.LBL_CENTRAL_OPR_MANAGER,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // Save and close.
                    _form.Close();
                    break;
                // Save and start a new record. After success the change cache is cleared and the
                // context ID is set to 0 before the controller reinitializes the view from the
                // same context.
                case "SAVE2":
                    if ((sMsg = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        // Unlike the other two save branches, this one passes true rather than
                        // null as the second argument.
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, true);
                        MessageBox.Show(sMsg, CentralResource.LBL_CENTRAL_OPR_MANAGER,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    _cardViewManager.changeTracking.ResetCache();
                    _context.ID = 0;
                    await _controller.InitializeAsync(this, _context);
                    break;
                // Save and stay. After success the cache is cleared and the controller
                // reinitializes from the unchanged context, so the view shows the same record
                // again.
                case "SAVE3":
                    if ((sMsg = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                        MessageBox.Show(sMsg, CentralResource.LBL_CENTRAL_OPR_MANAGER,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    _cardViewManager.changeTracking.ResetCache();
                    await _controller.InitializeAsync(this, _context);
                    break;
                // Refresh and the four navigation keys are passed straight to the controller,
                // which moves through the records and updates the view through this class's
                // properties.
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
        /// Stores the context and returns this instance so the call can be chained. It must be
        /// called before the form's Load event fires.
        /// </summary>
        public ShippingMethodDetailFormViewManager SetContext(DetailContext context)
        {
            _context = context;
            return this;
        }
        /// <summary>
        /// Builds the form's layout in designer style. The card view manager is initialized with
        /// the form first, so that its ToolBar exists before it is configured here.
        /// </summary>
        public void Initialize(ShippingMethodsDetailForm form, System.ComponentModel.IContainer container)
        {
            _form = form;
            _cardViewManager.Initialize(form, container);

            var appearance6 = new Infragistics.Win.Appearance();
            var appearance7 = new Infragistics.Win.Appearance();
            var ultraTab1 = new UltraTab();
            this.ultraTabPageControl1 = new UltraTabPageControl();
            this.chkInactive = new UltraCheckEditor();
            this.lblName = new System.Windows.Forms.Label();
            this.lblCode = new System.Windows.Forms.Label();
            this.txtName = new UltraTextEditor();
            this.txtCode = new UltraTextEditor();
            this.ultraTC = new UltraTabControl();
            this.ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();

            ((System.ComponentModel.ISupportInitialize)(_cardViewManager.ToolBar)).BeginInit();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkInactive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTC)).BeginInit();
            this.ultraTC.SuspendLayout();
            form.SuspendLayout();

            #region Toolbar

            //
            // _cardViewManager.ToolBar
            //
            _cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            // Both application-menu appearances use the same icon resource name.
            appearance6.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance6;
            appearance7.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance7;
            _cardViewManager.ToolBar.Ribbon.Visible = true;
            // Locks the ribbon toolbar in place: users cannot customize it, dock it to the bottom,
            // left or right, float it or hide it.
            _cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowFloating = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowHiding = DefaultableBoolean.False;
            // Every save, refresh and navigation action reaches this class through this single
            // subscription.
            _cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;

            #endregion

            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.chkInactive);
            this.ultraTabPageControl1.Controls.Add(this.lblName);
            this.ultraTabPageControl1.Controls.Add(this.lblCode);
            this.ultraTabPageControl1.Controls.Add(this.txtName);
            this.ultraTabPageControl1.Controls.Add(this.txtCode);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 20);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(381, 116);
            // 
            // chkInactive
            // 
            this.chkInactive.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkInactive.Location = new System.Drawing.Point(12, 70);
            this.chkInactive.Name = "chkInactive";
            this.chkInactive.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkInactive.Size = new System.Drawing.Size(120, 20);
            this.chkInactive.TabIndex = 4;
            this.chkInactive.Text = AppResource.LBL_INACTIVE;
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(12, 46);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(100, 16);
            this.lblName.TabIndex = 2;
            this.lblName.Text = AppResource.FRM_SELECT_NAME;
            // 
            // lblCode
            // 
            this.lblCode.Location = new System.Drawing.Point(12, 18);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(100, 16);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = AppResource.COL_CAP_CODE;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(120, 42);
            // Name accepts at most 50 characters and code at most 20; these limits are applied by
            // the editors, not by the view model properties.
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(224, 21);
            this.txtName.TabIndex = 3;
            this.txtName.WordWrap = false;
            // 
            // txtCode
            // 
            this.txtCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCode.Location = new System.Drawing.Point(120, 14);
            this.txtCode.MaxLength = 20;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(180, 21);
            this.txtCode.TabIndex = 1;
            this.txtCode.WordWrap = false;
            // 
            // ultraTC
            // 
            this.ultraTC.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTC.Controls.Add(this.ultraTabPageControl1);
            this.ultraTC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTC.Location = new System.Drawing.Point(4, 147);
            this.ultraTC.Name = "ultraTC";
            // The shared controls page holds controls shown on every tab; it is parked at -10000,
            // -10000 so that it never appears on screen by itself.
            this.ultraTC.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTC.Size = new System.Drawing.Size(383, 137);
            this.ultraTC.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Office2010;
            this.ultraTC.TabIndex = 0;
            // A single tab, keyed "GN", hosts the page that holds all the editable fields.
            ultraTab1.Key = "GN";
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = AppResource.FRM_CONF_TAB_GN;
            this.ultraTC.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1});
            // Keyboard tabbing skips the tab strip and goes straight to the field editors.
            this.ultraTC.TabStop = false;
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(381, 116);
            // 
            // ShippingMethodsDetailForm
            // 
            form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            form.ClientSize = new System.Drawing.Size(500, 288);
            form.Controls.Add(this.ultraTC);
            form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            // The form is a fixed-border dialog centred on screen, and it cannot be shrunk below
            // 360 by 288.
            form.Icon = Resources.ShippingMethod;
            form.MinimumSize = new System.Drawing.Size(360, 288);
            form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            form.Name = "ShippingMethodsDetailForm";
            // The Load handler relies on _context, so SetContext must have been called before the
            // form is shown.
            form.Load += this.OnFormLoadAsync;
            // Moving the tab control to the front of the z-order makes it dock last. With
            // DockStyle.Fill it then fills the space left after the other docked controls, such as
            // the toolbar, instead of lying beneath them.
            form.Controls.SetChildIndex(this.ultraTC, 0);
            ((System.ComponentModel.ISupportInitialize)(_cardViewManager.ToolBar)).EndInit();
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkInactive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTC)).EndInit();
            // ResumeLayout(false) skips an immediate layout pass; the form lays itself out when it
            // is shown.
            this.ultraTC.ResumeLayout(false);
            form.ResumeLayout(false);
        }
        /// <summary>
        /// Closes the form passed to Initialize; it throws a NullReferenceException if Initialize
        /// has not been called.
        /// </summary>
        public void CloseView()
        {
            _form.Close();
        }
    }
}
