/*
 * A base WinForms form for editing a single record (a "card"), with an Infragistics ribbon of
 * save, refresh, navigation and close tools. Callers open a record through OpenRecord, which runs
 * InitForm and then InitRecord; subclasses fill in the virtual hooks such as SaveRecord,
 * HasChanges, RecordID and Navigate. ToolbarClicked dispatches each tool key. The save tools go
 * through SaveRecordBase, which commits pending editor values, calls SaveRecord, stores extended
 * properties and notifies the owning form. Closing with unsaved changes asks Yes/No/Cancel. Once
 * the form is shown, every leaf control reports Validated so the last validated control or grid
 * cell is kept in cachedActiveControl.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.RMSPOP.Common;
using MELDADEX.RMSPOP.DB;
using MELDADEX.RMSPOP.Forms;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.Central.Manager.WinUI.ViewManagers;
using MELDADEX.Entities.ExtendedProperties;

using FrmBase = MELDADEX.APP.Forms.frmBase;
using Dialog = MELDADEX.APP.Forms.Dialog;
using ValidationException = MELDADEX.APP.Core.ValidationException;
using CancellException = MELDADEX.APP.Core.CancelException;
namespace MELDADEX.Central.Manager.WinUI.Forms
{
	/// <summary>
	/// Maintain Form Base Class
	/// </summary>
	public class frmBaseCard : FrmBase, IChildForm
	{
        public IParentNavigator Navigator { get; set; }
        /// <summary>
        /// ToolbarClicked calls this with 1 for FIRST, 2 for PREV, 3 for NEXT and 4 for LAST; the
        /// base does nothing, so navigation works only where a subclass overrides it.
        /// </summary>
        protected virtual void Navigate(int action)
        {
        }

        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Bottom;
		protected Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraTB;
		private Infragistics.Win.Misc.UltraButton cmdCancel;
		private System.Windows.Forms.ErrorProvider errPRV;

		/// <summary>
		/// Owning form; after a successful save SaveRecordBase calls SynchRecord on it, and null
		/// means there is no one to notify.
		/// </summary>
		private IParentForm				_lowner = null;
		/// <summary>
		/// Set only by InitRecord; ReadOnly and the REFRESH branch read it, and it holds the enum's
		/// zero value until the first InitRecord.
		/// </summary>
		private CardFormAction			_action = 0;
		protected bool					_objLoaded = false;
		/// <summary>
		/// When true, the CLOSE tool validates first and leaves the form open if validation fails.
		/// </summary>
		protected bool					_noCommit = false;
		protected frmFilter				_formFilter = null;
		protected rrTableView			_listView = null;
		protected rrFilterConditions	_userflt = null;
		protected bool					_dataloaded = false;
		protected bool					_keepFilter = false;
		// Datasets
		/// <summary>
		/// Grid DataSet
		/// </summary>
		protected DataSet				_listData = null;
		/// <summary>
		/// Copy DataSet
		/// </summary>
		protected DataSet				_listCopy = null;
		/// <summary>
		/// CurrencyManager Object
		/// </summary>
		protected CurrencyManager		_listMng = null;
		protected bool					_lookupMode = false;

	    private Translate				objTrans;

        /// <summary>
        ///  Form open time
        /// </summary>
        protected System.DateTime _lastStamp = System.DateTime.MinValue; 
        protected System.DateTime _lastFetch = System.DateTime.MinValue;

        /// <summary>
        /// When false, closing skips the save prompt even if HasChanges is true.
        /// </summary>
        protected bool _hasSaveAccess = true;
        private bool hasSaveRights = false;

		/// <summary>
		/// Constructor 
		/// </summary>
		public frmBaseCard()
		{
            objTrans = new Translate();
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must come after InitializeComponent, because _toolBar returns ultraTB, which is
			// created there.
			_toolBar.CreationFilter = new HideFileMenuCreationFilter();
            // Hooking is deferred to Shown because a subclass constructor adds its own controls
            // only after this base constructor returns.
            this.Shown += new System.EventHandler(FrmBaseCard_Shown);
		}

        protected EntityExtendedProperties extendedObject;
        UIHelper extPropertiesHelper;
        private void FrmBaseCard_Shown(object sender, EventArgs e)
        {
            foreach (Control c in this.Controls)
            {
                LoadControls(c);
            }

        }

        protected object cachedActiveControl;
        /// <summary>
        /// Recurses into containers and attaches the handler only to controls with no children, so
        /// a container is hooked only when it is empty.
        /// </summary>
        private void LoadControls(Control ctlParent)
        {
            if (ctlParent.Controls != null && ctlParent.Controls.Count > 0)
            {
                foreach (Control c in ctlParent.Controls)
                {
                    LoadControls(c);
                }
            }
            else
            {
                ctlParent.Validated += new System.EventHandler(this.ActiveCtrlChanged);
            }
        }

        /// <summary>
        /// If the sender is an UltraGrid, or its direct parent is one (such as an editor hosted in
        /// the grid), stores a tuple of grid, active row index and active column key, with nulls
        /// where there is no active row or cell. Otherwise it stores the control itself. Example: a
        /// cell editor in row 3, column "Qty" yields (grid, 3, "Qty"). Only the immediate parent is
        /// checked.
        /// </summary>
        private void ActiveCtrlChanged(object s, EventArgs e)
        {
            // get row
            Infragistics.Win.UltraWinGrid.UltraGrid ctr = s as Infragistics.Win.UltraWinGrid.UltraGrid;
            if (ctr == null)
                ctr = ((Control)s).Parent as Infragistics.Win.UltraWinGrid.UltraGrid;
            if (ctr != null)
                cachedActiveControl = Tuple.Create<object, int?, string>(ctr, ctr?.ActiveRow?.Index, (string)ctr?.ActiveCell?.Column?.Key);
            else
                cachedActiveControl = s;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The tool keys created here (SAVE1, SAVE2, SAVE3, REFRESH, FIRST, PREV, NEXT, LAST,
		/// CLOSE, NEW, EDIT, DELETE, COPY) and the ribbon keys HOME, SAVE and DATAOPT are the
		/// strings that InitForm and ToolbarClicked look up, so renaming one breaks those lookups.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbar_Ribbon_Tab1_Group1_Tool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CLOSE");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE1");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE2");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE3");
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.RibbonTab ultraToolbar_Ribbon_Tab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("HOME");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ultraToolbar_Ribbon_Tab1_Group1 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("SAVE");
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbar_Ribbon_Tab1_Group1_Tool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE1");
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbar_Ribbon_Tab1_Group1_Tool2_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE3");
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbar_Ribbon_Tab1_Group1_Tool1_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE2");
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbar_Ribbon_Tab1_Group1_Tool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("REFRESH");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ultraToolbar_Ribbon_Tab1_Group1_Tab2 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("DATAOPT");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NEW");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EDIT");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DELETE");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("COPY");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ultraToolbar_Ribbon_Tab2_Group2 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("NAV");
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbar_Ribbon_Tab2_Group2_Tool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FIRST");
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbar_Ribbon_Tab2_Group2_Tool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PREV");
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbar_Ribbon_Tab2_Group2_Tool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NEXT");
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbar_Ribbon_Tab2_Group2_Tool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("LAST");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ultraToolbar_Ribbon_Tab3_Group3 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("EXIT");
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbar_Ribbon_Tab3_Group3_Tool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CLOSE");
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbar_Ribbon_Tab1_Group1_Tool1_3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CLOSE");
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbar_Ribbon_Tab1_Group1_Tool2_3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE1");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbar_Ribbon_Tab1_Group1_Tool3_2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE2");
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbar_Ribbon_Tab1_Group1_Tool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE3");
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbar_Ribbon_Tab1_Group1_Tool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FIRST");
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbar_Ribbon_Tab1_Group1_Tool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PREV");
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbar_Ribbon_Tab1_Group1_Tool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NEXT");
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbar_Ribbon_Tab1_Group1_Tool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("LAST");
			Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbar_Ribbon_Tab1_Group1_Tool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("REFRESH");
			Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbar_Ribbon_Tab1_Group1_Tool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NEW");
			Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbar_Ribbon_Tab1_Group1_Tool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EDIT");
			Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbar_Ribbon_Tab1_Group1_Tool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DELETE");
			Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool ultraToolbar_Ribbon_Tab1_Group1_Tool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("COPY");
			Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            this.cmdCancel = new Infragistics.Win.Misc.UltraButton();
            this._frmBase_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraTB = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._frmBase_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmBase_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmBase_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.errPRV = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errPRV)).BeginInit();
            this.SuspendLayout();
            // 
            // cmdCancel
            // 
            this.cmdCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003Button;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Enabled = false;
            this.cmdCancel.Location = new System.Drawing.Point(12, 40);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(72, 23);
            this.cmdCancel.TabIndex = 4;
            this.cmdCancel.Text = global::MELDADEX.APP.Resources.AppResource.CMD_CANCEL;
            this.cmdCancel.Visible = false;
            // 
            // _frmBase_Toolbars_Dock_Area_Left
            // 
            this._frmBase_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmBase_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmBase_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._frmBase_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmBase_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._frmBase_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 151);
            this._frmBase_Toolbars_Dock_Area_Left.Name = "_frmBase_Toolbars_Dock_Area_Left";
            this._frmBase_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 112);
            this._frmBase_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraTB;
            // 
            // ultraTB
            // 
            appearance20.Image = "SelneRia_Large 32.ico";
            this.ultraTB.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance20;
            appearance21.Image = "SelneRia_Large 32.ico";
            this.ultraTB.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance21;
            this.ultraTB.DesignerFlags = 1;
            this.ultraTB.DockWithinContainer = this;
            this.ultraTB.DockWithinContainerBaseType = typeof(FrmBase);
            this.ultraTB.Office2007UICompatibility = false;
            this.ultraTB.Ribbon.ApplicationMenu.FooterToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ultraToolbar_Ribbon_Tab1_Group1_Tool1});
            buttonTool8.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            this.ultraTB.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool8,
            buttonTool9,
            buttonTool10});
            ultraToolbar_Ribbon_Tab1.Caption = MELDADEX.APP.Resources.AppResource.LBL_HOME;
            ultraToolbar_Ribbon_Tab1_Group1.Caption = MELDADEX.APP.Resources.AppResource.CMD_SAVE;
            ultraToolbar_Ribbon_Tab1_Group1_Tool2.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ultraToolbar_Ribbon_Tab1_Group1_Tool2_2.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ultraToolbar_Ribbon_Tab1_Group1_Tool1_2.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ultraToolbar_Ribbon_Tab1_Group1_Tool3.InstanceProps.IsFirstInGroup = true;
            ultraToolbar_Ribbon_Tab1_Group1_Tool3.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ultraToolbar_Ribbon_Tab1_Group1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ultraToolbar_Ribbon_Tab1_Group1_Tool2,
            ultraToolbar_Ribbon_Tab1_Group1_Tool2_2,
            ultraToolbar_Ribbon_Tab1_Group1_Tool1_2,
            ultraToolbar_Ribbon_Tab1_Group1_Tool3});
            ultraToolbar_Ribbon_Tab1_Group1_Tab2.Caption = MELDADEX.APP.Resources.AppResource.LBL_DATA_OPT;
            buttonTool1.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool2.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool5.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool6.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ultraToolbar_Ribbon_Tab1_Group1_Tab2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool5,
            buttonTool6});
            ultraToolbar_Ribbon_Tab1_Group1_Tab2.Visible = false;
            ultraToolbar_Ribbon_Tab2_Group2.Caption = "Navigate";
            ultraToolbar_Ribbon_Tab2_Group2_Tool1.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ultraToolbar_Ribbon_Tab2_Group2_Tool1.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Medium;
            ultraToolbar_Ribbon_Tab2_Group2_Tool3.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ultraToolbar_Ribbon_Tab2_Group2_Tool4.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ultraToolbar_Ribbon_Tab2_Group2_Tool2.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ultraToolbar_Ribbon_Tab2_Group2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ultraToolbar_Ribbon_Tab2_Group2_Tool1,
            ultraToolbar_Ribbon_Tab2_Group2_Tool3,
            ultraToolbar_Ribbon_Tab2_Group2_Tool4,
            ultraToolbar_Ribbon_Tab2_Group2_Tool2});
            ultraToolbar_Ribbon_Tab3_Group3.Caption = "";
            ultraToolbar_Ribbon_Tab3_Group3_Tool1.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ultraToolbar_Ribbon_Tab3_Group3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ultraToolbar_Ribbon_Tab3_Group3_Tool1});
            ultraToolbar_Ribbon_Tab1.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ultraToolbar_Ribbon_Tab1_Group1,
            ultraToolbar_Ribbon_Tab1_Group1_Tab2,
            ultraToolbar_Ribbon_Tab2_Group2,
            ultraToolbar_Ribbon_Tab3_Group3});
            appearance11.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            ultraToolbar_Ribbon_Tab1.GroupSettings.CaptionAppearance = appearance11;
            this.ultraTB.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ultraToolbar_Ribbon_Tab1});
            this.ultraTB.Ribbon.Visible = true;
            this.ultraTB.ShowFullMenusDelay = 500;
            this.ultraTB.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2010;
            appearance17.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.exit_10_48;
            ultraToolbar_Ribbon_Tab1_Group1_Tool1_3.SharedPropsInternal.AppearancesLarge.Appearance = appearance17;
            appearance18.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.exit_10_24;
            ultraToolbar_Ribbon_Tab1_Group1_Tool1_3.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
            ultraToolbar_Ribbon_Tab1_Group1_Tool1_3.SharedPropsInternal.Caption = MELDADEX.APP.Resources.AppResource.BTN_CLOSE;
            ultraToolbar_Ribbon_Tab1_Group1_Tool1_3.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextAndImage;
            appearance2.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Save___Close_8_48;
            ultraToolbar_Ribbon_Tab1_Group1_Tool2_3.SharedPropsInternal.AppearancesLarge.Appearance = appearance2;
            appearance3.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Save___Close_8_24;
            ultraToolbar_Ribbon_Tab1_Group1_Tool2_3.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
            ultraToolbar_Ribbon_Tab1_Group1_Tool2_3.SharedPropsInternal.Caption = MELDADEX.APP.Resources.AppResource.TOOL_BTN_SAVE1;
            appearance4.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Save___New_2_48;
            ultraToolbar_Ribbon_Tab1_Group1_Tool3_2.SharedPropsInternal.AppearancesLarge.Appearance = appearance4;
            appearance5.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Save___New_2_24;
            ultraToolbar_Ribbon_Tab1_Group1_Tool3_2.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
            ultraToolbar_Ribbon_Tab1_Group1_Tool3_2.SharedPropsInternal.Caption = MELDADEX.APP.Resources.AppResource.TOOL_BTN_SAVE2;
            appearance6.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Save___Edit_5_48;
            ultraToolbar_Ribbon_Tab1_Group1_Tool4.SharedPropsInternal.AppearancesLarge.Appearance = appearance6;
            appearance7.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Save___Edit_5_24;
            ultraToolbar_Ribbon_Tab1_Group1_Tool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
            ultraToolbar_Ribbon_Tab1_Group1_Tool4.SharedPropsInternal.Caption = MELDADEX.APP.Resources.AppResource.TOOL_BTN_SAVE3;
            appearance14.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.FIRST_2_24;
            ultraToolbar_Ribbon_Tab1_Group1_Tool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
            ultraToolbar_Ribbon_Tab1_Group1_Tool5.SharedPropsInternal.Caption = MELDADEX.APP.Resources.AppResource.TOOL_BTN_FIRST;
            appearance15.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.PREVIOUS_5_24;
            ultraToolbar_Ribbon_Tab1_Group1_Tool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
            ultraToolbar_Ribbon_Tab1_Group1_Tool6.SharedPropsInternal.Caption = MELDADEX.APP.Resources.AppResource.TOOL_BTN_PREV;
            appearance16.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.NEXT_2_24;
            ultraToolbar_Ribbon_Tab1_Group1_Tool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
            ultraToolbar_Ribbon_Tab1_Group1_Tool7.SharedPropsInternal.Caption = MELDADEX.APP.Resources.AppResource.TOOL_BTN_NEXT;
            appearance24.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.LAST_3_24;
            ultraToolbar_Ribbon_Tab1_Group1_Tool8.SharedPropsInternal.AppearancesSmall.Appearance = appearance24;
            ultraToolbar_Ribbon_Tab1_Group1_Tool8.SharedPropsInternal.Caption = MELDADEX.APP.Resources.AppResource.TOOL_BTN_LAST;
            appearance25.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Refresh_4_48;
            ultraToolbar_Ribbon_Tab1_Group1_Tool9.SharedPropsInternal.AppearancesLarge.Appearance = appearance25;
            appearance26.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Refresh_4_24;
            ultraToolbar_Ribbon_Tab1_Group1_Tool9.SharedPropsInternal.AppearancesSmall.Appearance = appearance26;
            ultraToolbar_Ribbon_Tab1_Group1_Tool9.SharedPropsInternal.Caption = MELDADEX.APP.Resources.AppResource.LBL_REFRESH;
            appearance27.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Add_new_record_1_48;
            ultraToolbar_Ribbon_Tab1_Group1_Tool10.SharedPropsInternal.AppearancesLarge.Appearance = appearance27;
            appearance28.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Add_new_record_1_24;
            ultraToolbar_Ribbon_Tab1_Group1_Tool10.SharedPropsInternal.AppearancesSmall.Appearance = appearance28;
            ultraToolbar_Ribbon_Tab1_Group1_Tool10.SharedPropsInternal.Caption = MELDADEX.APP.Resources.AppResource.LBL_NEW;
            ultraToolbar_Ribbon_Tab1_Group1_Tool10.SharedPropsInternal.Visible = false;
            appearance29.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Edit_record_6_48;
            ultraToolbar_Ribbon_Tab1_Group1_Tool11.SharedPropsInternal.AppearancesLarge.Appearance = appearance29;
            appearance30.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Edit_record_6_24;
            ultraToolbar_Ribbon_Tab1_Group1_Tool11.SharedPropsInternal.AppearancesSmall.Appearance = appearance30;
            ultraToolbar_Ribbon_Tab1_Group1_Tool11.SharedPropsInternal.Caption = MELDADEX.APP.Resources.AppResource.ATN_Edit;
            ultraToolbar_Ribbon_Tab1_Group1_Tool11.SharedPropsInternal.Visible = false;
            appearance31.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.delete__record_6_48;
            ultraToolbar_Ribbon_Tab1_Group1_Tool12.SharedPropsInternal.AppearancesLarge.Appearance = appearance31;
            appearance32.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.delete__record_6_24;
            ultraToolbar_Ribbon_Tab1_Group1_Tool12.SharedPropsInternal.AppearancesSmall.Appearance = appearance32;
            ultraToolbar_Ribbon_Tab1_Group1_Tool12.SharedPropsInternal.Caption = MELDADEX.APP.Resources.AppResource.ATN_Delete;
            ultraToolbar_Ribbon_Tab1_Group1_Tool12.SharedPropsInternal.Visible = false;
            appearance33.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.copy_record_4_24;
            ultraToolbar_Ribbon_Tab1_Group1_Tool13.SharedPropsInternal.AppearancesLarge.Appearance = appearance33;
            appearance34.Image = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.copy_record_2_24;
            ultraToolbar_Ribbon_Tab1_Group1_Tool13.SharedPropsInternal.AppearancesSmall.Appearance = appearance34;
            ultraToolbar_Ribbon_Tab1_Group1_Tool13.SharedPropsInternal.Caption = MELDADEX.APP.Resources.AppResource.BTN_COPY;
            ultraToolbar_Ribbon_Tab1_Group1_Tool13.SharedPropsInternal.Visible = false;
            this.ultraTB.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ultraToolbar_Ribbon_Tab1_Group1_Tool1_3,
            ultraToolbar_Ribbon_Tab1_Group1_Tool2_3,
            ultraToolbar_Ribbon_Tab1_Group1_Tool3_2,
            ultraToolbar_Ribbon_Tab1_Group1_Tool4,
            ultraToolbar_Ribbon_Tab1_Group1_Tool5,
            ultraToolbar_Ribbon_Tab1_Group1_Tool6,
            ultraToolbar_Ribbon_Tab1_Group1_Tool7,
            ultraToolbar_Ribbon_Tab1_Group1_Tool8,
            ultraToolbar_Ribbon_Tab1_Group1_Tool9,
            ultraToolbar_Ribbon_Tab1_Group1_Tool10,
            ultraToolbar_Ribbon_Tab1_Group1_Tool11,
            ultraToolbar_Ribbon_Tab1_Group1_Tool12,
            ultraToolbar_Ribbon_Tab1_Group1_Tool13});
            this.ultraTB.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraTB_ToolClick);
            // 
            // _frmBase_Toolbars_Dock_Area_Right
            // 
            this._frmBase_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmBase_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmBase_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._frmBase_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmBase_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._frmBase_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(488, 151);
            this._frmBase_Toolbars_Dock_Area_Right.Name = "_frmBase_Toolbars_Dock_Area_Right";
            this._frmBase_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 112);
            this._frmBase_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraTB;
            // 
            // _frmBase_Toolbars_Dock_Area_Bottom
            // 
            this._frmBase_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmBase_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmBase_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._frmBase_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmBase_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._frmBase_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 263);
            this._frmBase_Toolbars_Dock_Area_Bottom.Name = "_frmBase_Toolbars_Dock_Area_Bottom";
            this._frmBase_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(496, 8);
            this._frmBase_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraTB;
            // 
            // _frmBase_Toolbars_Dock_Area_Top
            // 
            this._frmBase_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmBase_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmBase_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._frmBase_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmBase_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._frmBase_Toolbars_Dock_Area_Top.Name = "_frmBase_Toolbars_Dock_Area_Top";
            this._frmBase_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(496, 151);
            this._frmBase_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraTB;
            // 
            // errPRV
            // 
            this.errPRV.ContainerControl = this;
            // 
            // frmBaseCard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(496, 271);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this._frmBase_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._frmBase_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._frmBase_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._frmBase_Toolbars_Dock_Area_Top);
            this.Icon = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.frmBaseCardIcon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBaseCard";
            this.Text = "Card";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmBaseCard_Closing);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errPRV)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		#region Auto Validate
		/// <summary>
		/// Order matters here: read-only forms close at once, and invalid input blocks the close. A
		/// form with no save access or no changes closes silently. Otherwise the user chooses: Yes
		/// saves and stays open if the save fails, No closes without saving, and Cancel stays open.
		/// </summary>
		private void frmBaseCard_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try 
			{
				// The flag set by SAVE2 is cleared on every close attempt.
				MELDADEX.RMSPOP.Forms.GlobalRMS.blnFormStatusNew = false;

				if (ReadOnly)
					return;

				if (!this.Validate()) 
				{
					e.Cancel = true;
					return;
				}

				if (!_hasSaveAccess)
					return;
				if (!HasChanges)
					return;
				DialogResult result = MessageBox.Show(
					AppResource.MSG_ASK_SAVE,
                    CentralResource.LBL_CENTRAL_OPR_MANAGER,
					MessageBoxButtons.YesNoCancel,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button1);

				if (result == DialogResult.Cancel) 
				{
					e.Cancel = true;
				} 
				else 
				{
					if (result == DialogResult.Yes && !SaveRecordBase(0)) 
					{
						e.Cancel = true;
					} 
				}
                // Cleared only when the close reaches this point; the early returns above leave it
                // unchanged.
                cachedActiveControl = null;
			} 
			catch (CancellException )
			{
			}
			catch (ValidationException ex)
			{
				// Validation and other errors keep the form open and are reported; a
				// CancelException, caught above, leaves e.Cancel as it was, so the close goes
				// ahead unless an earlier step already cancelled it.
				e.Cancel = true;
				Dialog.HandleValidation(ex.Message);
			} 
			catch (Exception ex)
			{
				e.Cancel = true;
				Dialog.HandleError(this, ex);
			}
		}
		#endregion Auto Validate

		#region Action

		/// <summary>
		/// Wraps ToolbarClicked so that exceptions from subclass overrides are reported here
		/// instead of escaping the toolbar event; a CancelException is dropped silently.
		/// </summary>
		private void ultraTB_ToolClick(object sender, ToolClickEventArgs e)
		{
			try 
			{
				ToolbarClicked(e);
			} 
			catch (CancellException )
			{
			}
			catch (ValidationException ex)
			{
				Dialog.HandleValidation(ex.Message);
			} 
			catch (Exception ex)
			{
				Dialog.HandleError(this, ex);
			} 
		}
		
		/// <summary>
		/// Passes readOnly = true to InitForm only for the view action, then calls InitRecord only
		/// if InitForm succeeds; a failure or exception gives false, and the exception is shown.
		/// Unlike the int overload, it builds no extended-properties helper.
		/// </summary>
		public bool OpenRecord(CardFormAction action, object obj) 
		{
			bool result = false;
			try 
			{
				if (InitForm(action == CardFormAction.CardFormActionView)) 
				{
					result = InitRecord(action, obj);
				}
			} 
			catch (Exception ex) 
			{
				Dialog.HandleError(this, ex);
			}
			return result;
		}

        /// <summary>
        /// Always opens in edit mode through the int overload of OpenRecord.
        /// </summary>
        public bool OpenDrillDownRecord(int ID)
        {
            if (this.OpenRecord(CardFormAction.CardFormActionEdit, ID))
                return true;

            return false;
        }

		/// <summary>
		/// Same flow as the object overload. The extended-properties helper is built whenever
		/// extendedObject is set, even if InitForm returned false.
		/// </summary>
		public bool OpenRecord(CardFormAction action, int ID) 
		{
			bool result = false;
			try 
			{
				if (InitForm(action == CardFormAction.CardFormActionView)) 
				{
					result = InitRecord(action, ID);
				}
				// The helper is made for the record opened whenever a subclass has set
				// extendedObject; SaveExtendedProperties relies on it.
				if (extendedObject != null)
				{
					extPropertiesHelper = new UIHelper(GlobalRMS.DbRms.Session.ConnectionString, extendedObject, this, ID);
					extPropertiesHelper.LoadExtendedPropertiesTab();
				}
			} 
			catch (Exception ex) 
			{
				Dialog.HandleError(this, ex);
			}
			return result;
		}
        /// <summary>
        /// Does nothing until OpenRecord(action, ID) has built the helper.
        /// </summary>
        protected void PerformFormattingOnExtendedProperties()
        {
            if (extendedObject == null || extPropertiesHelper == null)
                return;
            
            extPropertiesHelper.PerformFormattingOnExtendedProperties();
        }

		/// <summary>
		/// Keys not created by this form (Filter, RemoveFilter, Add, Remove) are handled too, so a
		/// subclass can add tools with those keys; any other key is ignored.
		/// </summary>
		protected virtual void ToolbarClicked(ToolClickEventArgs e) 
		{
			MELDADEX.RMSPOP.Forms.GlobalRMS.blnFormStatusNew = false;
			switch (e.Tool.Key) 
			{
				// Setting DialogResult closes a modally shown form, and the Closing handler then
				// runs its own checks.
				case "SAVE1":
					// save 
					if (Validate() && SaveRecordBase(0))
						this.DialogResult = DialogResult.OK;
					break;
				// The flag is raised before saving and stays set until the next tool click or
				// close resets it; after the save a blank new record is loaded, and Abort is set
				// if that load fails.
				case "SAVE2":
					// save & new
					MELDADEX.RMSPOP.Forms.GlobalRMS.blnFormStatusNew = true;
					if (Validate() && SaveRecordBase(0) && !InitRecord(CardFormAction.CardFormActionNew, 0)) 
						this.DialogResult = DialogResult.Abort;
					break;
				// After saving, the current RecordID is reloaded in edit mode; Abort is set if the
				// reload fails.
				case "SAVE3":
					// save & copy
					if (Validate() && SaveRecordBase(0) && !InitRecord(CardFormAction.CardFormActionEdit, RecordID))
						this.DialogResult = DialogResult.Abort;
					break;
				// The confirmation defaults to No. A form on a new record starts over with a blank
				// record, and any other form reloads RecordID; HasChanges is not consulted first.
				case "REFRESH":
					// refresh
					if (System.Windows.Forms.MessageBox.Show(GlobalRMS.DbRms.Session.TextRms["MSG_ASK_SURE"], 
                        CentralResource.LBL_CENTRAL_OPR_MANAGER,
                        MessageBoxButtons.YesNo, 
						MessageBoxIcon.Warning, 
						MessageBoxDefaultButton.Button2) == DialogResult.Yes) 
					{
						if (_action == CardFormAction.CardFormActionNew) 
						{
							if (!InitRecord(CardFormAction.CardFormActionNew, 0)) 
							{
								this.DialogResult = DialogResult.Abort;
							}
						} 
						else 
						{
							if (!InitRecord(CardFormAction.CardFormActionEdit, RecordID))
							{
								this.DialogResult = DialogResult.Abort;
							}
						}
					}
					break;
				// Both branches close with Cancel; _noCommit only adds a Validate step that can
				// keep the form open.
				case "CLOSE":
					// close
					if (_noCommit) 
					{
						if (!this.Validate())
							return;
						// transaction canceled
						this.DialogResult = DialogResult.Cancel;
					} 
					else 
						this.DialogResult = DialogResult.Cancel;
					break;
					// filter
				case "Filter":
					SetFilter();
					break;
				case "RemoveFilter":
					DelFilter();
					break;
					// nav buttons
				case "FIRST":
					Navigate(1);
					break;
				case "NEXT":
					Navigate(3);
					break;
				case "LAST":
					Navigate(4);
					break;
				case "PREV":
					Navigate(2);
					break;
				case "Add":
					AddRow();
					break;
				case "Remove":
					RemoveRow();
					break;

			}
		}

		/// <summary>
		/// AddRow and RemoveRow pass through the subclass hooks; ToolbarClicked ignores their
		/// results.
		/// </summary>
		protected bool RemoveRow() 
		{
			if (!RemoveSelRow()) 
			{
				return false;
			}
			return true;
		}

		protected bool AddRow() 
		{
			if (!AddNewRow()) 
			{
				return false;
			}
			return true;
		}

        // save extended properties
        protected void SaveExtendedProperties()
        {
            // OpenRecord(action, ID) makes extPropertiesHelper whenever extendedObject is set, so
            // only extendedObject is checked. recId is set first so the properties are stored under
            // the parent record.
            if (extendedObject != null)
            {
                extPropertiesHelper.recId = this.ParentRecordID;
                extPropertiesHelper.SaveExtendedProperties();
            }
        }

		/// <summary>
		/// Clearing ActiveControl and then calling InitUltraGridBeforeSave pushes pending editor
		/// values to their data sources before SaveRecord runs. All calls in this file pass action
		/// 0. Concurrency and SQL errors are shown and give false; any other exception reaches the
		/// caller. On success the owner is told about ParentRecordID.
		/// </summary>
		protected virtual bool SaveRecordBase(int action) 
		{
			bool result = false;
			try 
			{
				this.ActiveControl = null;
				InitUltraGridBeforeSave();
				if (!SaveRecord(action)) 
				{
					// This early return skips InitRecordControl, so that hook runs only after a
					// caught database exception.
					return false;
				}
                // save extended
                this.SaveExtendedProperties();
                
                result = true;
			} 
            catch (System.Data.DBConcurrencyException )
            {
                Dialog.HandleError(GlobalRMS.DbRms.Session.TextRms["ERR_CONCURRENCY"]);
            }

            catch (System.Data.SqlClient.SqlException e)
            {
                Dialog.HandleError(e.Message);
            }			

			if (result) 
			{
				if (_lowner != null) 
				{
					_lowner.SynchRecord(this.ParentRecordID, 0);
				}
			} 
			else 
			{
				InitRecordControl();
			}
			return result;
		}

		/// <summary>
		/// Returns true when the caller may go on: the form is read-only, has no changes, or was
		/// saved (and reloaded when init is true). It returns false on invalid input, a No answer
		/// or a failed save; a failed reload also sets Abort.
		/// </summary>
		protected bool CheckChanges(bool init) 
		{
			// force new record 
			if (this.ReadOnly)
				return true;
			// check active records
			if (!this.Validate()) 
			{
				return false;
			}
			if (!HasChanges)
				return true;
			if (System.Windows.Forms.MessageBox.Show(AppResource.MSG_ASK_SAVE,
                CentralResource.LBL_CENTRAL_OPR_MANAGER,
                MessageBoxButtons.YesNo, 
				MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button1)
				== DialogResult.No)
			{
				return false;
			}
			if (!SaveRecordBase(0)) 
			{
				return false;
			}
			if (init && !InitRecord(CardFormAction.CardFormActionEdit, RecordID)) 
			{
				this.DialogResult = DialogResult.Abort;
				return false;
			}
			return true;
		}
		#endregion Action

		#region Properties

		protected UltraToolbarsManager _toolBar 
		{
			get { return ultraTB; }
		}

		protected ErrorProvider _errPRV 
		{
			get { return errPRV; }
		}

		public IParentForm RecordOwner 
		{
			get { return _lowner; }
			set 
			{
				_lowner = value;
			}
		}

        /// <summary>
        /// Form "data" open time
        /// </summary>
        public System.DateTime LastStamp
        {
            get { return _lastStamp; }
            set { _lastStamp = value; }
        }

        public void InitStamp()
        {
            _lastStamp = System.DateTime.Now;
        }

		/// <summary>
		/// The base returns 0; SAVE3, REFRESH and CheckChanges reload using this value, so an
		/// editing subclass must override it.
		/// </summary>
		public virtual int RecordID 
		{
			get { return 0; }
		}

        /// <summary>
        /// Defaults to RecordID; used as the key for SynchRecord and for the extended properties'
        /// recId.
        /// </summary>
        public virtual int ParentRecordID
        {
            get { return this.RecordID; }
        }

		/// <summary>
		/// Always false in the base, so closing and CheckChanges never prompt unless a subclass
		/// overrides it.
		/// </summary>
		protected virtual bool HasChanges 
		{
			get { return false; }
		}

        public bool ReadOnly
        {
            get { return _action == CardFormAction.CardFormActionView; }
        }

		public CardFormAction Action 
		{
			get { return _action; }
		}
		#endregion Properties

		/// <summary>
		/// Passing true shows SAVE2 and SAVE3, and false hides them.
		/// </summary>
		public void HideMenu(Boolean blnh) 
		{
			ultraTB.Tools["SAVE2"].SharedProps.Visible = blnh;
			ultraTB.Tools["SAVE3"].SharedProps.Visible = blnh;

		}

		/// <summary>
		/// Resets captions from resources. A read-only form hides and disables the three save tools
		/// and the SAVE group. REFRESH, the DATAOPT group and COPY, NEW, EDIT and DELETE are always
		/// hidden, whatever readOnly is.
		/// </summary>
		protected virtual bool InitForm(bool readOnly) 
		{
			// set toolbar captions
			ultraTB.Tools["SAVE1"].SharedProps.Caption = MELDADEX.APP.Resources.AppResource.TOOL_BTN_SAVE1;
			ultraTB.Tools["SAVE2"].SharedProps.Caption = MELDADEX.APP.Resources.AppResource.TOOL_BTN_SAVE2;
			ultraTB.Tools["SAVE3"].SharedProps.Caption = MELDADEX.APP.Resources.AppResource.TOOL_BTN_SAVE3;
			ultraTB.Tools["REFRESH"].SharedProps.Caption = MELDADEX.APP.Resources.AppResource.LBL_REFRESH;
			ultraTB.Ribbon.Tabs["HOME"].Groups["SAVE"].Caption = MELDADEX.APP.Resources.AppResource.TOOL_RIBBON_SAVE;
			ultraTB.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Caption = MELDADEX.APP.Resources.AppResource.LBL_DATA_OPT;
			ultraTB.Tools["FIRST"].SharedProps.Caption = MELDADEX.APP.Resources.AppResource.TOOL_BTN_FIRST;
			ultraTB.Tools["PREV"].SharedProps.Caption = MELDADEX.APP.Resources.AppResource.TOOL_BTN_PREV;
			ultraTB.Tools["NEXT"].SharedProps.Caption = MELDADEX.APP.Resources.AppResource.TOOL_BTN_NEXT;
			ultraTB.Tools["LAST"].SharedProps.Caption = MELDADEX.APP.Resources.AppResource.TOOL_BTN_LAST;
			ultraTB.Tools["CLOSE"].SharedProps.Caption = MELDADEX.APP.Resources.AppResource.CMD_CLOSE;
			ultraTB.Tools["COPY"].SharedProps.Caption = MELDADEX.APP.Resources.AppResource.BTN_COPY;
			ultraTB.Tools["NEW"].SharedProps.Caption = MELDADEX.APP.Resources.AppResource.LBL_NEW;

           ultraTB.Tools["EDIT"].SharedProps.Caption = MELDADEX.APP.Resources.AppResource.ATN_Edit;
           ultraTB.Tools["DELETE"].SharedProps.Caption = MELDADEX.APP.Resources.AppResource.ATN_Delete;

			ultraTB.Tools["SAVE1"].SharedProps.Enabled = !readOnly;
			ultraTB.Tools["SAVE1"].SharedProps.Visible = !readOnly;

			ultraTB.Tools["SAVE2"].SharedProps.Enabled = !readOnly;
			ultraTB.Tools["SAVE2"].SharedProps.Visible = !readOnly;

			ultraTB.Tools["SAVE3"].SharedProps.Enabled = !readOnly;
			ultraTB.Tools["SAVE3"].SharedProps.Visible = !readOnly;

			// disable in Central
            ultraTB.Tools["REFRESH"].SharedProps.Enabled = !readOnly;
            ultraTB.Tools["REFRESH"].SharedProps.Visible = false;

			ultraTB.Ribbon.Tabs["HOME"].Groups["SAVE"].Visible = !readOnly;
			ultraTB.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Visible = false;

			// disable COPY/NEW/EDIT/DELETE in Central
			ultraTB.Tools["COPY"].SharedProps.Visible = false;
			ultraTB.Tools["NEW"].SharedProps.Visible = false;
			ultraTB.Tools["EDIT"].SharedProps.Visible = false;
			ultraTB.Tools["DELETE"].SharedProps.Visible = false;

			ultraTB.Tools["COPY"].SharedProps.Enabled = false;
			ultraTB.Tools["NEW"].SharedProps.Enabled = false;
			ultraTB.Tools["EDIT"].SharedProps.Enabled = false;
			ultraTB.Tools["DELETE"].SharedProps.Enabled = false;

			ultraTB.Ribbon.Tabs["HOME"].Caption = MELDADEX.APP.Resources.AppResource.LBL_HOME;

			// set cancel presence
			this.CancelButton = (readOnly ? cmdCancel : null);

			_objLoaded = false;
			return true;
		}

		/// <summary>
		/// Overrides still need _action set here, since ReadOnly, REFRESH and the close prompt
		/// depend on it.
		/// </summary>
		protected virtual bool InitRecord(CardFormAction action, int ID) 
		{
			_action = action;
			_objLoaded = false;
			return true;
		}

		protected virtual bool InitRecord(CardFormAction action, object obj)
		{
			_action = action;
			_objLoaded = false;
			return true;
		}

		protected virtual void SetFilter() 
		{
		}

		protected virtual void DelFilter() 
		{
		}

		protected virtual void InitRecordControl() 
		{
		}

		/// <summary>
		/// The base returns false, so SaveRecordBase and every save tool fail unless a subclass
		/// overrides this.
		/// </summary>
		protected virtual bool SaveRecord(int action) 
		{
			return false;
		}

		protected virtual bool AddNewRow() 
		{
			return false;
		}

		protected virtual bool RemoveSelRow() 
		{
			return false;
		}

		#region ESC Key processing

		/// <summary>
		///  To validate the command key.
		/// </summary>
		/// <param name="msg">Msg.</param>
		/// <param name="keyData">KeyData.</param>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Close raises Closing, so Escape gets the same validation and save prompt as the
			// close tool; returning true stops the key from reaching child controls.
			if (keyData == Keys.Escape) 
			{
				this.Close();
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		#endregion
		#region Save to IP validating issue
		/// <summary>
		/// Walks every control, starting from the form's top-level ones.
		/// </summary>
		protected void InitUltraGridBeforeSave()
		{
			foreach (Control ctl in this.Controls)
			{
				UpdateExitEdit(ctl);
			}
		}
		private void UpdateExitEdit(Control ctl) 
		{
			// A grid leaves edit mode so the active cell's value is committed, and its children
			// are not visited; numeric editors with an editor are also taken out of edit mode, and
			// other controls are descended into.
			if (ctl is Infragistics.Win.UltraWinGrid.UltraGrid) 
			{
				((Infragistics.Win.UltraWinGrid.UltraGrid)ctl).PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.ExitEditMode);
				return;
			} 
			else if (ctl is Infragistics.Win.UltraWinEditors.UltraNumericEditor) 
			{
                if(((Infragistics.Win.UltraWinEditors.UltraNumericEditor)ctl).Editor !=null)
				  ((Infragistics.Win.UltraWinEditors.UltraNumericEditor)ctl).Editor.ExitEditMode(true, true);
			}
			foreach (Control c in ctl.Controls) 
			{
				UpdateExitEdit(c);
			}
		}
		#endregion Save to IP validating issue
	}
}
