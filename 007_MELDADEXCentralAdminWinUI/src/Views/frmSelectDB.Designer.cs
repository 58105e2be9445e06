using MELDADEX.Central.Admin.WinUI.Views;

namespace MELDADEX.Central.Admin.WinUI.Views
{
    partial class frmSelectDB
    {
        /// <summary>
        /// Designer variable used to keep track of non-visual components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        private Infragistics.Win.Misc.UltraPanel frmDB_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmNewQuery_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmNewQuery_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmNewQuery_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmNewQuery_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdDBList;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar ultraStatusBar1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("DB");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup1 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("QRY");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OK");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Properties");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("OK");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Close");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ButtonTool1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Properties");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ButtonTool2");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectDB));
            frmDB_Panel = new Infragistics.Win.Misc.UltraPanel();
            this.ultraStatusBar1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this.grdDBList = new Infragistics.Win.UltraWinGrid.UltraGrid();
            _frmNewQuery_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(components);
            _frmNewQuery_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            _frmNewQuery_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            _frmNewQuery_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            frmDB_Panel.ClientArea.SuspendLayout();
            frmDB_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraStatusBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDBList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(ultraToolbarsManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // frmDB_Panel
            // 
            // 
            // frmDB_Panel.ClientArea
            // 
            frmDB_Panel.ClientArea.Controls.Add(this.ultraStatusBar1);
            frmDB_Panel.ClientArea.Controls.Add(this.grdDBList);
            frmDB_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            frmDB_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            frmDB_Panel.Location = new System.Drawing.Point(8, 151);
            frmDB_Panel.Name = "frmDB_Panel";
            frmDB_Panel.Size = new System.Drawing.Size(346, 255);
            frmDB_Panel.TabIndex = 0;
            // 
            // ultraStatusBar1
            // 
            this.ultraStatusBar1.Location = new System.Drawing.Point(0, 226);
            this.ultraStatusBar1.Name = "ultraStatusBar1";
            this.ultraStatusBar1.Size = new System.Drawing.Size(346, 29);
            this.ultraStatusBar1.TabIndex = 1;
            // 
            // grdDBList
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdDBList.DisplayLayout.Appearance = appearance1;
            ultraGridBand1.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.grdDBList.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.grdDBList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdDBList.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.grdDBList.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdDBList.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.grdDBList.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdDBList.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.grdDBList.DisplayLayout.MaxColScrollRegions = 1;
            this.grdDBList.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdDBList.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdDBList.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.grdDBList.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdDBList.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.grdDBList.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdDBList.DisplayLayout.Override.CellAppearance = appearance8;
            this.grdDBList.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.grdDBList.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.grdDBList.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.grdDBList.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.grdDBList.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdDBList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.grdDBList.DisplayLayout.Override.RowAppearance = appearance11;
            this.grdDBList.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdDBList.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.grdDBList.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdDBList.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdDBList.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.grdDBList.Dock = System.Windows.Forms.DockStyle.Top;
            this.grdDBList.Location = new System.Drawing.Point(0, 0);
            this.grdDBList.Name = "grdDBList";
            this.grdDBList.Size = new System.Drawing.Size(346, 226);
            this.grdDBList.TabIndex = 0;
            this.grdDBList.Text = "ultraGrid1";
            this.grdDBList.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.grdDBList_InitializeLayout);
            // 
            // _frmNewQuery_Toolbars_Dock_Area_Right
            // 
            this._frmNewQuery_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmNewQuery_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmNewQuery_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._frmNewQuery_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmNewQuery_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._frmNewQuery_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(354, 151);
            this._frmNewQuery_Toolbars_Dock_Area_Right.Name = "_frmNewQuery_Toolbars_Dock_Area_Right";
            this._frmNewQuery_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 255);
            this._frmNewQuery_Toolbars_Dock_Area_Right.ToolbarsManager = ultraToolbarsManager1;
            // 
            // ultraToolbarsManager1
            // 
            ultraToolbarsManager1.DesignerFlags = 1;
            ultraToolbarsManager1.DockWithinContainer = this;
            ultraToolbarsManager1.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            ultraToolbarsManager1.LockToolbars = true;
            ultraToolbarsManager1.Office2007UICompatibility = false;
            ribbonTab1.Caption = "Home";
            ribbonGroup1.Caption = "";
            ribbonGroup1.MergeOrder = 1;
            buttonTool1.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool2.InstanceProps.IsFirstInGroup = true;
            buttonTool2.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool3.InstanceProps.IsFirstInGroup = true;
            buttonTool3.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3});
            ribbonTab1.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup1});
            ultraToolbarsManager1.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ribbonTab1});
            ultraToolbarsManager1.Ribbon.Visible = true;
            ultraToolbarsManager1.ShowFullMenusDelay = 500;
            ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2013;
            ultraToolbarsManager1.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbarsManager1.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            appearance13.Image = MELDADEX.APP.Resources.CentralResource.Save_8_48;
            buttonTool4.SharedPropsInternal.AppearancesLarge.Appearance = appearance13;
            appearance14.Image = MELDADEX.APP.Resources.CentralResource.Save_8_24;
            buttonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
            buttonTool4.SharedPropsInternal.Caption = "Select";
            buttonTool4.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance15.Image = MELDADEX.APP.Resources.CentralResource.exit_10_48;
            buttonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
            buttonTool5.SharedPropsInternal.Caption = "Cancel";
            buttonTool5.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool.SharedPropsInternal.Caption = "ButtonTool1";
            appearance16.Image = MELDADEX.APP.Resources.CentralResource.Edit_record_6_48;
            buttonTool6.SharedPropsInternal.AppearancesLarge.Appearance = appearance16;
            appearance17.Image = MELDADEX.APP.Resources.CentralResource.Edit_record_6_48;
            buttonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
            buttonTool6.SharedPropsInternal.Caption = "Properties";
            appearance18.Image = MELDADEX.APP.Resources.CentralResource.Edit_record_6_48;
            buttonTool7.SharedPropsInternal.AppearancesLarge.Appearance = appearance18;
            buttonTool7.SharedPropsInternal.Caption = "Properties";
            buttonTool8.SharedPropsInternal.Caption = "ButtonTool2";
            ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool4,
            buttonTool5,
            buttonTool,
            buttonTool6,
            buttonTool7,
            buttonTool8});
            ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(ultraToolbarsManager1_ToolClick);
            // 
            // _frmNewQuery_Toolbars_Dock_Area_Left
            // 
            this._frmNewQuery_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmNewQuery_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmNewQuery_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._frmNewQuery_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmNewQuery_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._frmNewQuery_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 151);
            this._frmNewQuery_Toolbars_Dock_Area_Left.Name = "_frmNewQuery_Toolbars_Dock_Area_Left";
            this._frmNewQuery_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 255);
            this._frmNewQuery_Toolbars_Dock_Area_Left.ToolbarsManager = ultraToolbarsManager1;
            // 
            // _frmNewQuery_Toolbars_Dock_Area_Bottom
            // 
            this._frmNewQuery_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmNewQuery_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmNewQuery_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._frmNewQuery_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmNewQuery_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._frmNewQuery_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 406);
            this._frmNewQuery_Toolbars_Dock_Area_Bottom.Name = "_frmNewQuery_Toolbars_Dock_Area_Bottom";
            this._frmNewQuery_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(362, 8);
            this._frmNewQuery_Toolbars_Dock_Area_Bottom.ToolbarsManager = ultraToolbarsManager1;
            // 
            // _frmNewQuery_Toolbars_Dock_Area_Top
            // 
            this._frmNewQuery_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmNewQuery_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmNewQuery_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._frmNewQuery_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmNewQuery_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._frmNewQuery_Toolbars_Dock_Area_Top.Name = "_frmNewQuery_Toolbars_Dock_Area_Top";
            this._frmNewQuery_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(362, 151);
            this._frmNewQuery_Toolbars_Dock_Area_Top.ToolbarsManager = ultraToolbarsManager1;
            // 
            // frmSelectDB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(362, 414);
            this.Controls.Add(frmDB_Panel);
            this.Controls.Add(this._frmNewQuery_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._frmNewQuery_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._frmNewQuery_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._frmNewQuery_Toolbars_Dock_Area_Top);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectDB";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Database";
            frmDB_Panel.ClientArea.ResumeLayout(false);
            frmDB_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraStatusBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDBList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(ultraToolbarsManager1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
