/*
 * Builds and runs the item-message detail form, where a user edits a title, an age limit and a
 * message text. Initialize creates every control in code on the supplied form, then sets up the
 * shared card view manager's toolbar and subscribes to the form's Load event. On load the
 * controller is initialized with this object as its view model, and it reads and writes the three
 * fields through the explicit IItemMessageDetailViewModel properties. SetContext must be called
 * before the form loads, because both the Load handler and the toolbar handler dereference
 * _context. Toolbar clicks are dispatched by tool key to three save variants, refresh and record
 * navigation.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Forms.Helper;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using Appearance = Infragistics.Win.Appearance;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// View manager for the Item message detail form.
    /// </summary>
    public sealed class ItemMessageDetailFormViewManager : IViewManager<ItemMessageDetailForm>, IItemMessageDetailViewModel
    {
        /// <summary>
        /// Receives this instance as its view model and performs loading, saving and navigation.
        /// </summary>
        private readonly ItemMessageDetailController _controller;
        /// <summary>
        /// Shared card helper that supplies the ToolBar and change tracking; Initialize calls its
        /// Initialize on the form before configuring its ToolBar.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        /// <summary>
        /// Null until Initialize assigns it.
        /// </summary>
        private ItemMessageDetailForm _form;
        /// <summary>
        /// Null until SetContext assigns it. SAVE2 sets its ID to 0 before reinitializing the
        /// controller.
        /// </summary>
        private DetailContext _context;

        #region UI Controls

        /// <summary>
        /// These controls are created in Initialize, not in the constructor, so the view-model
        /// properties throw NullReferenceException if they are read before Initialize runs.
        /// </summary>
        private UltraLabel ultraLabel1;
        private UltraLabel ultraLabel2;
        private UltraLabel ultraLabel3;
        private UltraLabel ultraLabel4;
        private UltraTextEditor txtTitle;
        private UltraTextEditor txtMessage;
        private UltraNumericEditor txtAge;
		private Panel panel1;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private UltraPanel ultraPanel1;
		private UltraPanel ultraPanel2;
		#endregion
		
        /// <summary>
        /// Only stores the collaborators; no UI exists until Initialize is called.
        /// </summary>
        public ItemMessageDetailFormViewManager(BaseCardViewManager cardViewManager, ItemMessageDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        #region IItemMessageDetailViewModel

        /// <summary>
        /// The getter trims leading and trailing whitespace, so "  Sale " reads back as "Sale",
        /// while the setter stores the value unchanged; typed input is limited to 30 characters by
        /// MaxLength.
        /// </summary>
        string IItemMessageDetailViewModel.Title
        {
            get { return txtTitle.Text.Trim(); }
            set { txtTitle.Text = value; }
        }

        /// <summary>
        /// Converts the editor's boxed Value to text and parses it as a short. The editor range of
        /// 0 to 999 fits in a short, so 120 round-trips as 120. A null Value throws on ToString,
        /// and text that is not a whole number makes short.Parse throw FormatException.
        /// </summary>
        short IItemMessageDetailViewModel.AgeLimit
        {
            get { return short.Parse(txtAge.Value.ToString()); }
            set { txtAge.Value = value; }
        }

        /// <summary>
        /// Trimmed in the same way as Title; the multiline editor accepts at most 255 characters.
        /// </summary>
        string IItemMessageDetailViewModel.Message
        {
            get { return txtMessage.Text.Trim(); }
            set { txtMessage.Text = value; }
        }

        #endregion

        /// <summary>
        /// Pass in the current ID and control IDs.
        /// </summary>
        public ItemMessageDetailFormViewManager SetContext(DetailContext context)
        {
            _context = context;
            // Returns this so the call can be chained onto the constructor before the form is
            // shown.
            return this;
        }

        /// <summary>
        /// Lays out the form in code. The order matters: the card manager is initialized first,
        /// then BeginInit and SuspendLayout hold back initialization and layout while properties
        /// are set, and EndInit and ResumeLayout at the end apply everything at once.
        /// </summary>
        public void Initialize(ItemMessageDetailForm form, System.ComponentModel.IContainer container)
        {
            _form = form;
            _cardViewManager.Initialize(form, container);
			
			#region UI
			Appearance appearance1 = new Appearance();
			Appearance appearance2 = new Appearance();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			ultraPanel2 = new UltraPanel(); 
			ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
			txtTitle = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			txtMessage = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			txtAge = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			panel1 = new Panel();
			
			((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtTitle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMessage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtAge)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
			// Layout is suspended from the outer tab control down to the form, so docking and
			// sizing are not recalculated after every property assignment.
			this.ultraTabControl1.SuspendLayout();
			this.ultraTabPageControl1.SuspendLayout();
			this.ultraPanel2.ClientArea.SuspendLayout();
			this.ultraPanel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this._form.SuspendLayout();
			
			// 
			// toolbar
			// 
			_cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
			// The ribbon's application menu uses the same image key for both its content area and
			// its header.
			appearance1.Image = "SelneRia_Large 32.ico";
			_cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance1;
			appearance2.Image = "SelneRia_Large 32.ico";
			_cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance2;
			_cardViewManager.ToolBar.Ribbon.Visible = true;
			// Customizing, floating, hiding and docking at the bottom, left or right are turned
			// off; docking at the top is not restricted here.
			_cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			_cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			_cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			_cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			_cardViewManager.ToolBar.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			_cardViewManager.ToolBar.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			// Every tool on the shared toolbar is routed to OnToolBarToolClick, which switches on
			// the tool key.
			this._cardViewManager.ToolBar.ToolClick += new ToolClickEventHandler(OnToolBarToolClick);

			// 
			// ultraTabControl1
			// 
			this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            // With DockStyle.Fill, the Location and Size below are replaced by the docked bounds
            // once layout runs.
            this.ultraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraTabControl1.Location = new System.Drawing.Point(12, 152);
			this.ultraTabControl1.Name = "ultraTabControl1";
			// The shared-controls page is parked at -10000, -10000, off-screen; all visible
			// content sits on ultraTabPageControl1.
			this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.ultraTabControl1.Size = new System.Drawing.Size(503, 352);
			this.ultraTabControl1.TabIndex = 11;
			ultraTab1.TabPage = this.ultraTabPageControl1;
			// The single tab uses the same resource text as the form title.
			ultraTab1.Text = AppResource.FRM_NAME_ITEM_MSG;
			this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1});
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(499, 350);
			// 
			// ultraTabPageControl1
            // 
			this.ultraTabPageControl1.Controls.Add(ultraPanel2);
			this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			this.ultraTabPageControl1.Size = new System.Drawing.Size(499, 350);
			// 
			// ultraPanel2
			// 
			ultraPanel2.ClientArea.Controls.Add(panel1);
			// ultraPanel2 fills the tab page and panel1 fills ultraPanel2's client area, so the
			// fixed positions of the labels and editors are relative to panel1.
			ultraPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			ultraPanel2.Location = new System.Drawing.Point(0, 0);
			ultraPanel2.Name = "ultraPanel2";
			ultraPanel2.Size = new System.Drawing.Size(612, 342);
			ultraPanel2.TabIndex = 1;
			// The introductory label spans nearly the full panel width above the fields.
			this.ultraLabel1.Location = new System.Drawing.Point(5, 11);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(590, 36);
			this.ultraLabel1.TabIndex = 14;
			this.ultraLabel1.Text = AppResource.LBL_DEFINE_ITEM_MESSAGE;
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.AutoSize = true;
			this.ultraLabel2.Location = new System.Drawing.Point(5, 60);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(29, 14);
			this.ultraLabel2.TabIndex = 0;
			// Field captions come from resources with a colon appended.
			this.ultraLabel2.Text = AppResource.RECEIPTFORMAT_LBL_TITLE + ":";
			//
			//ultraLabel3
			//
			this.ultraLabel3.Location = new System.Drawing.Point(5, 91);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(122, 14);
			this.ultraLabel3.TabIndex = 2;
			this.ultraLabel3.Text = AppResource.LBL_AGE_LIMIT + ":";
			//
			//ultraLabel4
			//
			this.ultraLabel4.AutoSize = true;
			this.ultraLabel4.Location = new System.Drawing.Point(5, 121);
			this.ultraLabel4.Name = "ultraLabel4";
			this.ultraLabel4.Size = new System.Drawing.Size(53, 14);
			this.ultraLabel4.TabIndex = 4;
			this.ultraLabel4.Text = AppResource.LBL_MESSAGE + ":";
			//
			//txtTitle
			//
			this.txtTitle.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			// Anchored left and right, so the title box widens with the panel while keeping its
			// top position.
			this.txtTitle.Location = new System.Drawing.Point(124, 57);
			this.txtTitle.MaxLength = 30;
			this.txtTitle.Name = "txtTitle";
			this.txtTitle.Size = new System.Drawing.Size(471, 21);
			this.txtTitle.TabIndex = 1;
			//
			//txtMessage
			//
			this.txtMessage.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right);
			// Anchored on all four sides, so the message box grows in both directions when the
			// panel is resized.
			this.txtMessage.Location = new System.Drawing.Point(124, 121);
			this.txtMessage.MaxLength = 255;
			this.txtMessage.Multiline = true;
			this.txtMessage.Name = "txtMessage";
			this.txtMessage.Size = new System.Drawing.Size(471, 189);
			this.txtMessage.TabIndex = 5;
			//
			// txtAge 
			//
			this.txtAge.Location = new System.Drawing.Point(124, 87);
			// The 0 to 999 range keeps the value inside what the AgeLimit getter can parse as a
			// short.
			this.txtAge.MaxValue = 999;
			this.txtAge.MinValue = 0;
			this.txtAge.Name = "txtAge";
			// A space prompt character shows empty digit positions as blanks.
			this.txtAge.PromptChar = ' ';
			this.txtAge.Size = new System.Drawing.Size(103, 21);
			this.txtAge.TabIndex = 3;
			// 
			// panel1
			//
			this.panel1.Controls.Add(this.ultraLabel1);
			// The order in which controls are added does not set tab order; TabIndex does, giving
			// title 1, age 3 and message 5, with labels on the even numbers.
			this.panel1.Controls.Add(this.txtAge);
			this.panel1.Controls.Add(this.ultraLabel4);
			this.panel1.Controls.Add(this.txtTitle);
			this.panel1.Controls.Add(this.ultraLabel3);
			this.panel1.Controls.Add(this.ultraLabel2);
			this.panel1.Controls.Add(this.txtMessage);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(4, 3);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(612, 332);
			this.panel1.TabIndex = 18;
			//
			//frmItemMessage 
			//
			this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this._form.BackColor = System.Drawing.SystemColors.Control;
			// FixedSingle borders stop the user from resizing, so this client size stays fixed
			// apart from font auto-scaling.
			this._form.ClientSize = new System.Drawing.Size(628, 510);
			this._form.Controls.Add(this.ultraTabControl1);
			this._form.FormBorderStyle = FormBorderStyle.FixedSingle;
			this._form.Icon = Resources.Item_messages_2_161;
			this._form.Name = "frmItemMessage";
			this._form.Text = AppResource.FRM_NAME_ITEM_MSG;
			// Data loading waits for the Load event, by which point all controls exist for the
			// controller to write through the view model.
			this._form.Load += new EventHandler(this.OnFormLoadAsync);
			this._form.StartPosition = FormStartPosition.CenterScreen;
			
			((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtTitle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMessage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtAge)).EndInit();
			// Inner containers resume without an immediate layout; panel1 then forces one layout
			// pass and the form resumes last.
			this.ultraTabPageControl1.ResumeLayout(false);
			this.ultraPanel2.ClientArea.ResumeLayout(false);
			this.ultraPanel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
			this.ultraTabControl1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this._form.ResumeLayout(false);
			#endregion
        }

        void IItemMessageDetailViewModel.SelectRecordWithID(int currentRecordId)
        {
        }

        /// <summary>
        /// Being async void, this handler does not catch exceptions from the awaited calls. The
        /// controller is initialized first, and only afterwards are store groups loaded for the
        /// current _context.ID with the string arguments passed as given.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            await _controller.InitializeAsync(this, _context);

            await _cardViewManager.InitialiseStoreGroupsAsync(_controller, _context.ID, "ItemMessage", "ID", null);
        }

        /// <summary>
        /// Each save variant awaits TrySaveOrGetErrorMessageAsync: null means success and any other
        /// value is error text shown in a message box. Keys not listed do nothing.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            string errorHtml;
            switch (e.Tool.Key)
            {
                // On success the form closes; on failure it stays open.
                case "SAVE1":
                    errorHtml = await _controller.TrySaveOrGetErrorMessageAsync();
                    if (errorHtml != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, null); // reset cache, thereby forcing a save if user tries to close again
                        MessageBox.Show(errorHtml, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                        _form.Close();
                    break;

                // On success the change-tracking cache is cleared and the controller is
                // reinitialized with ID 0.
                case "SAVE2":
                    errorHtml = await _controller.TrySaveOrGetErrorMessageAsync();
                    if (errorHtml != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, true); // reset cache, forcing _saveAndNewRecord save
                        MessageBox.Show(errorHtml, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        _cardViewManager.changeTracking.ResetCache();
                        _context.ID = 0;
                        await _controller.InitializeAsync(this, _context);       // pass in context.ID=0 to create a new record
                    }
                    break;

                // On success the controller is reinitialized with _context unchanged, unlike
                // SAVE2, so the same ID is passed again.
                case "SAVE3":
                    errorHtml = await _controller.TrySaveOrGetErrorMessageAsync();
                    if (errorHtml != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, null); // reset cache, thereby forcing a save if user tries to close again
                        MessageBox.Show(errorHtml, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        _cardViewManager.changeTracking.ResetCache();
                        await _controller.InitializeAsync(this, _context);
                    }
                    break;

                // Refresh and the four navigation keys hand off to the controller with no extra
                // handling here.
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
    }
}
