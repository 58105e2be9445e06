/*
 * Builds the reason code detail form's controls in code, acts as the view model that
 * ReasonCodeDetailController reads and fills, and sends toolbar clicks to the controller's save
 * and navigation calls. The caller creates the manager with a card view manager and controller,
 * calls SetContext, then Initialize with the form. When the form loads, the controller is
 * initialized with this object and the context, and store groups are loaded for the context's ID.
 * The card view manager is shared throughout: it supplies the ribbon toolbar and the change
 * tracking that the date check buttons and save handlers update. Each nullable date is an editor
 * whose first left button is a check button: unchecked means no date.
 */
using System;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.APP.Forms.Helper;
using MELDADEX.Central.WinUI.Shared.Extensions;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// ReasonCodeDetailFormViewManager
    /// </summary>
    public sealed class ReasonCodeDetailFormViewManager : IViewManager<ReasonCodeDetailForm>, IReasonCodeDetailViewModel
    {
        /// <summary>
        /// Supplies the toolbar, change tracking and store group loading. It is initialized on the
        /// same form before any of its toolbar settings are changed.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        /// <summary>
        /// Loads, saves and navigates the record; it gets this object as its view model on form
        /// load and after a successful SAVE2 or SAVE3.
        /// </summary>
        private readonly ReasonCodeDetailController _controller;

        /// <summary>
        /// Assigned in Initialize; closed after a successful SAVE1.
        /// </summary>
        private ReasonCodeDetailForm _form;
        /// <summary>
        /// Set by SetContext and passed to the controller on every initialization; SAVE2 sets its
        /// ID to 0 before reinitializing.
        /// </summary>
        private DetailContext _context;

        #region Designer

        private UltraLabel _lblCode;
        private UltraLabel _lblDescription;
        private UltraLabel _lblType;
        private UltraLabel _lblStartDate;
        private UltraLabel _lblEndDate;
        private UltraTextEditor _txtCode;
        private UltraTextEditor _txtDescription;
        private UltraComboEditor _cmbType;
        private UltraDateTimeEditor _dteStartDate;
        private UltraDateTimeEditor _dteEndDate;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private UltraPanel ultraPanel1;
        private UltraPanel ultraPanel2;

        #endregion Designer

        #region IReasonCodeDetailViewModel Members

        string IReasonCodeDetailViewModel.Code
        {
            // The getter trims surrounding whitespace, so "  AB " reads back as "AB"; the setter
            // writes the value unchanged.
            get { return _txtCode.Text.Trim(); }
            set { _txtCode.Text = value; }
        }

        string IReasonCodeDetailViewModel.Description
        {
            get { return _txtDescription.Text.Trim(); }
            set { _txtDescription.Text = value; }
        }

        DateTime? IReasonCodeDetailViewModel.StartDate
        {
            // Returns null when the check button is unchecked or the date is before 1900; see
            // GetDateWithCheck.
            get { return GetDateWithCheck(_dteStartDate); }
            set { SetDateWithCheck(_dteStartDate, value); }
        }

        DateTime? IReasonCodeDetailViewModel.EndDate
        {
            get { return GetDateWithCheck(_dteEndDate); }
            set { SetDateWithCheck(_dteEndDate, value); }
        }

        IdAndName[] IReasonCodeDetailViewModel.Types
        {
            // Returns the array last bound as the combo's data source.
            get { return (IdAndName[])(_cmbType.DataSource); }
            set
            {
                _cmbType.DataSource = value;
                // Selects the first entry so the combo never starts with an empty selection after
                // the list is bound.
                _cmbType.SelectedIndex = 0;
            }
        }

        int IReasonCodeDetailViewModel.Type
        {
            // Reads the selected item's value, which is its Id because ValueMember is set to "Id"
            // in Initialize.
            get { return _cmbType.GetValue<int>(); }
            set { _cmbType.SetValue(value); }
        }

        /// <summary>
        /// Does nothing here: this form shows one record and has no list to select in.
        /// </summary>
        void IReasonCodeDetailViewModel.SelectRecordWithID(object recordId)
        {
        }

        #endregion IReasonCodeDetailViewModel Members

        /// <summary>
        /// ReasonCodeDetailFormViewManager
        /// </summary>
        /// <param name="cardViewManager"></param>
        /// <param name="controller"></param>
        public ReasonCodeDetailFormViewManager(BaseCardViewManager cardViewManager, ReasonCodeDetailController controller)
        {
            // Both dependencies are kept for the life of the manager; no controls exist until
            // Initialize runs.
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        #region Public Method

        /// <summary>
        /// Set Context
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public ReasonCodeDetailFormViewManager SetContext(DetailContext context)
        {
            // Returns this so the call can be chained. It must be called before the form loads,
            // because the load handler reads _context.ID.
            _context = context;
            return this;
        }

        #endregion Public Method

        #region IViewManager Members

        /// <summary>
        /// Creates and lays out every control, then wires the toolbar, date check buttons and form
        /// Load events. It must run once, before the form is shown, and after SetContext.
        /// </summary>
        public void Initialize(ReasonCodeDetailForm form, System.ComponentModel.IContainer container)
        {
            _form = form;
            // Must come first: the toolbar settings below use _cardViewManager.ToolBar, which this
            // call prepares on the same form.
            _cardViewManager.Initialize(form, container);

            _lblCode = new UltraLabel();
            _lblDescription = new UltraLabel();
            _lblType = new UltraLabel();
            _lblStartDate = new UltraLabel();
            _lblEndDate = new UltraLabel();
            _txtCode = new UltraTextEditor();
            _txtDescription = new UltraTextEditor();
            _cmbType = new UltraComboEditor();
            _dteStartDate = new UltraDateTimeEditor();
            _dteEndDate = new UltraDateTimeEditor();
            ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            // ultraPanel1 is declared but not created here; ultraPanel2 holds all the editors and
            // labels.
            ultraPanel2 = new UltraPanel();

            ((System.ComponentModel.ISupportInitialize)(_cardViewManager.ToolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraTabControl1)).BeginInit();
            // BeginInit and SuspendLayout batch the property changes below; the matching EndInit
            // and ResumeLayout calls at the end apply the layout once.
            ultraTabControl1.SuspendLayout();
            ultraTabPageControl1.SuspendLayout();
            ultraPanel2.ClientArea.SuspendLayout();
            ultraPanel2.SuspendLayout();
            _form.SuspendLayout();

            // 
            // _cardViewManager.ToolBar
            // 
            _cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            // These image properties take file names as strings rather than image objects.
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.Visible = true;
            // Customizing, docking on the bottom, left or right, floating and hiding are all
            // turned off, so the ribbon stays fixed at the top.
            _cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowFloating = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowHiding = DefaultableBoolean.False;
            // Every toolbar click goes through OnToolBarToolClick, which chooses the action by the
            // tool's Key.
            _cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;
            // 
            // ultraTabControl1
            // 
            ultraTabControl1.Controls.Add(ultraTabSharedControlsPage1);
            ultraTabControl1.Controls.Add(ultraTabPageControl1);
            ultraTabControl1.Dock = DockStyle.Fill;
            ultraTabControl1.Location = new System.Drawing.Point(12, 152);
            ultraTabControl1.Name = "ultraTabControl1";
            // The shared controls page sits at -10000,-10000, off screen, and is registered as the
            // tab control's shared page.
            ultraTabControl1.SharedControlsPage = ultraTabSharedControlsPage1;
            ultraTabControl1.Size = new System.Drawing.Size(503, 352);
            ultraTabControl1.TabIndex = 11;
            // The tab control has a single tab, captioned like the form, whose page holds
            // ultraPanel2.
            Infragistics.Win.UltraWinTabControl.UltraTab tab = new Infragistics.Win.UltraWinTabControl.UltraTab();
            tab.TabPage = ultraTabPageControl1;
            tab.Text = AppResource.SETUP_REASON_CODES;
            ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            tab});
            // 
            // ultraTabPageControl1
            // 
            ultraTabPageControl1.Controls.Add(ultraPanel2);
            ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
            ultraTabPageControl1.Name = "ultraTabPageControl1";
            ultraTabPageControl1.Size = new System.Drawing.Size(499, 326);
            // 
            // ultraTabSharedControlsPage1
            // 
            ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            ultraTabSharedControlsPage1.Size = new System.Drawing.Size(499, 326);
            // 
            // ultraPanel2
            // 
            ultraPanel2.Dock = DockStyle.Fill;
            ultraPanel2.Location = new System.Drawing.Point(0, 0);
            ultraPanel2.Name = "ultraPanel2";
            // The editors and labels are added to the panel first; each one's position and tab
            // order are set further down.
            ultraPanel2.ClientArea.Controls.Add(_txtCode);
            ultraPanel2.ClientArea.Controls.Add(_txtDescription);
            ultraPanel2.ClientArea.Controls.Add(_cmbType);
            ultraPanel2.ClientArea.Controls.Add(_dteStartDate);
            ultraPanel2.ClientArea.Controls.Add(_dteEndDate);
            ultraPanel2.ClientArea.Controls.Add(_lblCode);
            ultraPanel2.ClientArea.Controls.Add(_lblDescription);
            ultraPanel2.ClientArea.Controls.Add(_lblType);
            ultraPanel2.ClientArea.Controls.Add(_lblStartDate);
            ultraPanel2.ClientArea.Controls.Add(_lblEndDate);
            ultraPanel2.Size = new System.Drawing.Size(499, 326);
            ultraPanel2.TabIndex = 1;
            // 
            // lblCode
            // 
            _lblCode.Location = new System.Drawing.Point(19, 10);
            _lblCode.Name = "lblCode";
            _lblCode.Size = new System.Drawing.Size(107, 23);
            _lblCode.TabIndex = 0;
            _lblCode.Text = AppResource.COL_CAP_CODE + ":";
            // 
            // lblDescription
            // 
            _lblDescription.Location = new System.Drawing.Point(20, 40);
            _lblDescription.Name = "lblDescription";
            _lblDescription.Size = new System.Drawing.Size(106, 23);
            _lblDescription.TabIndex = 2;
            _lblDescription.Text = AppResource.FLD_ITEM_DESC + ":";
            // 
            // lblType
            // 
            _lblType.Location = new System.Drawing.Point(20, 70);
            _lblType.Name = "lblType";
            _lblType.Size = new System.Drawing.Size(106, 23);
            _lblType.TabIndex = 4;
            _lblType.Text = AppResource.COL_CAPTION_TYPE + ":";
            // 
            // lblStartDate
            // 
            _lblStartDate.Location = new System.Drawing.Point(20, 100);
            _lblStartDate.Name = "lblStartDate";
            _lblStartDate.Size = new System.Drawing.Size(106, 23);
            _lblStartDate.TabIndex = 6;
            _lblStartDate.Text = AppResource.LBL_START_DATE + ":";
            // 
            // lblEndDate
            // 
            _lblEndDate.Appearance.TextVAlignAsString = "Bottom";
            _lblEndDate.Location = new System.Drawing.Point(19, 120);
            _lblEndDate.Name = "lblEndDate";
            _lblEndDate.Size = new System.Drawing.Size(113, 27);
            _lblEndDate.TabIndex = 8;
            _lblEndDate.Text = AppResource.LBL_END_DATE + ":";
            // 
            // txtCode
            // 
            _txtCode.Location = new System.Drawing.Point(138, 10);
            // Limits typed input to 25 characters for the code; the description below allows 50.
            _txtCode.MaxLength = 25;
            _txtCode.Name = "txtCode";
            _txtCode.Size = new System.Drawing.Size(250, 21);
            _txtCode.TabIndex = 1;
            // 
            // txtDescription
            // 
            _txtDescription.Location = new System.Drawing.Point(138, 40);
            _txtDescription.MaxLength = 50;
            _txtDescription.Name = "txtDescription";
            _txtDescription.Size = new System.Drawing.Size(250, 21);
            _txtDescription.TabIndex = 3;
            // 
            // cmbType
            // 
            _cmbType.DropDownStyle = DropDownStyle.DropDownList;
            _cmbType.Location = new System.Drawing.Point(138, 70);
            _cmbType.Name = "cmbType";
            _cmbType.Size = new System.Drawing.Size(250, 21);
            _cmbType.TabIndex = 5;
            // "Id" and "Name" bind the combo to the IdAndName items: Name is shown and Id is the
            // value.
            _cmbType.ValueMember = "Id";
            _cmbType.DisplayMember = "Name";
            // 
            // dteStartDate
            // 
            StateEditorButton radioStartStateDateOption = new StateEditorButton();
            _dteStartDate.ButtonsLeft.Add(radioStartStateDateOption);
            _dteStartDate.Location = new System.Drawing.Point(138, 100);
            _dteStartDate.Name = "dteStartDate";
            // A blank prompt character shows empty mask positions as spaces.
            _dteStartDate.PromptChar = ' ';
            _dteStartDate.Size = new System.Drawing.Size(144, 21);
            _dteStartDate.TabIndex = 7;
            ((StateEditorButton)_dteStartDate.ButtonsLeft[0]).AfterCheckStateChanged += OnStartDateAfterCheckStateChanged;
            // 
            // dteEndDate
            // 
            StateEditorButton radioEndStateDateOption = new StateEditorButton();
            _dteEndDate.ButtonsLeft.Add(radioEndStateDateOption);
            // The end date editor sits at y 130, while its label is 27 tall and aligned to the
            // bottom, so the label's text lines up with the editor.
            _dteEndDate.Location = new System.Drawing.Point(138, 130);
            _dteEndDate.Name = "dteEndDate";
            _dteEndDate.PromptChar = ' ';
            _dteEndDate.Size = new System.Drawing.Size(144, 21);
            _dteEndDate.TabIndex = 9;
            ((StateEditorButton)_dteEndDate.ButtonsLeft[0]).AfterCheckStateChanged += OnEndDateAfterCheckStateChanged;
            // 
            // _form
            // 
            _form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            _form.AutoScaleMode = AutoScaleMode.Font;
            _form.BackColor = System.Drawing.SystemColors.Control;
            _form.ClientSize = new System.Drawing.Size(495, 362);
            _form.FormBorderStyle = FormBorderStyle.FixedSingle;
            _form.Icon = Resources.reason_code_2_161;
            _form.StartPosition = FormStartPosition.CenterScreen;
            _form.Name = "frmReasonCode";
            _form.Text = AppResource.SETUP_REASON_CODES;
            // The record is loaded only when the form's Load event fires, not in Initialize.
            _form.Load += OnFormLoadAsync;

            ((System.ComponentModel.ISupportInitialize)(_txtCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_txtDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_cmbType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_dteStartDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_dteEndDate)).EndInit();
            // The tab control, with every child already configured, is added to the form last.
            _form.Controls.Add(ultraTabControl1);

            ((System.ComponentModel.ISupportInitialize)(_cardViewManager.ToolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(ultraTabControl1)).EndInit();
            // Layout resumes without an immediate pass; the panel's client area then calls
            // PerformLayout once to place its children.
            ultraPanel2.ClientArea.ResumeLayout(false);
            ultraPanel2.ClientArea.PerformLayout();
            ultraPanel2.ResumeLayout(false);
            ultraTabControl1.ResumeLayout(false);
            ultraTabPageControl1.ResumeLayout(false);
            _form.ResumeLayout(false);
        }

        #endregion IViewManager Members

        #region Event

        private void OnStartDateAfterCheckStateChanged(object sender, EditorButtonEventArgs e)
        {
            // Both date editors share the handler below; each passes its own editor.
            OnDateControlAfterCheckStateChanged(e, _dteStartDate);
        }

        private void OnEndDateAfterCheckStateChanged(object sender, EditorButtonEventArgs e)
        {
            OnDateControlAfterCheckStateChanged(e, _dteEndDate);
        }

        /// <summary>
        /// Makes the editor editable when its check button is checked and read-only when it is
        /// unchecked, and marks the card as changed.
        /// </summary>
        private void OnDateControlAfterCheckStateChanged(EditorButtonEventArgs e, UltraDateTimeEditor date)
        {
            var ultdRadioEndOption = e.Button as StateEditorButton;
            
            // Leaves the editor alone if the event came from a button that is not a
            // StateEditorButton.
            if (ultdRadioEndOption == null)
            {
                return;
            }

            // ReadOnly still reflects the old check state. For example, checking a box that was
            // unchecked gives Checked true while ReadOnly is still true, so the values match and
            // the change is flagged.
            if (date.ReadOnly == ultdRadioEndOption.Checked)
            {
                _cardViewManager.changeTracking.HasChanges = true;
            }

            // The value is reset to the current time on every toggle, so a newly checked date
            // starts at now.
            date.Value = DateTime.Now;
            date.ReadOnly = !ultdRadioEndOption.Checked;
        }

        /// <summary>
        /// async void because it handles an event. The controller first fills the fields through
        /// the view model members, then store groups are loaded for the record's ID.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            await _controller.InitializeAsync(this, _context);
            // Runs after the controller's initialization; "ReasonCode" and "ID" are passed as
            // fixed strings along with the context ID.
            await _cardViewManager.InitialiseStoreGroupsAsync(_controller, _context.ID, "ReasonCode", "ID", null);
        }

        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            string validationMessage;
            // Keys not listed here are ignored.
            switch (e.Tool.Key)
            {
                // Save and close: the form closes only when no validation message comes back.
                case "SAVE1":
                    validationMessage = await _controller.TrySaveOrGetErrorMessageAsync();
                    if (validationMessage != null)
                    {
                        // On failure the save buttons are refreshed through change tracking before
                        // the error box is shown, and the form stays open.
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                        MessageBox.Show(validationMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        _form.Close();
                    }
                    break;

                // Save and continue: after a successful save, the cache is reset and the context
                // ID is set to 0 before the controller reinitializes, so it loads with ID 0
                // instead of the saved record.
                case "SAVE2":
                    validationMessage = await _controller.TrySaveOrGetErrorMessageAsync();
                    if (validationMessage != null)
                    {
                        // Unlike the other save keys, this one passes true as the second argument.
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, true);
                        MessageBox.Show(validationMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        _cardViewManager.changeTracking.ResetCache();
                        _context.ID = 0;
                        await _controller.InitializeAsync(this, _context);
                    }
                    break;

                // Save and stay: after a successful save, the cache is reset and the controller
                // reloads with the same context.
                case "SAVE3":
                    validationMessage = await _controller.TrySaveOrGetErrorMessageAsync();
                    if (validationMessage != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                        MessageBox.Show(validationMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        _cardViewManager.changeTracking.ResetCache();
                        await _controller.InitializeAsync(this, _context);
                    }
                    break;

                // Refresh and the four navigation keys each await one controller call and leave
                // the view updates to the controller.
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

        #endregion Event

        #region Private Method

        /// <summary>
        /// Sets the check button, the value and the read-only state together, so a null date shows
        /// as unchecked and read-only with the current time as its value. A real date is checked,
        /// set, then made editable.
        /// </summary>
        private static void SetDateWithCheck(UltraDateTimeEditor dtp, DateTime? date)
        {
            var chkDate = (StateEditorButton)dtp.ButtonsLeft[0];
            if (!date.HasValue)
            {
                chkDate.Checked = false;
                dtp.ReadOnly = true;
                // A value is still needed while the date is null; GetDateWithCheck ignores it
                // because the button is unchecked.
                dtp.Value = DateTime.Now;
            }
            else
            {
                chkDate.Checked = true;
                dtp.Value = Convert.ToDateTime(date);
                dtp.ReadOnly = false;
            }
        }

        /// <summary>
        /// Returns null when the check button is unchecked; otherwise returns the date with its
        /// time part dropped.
        /// </summary>
        private static DateTime? GetDateWithCheck(UltraDateTimeEditor dtp)
        {
            var chkDateStart = (StateEditorButton)dtp.ButtonsLeft[0];
            if (!chkDateStart.Checked) return null;

            // A value at 14:30 comes back as midnight of the same day.
            var startDate = Convert.ToDateTime(dtp.Value).Date;
            // Dates before 1900-01-01 are treated as empty and returned as null.
            if (startDate < new DateTime(1900, 1, 1)) return null;

            return startDate;
        }

        #endregion Private Method
    }
}
