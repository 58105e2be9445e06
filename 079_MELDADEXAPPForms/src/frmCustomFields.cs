/*
 * Provides a tabbed card form for editing the captions of custom fields in three grids, each bound
 * through its own BindingSource to a list held by one boCustomField object. The context
 * constructor creates that object and binds the lists. It routes all three grids through one
 * layout handler, which shows only a read-only Name column and an editable Caption column. A
 * caller opens the form with Open, which stores the edit permission, loads the base list and opens
 * the record. The supplier and item lists can load early in InitRecord or later when their tab is
 * first selected, and any cell edit sets one update flag on the business object.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolTip;
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core;
using Infragistics.Win.Misc;
using MELDADEX.APP.Resources;
using ResAppText = MELDADEX.APP.Resources.ResAppText;
using MELDADEX.APP.Core.Shared.Contracts;
using MELDADEX.APP.Core.Shared;

namespace MELDADEX.APP.Forms
{
	public class frmCustomFields : frmBaseCard
	{
		public const  int FORM_ID = 3002;
		readonly private boCustomField BO;
		readonly private IModuleContext CTX;
		/// <summary>
		/// Set only by Open and read by AccessOK; while false, only View access is granted.
		/// </summary>
		private bool _editable;
		/// <summary>
		/// Passed to BO.Load for the supplier and item lists, either in InitRecord or on first
		/// selection of the matching tab, so callers set them before those points.
		/// </summary>
		public rrCustomFieldDat[] fieldssupplier ;
		public rrCustomFieldDat[] fieldsItem;
		/// <summary>
		/// InitRecord loads the supplier or item list up front only when these equal the fixed IDs
		/// it checks; otherwise loading waits for the tab to be selected.
		/// </summary>
		public int SupplierID;
		public int ItemID;
		private System.ComponentModel.IContainer components;
		private UltraGrid gridText;
		private UltraToolTipManager ultraToolTipManager1;
		private UltraLabel ultraLabel1;
		private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
		private UltraGrid gridSupplier;
		private BindingSource recSourceSupplier;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
		private UltraGrid grdItem;
		private BindingSource recSourceItem;
		public  static string FORM_NAME
		{
			get
			{
				return ResAppText.Text("FRM_CUSTOMFIELD");
			}
		}
		protected override string GetManagerRightKey
		{
			get
			{
				return ManagerRights.Setup.Miscellaneous.CUSTOM_FIELDS;
			}
        }

		/// <summary>
		/// Appended after the resource caption prefix in ultraLabel1 while the supplier or item tab
		/// is active.
		/// </summary>
		string LBL_CUSTOM_FIELD_CAPTION_SUPP = "Field captions displayed here will be displayed in the Inventory/Purchasing > Suppliers > Additional Tab";
		string LBL_CUSTOM_FIELD_CAPTION_ITEM = "Field captions displayed here will be displayed in the Merchandising > Items > General Tab";
		/// <summary>
		/// Builds the controls only: BO and CTX stay null and no grid is bound, so the overrides
		/// that read BO cannot run on an instance made this way.
		/// </summary>
		public frmCustomFields()
        {
            InitializeComponent();
            Text = AppResource.FRM_CUSTOMFIELD;
        }
		public frmCustomFields(IModuleContext context):base(context)
		{
			FormID = FORM_ID;
			CTX = context;
			BO = (boCustomField)ObjectFactory.GetObject(typeof(boCustomField),context.Context);
            this.Mode = CardFormMode.Edit;
			// recSource comes from the base form and can be bound before InitializeComponent;
			// recSourceSupplier and recSourceItem are created inside InitializeComponent, so their
			// bindings must follow it.
			this.recSource.DataSource = BO.List;
            InitializeComponent();
            Text = AppResource.FRM_CUSTOMFIELD;
			this.recSourceSupplier.DataSource = this.BO.ListSupplier;
			this.recSourceItem.DataSource = this.BO.ListItem;
			// True for every database type except PostgreSQL and passed to GridFormat.InitGrid for
			// all three grids.
			bool bCheck = AppSettings.Database.DatabaseType != DatabaseType.PostgreSQL;
			// Initialize Grid Color
			GridFormat.InitGrid(gridText, bCheck);
			gridText.DrawFilter = new NoFocusRectDrawFilter();
			// All three grids share this handler, so each bound band must expose Name and Caption
			// columns.
			gridText.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.gridText_InitializeLayout);
			GridFormat.InitGrid(gridSupplier, bCheck);
			gridSupplier.DrawFilter = new NoFocusRectDrawFilter();
			gridSupplier.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.gridText_InitializeLayout);
			GridFormat.InitGrid(grdItem, bCheck);
			grdItem.DrawFilter = new NoFocusRectDrawFilter();
			grdItem.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.gridText_InitializeLayout);
			AssignLabel();
		}
		private void AssignLabel()
		{
			// Replaces the English tab texts set in InitializeComponent; the keys must match the
			// ones assigned there.
			ultraTabControl1.Tabs["TABCUST"].Text = AppResource.COL_CUSTOMERID;
			ultraTabControl1.Tabs["TABSUP"].Text = AppResource.COL_CAP_SUPPLIER;
			ultraTabControl1.Tabs["TABITEM"].Text = AppResource.COL_ITEM;
		}


		protected override int RecordID
		{
			get
			{
				return BO.ID;
			}
		}
		
		protected override bool HasChanges
		{
			get
			{
				return BO.HasChanges();
				
			}
		}
		
		protected override bool AccessOK(AccessTokenType access) 
		{
			// View is always allowed; every other access depends on the flag passed to Open.
			return access == AccessTokenType.View || _editable;
		}

		protected override bool InitRecord(CardFormAction action,int ID)
		{
			// Adding is refused with false; otherwise the base list loads by ID, then the optional
			// supplier and item lists, then the base card's own initialisation.
			if(action == CardFormAction.Add)
				return false;
			BO.Load(ID);

			if (SupplierID == 101100004)
			{
				BO.Load(SupplierID, fieldssupplier);
			}
			if (ItemID == 101100005)
			{
				BO.Load(ItemID, fieldsItem);
			}
			base.InitRecord (action,ID);
			ToolBar.Tools["Refresh"].SharedProps.Visible = false;
			return true;

		}

		protected override bool SaveRecord(int action) 
		{
			// The action code is ignored; every save goes through BO.Save.
			return BO.Save();
		}


		protected override bool ValidateRecord()
		{
			// The grids commit on cell change or lost focus, so an edit in the grid still holding
			// focus is committed here before saving; validation itself always passes.
			if(gridText.ContainsFocus)
				gridText.UpdateData();

			if (gridSupplier.ContainsFocus)
				gridSupplier.UpdateData();

			if (grdItem.ContainsFocus)
				grdItem.UpdateData();

			return true;

		}

        private void gridText_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            try
            {
                bool blnActiveState = true;

                e.Layout.Override.RowSelectors       = DefaultableBoolean.False;
                // blnActiveState is always true, so updates are always allowed.
                e.Layout.Override.AllowUpdate        = blnActiveState ? DefaultableBoolean.True : DefaultableBoolean.False;
                e.Layout.Override.AllowDelete        = DefaultableBoolean.False;
                e.Layout.Override.AllowAddNew        = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
                e.Layout.AutoFitStyle                = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;

                e.Layout.GroupByBox.Hidden = true;

                // hide all the existing columns
                foreach(UltraGridColumn column in e.Layout.Bands[0].Columns)
                {
                    column.Hidden = true;
                }

                UltraGridBand band                = e.Layout.Bands[0];

                UltraGridColumn columnName        = band.Columns["Name"];
                columnName.Header.Caption         = AppResource.FRM_SELECT_NAME;
                columnName.Header.VisiblePosition = 0;
                columnName.Hidden                 = false;
                columnName.Width                  = 200;
                // Name is display-only: disabled and given the grid's disabled colour.
                columnName.CellActivation         = Activation.Disabled;
                columnName.CellAppearance.BackColor=GridFormat.DISABLED_COLOR;
                

                UltraGridColumn columnCaption        = band.Columns["Caption"];
        
                columnCaption.Header.Caption         = AppResource.FORMAT_COL_CAPTION;
                columnCaption.Header.VisiblePosition = 1;
                columnCaption.Hidden                 = false;
                columnCaption.Width                  = 200;
                // A cleared Caption is stored as an empty string rather than null, and input is
                // limited to 50 characters.
                columnCaption.Nullable				 = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
                columnCaption.MaxLength = 50;
            }
            catch (Exception ex)
            {
                // A missing Name or Caption column lands here and leaves the layout partly set.
                Dialog.HandleError(this, ex);
            }
        }

		private void gridText_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		
			// Only gridText has this key handler wired in InitializeComponent.
			GridHelper.ActiveCellKeyDown(gridText, e,true);
		}
		
		/// <summary>
		/// Order matters: _editable is set before OpenRecord so AccessOK sees it, and BO.Load runs
		/// first so the grid has data. The label changes only for the two IDs tested; any exception
		/// is reported and the method returns false.
		/// </summary>
		public bool Open(int ID,string name,string caption,rrCustomFieldDat[] fields,bool editable)
		{  
			bool result = false;
			try
			{
				_editable = editable;
				Init(); 
				this.Text = AppResource.FRM_CUSTOMFIELD;
				BO.Load(name,fields);
				result = OpenRecord(CardFormAction.Edit ,ID);
				if (ID == 101100004)
				{
					ultraLabel1.Text = string.Format("{0}:{1}", AppResource.LBL_CUSTOM_CAPTION, LBL_CUSTOM_FIELD_CAPTION_SUPP);
				}
				else if (ID == 101100003)
				{
					ultraLabel1.Text = string.Format("{0}:{1}", AppResource.LBL_CUSTOM_CAPTION, AppResource.LBL_CUSTOM_FIELD_CAPTION);
				}
			}
			catch(Exception ex)
			{
				Dialog.HandleError(this,ex);
			}

			return result;
		}
		private void gridText_AfterCellUpdate(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
		{
			// All three grids set this same flag, so an edit in any tab marks the object as
			// changed.
			BO.CFText.Updated = true;
		}

		private void gridSupplier_AfterCellUpdate(object sender, CellEventArgs e)
		{
			BO.CFText.Updated = true;
		}

		private void ultraTabControl1_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
		{
			
			// Besides updating the label, the supplier and item lists are loaded only when still
			// null or empty, so reselecting a tab does not reload them. Every other tab shows the
			// customer caption text.
			if(ultraTabControl1.Tabs["TABSUP"].Selected)
			{
				ultraLabel1.Text = string.Format("{0}:{1}", AppResource.LBL_CUSTOM_CAPTION, LBL_CUSTOM_FIELD_CAPTION_SUPP);

				if (BO.ListSupplier == null || BO.ListSupplier.Count == 0)
				{
					BO.Load(101100004, fieldssupplier);
				}

			}
			else if (ultraTabControl1.Tabs["TABITEM"].Selected) 
			{ 
				ultraLabel1.Text = string.Format("{0}:{1}", AppResource.LBL_CUSTOM_CAPTION, LBL_CUSTOM_FIELD_CAPTION_ITEM);  

				if (BO.ListItem == null || BO.ListItem.Count == 0)
				{
					BO.Load(101100005, fieldsItem);
				}
			}
			else
				ultraLabel1.Text = string.Format("{0}:{1}", AppResource.LBL_CUSTOM_CAPTION, AppResource.LBL_CUSTOM_FIELD_CAPTION);
		}

		private void grdItem_AfterCellUpdate(object sender, CellEventArgs e)
		{
			BO.CFText.Updated = true;
		}

		
		#region Designer Generated Code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// The customer tab page holds gridText on the base recSource; pages not shown sit
		/// off-screen at -10000, and ultraLabel1 is a shared control so it appears under every tab.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinTabControl.UltraTab TABCUST = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab TABSUP = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab TABITEM = new Infragistics.Win.UltraWinTabControl.UltraTab();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCustomFields));
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.gridText = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.gridSupplier = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.recSourceSupplier = new System.Windows.Forms.BindingSource(this.components);
			this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.grdItem = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.recSourceItem = new System.Windows.Forms.BindingSource(this.components);
			this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.pnlCard.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.recSource)).BeginInit();
			this.ultraTabPageControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridText)).BeginInit();
			this.ultraTabPageControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridSupplier)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.recSourceSupplier)).BeginInit();
			this.ultraTabPageControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.recSourceItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
			this.ultraTabControl1.SuspendLayout();
			this.ultraTabSharedControlsPage1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlCard
			// 
			this.pnlCard.Controls.Add(this.ultraTabControl1);
			this.pnlCard.Location = new System.Drawing.Point(8, 151);
			this.pnlCard.Size = new System.Drawing.Size(541, 341);
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.Controls.Add(this.gridText);
			this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			this.ultraTabPageControl1.Size = new System.Drawing.Size(541, 317);
			// 
			// gridText
			// 
			this.gridText.DataSource = this.recSource;
			this.gridText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridText.Location = new System.Drawing.Point(0, 0);
			this.gridText.Name = "gridText";
			this.gridText.Size = new System.Drawing.Size(541, 317);
			this.gridText.TabIndex = 0;
			this.gridText.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnCellChangeOrLostFocus;
			this.gridText.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.gridText_AfterCellUpdate);
			this.gridText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridText_KeyDown);
			// 
			// ultraTabPageControl2
			// 
			this.ultraTabPageControl2.Controls.Add(this.gridSupplier);
			this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl2.Name = "ultraTabPageControl2";
			this.ultraTabPageControl2.Size = new System.Drawing.Size(541, 317);
			// 
			// gridSupplier
			// 
			this.gridSupplier.DataSource = this.recSourceSupplier;
			this.gridSupplier.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridSupplier.Location = new System.Drawing.Point(0, 0);
			this.gridSupplier.Name = "gridSupplier";
			this.gridSupplier.Size = new System.Drawing.Size(541, 317);
			this.gridSupplier.TabIndex = 2;
			this.gridSupplier.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnCellChangeOrLostFocus;
			this.gridSupplier.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.gridSupplier_AfterCellUpdate);
			// 
			// ultraTabPageControl3
			// 
			this.ultraTabPageControl3.Controls.Add(this.grdItem);
			this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl3.Name = "ultraTabPageControl3";
			this.ultraTabPageControl3.Size = new System.Drawing.Size(541, 317);
			// 
			// grdItem
			// 
			this.grdItem.DataSource = this.recSourceItem;
			this.grdItem.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdItem.Location = new System.Drawing.Point(0, 0);
			this.grdItem.Name = "grdItem";
			this.grdItem.Size = new System.Drawing.Size(541, 317);
			this.grdItem.TabIndex = 2;
			this.grdItem.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnCellChangeOrLostFocus;
			this.grdItem.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdItem_AfterCellUpdate);
			// 
			// ultraToolTipManager1
			// 
			this.ultraToolTipManager1.ContainingControl = this;
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.AutoSize = true;
			this.ultraLabel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ultraLabel1.Location = new System.Drawing.Point(0, 317);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(541, 0);
			this.ultraLabel1.TabIndex = 1;
			// 
			// ultraTabControl1
			// 
			this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl3);
			this.ultraTabControl1.Location = new System.Drawing.Point(3, 3);
			this.ultraTabControl1.Name = "ultraTabControl1";
			this.ultraTabControl1.SharedControls.AddRange(new System.Windows.Forms.Control[] {
            this.ultraLabel1});
			this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.ultraTabControl1.Size = new System.Drawing.Size(545, 343);
			this.ultraTabControl1.TabIndex = 1;
			TABCUST.Key = "TABCUST";
			TABCUST.TabPage = this.ultraTabPageControl1;
			TABCUST.Text = "Customer";
			TABSUP.Key = "TABSUP";
			TABSUP.TabPage = this.ultraTabPageControl2;
			TABSUP.Text = "Supplier";
			TABITEM.Key = "TABITEM";
			TABITEM.TabPage = this.ultraTabPageControl3;
			TABITEM.Text = "Item";
			this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            TABCUST,
            TABSUP,
            TABITEM});
			this.ultraTabControl1.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.ultraTabControl1_SelectedTabChanged);
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.Controls.Add(this.ultraLabel1);
			this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(541, 317);
			// 
			// frmCustomFields
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(557, 500);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmCustomFields";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.pnlCard.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.recSource)).EndInit();
			this.ultraTabPageControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridText)).EndInit();
			this.ultraTabPageControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridSupplier)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.recSourceSupplier)).EndInit();
			this.ultraTabPageControl3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.recSourceItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
			this.ultraTabControl1.ResumeLayout(false);
			this.ultraTabSharedControlsPage1.ResumeLayout(false);
			this.ultraTabSharedControlsPage1.PerformLayout();
			this.ResumeLayout(false);
		}
		
		#endregion
	}
}
