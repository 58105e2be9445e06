namespace MELDADEX.APP.Forms
{
    partial class frmBaseList
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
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
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel3 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("HOME");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup1 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("DATAOPT");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_RecAdd);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_RecEdit);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_RecCopy);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_RecDel);
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup2 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("REFRESH");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_Refresh);
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup3 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Filter");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_FltAdd);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_FltDel);
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("cmbFilter");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(TOOL_FltSys);
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup4 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("listOptions");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_PRINT);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridExport1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridExport2");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridOpt");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridView");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridSave");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridFilt");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridSort");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_ListFind);
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup5 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("NAV");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_PageFirst);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_PagePrev);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_PageNext);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_PageLast);
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup6 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("EXIT");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileExit");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileExit");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Options");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_FltAdd);
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_FltDel);
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_Refresh);
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_RecAdd);
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_RecEdit);
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_RecDel);
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_RecCopy);
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridOpt");
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridView");
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridSave");
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridExport1");
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridExport2");
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_PRINT);
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridSort");
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridFilt");
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("File");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PO_PRINT");
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_ListFind);
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool2 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("cmbFilter");
            Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(TOOL_FltSys);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_PageFirst);
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_PagePrev);
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_PageNext);
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_PageLast);
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton("PS");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBaseList));
            this.pnlList1 = new System.Windows.Forms.Panel();
            this.listGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.listSource = new System.Windows.Forms.BindingSource(this.components);
            this.ultraSB = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this.pnlCommand = new System.Windows.Forms.Panel();
            this.cmdOK = new Infragistics.Win.Misc.UltraButton();
            this.cmdCancel = new Infragistics.Win.Misc.UltraButton();
            this._frmBase_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraTB = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._frmBase_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmBase_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmBase_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.pnlList2 = new System.Windows.Forms.Panel();
            this.pnlList0 = new System.Windows.Forms.Panel();
            this.pnlSearch = new System.Windows.Forms.Panel();
            this.lblSearch = new System.Windows.Forms.Label();
            this.txtSearch = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.tmrSearch = new System.Windows.Forms.Timer(this.components);
            this.pnlList1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraSB)).BeginInit();
            this.pnlCommand.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTB)).BeginInit();
            this.pnlSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSearch)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlList1
            // 
            this.pnlList1.Controls.Add(this.listGrid);
            this.pnlList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlList1.Location = new System.Drawing.Point(8, 187);
            this.pnlList1.Name = "pnlList1";
            this.pnlList1.Size = new System.Drawing.Size(836, 272);
            this.pnlList1.TabIndex = 2;
            // 
            // listGrid
            // 
            this.listGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listGrid.DataSource = this.listSource;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.listGrid.DisplayLayout.Appearance = appearance1;
            this.listGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.listGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.listGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.listGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.listGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.listGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.listGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.listGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.listGrid.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.listGrid.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.listGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.listGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.listGrid.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.listGrid.DisplayLayout.Override.CellAppearance = appearance8;
            this.listGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            this.listGrid.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.listGrid.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.listGrid.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.listGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.listGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.listGrid.DisplayLayout.Override.RowAppearance = appearance11;
            this.listGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.listGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.listGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.listGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.listGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.listGrid.Location = new System.Drawing.Point(3, 3);
            this.listGrid.Name = "listGrid";
            this.listGrid.Size = new System.Drawing.Size(833, 275);
            this.listGrid.TabIndex = 0;
            this.listGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.listGrid_InitializeLayout);
            this.listGrid.AfterRowActivate += new System.EventHandler(this.listGrid_AfterRowActivate);
            this.listGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.listGrid_DoubleClickRow);
            this.listGrid.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(this.listGrid_DoubleClickCell);
            this.listGrid.BeforeSortChange += new Infragistics.Win.UltraWinGrid.BeforeSortChangeEventHandler(this.listGrid_BeforeSortChange);
            this.listGrid.AfterSortChange += new Infragistics.Win.UltraWinGrid.BandEventHandler(this.listGrid_AfterSortChange);
            this.listGrid.BeforeRowFilterDropDownPopulate += new Infragistics.Win.UltraWinGrid.BeforeRowFilterDropDownPopulateEventHandler(this.listGrid_BeforeRowFilterDropDownPopulate);
            // 
            // listSource
            // 
            this.listSource.PositionChanged += new System.EventHandler(this.listSource_PositionChanged);
            // 
            // ultraSB
            // 
            this.ultraSB.Location = new System.Drawing.Point(0, 503);
            this.ultraSB.Name = "ultraSB";
            ultraStatusPanel1.Key = "RW";
            ultraStatusPanel1.Text = "Entries: ";
            ultraStatusPanel1.Width = 120;
            ultraStatusPanel2.Key = "PG";
            ultraStatusPanel2.Width = 90;
            ultraStatusPanel3.Key = "FL";
            ultraStatusPanel3.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
            this.ultraSB.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            ultraStatusPanel1,
            ultraStatusPanel2,
            ultraStatusPanel3});
            this.ultraSB.Size = new System.Drawing.Size(852, 20);
            this.ultraSB.TabIndex = 5;
            // 
            // pnlCommand
            // 
            this.pnlCommand.Controls.Add(this.cmdOK);
            this.pnlCommand.Controls.Add(this.cmdCancel);
            this.pnlCommand.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlCommand.Location = new System.Drawing.Point(8, 471);
            this.pnlCommand.Name = "pnlCommand";
            this.pnlCommand.Size = new System.Drawing.Size(836, 32);
            this.pnlCommand.TabIndex = 4;
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOK.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.cmdOK.Location = new System.Drawing.Point(676, 4);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 0;
            this.cmdOK.Text = "OK";
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007RibbonButton;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(760, 4);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(72, 23);
            this.cmdCancel.TabIndex = 1;
            this.cmdCancel.Text = "Cancel";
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
            this._frmBase_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 352);
            this._frmBase_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraTB;
            // 
            // ultraTB
            // 
            this.ultraTB.DesignerFlags = 1;
            this.ultraTB.DockWithinContainer = this;
            this.ultraTB.DockWithinContainerBaseType = typeof(frmBase);
            this.ultraTB.Office2007UICompatibility = false;
            appearance13.Image = "SelneRia_Large 32.ico";
            this.ultraTB.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance13;
            appearance14.Image = "SelneRia_Large 32.ico";
            this.ultraTB.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance14;
            ribbonTab1.Caption = "Home";
            ribbonGroup1.Caption = "Data Operations";
            buttonTool1.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool2.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool3.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool4.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4});
            ribbonGroup2.Caption = "";
            buttonTool5.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool5});
            ribbonGroup3.Caption = "Filter";
            buttonTool6.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool7.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool6,
            buttonTool7,
            comboBoxTool1,
            popupMenuTool1});
            ribbonGroup4.Caption = "List Options";
            buttonTool8.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool9.InstanceProps.IsFirstInGroup = true;
            buttonTool9.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool10.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool11.InstanceProps.IsFirstInGroup = true;
            buttonTool11.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
            ribbonGroup4.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool8,
            buttonTool9,
            buttonTool10,
            buttonTool11,
            buttonTool12,
            buttonTool13,
            buttonTool14,
            buttonTool15,
            buttonTool16});
            ribbonGroup5.Caption = "";
            buttonTool17.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool18.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool19.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool20.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool17,
            buttonTool18,
            buttonTool19,
            buttonTool20});
            ribbonGroup5.Visible = false;
            ribbonGroup6.Caption = "";
            buttonTool21.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup6.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool21});
            ribbonTab1.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup1,
            ribbonGroup2,
            ribbonGroup3,
            ribbonGroup4,
            ribbonGroup5,
            ribbonGroup6});
            appearance15.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            ribbonTab1.GroupSettings.CaptionAppearance = appearance15;
            this.ultraTB.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ribbonTab1});
            this.ultraTB.Ribbon.Visible = true;
            this.ultraTB.ShowFullMenusDelay = 500;
            this.ultraTB.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2010;
            appearance16.Image = ImageAppCore.exit_10_48;
            buttonTool22.SharedPropsInternal.AppearancesLarge.Appearance = appearance16;
            appearance17.Image = ImageAppCore.exit_10_24;
            buttonTool22.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
            buttonTool22.SharedPropsInternal.Caption = "Close";
            buttonTool22.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool23.SharedPropsInternal.Caption = "Options";
            buttonTool23.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance18.Image = resources.GetObject("appearance18.Image");
            buttonTool24.SharedPropsInternal.AppearancesLarge.Appearance = appearance18;
            buttonTool24.SharedPropsInternal.Caption = "Add";
            buttonTool24.SharedPropsInternal.Category = "Filter";
            appearance19.Image = resources.GetObject("appearance19.Image");
            buttonTool25.SharedPropsInternal.AppearancesLarge.Appearance = appearance19;
            buttonTool25.SharedPropsInternal.Caption = "Remove";
            appearance20.Image = resources.GetObject("appearance20.Image");
            buttonTool26.SharedPropsInternal.AppearancesLarge.Appearance = appearance20;
            buttonTool26.SharedPropsInternal.Caption = "Refresh";
            appearance21.Image = resources.GetObject("appearance21.Image");
            buttonTool27.SharedPropsInternal.AppearancesLarge.Appearance = appearance21;
            appearance22.Image = resources.GetObject("appearance22.Image");
            buttonTool27.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
            buttonTool27.SharedPropsInternal.Caption = "New";
            appearance23.Image = resources.GetObject("appearance23.Image");
            buttonTool28.SharedPropsInternal.AppearancesLarge.Appearance = appearance23;
            appearance24.Image = resources.GetObject("appearance24.Image");
            buttonTool28.SharedPropsInternal.AppearancesSmall.Appearance = appearance24;
            buttonTool28.SharedPropsInternal.Caption = "Edit";
            buttonTool28.SharedPropsInternal.Enabled = false;
            appearance25.Image = resources.GetObject("appearance25.Image");
            buttonTool29.SharedPropsInternal.AppearancesLarge.Appearance = appearance25;
            appearance26.Image = resources.GetObject("appearance26.Image");
            buttonTool29.SharedPropsInternal.AppearancesSmall.Appearance = appearance26;
            buttonTool29.SharedPropsInternal.Caption = "Delete";
            buttonTool29.SharedPropsInternal.Enabled = false;
            appearance27.Image = resources.GetObject("appearance27.Image");
            buttonTool30.SharedPropsInternal.AppearancesLarge.Appearance = appearance27;
            appearance28.Image = resources.GetObject("appearance28.Image");
            buttonTool30.SharedPropsInternal.AppearancesSmall.Appearance = appearance28;
            buttonTool30.SharedPropsInternal.Caption = "Copy";
            buttonTool30.SharedPropsInternal.Enabled = false;
            appearance29.Image = resources.GetObject("appearance29.Image");
            buttonTool31.SharedPropsInternal.AppearancesSmall.Appearance = appearance29;
            buttonTool31.SharedPropsInternal.Caption = "Settings";
            appearance30.Image = resources.GetObject("appearance30.Image");
            buttonTool32.SharedPropsInternal.AppearancesSmall.Appearance = appearance30;
            buttonTool32.SharedPropsInternal.Caption = "Layout";
            appearance31.Image = resources.GetObject("appearance31.Image");
            buttonTool33.SharedPropsInternal.AppearancesSmall.Appearance = appearance31;
            buttonTool33.SharedPropsInternal.Caption = "Memorize";
            appearance32.Image = resources.GetObject("appearance32.Image");
            buttonTool34.SharedPropsInternal.AppearancesLarge.Appearance = appearance32;
            appearance33.Image = resources.GetObject("appearance33.Image");
            buttonTool34.SharedPropsInternal.AppearancesSmall.Appearance = appearance33;
            buttonTool34.SharedPropsInternal.Caption = "Export to Excel";
            appearance34.Image = resources.GetObject("appearance34.Image");
            buttonTool35.SharedPropsInternal.AppearancesLarge.Appearance = appearance34;
            appearance35.Image = resources.GetObject("appearance35.Image");
            buttonTool35.SharedPropsInternal.AppearancesSmall.Appearance = appearance35;
            buttonTool35.SharedPropsInternal.Caption = "Export to PDF";
            appearance36.Image = resources.GetObject("appearance36.Image");
            buttonTool36.SharedPropsInternal.AppearancesLarge.Appearance = appearance36;
            appearance37.Image = resources.GetObject("appearance37.Image");
            buttonTool36.SharedPropsInternal.AppearancesSmall.Appearance = appearance37;
            buttonTool36.SharedPropsInternal.Caption = "Print";
            appearance38.Image = resources.GetObject("appearance38.Image");
            buttonTool37.SharedPropsInternal.AppearancesSmall.Appearance = appearance38;
            buttonTool37.SharedPropsInternal.Caption = "Reset View";
            appearance39.Image = resources.GetObject("appearance39.Image");
            buttonTool38.SharedPropsInternal.AppearancesSmall.Appearance = appearance39;
            buttonTool38.SharedPropsInternal.Caption = "Refresh Filters";
            buttonTool39.SharedPropsInternal.Caption = "File";
            buttonTool39.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool39.SharedPropsInternal.Visible = false;
            appearance40.Image = resources.GetObject("appearance40.Image");
            buttonTool40.SharedPropsInternal.AppearancesLarge.Appearance = appearance40;
            buttonTool40.SharedPropsInternal.Caption = "Print";
            appearance41.Image = resources.GetObject("appearance41.Image");
            buttonTool41.SharedPropsInternal.AppearancesSmall.Appearance = appearance41;
            buttonTool41.SharedPropsInternal.Caption = "Find";
            comboBoxTool2.SharedPropsInternal.Visible = false;
            comboBoxTool2.ValueList = valueList1;
            popupMenuTool2.SharedPropsInternal.Caption = "FltSys";
            popupMenuTool2.SharedPropsInternal.Visible = false;
            appearance42.Image = ImageAppCore.FIRST_2_24;
            buttonTool42.SharedPropsInternal.AppearancesLarge.Appearance = appearance42;
            buttonTool42.SharedPropsInternal.Caption = "First";
            appearance43.Image = ImageAppCore.PREVIOUS_5_24;
            buttonTool43.SharedPropsInternal.AppearancesSmall.Appearance = appearance43;
            buttonTool43.SharedPropsInternal.Caption = "Prev";
            appearance44.Image = ImageAppCore.NEXT_2_24;
            buttonTool44.SharedPropsInternal.AppearancesSmall.Appearance = appearance44;
            buttonTool44.SharedPropsInternal.Caption = "Next";
            appearance45.Image = ImageAppCore.LAST_3_24;
            buttonTool45.SharedPropsInternal.AppearancesSmall.Appearance = appearance45;
            buttonTool45.SharedPropsInternal.Caption = "PageLast";
            this.ultraTB.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool22,
            buttonTool23,
            buttonTool24,
            buttonTool25,
            buttonTool26,
            buttonTool27,
            buttonTool28,
            buttonTool29,
            buttonTool30,
            buttonTool31,
            buttonTool32,
            buttonTool33,
            buttonTool34,
            buttonTool35,
            buttonTool36,
            buttonTool37,
            buttonTool38,
            buttonTool39,
            buttonTool40,
            buttonTool41,
            comboBoxTool2,
            popupMenuTool2,
            buttonTool42,
            buttonTool43,
            buttonTool44,
            buttonTool45});
            this.ultraTB.BeforeToolDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventHandler(this.ultraTB_BeforeToolDropdown);
            this.ultraTB.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraTB_ToolClick);
            this.ultraTB.ToolValueChanged += new Infragistics.Win.UltraWinToolbars.ToolEventHandler(this.ultraTB_ToolValueChanged);
            // 
            // _frmBase_Toolbars_Dock_Area_Right
            // 
            this._frmBase_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmBase_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmBase_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._frmBase_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmBase_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._frmBase_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(844, 151);
            this._frmBase_Toolbars_Dock_Area_Right.Name = "_frmBase_Toolbars_Dock_Area_Right";
            this._frmBase_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 352);
            this._frmBase_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraTB;
            // 
            // _frmBase_Toolbars_Dock_Area_Top
            // 
            this._frmBase_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmBase_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmBase_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._frmBase_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmBase_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._frmBase_Toolbars_Dock_Area_Top.Name = "_frmBase_Toolbars_Dock_Area_Top";
            this._frmBase_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(852, 151);
            this._frmBase_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraTB;
            // 
            // _frmBase_Toolbars_Dock_Area_Bottom
            // 
            this._frmBase_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmBase_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmBase_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._frmBase_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmBase_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 503);
            this._frmBase_Toolbars_Dock_Area_Bottom.Name = "_frmBase_Toolbars_Dock_Area_Bottom";
            this._frmBase_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(852, 0);
            this._frmBase_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraTB;
            // 
            // pnlList2
            // 
            this.pnlList2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlList2.Location = new System.Drawing.Point(8, 459);
            this.pnlList2.Name = "pnlList2";
            this.pnlList2.Size = new System.Drawing.Size(836, 12);
            this.pnlList2.TabIndex = 3;
            this.pnlList2.Visible = false;
            // 
            // pnlList0
            // 
            this.pnlList0.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlList0.Location = new System.Drawing.Point(8, 151);
            this.pnlList0.Name = "pnlList0";
            this.pnlList0.Size = new System.Drawing.Size(836, 12);
            this.pnlList0.TabIndex = 0;
            this.pnlList0.Visible = false;
            // 
            // pnlSearch
            // 
            this.pnlSearch.Controls.Add(this.lblSearch);
            this.pnlSearch.Controls.Add(this.txtSearch);
            this.pnlSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSearch.Location = new System.Drawing.Point(8, 163);
            this.pnlSearch.Name = "pnlSearch";
            this.pnlSearch.Size = new System.Drawing.Size(836, 24);
            this.pnlSearch.TabIndex = 1;
            // 
            // lblSearch
            // 
            this.lblSearch.Location = new System.Drawing.Point(4, 7);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Size = new System.Drawing.Size(162, 13);
            this.lblSearch.TabIndex = 0;
            this.lblSearch.Text = "&Find:";
            // 
            // txtSearch
            // 
            this.txtSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            editorButton1.Key = "PS";
            editorButton1.Visible = false;
            this.txtSearch.ButtonsRight.Add(editorButton1);
            this.txtSearch.Location = new System.Drawing.Point(172, 3);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(656, 21);
            this.txtSearch.TabIndex = 1;
            this.txtSearch.ValueChanged += new System.EventHandler(this.txtSearch_ValueChanged);
            this.txtSearch.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.txtSearch_EditorButtonClick);
            // 
            // tmrSearch
            // 
            this.tmrSearch.Interval = 500;
            this.tmrSearch.Tick += new System.EventHandler(this.tmrSearch_Tick);
            // 
            // frmBaseList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(852, 523);
            this.Controls.Add(this.pnlList1);
            this.Controls.Add(this.pnlList2);
            this.Controls.Add(this.pnlCommand);
            this.Controls.Add(this.pnlSearch);
            this.Controls.Add(this.pnlList0);
            this.Controls.Add(this._frmBase_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._frmBase_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._frmBase_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this.ultraSB);
            this.Controls.Add(this._frmBase_Toolbars_Dock_Area_Top);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(400, 340);
            this.Name = "frmBaseList";
            this.ShowInTaskbar = false;
            this.Text = "List";
            this.pnlList1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraSB)).EndInit();
            this.pnlCommand.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTB)).EndInit();
            this.pnlSearch.ResumeLayout(false);
            this.pnlSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSearch)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraTB;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.Misc.UltraButton cmdOK;
        private Infragistics.Win.Misc.UltraButton cmdCancel;
        private Infragistics.Win.UltraWinGrid.UltraGrid listGrid;
        private System.Windows.Forms.BindingSource listSource;
        protected System.Windows.Forms.Timer tmrSearch;
        protected System.Windows.Forms.Panel pnlSearch;
        protected System.Windows.Forms.Label lblSearch;
        protected System.Windows.Forms.Panel pnlList0;
        protected System.Windows.Forms.Panel pnlList1;
        protected System.Windows.Forms.Panel pnlList2;
        protected System.Windows.Forms.Panel pnlCommand;
        protected Infragistics.Win.UltraWinStatusBar.UltraStatusBar ultraSB;
        public Infragistics.Win.UltraWinEditors.UltraTextEditor txtSearch;
    }
}
