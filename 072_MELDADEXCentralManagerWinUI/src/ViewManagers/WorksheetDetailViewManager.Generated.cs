/*
 * Builds the whole worksheet detail window in code. Initialize keeps the supplied form, creates
 * its tab control, grids, editors, labels and buttons, sets where they sit and how they look and
 * behave, and nests them into four tab pages, a split container and a bottom button panel. It also
 * subscribes this class's handlers to the form, tab, button, combo and grid events. All of that
 * happens between SuspendLayout/BeginInit calls near the top and the matching ResumeLayout/EndInit
 * calls at the bottom, so layout and control initialisation finish once, after every property is
 * set. The control fields are assigned only here, so other members that use them need Initialize
 * to have run first.
 */
using System;
using System.Collections.Generic;
using MELDADEX.Central.Manager.ViewModels;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using System.Windows.Forms;
using MELDADEX.Central.Manager.WinUI.Forms;
using System.Drawing;
using Infragistics.Win.UltraWinSchedule;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed partial class WorksheetDetailViewManager : Central.Manager.WinBase.IViewManager<WorksheetDetailForm>, IWorksheetDetailViewModel, IWorksheetItemsSalesTax, IEntityPickerViewModel, IWorksheetPODetailViewModel
    {
        #region Initialize (View)

        /// <summary>
        /// Each call creates a fresh set of controls, adds them to form and subscribes every
        /// handler again. Calling it once per form therefore keeps one set of controls and one
        /// subscription per event. The form's own layout is suspended for the whole body and
        /// resumed at the very end, so nothing is laid out while the pages are half built.
        /// </summary>
        public void Initialize(WorksheetDetailForm form, System.ComponentModel.IContainer container)
        {
            // _form is stored before anything else because the later steps configure the window
            // through this._form and attach the Load and Shown handlers to it. form and _form
            // refer to the same object for the rest of the method, and both names are used below.
            _form = form;

            #region Designer Generated code start
            // Only the General and History tabs are locals. ultraTab2Contents and
            // ultraTab4Charges, used further down, are members of the class rather than locals, so
            // other members can reach the Contents and Charges tabs directly after this method has
            // run.
            UltraTab ultraTab1 = new UltraTab();
            UltraTab ultraTab3 = new UltraTab();
            // The Appearance objects are created up front and filled in just before the grid that
            // uses them. Many are assigned to two grids: the set from appearance1 to appearance13
            // goes to both the stores grid and the GMROI grid, and appearance28 to appearance38 go
            // to both the contents grid and the charges grid.
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            // Every control field is instantiated before any property is set. This lets the
            // Controls.Add calls in each container's section refer to controls whose own settings
            // only come later in the method, for example page 1 adding _btnStores long before the
            // button's location and text are set.
            this._ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._lblNotes = new Infragistics.Win.Misc.UltraLabel();
            this._lblEffectiveDate = new Infragistics.Win.Misc.UltraLabel();
            this._lblStatus = new Infragistics.Win.Misc.UltraLabel();
            this._lblReference = new Infragistics.Win.Misc.UltraLabel();
            this._lblStyle = new Infragistics.Win.Misc.UltraLabel();
            this._lblTitle = new Infragistics.Win.Misc.UltraLabel();
            this._ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this._tabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this._ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this._pnlBottomPanel = new Infragistics.Win.Misc.UltraPanel();
            this._btnOk = new Infragistics.Win.Misc.UltraButton();
            this._btnCancel = new Infragistics.Win.Misc.UltraButton();
            this._btnHelp = new Infragistics.Win.Misc.UltraButton();
            this._btnAcknoledge = new Infragistics.Win.Misc.UltraButton();
            this._btnApprove = new Infragistics.Win.Misc.UltraButton();
            this._txtNotes = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._txtTitle = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._txtStyle = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._txtReference = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._txtStatus = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._lblStores = new Infragistics.Win.Misc.UltraLabel();
            this._grdStores = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this._dteEffectiveDate = new Infragistics.Win.UltraWinSchedule.UltraCalendarCombo();
            this._dteEffectiveTime = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this._btnStores = new Infragistics.Win.Misc.UltraButton();
            this._lblContents = new Infragistics.Win.Misc.UltraLabel();
            this._grdContents = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this._grdCharges = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this._btnAddRow = new Infragistics.Win.Misc.UltraButton();
            this._btnDeleteRow = new Infragistics.Win.Misc.UltraButton();
            this._btnAddChargeRow = new Infragistics.Win.Misc.UltraButton();
            this._btnDeleteChargeRow = new Infragistics.Win.Misc.UltraButton();
            this._btnFormula = new Infragistics.Win.Misc.UltraButton();
            this._grdHistory = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this._spcWkshDetails = new System.Windows.Forms.SplitContainer();
            this._pnlGMROI = new Infragistics.Win.Misc.UltraPanel();
            this._grdGMROI = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this._cmbGMROI = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this._lblGMROIDetails = new Infragistics.Win.Misc.UltraLabel();
            // The four value list items stay local because only the GMROI combo holds them once
            // AddRange has run. Their values and captions are filled in within the combo's
            // section.
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
            this._btnShowHideGMROI = new Infragistics.Win.Misc.UltraButton();
            // Layout is suspended on the containers and BeginInit is called on the
            // ISupportInitialize controls before any property is touched. This stops each control
            // from re-laying out or applying settings piecemeal while dozens of properties change.
            // The matching ResumeLayout and EndInit calls are made near the end of the method,
            // once everything is configured.
            this._pnlGMROI.ClientArea.SuspendLayout();
            this._pnlGMROI.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._grdGMROI)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmbGMROI)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._spcWkshDetails)).BeginInit();
            // The split container is both in BeginInit (above) and layout-suspended, so setting
            // its Size, SplitterDistance and Panel2Collapsed below does not trigger intermediate
            // resizing of the contents grid and GMROI panel it holds.
            this._spcWkshDetails.SuspendLayout();
            this._ultraTabPageControl1.SuspendLayout();
            this._ultraTabPageControl2.SuspendLayout();
            this._ultraTabPageControl3.SuspendLayout();
            this._ultraTabPageControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._tabControl1)).BeginInit();
            this._tabControl1.SuspendLayout();
            this._pnlBottomPanel.ClientArea.SuspendLayout();
            this._pnlBottomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtReference)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._grdStores)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dteEffectiveDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dteEffectiveTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._grdContents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._grdCharges)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._grdHistory)).BeginInit();
            // The form itself is suspended last, so its own layout waits for the final
            // ResumeLayout(false) at the bottom of the method, after all child containers have
            // been resumed.
            form.SuspendLayout();
            // 
            // _ultraTabPageControl1
            // 
            this._ultraTabPageControl1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._ultraTabPageControl1.Controls.Add(this._btnStores);
            this._ultraTabPageControl1.Controls.Add(this._dteEffectiveDate);
            this._ultraTabPageControl1.Controls.Add(this._dteEffectiveTime);
            this._ultraTabPageControl1.Controls.Add(this._grdStores);
            this._ultraTabPageControl1.Controls.Add(this._lblStores);
            this._ultraTabPageControl1.Controls.Add(this._txtStatus);
            this._ultraTabPageControl1.Controls.Add(this._txtReference);
            this._ultraTabPageControl1.Controls.Add(this._txtStyle);
            this._ultraTabPageControl1.Controls.Add(this._txtTitle);
            this._ultraTabPageControl1.Controls.Add(this._txtNotes);
            this._ultraTabPageControl1.Controls.Add(this._lblNotes);
            this._ultraTabPageControl1.Controls.Add(this._lblEffectiveDate);
            this._ultraTabPageControl1.Controls.Add(this._lblStatus);
            this._ultraTabPageControl1.Controls.Add(this._lblReference);
            this._ultraTabPageControl1.Controls.Add(this._lblStyle);
            this._ultraTabPageControl1.Controls.Add(this._lblTitle);
            // Pages 1 and 3 and the shared controls page are given the location (-10000, -10000),
            // while pages 2 and 4 get (1, 23). These are only starting coordinates; the tab
            // control owns the pages once they are added to it below.
            this._ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this._ultraTabPageControl1.Name = "ultraTabPageControl1";
            // Height is a member of this class, not a literal. The same value sizes all four tab
            // pages, the shared page and the tab control, so they stay the same height. The pages'
            // width of 900 fits inside the tab control's width of 904.
            this._ultraTabPageControl1.Size = new System.Drawing.Size(900, Height);
            // 
            // _lblGMROIDetails
            // 
            this._lblGMROIDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            // The GMROI details caption uses a bold 9 point Microsoft Sans Serif font. The final
            // byte argument of 0 is the GDI character set passed to the Font constructor.
            this._lblGMROIDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // It sits at y 310, the same row as the add, delete and formula buttons on the
            // Contents page. It is anchored bottom-right, so it moves with the lower right corner
            // when the page grows.
            this._lblGMROIDetails.Location = new System.Drawing.Point(638, 310);
            this._lblGMROIDetails.Name = "lblGMROIDetails";
            this._lblGMROIDetails.Size = new System.Drawing.Size(212, 18);
            this._lblGMROIDetails.TabIndex = 40;
            this._lblGMROIDetails.Text = "Last 3 PO/ITI generated";
            // Both this caption and _btnShowHideGMROI start hidden, matching the GMROI panel,
            // which starts collapsed inside the split container.
            this._lblGMROIDetails.Visible = false;
            // 
            // _lblNotes
            // 
            this._lblNotes.Location = new System.Drawing.Point(12, 108);
            this._lblNotes.Name = "_lblNotes";
            this._lblNotes.Padding = new System.Drawing.Size(4, 4);
            this._lblNotes.Size = new System.Drawing.Size(61, 23);
            this._lblNotes.TabIndex = 5;
            // Label captions are taken from the AppResource and CentralResource string classes
            // rather than literals. The caption keys are used as they stand, even where a key
            // carries another screen's prefix.
            this._lblNotes.Text = MELDADEX.APP.Resources.AppResource.CUST_LBL_NOTES;
            this._lblNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // _lblEffectiveDate
            // 
            this._lblEffectiveDate.Location = new System.Drawing.Point(450, 49);
            this._lblEffectiveDate.Name = "_lblEffectiveDate";
            this._lblEffectiveDate.Padding = new System.Drawing.Size(4, 4);
            this._lblEffectiveDate.Size = new System.Drawing.Size(107, 23);
            // Labels take TabIndex 0 to 5 and the editors 6 onward. Because labels do not take
            // focus, keyboard tabbing on the page effectively starts at the editors.
            this._lblEffectiveDate.TabIndex = 4;
            this._lblEffectiveDate.Text = MELDADEX.APP.Resources.CentralResource.LBL_EFFECTIVE_DATETIME;
            this._lblEffectiveDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // _lblStatus
            // 
            this._lblStatus.Location = new System.Drawing.Point(450, 20);
            this._lblStatus.Name = "_lblStatus";
            this._lblStatus.Padding = new System.Drawing.Size(4, 4);
            this._lblStatus.Size = new System.Drawing.Size(53, 23);
            this._lblStatus.TabIndex = 3;
            this._lblStatus.Text = MELDADEX.APP.Resources.AppResource.LBL_STATUS;
            this._lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // _lblReference
            // 
            this._lblReference.Location = new System.Drawing.Point(10, 78);
            this._lblReference.Name = "_lblReference";
            this._lblReference.Padding = new System.Drawing.Size(4, 4);
            this._lblReference.Size = new System.Drawing.Size(76, 23);
            this._lblReference.TabIndex = 2;
            this._lblReference.Text = MELDADEX.APP.Resources.AppResource.COL_REF;
            this._lblReference.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // _lblStyle
            // 
            this._lblStyle.Location = new System.Drawing.Point(11, 49);
            this._lblStyle.Name = "_lblStyle";
            this._lblStyle.Padding = new System.Drawing.Size(4, 4);
            this._lblStyle.Size = new System.Drawing.Size(61, 23);
            this._lblStyle.TabIndex = 1;
            this._lblStyle.Text = MELDADEX.APP.Resources.AppResource.LBL_STYLE;
            this._lblStyle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // _lblTitle
            // 
            this._lblTitle.Location = new System.Drawing.Point(11, 20);
            this._lblTitle.Name = "_lblTitle";
            this._lblTitle.Padding = new System.Drawing.Size(4, 4);
            this._lblTitle.Size = new System.Drawing.Size(62, 23);
            this._lblTitle.TabIndex = 0;
            this._lblTitle.Text = MELDADEX.APP.Resources.AppResource.RECEIPTFORMAT_LBL_TITLE;
            this._lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // _ultraTabPageControl2
            // 
            this._ultraTabPageControl2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._ultraTabPageControl2.Controls.Add(this._btnFormula);
            this._ultraTabPageControl2.Controls.Add(this._btnDeleteRow);
            this._ultraTabPageControl2.Controls.Add(this._btnAddRow);
            this._ultraTabPageControl2.Controls.Add(this._spcWkshDetails);
            this._ultraTabPageControl2.Controls.Add(this._lblContents);
            this._ultraTabPageControl2.Controls.Add(this._lblGMROIDetails);
            this._ultraTabPageControl2.Controls.Add(this._btnShowHideGMROI);
            this._ultraTabPageControl2.Location = new System.Drawing.Point(1, 23);
            this._ultraTabPageControl2.Name = "ultraTabPageControl2";
            this._ultraTabPageControl2.Size = new System.Drawing.Size(900, Height);
            // 
            // _spcWkshDetails
            // 
            this._spcWkshDetails.Location = new System.Drawing.Point(210, 110);
            this._spcWkshDetails.Name = "spcWkshDetails";
            // Panel2MinSize keeps the GMROI side of the split at least 25 pixels wide whenever it
            // is expanded.
            this._spcWkshDetails.Panel2MinSize = 25;
            // 
            // _spcWkshDetails.Panel1
            // 
            this._spcWkshDetails.Panel1.Controls.Add(this._grdContents);
            // 
            // _spcWkshDetails.Panel2
            // 
            this._spcWkshDetails.Panel2.Controls.Add(this._pnlGMROI);
            // Starting at y 25 places the split container under the contents label, which sits at
            // (4, 4).
            this._spcWkshDetails.Location = new System.Drawing.Point(4, 25);
            // IsSplitterFixed stops the user from dragging the divider. The split stays at
            // SplitterDistance unless code changes it.
            this._spcWkshDetails.IsSplitterFixed = true;
            // The size is derived from page 2, whose Size was set earlier in this method. That
            // order matters: computed before it, Width and Height would still hold the page's
            // default size. For example, a Height of 360 gives 900 - 10 = 890 by 360 - 55 = 305.
            this._spcWkshDetails.Size = new System.Drawing.Size(this._ultraTabPageControl2.Width - 10, this._ultraTabPageControl2.Height - 55);
            // Anchored on all four sides, the split container grows and shrinks with the Contents
            // page, and so do the grid and panel docked inside it.
            this._spcWkshDetails.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
            this._spcWkshDetails.TabIndex = 0;
            // With the 890-pixel width computed above, the left panel is 625 wide. After the
            // default 4-pixel splitter, 890 - 625 - 4 = 261 pixels are left for the GMROI panel,
            // close to the panel's design width of 248.
            this._spcWkshDetails.SplitterDistance = 625;
            // The GMROI side starts collapsed, so the contents grid takes the whole width of the
            // split container until Panel2 is shown again.
            this._spcWkshDetails.Panel2Collapsed = true;

            // 
            // _ultraTabPageControl3
            // 
            this._ultraTabPageControl3.Controls.Add(this._grdHistory);
            this._ultraTabPageControl3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this._ultraTabPageControl3.Name = "ultraTabPageControl3";
            this._ultraTabPageControl3.Size = new System.Drawing.Size(900, Height);
            // 
            // _ultraTabPageControl4
            // 
            this._ultraTabPageControl4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._ultraTabPageControl4.Controls.Add(this._grdCharges);
            this._ultraTabPageControl4.Controls.Add(this._btnDeleteChargeRow);
            this._ultraTabPageControl4.Controls.Add(this._btnAddChargeRow);
            this._ultraTabPageControl4.Location = new System.Drawing.Point(1, 23);
            this._ultraTabPageControl4.Name = "ultraTabPageControl4";
            this._ultraTabPageControl4.Size = new System.Drawing.Size(900, Height);
            // 
            // _tabControl1
            // 
            this._tabControl1.Controls.Add(this._ultraTabSharedControlsPage1);
            this._tabControl1.Controls.Add(this._ultraTabPageControl1);
            this._tabControl1.Controls.Add(this._ultraTabPageControl2);
            this._tabControl1.Controls.Add(this._ultraTabPageControl4);
            this._tabControl1.Controls.Add(this._ultraTabPageControl3);
            this._tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this._tabControl1.Location = new System.Drawing.Point(0, 0);
            this._tabControl1.Name = "ultraTabControl1";
            this._tabControl1.SharedControlsPage = this._ultraTabSharedControlsPage1;
            // The tab control is 904 wide, the full client width of the form, and uses the same
            // Height member as its pages.
            this._tabControl1.Size = new System.Drawing.Size(904, Height);
            this._tabControl1.TabIndex = 0;
            this._tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))); 
            // The client area of the tab control gets a light grey background (RGB 238, 238, 238)
            // and a darker grey 3D border base (112, 112, 112).
            Infragistics.Win.Appearance appearanceTabControlClientArea = new Infragistics.Win.Appearance();
            appearanceTabControlClientArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            appearanceTabControlClientArea.BorderColor3DBase = System.Drawing.Color.FromArgb(((int)(((byte)(112)))), ((int)(((byte)(112)))), ((int)(((byte)(112)))));
            appearanceTabControlClientArea.BackColorAlpha = Infragistics.Win.Alpha.Default;
            this._tabControl1.ClientAreaAppearance = appearanceTabControlClientArea;
            // With OS themes turned off, the tab control draws with the Appearance set just above
            // instead of the operating-system theme.
            this._tabControl1.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // Each UltraTab ties a page to a caption and a Key. The keys "General", "Contents",
            // "Charges" and "History" are fixed strings, so tabs can be looked up by key whatever
            // language the captions are in.
            ultraTab1.TabPage = this._ultraTabPageControl1;
            ultraTab1.Text = MELDADEX.APP.Resources.AppResource.LBL_GENERAL;
            ultraTab1.Key = "General"; 
            ultraTab2Contents.TabPage = this._ultraTabPageControl2;
            ultraTab2Contents.Text = MELDADEX.APP.Resources.CentralResource.LBL_CONTENTS;
            ultraTab2Contents.Key = "Contents";
            ultraTab4Charges.TabPage = this._ultraTabPageControl4;
            // The Charges caption is the literal "Charges". Unlike the other three tab captions,
            // it does not come from a resource class.
            ultraTab4Charges.Text = "Charges";
            ultraTab4Charges.Key = "Charges";
            ultraTab3.TabPage = this._ultraTabPageControl3;
            ultraTab3.Text = MELDADEX.APP.Resources.AppResource.LBL_HISTORY;
            ultraTab3.Key = "History";
            // AddRange fixes the order in which the tabs appear: General, Contents, Charges,
            // History.
            this._tabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {ultraTab1, ultraTab2Contents, ultraTab4Charges, ultraTab3});
            // The selection handler is attached only after the tabs exist, so it is not subscribed
            // while the tab collection is being filled.
            this._tabControl1.SelectedTabChanged += new SelectedTabChangedEventHandler(OnSelectedTabChanged);
            // 
            // _ultraTabSharedControlsPage1
            // 
            this._ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this._ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this._ultraTabSharedControlsPage1.Size = new System.Drawing.Size(900, Height);
            this._ultraTabSharedControlsPage1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._ultraTabSharedControlsPage1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // _pnlBottomPanel
            // 
            // 
            // _pnlBottomPanel.ClientArea
            // 
            this._pnlBottomPanel.ClientArea.Controls.Add(this._btnOk);
            this._pnlBottomPanel.ClientArea.Controls.Add(this._btnCancel);
            this._pnlBottomPanel.ClientArea.Controls.Add(this._btnHelp);
            this._pnlBottomPanel.ClientArea.Controls.Add(this._btnAcknoledge);
            this._pnlBottomPanel.ClientArea.Controls.Add(this._btnApprove);
            this._pnlBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            // The panel is docked to the bottom and is 44 high. Its y of 337 plus 44 equals the
            // form's client height of 381.
            this._pnlBottomPanel.Location = new System.Drawing.Point(0, 337);
            this._pnlBottomPanel.Name = "ultraPanel1";
            this._pnlBottomPanel.Size = new System.Drawing.Size(904, 44);
            this._pnlBottomPanel.TabIndex = 1;
            // 
            // _btnOk
            // 
            this._btnOk.Location = new System.Drawing.Point(655, 9);
            this._btnOk.Name = "_btnOk";
            this._btnOk.Size = new System.Drawing.Size(75, 23);
            // Tab indices count down from Ok (4) to Approve (0), so the Tab key moves left to
            // right along the panel: Approve, Acknowledge, Help, Cancel, Ok. While a button is
            // disabled it is skipped.
            this._btnOk.TabIndex = 4;
            this._btnOk.Text = MELDADEX.APP.Resources.AppResource.BTN_OK;
            // Ok and Cancel are wired to this class's OnOkClick and OnCancelClick handlers.
            this._btnOk.Click += new System.EventHandler(this.OnOkClick);
            this._btnOk.Anchor = AnchorStyles.Right;
            // 
            // _btnCancel
            // 
            this._btnCancel.Location = new System.Drawing.Point(736, 9);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 3;
            this._btnCancel.Text = MELDADEX.APP.Resources.AppResource.CMD_CANCEL;
            this._btnCancel.Click += new System.EventHandler(this.OnCancelClick);
            this._btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            // 
            // _btnHelp
            // 
            this._btnHelp.Location = new System.Drawing.Point(817, 9);
            this._btnHelp.Name = "_btnHelp";
            this._btnHelp.Size = new System.Drawing.Size(75, 23);
            this._btnHelp.TabIndex = 2;
            this._btnHelp.Text = MELDADEX.APP.Resources.AppResource.CMD_HELP;
            // Help starts disabled.
            this._btnHelp.Enabled = false;
            this._btnHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            // 
            // _btnAcknoledge
            // 
            this._btnAcknoledge.Location = new System.Drawing.Point(102, 9);
            this._btnAcknoledge.Name = "_btnAcknoledge";
            this._btnAcknoledge.Size = new System.Drawing.Size(90, 23);
            this._btnAcknoledge.TabIndex = 1;
            this._btnAcknoledge.Text = MELDADEX.APP.Resources.CentralResource.LBL_ACKNOWLEDGE;
            // Acknowledge starts disabled.
            this._btnAcknoledge.Enabled = false;
            this._btnAcknoledge.Anchor = AnchorStyles.Left;
            // 
            // _btnApprove
            // 
            this._btnApprove.Location = new System.Drawing.Point(12, 9);
            this._btnApprove.Name = "_btnApprove";
            this._btnApprove.Size = new System.Drawing.Size(75, 23);
            this._btnApprove.TabIndex = 0;
            this._btnApprove.Text = MELDADEX.APP.Resources.CentralResource.LBL_APPROVE;
            // Approve is enabled from the start and wired to OnButtonApproveClick.
            this._btnApprove.Click += new System.EventHandler(this.OnButtonApproveClick);
            this._btnApprove.Anchor = AnchorStyles.Left;
            // 
            // _txtNotes
            // 
            this._txtNotes.Location = new System.Drawing.Point(11, 128);
            this._txtNotes.Multiline = true;
            this._txtNotes.Name = "_txtNotes";
            this._txtNotes.Size = new System.Drawing.Size(427, 170);
            this._txtNotes.TabIndex = 6;
            this._txtNotes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // _txtTitle
            // 
            this._txtTitle.Location = new System.Drawing.Point(89, 22);
            this._txtTitle.Name = "_txtTitle";
            this._txtTitle.Size = new System.Drawing.Size(349, 21);
            this._txtTitle.TabIndex = 7;
            // 
            // _txtStyle
            // 
            this._txtStyle.Location = new System.Drawing.Point(89, 50);
            this._txtStyle.Name = "_txtStyle";
            this._txtStyle.Size = new System.Drawing.Size(349, 21);
            this._txtStyle.TabIndex = 8;
            // ReadOnly lets the user select and copy the style text but not change it. The same
            // applies to reference and status.
            this._txtStyle.ReadOnly = true;
            this._txtStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // _txtReference
            // 
            this._txtReference.Location = new System.Drawing.Point(89, 78);
            this._txtReference.Name = "_txtReference";
            this._txtReference.Size = new System.Drawing.Size(349, 21);
            this._txtReference.TabIndex = 9;
            this._txtReference.ReadOnly = true;
            this._txtReference.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // _txtStatus
            // 
            this._txtStatus.Location = new System.Drawing.Point(566, 21);
            this._txtStatus.Name = "_txtStatus";
            this._txtStatus.Size = new System.Drawing.Size(325, 21);
            this._txtStatus.TabIndex = 10;
            this._txtStatus.ReadOnly = true;
            this._txtStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // _lblStores
            // 
            this._lblStores.Location = new System.Drawing.Point(450, 108);
            this._lblStores.Name = "_lblStores";
            this._lblStores.Padding = new System.Drawing.Size(4, 4);
            this._lblStores.Size = new System.Drawing.Size(100, 23);
            this._lblStores.TabIndex = 11;
            this._lblStores.Text = MELDADEX.APP.Resources.CentralResource.LBL_STORES;
            // 
            // _grdStores
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this._grdStores.DisplayLayout.Appearance = appearance1;
            this._grdStores.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this._grdStores.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance3.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance3.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance3.BorderColor = System.Drawing.SystemColors.Window;
            this._grdStores.DisplayLayout.GroupByBox.Appearance = appearance3;
            appearance13.ForeColor = System.Drawing.SystemColors.GrayText;
            this._grdStores.DisplayLayout.GroupByBox.BandLabelAppearance = appearance13;
            this._grdStores.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            // The group-by box is hidden even though the view style below is OutlookGroupBy, so
            // the grid shows no drop area for grouping by dragging column headers.
            this._grdStores.DisplayLayout.GroupByBox.Hidden = true;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance12.BackColor2 = System.Drawing.SystemColors.Control;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance12.ForeColor = System.Drawing.SystemColors.GrayText;
            this._grdStores.DisplayLayout.GroupByBox.PromptAppearance = appearance12;
            this._grdStores.DisplayLayout.MaxColScrollRegions = 1;
            this._grdStores.DisplayLayout.MaxRowScrollRegions = 1;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.ForeColor = System.Drawing.SystemColors.ControlText;
            this._grdStores.DisplayLayout.Override.ActiveCellAppearance = appearance11;
            appearance2.BackColor = System.Drawing.SystemColors.Highlight;
            appearance2.ForeColor = System.Drawing.SystemColors.HighlightText;
            this._grdStores.DisplayLayout.Override.ActiveRowAppearance = appearance2;
            this._grdStores.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this._grdStores.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            this._grdStores.DisplayLayout.Override.CardAreaAppearance = appearance6;
            appearance7.BorderColor = System.Drawing.Color.Silver;
            appearance7.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this._grdStores.DisplayLayout.Override.CellAppearance = appearance7;
            // RowSelect makes a click on any cell select the whole row instead of entering edit
            // mode, so the stores list is read by row.
            this._grdStores.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this._grdStores.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this._grdStores.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance5.TextHAlignAsString = "Left";
            this._grdStores.DisplayLayout.Override.HeaderAppearance = appearance5;
            // With ExternalSortMulti, clicking headers sets sort indicators on one or more
            // columns, but the grid leaves the actual reordering of rows to code.
            this._grdStores.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.ExternalSortMulti;
            this._grdStores.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            this._grdStores.DisplayLayout.Override.RowAppearance = appearance8;
            // Row selectors are off for the stores grid, so there is no row header column at the
            // left.
            this._grdStores.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLight;
            this._grdStores.DisplayLayout.Override.TemplateAddRowAppearance = appearance4;
            // ScrollToFill lets the last rows scroll up until the visible area is filled rather
            // than leaving blank space at the bottom.
            this._grdStores.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._grdStores.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._grdStores.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            // ExtendLastColumn widens the last column to take up any remaining grid width.
            this._grdStores.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            // Placed at (450, 128) with size 440 by 170, the stores grid ends at x 890 and y 298,
            // matching the notes box on the left.
            this._grdStores.Location = new System.Drawing.Point(450, 128);
            this._grdStores.Name = "_grdStores";
            this._grdStores.Size = new System.Drawing.Size(440, 170);
            this._grdStores.TabIndex = 12;
            this._grdStores.Text = "ultraGrid1";
            this._grdStores.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)))); 
            // 
            // _dteEffectiveDate
            // 
            this._dteEffectiveDate.Location = new System.Drawing.Point(566, 50);
            this._dteEffectiveDate.Name = "_dteEffectiveDate";
            this._dteEffectiveDate.Size = new System.Drawing.Size(160, 21);
            this._dteEffectiveDate.TabIndex = 13;
            this._dteEffectiveDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
            // 
            // _dteEffectiveTime
            // 
            this._dteEffectiveTime.Location = new System.Drawing.Point(730, 50);
            // The time editor takes input in the mask hh:mm:ss.
            this._dteEffectiveTime.MaskInput = "hh:mm:ss";
            // Spin buttons replace the drop-down, so the time is changed by typing or spinning
            // rather than picked from a calendar.
            this._dteEffectiveTime.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Never;
            this._dteEffectiveTime.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this._dteEffectiveTime.Name = "_dteEffectiveTime";
            this._dteEffectiveTime.Size = new System.Drawing.Size(160, 21);
            this._dteEffectiveTime.TabIndex = 7;
            this._dteEffectiveTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // Nullable is false, so the time editor cannot be cleared to an empty value.
            this._dteEffectiveTime.Nullable = false; 
            // 
            // _btnStores
            // 
            this._btnStores.Location = new System.Drawing.Point(816, 103);
            this._btnStores.Name = "_btnStores";
            this._btnStores.Size = new System.Drawing.Size(75, 23);
            this._btnStores.TabIndex = 14;
            this._btnStores.Text = MELDADEX.APP.Resources.CentralResource.LBL_STORES;
            this._btnStores.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
            // The stores button is wired to _btnStores_Click.
            this._btnStores.Click += new System.EventHandler(this._btnStores_Click); 
            // 
            // _lblContents
            // 
            this._lblContents.Location = new System.Drawing.Point(4, 4);
            this._lblContents.Name = "_lblContents";
            this._lblContents.Padding = new System.Drawing.Size(4, 4);
            this._lblContents.Size = new System.Drawing.Size(189, 23);
            this._lblContents.TabIndex = 0;
            // The caption starts as the contents label text followed by " (0 ", the entries label
            // text, and ")", so it shows a count of zero until something else rewrites it.
            this._lblContents.Text = MELDADEX.APP.Resources.CentralResource.LBL_CONTENTS + " (0 " + MELDADEX.APP.Resources.CentralResource.LBL_ENTRIES + ")";
            // 
            // _grdContents
            // 
            appearance28.BackColor = System.Drawing.SystemColors.Window;
            appearance28.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this._grdContents.DisplayLayout.Appearance = appearance28;
            this._grdContents.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this._grdContents.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance29.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance29.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance29.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance29.BorderColor = System.Drawing.SystemColors.Window;
            appearance30.ForeColor = System.Drawing.SystemColors.GrayText;
            this._grdContents.DisplayLayout.GroupByBox.Hidden = true;
            appearance31.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance31.BackColor2 = System.Drawing.SystemColors.Control;
            appearance31.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance31.ForeColor = System.Drawing.SystemColors.GrayText;
            this._grdContents.DisplayLayout.MaxColScrollRegions = 1;
            this._grdContents.DisplayLayout.MaxRowScrollRegions = 1;
            appearance32.BackColor = System.Drawing.SystemColors.Window;
            appearance32.ForeColor = System.Drawing.SystemColors.ControlText;
            this._grdContents.DisplayLayout.Override.ActiveCellAppearance = appearance32;
            appearance33.BackColor = System.Drawing.SystemColors.Highlight;
            appearance33.ForeColor = System.Drawing.SystemColors.HighlightText;
            this._grdContents.DisplayLayout.Override.ActiveRowAppearance = appearance33;
            this._grdContents.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this._grdContents.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance34.BackColor = System.Drawing.SystemColors.Window;
            this._grdContents.DisplayLayout.Override.CardAreaAppearance = appearance34;
            appearance35.BorderColor = System.Drawing.Color.Silver;
            appearance35.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this._grdContents.DisplayLayout.Override.CellAppearance = appearance35;
            // CellSelect here is overwritten by EditAndSelectText further down. The later
            // assignment is the one the grid keeps.
            this._grdContents.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            this._grdContents.DisplayLayout.Override.CellPadding = 0;
            appearance36.BackColor = System.Drawing.SystemColors.Control;
            appearance36.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance36.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance36.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance36.BorderColor = System.Drawing.SystemColors.Window;
            appearance37.TextHAlignAsString = "Left";
            this._grdContents.DisplayLayout.Override.HeaderAppearance = appearance37;
            // Unlike the stores grid, the contents grid sorts its own rows when headers are
            // clicked, on one or more columns.
            this._grdContents.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this._grdContents.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance38.BackColor = System.Drawing.SystemColors.Window;
            appearance38.BorderColor = System.Drawing.Color.Silver;
            this._grdContents.DisplayLayout.Override.RowAppearance = appearance38;
            // This False is overwritten by True further down, so the contents grid does show row
            // selectors.
            this._grdContents.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance39.BackColor = System.Drawing.SystemColors.ControlLight;
            this._grdContents.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._grdContents.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._grdContents.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this._grdContents.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            // Location and Size are set here, but the Dock of Fill assigned below makes the grid
            // fill Panel1 of the split container instead.
            this._grdContents.Location = new System.Drawing.Point(-1, 24);
            this._grdContents.Name = "_grdContents";
            this._grdContents.Size = new System.Drawing.Size(904, 255);
            this._grdContents.TabIndex = 1;
            this._grdContents.Text = "ultraGrid1";
            // Row selectors give each row a header cell, which together with Extended row
            // selection below lets the user pick rows to act on.
            this._grdContents.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            // EditAndSelectText puts a clicked cell straight into edit mode with its text
            // selected, replacing the CellSelect set earlier.
            this._grdContents.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            // Extended row selection allows several rows to be selected at once with Ctrl and
            // Shift.
            this._grdContents.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
            // Setting DisplayPromptMsg to false suppresses the grid's own confirmation prompt
            // whenever rows are deleted from the contents grid. Being a lambda, this handler
            // cannot be removed later by name.
            this._grdContents.BeforeRowsDeleted += (s, e) => e.DisplayPromptMsg = false;
            // AfterCellUpdate has two subscribers: OnAfterContentsGridCellUpdate here and
            // _grdContents_AfterCellUpdate further down. Both are run after each committed cell
            // change.
            this._grdContents.AfterCellUpdate += new CellEventHandler(OnAfterContentsGridCellUpdate);
            // The contents grid is the most wired control on the form: double-click, cell click,
            // mouse up, row initialisation, row and cell activation, cell deactivation, key down
            // and both cell update events are routed to handlers of this class.
            this._grdContents.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this._grdContents_DoubleClickRow);
            this._grdContents.ClickCell += new ClickCellEventHandler(_grdContents_ClickCell);
            this._grdContents.MouseUp += new MouseEventHandler(_grdContents_MouseUp);
            // InitializeRow is subscribed before the grid's EndInit call near the end of the
            // method, so it is in place before any rows are bound to the grid.
            this._grdContents.InitializeRow += new InitializeRowEventHandler(_grdContents_InitializeRow);
            this._grdContents.AfterRowActivate += new System.EventHandler(this._grdContents_AfterRowActivate);
            // Docking to Fill makes the grid take all of Panel1 and resize with the split
            // container.
            this._grdContents.Dock = DockStyle.Fill;
            this._grdContents.AfterCellActivate +=new EventHandler(_grdContents_AfterCellActivate);
            // BeforeCellDeactivate carries a CancelEventArgs, so the handler can set Cancel to
            // keep the current cell active.
            this._grdContents.BeforeCellDeactivate += new System.ComponentModel.CancelEventHandler(_grdContents_BeforeCellDeactivate);
            this._grdContents.KeyDown += new KeyEventHandler(_grdContents_KeyDown);
            this._grdContents.AfterCellUpdate += new CellEventHandler(_grdContents_AfterCellUpdate);
            // Before a cell value is committed, ValidateBeforeUpdate checks the update. Only when
            // it returns true is the row passed to SetRowModified. When it returns false the row
            // is not marked here, and any cancelling of the edit is left to ValidateBeforeUpdate
            // through e.
            this._grdContents.BeforeCellUpdate += (s, e) => { if (ValidateBeforeUpdate(e)) SetRowModified(e.Cell.Row); };
            // 
            // _grdCharges
            // 
            this._grdCharges.DisplayLayout.Appearance = appearance28;
            this._grdCharges.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this._grdCharges.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this._grdCharges.DisplayLayout.GroupByBox.Hidden = true;
            this._grdCharges.DisplayLayout.MaxColScrollRegions = 1;
            this._grdCharges.DisplayLayout.MaxRowScrollRegions = 1;
            this._grdCharges.DisplayLayout.Override.ActiveCellAppearance = appearance32;
            this._grdCharges.DisplayLayout.Override.ActiveRowAppearance = appearance33;
            this._grdCharges.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this._grdCharges.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            this._grdCharges.DisplayLayout.Override.CardAreaAppearance = appearance34;
            this._grdCharges.DisplayLayout.Override.CellAppearance = appearance35;
            // Unlike the contents grid, the charges grid keeps CellSelect, so clicking a cell
            // selects it without starting an edit.
            this._grdCharges.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            this._grdCharges.DisplayLayout.Override.CellPadding = 0;
            this._grdCharges.DisplayLayout.Override.HeaderAppearance = appearance37;
            this._grdCharges.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this._grdCharges.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this._grdCharges.DisplayLayout.Override.RowAppearance = appearance38;
            // As with the contents grid, this False is overwritten by the True a few lines below,
            // so the charges grid shows row selectors.
            this._grdCharges.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this._grdCharges.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._grdCharges.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._grdCharges.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this._grdCharges.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            // The charges grid starts at (-1, 1) and is 904 by 305. It is anchored on all four
            // sides, so it resizes with the Charges page.
            this._grdCharges.Location = new System.Drawing.Point(-1, 1);
            this._grdCharges.Name = "grdCharges";
            this._grdCharges.Size = new System.Drawing.Size(904, 305);
            this._grdCharges.TabIndex = 1;
            this._grdCharges.Text = "Charges";
            this._grdCharges.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            // Extended row selection lets several charge rows be selected at once.
            this._grdCharges.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
            this._grdCharges.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left | AnchorStyles.Right)));
            // Charge cell updates go to OnAfterChargesGridCellUpdate, and row activation goes to
            // _grdCharges_AfterRowActivate.
            this._grdCharges.AfterCellUpdate += new CellEventHandler(OnAfterChargesGridCellUpdate);
            this._grdCharges.AfterRowActivate += new EventHandler(_grdCharges_AfterRowActivate);

            // 
            // _btnShowHideGMROI
            // 
            this._btnShowHideGMROI.Location = new System.Drawing.Point(535, 310);
            this._btnShowHideGMROI.Name = "_btnShowHideGMROI";
            this._btnShowHideGMROI.Size = new System.Drawing.Size(75, 23);
            this._btnShowHideGMROI.TabIndex = 2;
            this._btnShowHideGMROI.Text = "Hide Details";
            this._btnShowHideGMROI.Enabled = true;
            this._btnShowHideGMROI.Visible = false;
            this._btnShowHideGMROI.Click += new System.EventHandler(this._btnShowHideGMROI_Click);
            this._btnShowHideGMROI.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            // 
            // _btnAddRow
            // 
            this._btnAddRow.Location = new System.Drawing.Point(4, 310);
            this._btnAddRow.Name = "_btnAddRow";
            this._btnAddRow.Size = new System.Drawing.Size(75, 23);
            this._btnAddRow.TabIndex = 2;
            this._btnAddRow.Text = MELDADEX.APP.Resources.CentralResource.LBL_ADD_ROW;
            this._btnAddRow.Enabled = true;
            this._btnAddRow.Click += new System.EventHandler(this._btnAddRow_Click);
            this._btnAddRow.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            // 
            // _btnDeleteRow
            // 
            this._btnDeleteRow.Location = new System.Drawing.Point(85, 310);
            this._btnDeleteRow.Name = "_btnDeleteRow";
            this._btnDeleteRow.Size = new System.Drawing.Size(75, 23);
            this._btnDeleteRow.TabIndex = 3;
            this._btnDeleteRow.Text = MELDADEX.APP.Resources.CentralResource.LBL_DELETE_ROW;
            // Delete starts disabled while Add starts enabled.
            this._btnDeleteRow.Enabled = false;
            this._btnDeleteRow.Click += new System.EventHandler(this._btnDeleteRow_Click);
            this._btnDeleteRow.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            // 
            // _btnFormula
            // 
            this._btnFormula.Location = new System.Drawing.Point(168, 310);
            this._btnFormula.Name = "_btnFormula";
            this._btnFormula.Size = new System.Drawing.Size(75, 23);
            this._btnFormula.TabIndex = 4;
            // The formula caption is the resource text followed by "...".
            this._btnFormula.Text = MELDADEX.APP.Resources.AppResource.ITEMFORMULA_FORM_CAPTION + "...";
            this._btnFormula.Anchor = AnchorStyles.Bottom | (AnchorStyles.Left);
            // The formula button starts disabled and is wired to FormulaClick.
            this._btnFormula.Enabled = false;
            this._btnFormula.Click += new System.EventHandler(this.FormulaClick);
            // 
            // _btnAddChargeRow
            // 
            this._btnAddChargeRow.Location = new System.Drawing.Point(4, 310);
            this._btnAddChargeRow.Name = "_btnAddChargeRow";
            this._btnAddChargeRow.Size = new System.Drawing.Size(75, 23);
            this._btnAddChargeRow.TabIndex = 2;
            this._btnAddChargeRow.Text = MELDADEX.APP.Resources.CentralResource.LBL_ADD_ROW;
            this._btnAddChargeRow.Enabled = true;
            this._btnAddChargeRow.Click += new System.EventHandler(this.btnAddChargesRow_Click);
            this._btnAddChargeRow.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            // 
            // _btnDeleteChargeRow
            // 
            this._btnDeleteChargeRow.Location = new System.Drawing.Point(85, 310);
            this._btnDeleteChargeRow.Name = "_btnDeleteChargeRow";
            this._btnDeleteChargeRow.Size = new System.Drawing.Size(75, 23);
            this._btnDeleteChargeRow.TabIndex = 3;
            this._btnDeleteChargeRow.Text = MELDADEX.APP.Resources.CentralResource.LBL_DELETE_ROW;
            // As on the Contents page, delete for charges starts disabled.
            this._btnDeleteChargeRow.Enabled = false;
            this._btnDeleteChargeRow.Click += new System.EventHandler(this.btnDeleteChargesRow_Click);
            this._btnDeleteChargeRow.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            // 
            // _grdHistory
            // 
            appearance50.BackColor = System.Drawing.SystemColors.Window;
            appearance50.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this._grdHistory.DisplayLayout.Appearance = appearance50;
            this._grdHistory.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this._grdHistory.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance51.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance51.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance51.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance51.BorderColor = System.Drawing.SystemColors.Window;
            this._grdHistory.DisplayLayout.GroupByBox.Appearance = appearance51;
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            appearance52.ForeColor = System.Drawing.SystemColors.GrayText;
            this._grdHistory.DisplayLayout.GroupByBox.BandLabelAppearance = appearance52;
            this._grdHistory.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this._grdHistory.DisplayLayout.GroupByBox.Hidden = true;
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            appearance53.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance53.BackColor2 = System.Drawing.SystemColors.Control;
            appearance53.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance53.ForeColor = System.Drawing.SystemColors.GrayText;
            this._grdHistory.DisplayLayout.GroupByBox.PromptAppearance = appearance53;
            this._grdHistory.DisplayLayout.MaxColScrollRegions = 1;
            this._grdHistory.DisplayLayout.MaxRowScrollRegions = 1;
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            appearance54.BackColor = System.Drawing.SystemColors.Window;
            appearance54.ForeColor = System.Drawing.SystemColors.ControlText;
            this._grdHistory.DisplayLayout.Override.ActiveCellAppearance = appearance54;
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            appearance55.BackColor = System.Drawing.SystemColors.Highlight;
            appearance55.ForeColor = System.Drawing.SystemColors.HighlightText;
            this._grdHistory.DisplayLayout.Override.ActiveRowAppearance = appearance55;
            this._grdHistory.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this._grdHistory.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            appearance56.BackColor = System.Drawing.SystemColors.Window;
            this._grdHistory.DisplayLayout.Override.CardAreaAppearance = appearance56;
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            appearance57.BorderColor = System.Drawing.Color.Silver;
            appearance57.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this._grdHistory.DisplayLayout.Override.CellAppearance = appearance57;
            // As with the stores grid, a click on a history cell selects the whole row rather than
            // editing it.
            this._grdHistory.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this._grdHistory.DisplayLayout.Override.CellPadding = 0;
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            appearance58.BackColor = System.Drawing.SystemColors.Control;
            appearance58.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance58.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance58.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance58.BorderColor = System.Drawing.SystemColors.Window;
            this._grdHistory.DisplayLayout.Override.GroupByRowAppearance = appearance58;
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            appearance59.TextHAlignAsString = "Left";
            this._grdHistory.DisplayLayout.Override.HeaderAppearance = appearance59;
            // Clicking a history header sorts the rows within the grid, on one or more columns.
            this._grdHistory.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this._grdHistory.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            appearance60.BackColor = System.Drawing.SystemColors.Window;
            appearance60.BorderColor = System.Drawing.Color.Silver;
            this._grdHistory.DisplayLayout.Override.RowAppearance = appearance60;
            this._grdHistory.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
            appearance61.BackColor = System.Drawing.SystemColors.ControlLight;
            this._grdHistory.DisplayLayout.Override.TemplateAddRowAppearance = appearance61;
            this._grdHistory.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._grdHistory.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._grdHistory.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this._grdHistory.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            // The history grid starts at (-1, 1), is 904 by 310, and is anchored on all four sides
            // of the History page.
            this._grdHistory.Location = new System.Drawing.Point(-1, 1);
            this._grdHistory.Name = "_grdHistory";
            this._grdHistory.Size = new System.Drawing.Size(904, 310);
            this._grdHistory.TabIndex = 0;
            this._grdHistory.Text = "ultraGrid1";
            this._grdHistory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | (System.Windows.Forms.AnchorStyles.Right)));
            // 
            // _pnlGMROI
            // 
            // 
            // _pnlGMROI.ClientArea
            // 
            this._pnlGMROI.ClientArea.Controls.Add(this._grdGMROI);
            this._pnlGMROI.ClientArea.Controls.Add(this._cmbGMROI);
            this._pnlGMROI.Location = new System.Drawing.Point(194, 12);
            this._pnlGMROI.Name = "pnlGMROI";
            this._pnlGMROI.Size = new System.Drawing.Size(248, 259);
            this._pnlGMROI.TabIndex = 1;
            // The Dock of Fill replaces the location and size above inside Panel2.
            this._pnlGMROI.Dock = DockStyle.Fill;
            // 
            // _grdGMROI
            // 
            this._grdGMROI.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));            
            // appearance1 and the others that follow are the same objects already configured for
            // the stores grid. These lines set them to the same values again before assigning them
            // to the GMROI grid.
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this._grdGMROI.DisplayLayout.Appearance = appearance1;
            this._grdGMROI.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this._grdGMROI.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance3.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance3.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance3.BorderColor = System.Drawing.SystemColors.Window;

            // As on the other grids, the group-by box is hidden.
            this._grdGMROI.DisplayLayout.GroupByBox.Hidden = true;
            appearance13.ForeColor = System.Drawing.SystemColors.GrayText;
            this._grdGMROI.DisplayLayout.GroupByBox.BandLabelAppearance = appearance13;
            this._grdGMROI.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance12.BackColor2 = System.Drawing.SystemColors.Control;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance12.ForeColor = System.Drawing.SystemColors.GrayText;
            this._grdGMROI.DisplayLayout.GroupByBox.PromptAppearance = appearance12;
            this._grdGMROI.DisplayLayout.MaxColScrollRegions = 1;
            this._grdGMROI.DisplayLayout.MaxRowScrollRegions = 1;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.ForeColor = System.Drawing.SystemColors.ControlText;
            this._grdGMROI.DisplayLayout.Override.ActiveCellAppearance = appearance11;
            appearance2.BackColor = System.Drawing.SystemColors.Highlight;
            appearance2.ForeColor = System.Drawing.SystemColors.HighlightText;
            this._grdGMROI.DisplayLayout.Override.ActiveRowAppearance = appearance2;
            this._grdGMROI.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this._grdGMROI.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            this._grdGMROI.DisplayLayout.Override.CardAreaAppearance = appearance6;
            appearance7.BorderColor = System.Drawing.Color.Silver;
            appearance7.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this._grdGMROI.DisplayLayout.Override.CellAppearance = appearance7;
            // The GMROI grid selects individual cells on click and does not start an edit.
            this._grdGMROI.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            this._grdGMROI.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this._grdGMROI.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance5.TextHAlignAsString = "Left";
            this._grdGMROI.DisplayLayout.Override.HeaderAppearance = appearance5;
            // SortSingle sorts the GMROI grid by one column at a time, unlike the multi-column
            // sorting of the contents and history grids.
            this._grdGMROI.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this._grdGMROI.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            this._grdGMROI.DisplayLayout.Override.RowAppearance = appearance8;
            this._grdGMROI.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLight;
            this._grdGMROI.DisplayLayout.Override.TemplateAddRowAppearance = appearance4;
            this._grdGMROI.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._grdGMROI.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._grdGMROI.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            // The grid starts at y 29, below the combo at y 3 with height 21, which leaves a
            // 5-pixel gap.
            this._grdGMROI.Location = new System.Drawing.Point(3, 29);
            this._grdGMROI.Name = "_grdGMROI";
            this._grdGMROI.Size = new System.Drawing.Size(242, 250);
            this._grdGMROI.TabIndex = 2;
            // 
            // _cmbGMROI
            // 
            this._cmbGMROI.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            // The items carry data values 0 to 3 in the order they are added: Ordering Guidance,
            // Sales History, Order History, KPI Data. SelectedIndex and the data value therefore
            // match for each item.
            valueListItem4.DataValue = 0;
            valueListItem4.DisplayText = "Ordering Guidance";
            valueListItem5.DataValue = 1;
            valueListItem5.DisplayText = "Sales History";
            valueListItem6.DataValue = 2;
            valueListItem6.DisplayText = "Order History";
            valueListItem7.DataValue = 3;
            valueListItem7.DisplayText = "KPI Data";
            this._cmbGMROI.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem4,
            valueListItem5,
            valueListItem6,
            valueListItem7});
            this._cmbGMROI.Location = new System.Drawing.Point(3, 3);
            this._cmbGMROI.Name = "cmbGMROI";
            this._cmbGMROI.Size = new System.Drawing.Size(240, 21);
            this._cmbGMROI.TabIndex = 0;
            // SelectedIndex is set to 0 before SelectionChanged is subscribed, so this initial
            // selection of Ordering Guidance does not reach cmbGMROI_SelectionChanged.
            this._cmbGMROI.SelectedIndex = 0;
            this._cmbGMROI.SelectionChanged += new EventHandler(this.cmbGMROI_SelectionChanged);
            // 
            // _form
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            // The client area is 904 by 381: the tab control above and the 44-high bottom panel at
            // y 337.
            this._form.ClientSize = new System.Drawing.Size(904, 381);
            // The bottom panel is added before the tab control. Both go straight onto the form;
            // everything else reaches the form through them.
            this._form.Controls.Add(this._pnlBottomPanel);
            this._form.Controls.Add(this._tabControl1);
            this._form.Name = "WorksheetDetail";
            // The window caption joins the worksheet label and the update inventory item prices
            // label with " - ".
            this._form.Text = MELDADEX.APP.Resources.AppResource.LBL_WORKSHEET + " - " + MELDADEX.APP.Resources.CentralResource.LBL_UPDATEINVENTORY_ITEMPRICES;
            this._form.Icon = MELDADEX.Central.Manager.WinUI.Properties.Resources.ScheduleIcon;
            // Load is handled by _form_Load and Shown by OnFormShownAsync. Windows Forms raises
            // Load before the form first appears and Shown after it is first displayed, so the
            // Load handler runs first.
            this._form.Shown += new System.EventHandler(this.OnFormShownAsync); 
            this._form.Load += new EventHandler(_form_Load);
            // CenterScreen centres the window on the screen when it opens.
            this._form.StartPosition = FormStartPosition.CenterScreen;
            // Layout is resumed from the inside out: the GMROI panel, then the pages, then the tab
            // control, bottom panel and split container, and finally the form.
            this._pnlGMROI.ClientArea.ResumeLayout(false);
            this._pnlGMROI.ClientArea.PerformLayout();
            this._pnlGMROI.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._grdGMROI)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._cmbGMROI)).EndInit();
            // ResumeLayout(false) lifts the suspension without laying out, and PerformLayout then
            // lays the page out once with all its settings in place.
            this._ultraTabPageControl1.ResumeLayout(false);
            this._ultraTabPageControl1.PerformLayout();
            this._ultraTabPageControl2.ResumeLayout(false);
            // The second call, ResumeLayout() with no argument, lays out any pending layout on the
            // page.
            this._ultraTabPageControl2.ResumeLayout();
            this._ultraTabPageControl3.ResumeLayout(false);
            this._ultraTabPageControl3.ResumeLayout();
            this._ultraTabPageControl4.ResumeLayout(false);
            this._ultraTabPageControl4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._tabControl1)).EndInit();
            // The tab control's EndInit comes just before its layout is resumed, so its tabs and
            // pages are complete when it lays them out.
            this._tabControl1.ResumeLayout(false);
            this._pnlBottomPanel.ClientArea.ResumeLayout(false);
            this._pnlBottomPanel.ResumeLayout(false);
            // The split container's layout is resumed here, and its EndInit comes after the grids'
            // EndInit calls below.
            this._spcWkshDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._txtNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtReference)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._txtStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._grdStores)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dteEffectiveDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._grdContents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._grdCharges)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._grdHistory)).EndInit();
            

            ((System.ComponentModel.ISupportInitialize)(this._spcWkshDetails)).EndInit();
            // The form's own layout is resumed without forcing a layout pass. Its children are
            // laid out on the form's next layout, for example when it is shown.
            this._form.ResumeLayout(false);
            #endregion Designer Generated code end
        }

        #endregion Initialize (View)

    }
}
