/*
 * Builds and runs a detail window for one pay term. Initialize lays out a single tab with code,
 * name and inactive editors on the form it is given, and wires the shared card toolbar and the
 * form's Load event. On load, the controller fills the view through the IPayTermDetailViewModel
 * properties, which read and write those editors directly. Toolbar clicks are routed by tool key
 * to the controller's save, refresh and record-navigation methods. SetContext must be called
 * before the form loads, and Initialize before any property is used, because both paths
 * dereference the fields they set.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Serves as the form's builder and also as the view model the controller reads from and writes
    /// to, so the controller receives this same instance in InitializeAsync.
    /// </summary>
    public class PayTermDetailFormViewManager : IViewManager<PayTermDetailForm>, IPayTermDetailViewModel
    {
        private readonly PayTermsDetailController _controller;
        /// <summary>
        /// Shared card logic that owns the toolbar and store-group setup; this class only
        /// configures it and reacts to its clicks.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;

        private PayTermDetailForm _form;
        /// <summary>
        /// Set by SetContext. It is read on load and by the save toolbar actions, and SAVE2 changes
        /// its ID in place.
        /// </summary>
        private DetailContext _context;
        private UltraTextEditor txtCode;
        private UltraTextEditor txtName;
        private UltraCheckEditor chkInactice;
        private List<UltraCheckEditor> privilegeCheckBoxes = new List<UltraCheckEditor>();

        public PayTermDetailFormViewManager(BaseCardViewManager cardViewManager,
                                            PayTermsDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        /// <summary>
        /// Code, Name and Inactive pass straight through to the editors built in Initialize, so
        /// they throw a NullReferenceException if used before Initialize has run.
        /// </summary>
        public string Code { get => txtCode.Text; set => txtCode.Text = value; }
        public string Name { get => txtName.Text; set => txtName.Text = value; }
        public bool Inactive { get => chkInactice.Checked; set => chkInactice.Checked = value; }
        /// <summary>
        /// ExtCode has no editor behind it; it just holds whatever value the controller assigns or
        /// reads.
        /// </summary>
        public string ExtCode { get; set; }

        /// <summary>
        /// Stores the context without checking it and returns this so the call can be chained, for
        /// example before Initialize.
        /// </summary>
        public PayTermDetailFormViewManager SetContext(DetailContext context)
        {
            _context = context;
            return this;
        }

        /// <summary>
        /// The card view manager is initialized first, and only after that is its ToolBar
        /// configured here. All child controls are created before layout is suspended, so they can
        /// be set up and added without repeated re-layout.
        /// </summary>
        public void Initialize(PayTermDetailForm form, IContainer container)
        {
            _form = form;
            _cardViewManager.Initialize(form, container);

            var ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            var tcDetails = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            var ultraPanel1 = new Infragistics.Win.Misc.UltraPanel();
            var ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            var ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            txtCode = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            chkInactice = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();

            // Layout stays suspended on the form and its containers until the ResumeLayout calls
            // at the end of the method, so the many size and position changes below are applied in
            // one pass.
            _form.SuspendLayout();
            tcDetails.SuspendLayout();
            ultraTabSharedControlsPage1.SuspendLayout();
            ultraTabPageControl1.SuspendLayout();
            ultraPanel1.ClientArea.SuspendLayout();
            ultraPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_cardViewManager.ToolBar)).BeginInit();
            // The ribbon settings are applied between BeginInit and EndInit on the toolbar: the
            // ribbon is shown, and customizing, docking to the bottom, left or right, floating and
            // hiding are all turned off.
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = new Infragistics.Win.Appearance
            {
                Image = "SelneRia_Large 32.ico"
            };
            _cardViewManager.ToolBar.Ribbon.Visible = true;
            _cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            // Each call to Initialize adds another handler, so calling it twice on the same
            // toolbar would run every tool action twice.
            _cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;
            ((System.ComponentModel.ISupportInitialize)(_cardViewManager.ToolBar)).EndInit();

            ((System.ComponentModel.ISupportInitialize)(tcDetails)).BeginInit();
            tcDetails.Dock = DockStyle.Fill;
            tcDetails.Controls.Add(ultraTabSharedControlsPage1);
            tcDetails.Controls.Add(ultraTabPageControl1);
            tcDetails.Name = "ultraTabControl1";
            tcDetails.SharedControlsPage = ultraTabSharedControlsPage1;
            tcDetails.TabIndex = 11;
            ((System.ComponentModel.ISupportInitialize)(tcDetails)).EndInit();
            ultraTab1.TabPage = ultraTabPageControl1;
            ultraTab1.Text = AppResource.LBL_GENERAL;
            tcDetails.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] { ultraTab1 });
            // The shared-controls page holds controls common to all tabs and has none here. It is
            // placed far off-screen so it never shows over the real tab page.
            ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabSharedControlsPage1.Size = new System.Drawing.Size(381, 210);
            ultraTabPageControl1.Controls.Add(ultraPanel1);
            ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
            ultraTabPageControl1.Size = new System.Drawing.Size(381, 210);

            // Rows are stacked by adding lblHeight plus gap to top before each label after the
            // first. With 21 and 6, the code row sits at 12, the name row at 39 and the inactive
            // row at 66.
            int lblHeight = 21;
            int top = 12;
            int gap = 6;

            ultraPanel1.ClientArea.Controls.Add(txtCode);
            ultraPanel1.ClientArea.Controls.Add(txtName);
            ultraPanel1.ClientArea.Controls.Add(chkInactice);
            ultraPanel1.ClientArea.Controls.Add(new UltraLabel()
            {
                Location = new System.Drawing.Point(6, top),
                Size = new System.Drawing.Size(81, lblHeight),
                Text = $"{AppResource.REC_USER_CODE}:"
            });
            ((System.ComponentModel.ISupportInitialize)(txtCode)).BeginInit();
            txtCode.Location = new System.Drawing.Point(102, top);
            txtCode.Name = "txtCode";
            txtCode.Size = new System.Drawing.Size(260, lblHeight);
            // The code editor forces upper case as the user types and accepts at most 20
            // characters; the name editor below accepts at most 50.
            txtCode.CharacterCasing = CharacterCasing.Upper;
            txtCode.TabIndex = 1;
            txtCode.MaxLength = 20;
            ((System.ComponentModel.ISupportInitialize)(txtCode)).EndInit();
            // The top += inside this label's Location moves the row down, and the matching editor
            // then reuses that updated top so label and editor line up.
            ultraPanel1.ClientArea.Controls.Add(new UltraLabel()
            {
                Location = new System.Drawing.Point(6, top += lblHeight + gap),
                Size = new System.Drawing.Size(81, lblHeight),
                Text = $"{AppResource.REC_USER_NAME}:"
            });
            ((System.ComponentModel.ISupportInitialize)(txtName)).BeginInit();
            txtName.Location = new System.Drawing.Point(102, top);
            txtName.Name = "txtName";
            txtName.Size = new System.Drawing.Size(260, lblHeight);
            txtName.TabIndex = 2;
            txtName.MaxLength = 50;
            ((System.ComponentModel.ISupportInitialize)(txtName)).EndInit();
            ultraPanel1.ClientArea.Controls.Add(new UltraLabel()
            {
                Location = new System.Drawing.Point(6, top += lblHeight + gap),
                Size = new System.Drawing.Size(81, lblHeight),
                Text = $"{AppResource.CARD_COLUMN_INACTIVE}"
            });
            ((System.ComponentModel.ISupportInitialize)(chkInactice)).BeginInit();
            chkInactice.Location = new System.Drawing.Point(102, top);
            chkInactice.Name = "chkInactive";
            chkInactice.Size = new System.Drawing.Size(260, lblHeight);
            chkInactice.TabIndex = 3;
            ((System.ComponentModel.ISupportInitialize)(chkInactice)).EndInit();

            ultraPanel1.Dock = DockStyle.Fill;
            ultraPanel1.Name = "ultraPanel1";
            // The tab control fills the form, and the panel fills the single General tab page. The
            // fixed border and centered start keep the window at 389 by 380 client pixels.
            _form.Controls.Add(tcDetails);
            _form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            _form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            _form.ClientSize = new System.Drawing.Size(389, 380);
            _form.Name = "frmPayTerm";
            _form.Text = AppResource.FRM_PAY_TERMS;
            _form.StartPosition = FormStartPosition.CenterScreen;
            _form.FormBorderStyle = FormBorderStyle.FixedSingle;
            // Data loading is deferred to the Load event, so the controls above exist before the
            // controller writes into them.
            _form.Load += OnFormLoadAsync;
            // The icon is created from a handle taken from the bitmap resource.
            _form.Icon = System.Drawing.Icon.FromHandle(Resources.Payment_Terms.GetHicon());

            ultraPanel1.ClientArea.ResumeLayout(false);
            ultraPanel1.ResumeLayout(false);
            tcDetails.ResumeLayout(false);
            ultraTabSharedControlsPage1.ResumeLayout(false);
            ultraTabPageControl1.ResumeLayout(false);
            _form.ResumeLayout(false);
        }

        /// <summary>
        /// The two steps are awaited in order, so store groups are set up only after the controller
        /// has filled the view. The ID, table name "POA_PayTerm" and key column "ID" are passed to
        /// the card view manager. Being async void, any exception here is not returned to the
        /// caller of Load.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            await _controller.InitializeAsync(this, _context);
            await _cardViewManager.InitialiseStoreGroupsAsync(_controller, _context.ID, "POA_PayTerm", "ID", null);
        }

        /// <summary>
        /// Dispatches on the clicked tool's key; keys not listed below fall through the switch and
        /// do nothing.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            string error;

            switch (e.Tool.Key)
            {
                // Saves and closes. A non-null error string means the save did not go through: it
                // is shown in a message box and the form stays open with the user's input intact.
                case "SAVE1":
                    {
                        error = await _controller.TrySaveOrGetErrorMessageAsync();

                        if (error != null)
                        {
                            MessageBox.Show(error,
                                            CentralResource.LBL_CENTRAL_OPR_MANAGER,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                            return;
                        }

                        _form.Close();
                        break;
                    }

                // Saves, then sets the shared context's ID to 0 and re-runs controller
                // initialization, so the form is refilled for ID 0 instead of the record just
                // saved. Because _context is changed in place, later actions also see ID 0.
                case "SAVE2":
                    {
                        error = await _controller.TrySaveOrGetErrorMessageAsync();

                        if (error != null)
                        {
                            MessageBox.Show(error,
                                            CentralResource.LBL_CENTRAL_OPR_MANAGER,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                            return;
                        }

                        _context.ID = 0;
                        await _controller.InitializeAsync(this, _context);
                        break;
                    }

                // Saves, then re-runs initialization with the context unchanged, so the form is
                // reloaded for the same ID.
                case "SAVE3":
                    {
                        error = await _controller.TrySaveOrGetErrorMessageAsync();

                        if (error != null)
                        {
                            MessageBox.Show(error,
                                            CentralResource.LBL_CENTRAL_OPR_MANAGER,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                            return;
                        }

                        await _controller.InitializeAsync(this, _context);
                        break;
                    }

                // Reloading and navigating to the first, last, previous or next record are handled
                // entirely by the controller, which updates the view through this object's
                // properties.
                case "Refresh":
                    {
                        await _controller.RefreshDataAsync();
                        break;
                    }

                case "PREV":
                    {
                        await _controller.PrevAsync();
                        break;
                    }

                case "NEXT":
                    {
                        await _controller.NextAsync();
                        break;
                    }

                case "FIRST":
                    {
                        await _controller.FirstAsync();
                        break;
                    }

                case "LAST":
                    {
                        await _controller.LastAsync();
                        break;
                    }
            }
        }
    }
}
