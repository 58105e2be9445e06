namespace MELDADEX.Central.Manager.WinUI.UserControls
{
    partial class CustomReportViewer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomReportViewer));
            PerpetuumSoft.Reporting.Export.ExtraParameters extraParameters1 = new PerpetuumSoft.Reporting.Export.ExtraParameters();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("printButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("openButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("saveButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExportButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("findButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("refreshButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("editButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("panButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("dynamicButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("zoomInButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("zoomOutButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("rectangleButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("wholeButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("widthButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("actualButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("singleButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("continueButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("firstButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("previousButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("nextButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("lastButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("backwardsButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("forwardsButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("columnsButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("emailButton");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("groupButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("chartButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("memoriseButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ButtonTool1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("printButton");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("openButton");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("saveButton");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExportButton");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("findButton");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("refreshButton");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("editButton");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("panButton");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("dynamicButton");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("zoomInButton");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("zoomOutButton");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("rectangleButton");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("wholeButton");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("widthButton");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("actualButton");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("singleButton");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("continueButton");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("firstButton");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool47 = new Infragistics.Win.UltraWinToolbars.ButtonTool("previousButton");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool48 = new Infragistics.Win.UltraWinToolbars.ButtonTool("nextButton");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("lastButton");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool50 = new Infragistics.Win.UltraWinToolbars.ButtonTool("backwardsButton");
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("forwardsButton");
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool52 = new Infragistics.Win.UltraWinToolbars.ButtonTool("filterButton");
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool53 = new Infragistics.Win.UltraWinToolbars.ButtonTool("columnsButton");
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool54 = new Infragistics.Win.UltraWinToolbars.ButtonTool("emailButton");
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool55 = new Infragistics.Win.UltraWinToolbars.ButtonTool("chartButton");
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool56 = new Infragistics.Win.UltraWinToolbars.ButtonTool("memoriseButton");
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("groupButton");
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool57 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NoGroupingButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool58 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GroupFirstColumnsButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool59 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GroupFirst2ColumnsButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool60 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GroupFirst3ColumnsButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool61 = new Infragistics.Win.UltraWinToolbars.ButtonTool("NoGroupingButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool62 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GroupFirstColumnsButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool63 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GroupFirst2ColumnsButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool64 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GroupFirst3ColumnsButton");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool65 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ButtonTool1");
            this.reportViewer1 = new PerpetuumSoft.Reporting.View.ReportViewer();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tiffExportFilter1 = new PerpetuumSoft.Reporting.Export.Graph.TiffExportFilter(this.components);
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._CustomReportViewer_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CustomReportViewer_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CustomReportViewer_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._CustomReportViewer_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // reportViewer1
            // 
            this.reportViewer1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.reportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportViewer1.Location = new System.Drawing.Point(0, 52);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.PageIndex = 0;
            this.reportViewer1.ShowDesigner = false;
            this.reportViewer1.ShowToolBar = false;
            this.reportViewer1.Size = new System.Drawing.Size(923, 539);
            this.reportViewer1.SplashForm = null;
            this.reportViewer1.TabIndex = 6;
            this.reportViewer1.ViewMode = PerpetuumSoft.Reporting.View.ViewMode.Normal;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "file0.png");
            this.imageList1.Images.SetKeyName(1, "file1.png");
            this.imageList1.Images.SetKeyName(2, "file2.png");
            this.imageList1.Images.SetKeyName(3, "file3.png");
            this.imageList1.Images.SetKeyName(4, "file4.png");
            this.imageList1.Images.SetKeyName(5, "file5.png");
            this.imageList1.Images.SetKeyName(6, "file6.png");
            this.imageList1.Images.SetKeyName(7, "file7.png");
            this.imageList1.Images.SetKeyName(8, "file8.png");
            this.imageList1.Images.SetKeyName(9, "file9.png");
            this.imageList1.Images.SetKeyName(10, "file10.png");
            this.imageList1.Images.SetKeyName(11, "file11.png");
            this.imageList1.Images.SetKeyName(12, "file12.png");
            this.imageList1.Images.SetKeyName(13, "file13.png");
            this.imageList1.Images.SetKeyName(14, "file14.png");
            this.imageList1.Images.SetKeyName(15, "file15.png");
            this.imageList1.Images.SetKeyName(16, "file16.png");
            this.imageList1.Images.SetKeyName(17, "file17.png");
            this.imageList1.Images.SetKeyName(18, "file18.png");
            this.imageList1.Images.SetKeyName(19, "file19.png");
            this.imageList1.Images.SetKeyName(20, "file20.png");
            this.imageList1.Images.SetKeyName(21, "file21.png");
            this.imageList1.Images.SetKeyName(22, "file22.png");
            this.imageList1.Images.SetKeyName(23, "file23.png");
            this.imageList1.Images.SetKeyName(24, "file24.png");
            this.imageList1.Images.SetKeyName(25, "images[5].jpg");
            this.imageList1.Images.SetKeyName(26, "filter.png");
            this.imageList1.Images.SetKeyName(27, "group.png");
            this.imageList1.Images.SetKeyName(28, "email.png");
            this.imageList1.Images.SetKeyName(29, "GRAPH07.ICO");
            this.imageList1.Images.SetKeyName(30, "otheroptions.ico");
            this.imageList1.Images.SetKeyName(31, "ei0021-48.gif");
            this.imageList1.Images.SetKeyName(32, "Email.ico");
            this.imageList1.Images.SetKeyName(33, "chart_bar.png");
            this.imageList1.Images.SetKeyName(34, "cog_edit.png");
            this.imageList1.Images.SetKeyName(35, "eps_open_largelHS.png");
            this.imageList1.Images.SetKeyName(36, "FontSchemeHS.png");
            this.imageList1.Images.SetKeyName(37, "graphhs.png");
            this.imageList1.Images.SetKeyName(38, "idr_dll.ico");
            this.imageList1.Images.SetKeyName(39, "Web_GlobalAppClass.ico");
            this.imageList1.Images.SetKeyName(40, "SaveNew.ico");
            this.imageList1.Images.SetKeyName(41, "FilterAdd.ICO");
            // 
            // tiffExportFilter1
            // 
            this.tiffExportFilter1.ExtraParameters = extraParameters1;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.ImageListSmall = this.imageList1;
            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.FloatingLocation = new System.Drawing.Point(306, 238);
            ultraToolbar1.FloatingSize = new System.Drawing.Size(753, 22);
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4,
            buttonTool5,
            buttonTool6,
            buttonTool7,
            buttonTool8,
            buttonTool9,
            buttonTool10,
            buttonTool11,
            buttonTool12,
            buttonTool13,
            buttonTool14,
            buttonTool15,
            buttonTool16,
            buttonTool17,
            buttonTool18,
            buttonTool19,
            buttonTool20,
            buttonTool21,
            buttonTool22,
            buttonTool23,
            buttonTool24,
            buttonTool25,
            popupMenuTool1,
            buttonTool26,
            buttonTool27,
            buttonTool28});
            ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Text = "ToolBarMenu";
            this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            appearance1.Image = 8;
            buttonTool29.SharedPropsInternal.AppearancesSmall.Appearance = appearance1;
            buttonTool29.SharedPropsInternal.Caption = "Print";
            appearance2.Image = 5;
            buttonTool30.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
            buttonTool30.SharedPropsInternal.Caption = "Open";
            appearance3.Image = 10;
            buttonTool31.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
            buttonTool31.SharedPropsInternal.Caption = "Save";
            appearance4.Image = 2;
            buttonTool32.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            buttonTool32.SharedPropsInternal.Caption = "Export";
            appearance5.Image = 3;
            buttonTool33.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
            buttonTool33.SharedPropsInternal.Caption = "Find";
            appearance6.Image = 9;
            buttonTool34.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            buttonTool34.SharedPropsInternal.Caption = "Refresh";
            appearance7.Image = 22;
            buttonTool35.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
            buttonTool35.SharedPropsInternal.Caption = "Edit";
            appearance8.Image = 7;
            buttonTool36.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
            buttonTool36.SharedPropsInternal.Caption = "Pan";
            appearance9.Image = 13;
            buttonTool37.SharedPropsInternal.AppearancesSmall.Appearance = appearance9;
            buttonTool37.SharedPropsInternal.Caption = "Dynamic";
            appearance10.Image = 14;
            buttonTool38.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
            buttonTool38.SharedPropsInternal.Caption = "zoomIn";
            appearance11.Image = 15;
            buttonTool39.SharedPropsInternal.AppearancesSmall.Appearance = appearance11;
            buttonTool39.SharedPropsInternal.Caption = "zoomOut";
            appearance12.Image = 16;
            buttonTool40.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
            buttonTool40.SharedPropsInternal.Caption = "rectangle";
            appearance13.Image = 24;
            buttonTool41.SharedPropsInternal.AppearancesSmall.Appearance = appearance13;
            buttonTool41.SharedPropsInternal.Caption = "whole";
            appearance14.Image = 23;
            buttonTool42.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
            buttonTool42.SharedPropsInternal.Caption = "width";
            appearance15.Image = 12;
            buttonTool43.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
            buttonTool43.SharedPropsInternal.Caption = "actual";
            appearance16.Image = 6;
            buttonTool44.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
            buttonTool44.SharedPropsInternal.Caption = "single";
            appearance17.Image = 21;
            buttonTool45.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
            buttonTool45.SharedPropsInternal.Caption = "continue";
            appearance18.Image = 17;
            buttonTool46.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
            buttonTool46.SharedPropsInternal.Caption = "first";
            appearance19.Image = 19;
            buttonTool47.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
            buttonTool47.SharedPropsInternal.Caption = "previous";
            appearance20.Image = 20;
            buttonTool48.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
            buttonTool48.SharedPropsInternal.Caption = "next";
            appearance21.Image = 18;
            buttonTool49.SharedPropsInternal.AppearancesSmall.Appearance = appearance21;
            buttonTool49.SharedPropsInternal.Caption = "last";
            appearance22.Image = 0;
            buttonTool50.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
            buttonTool50.SharedPropsInternal.Caption = "backwards";
            appearance23.Image = 4;
            buttonTool51.SharedPropsInternal.AppearancesSmall.Appearance = appearance23;
            buttonTool51.SharedPropsInternal.Caption = "forwards";
            appearance24.Image = 41;
            buttonTool52.SharedPropsInternal.AppearancesSmall.Appearance = appearance24;
            buttonTool52.SharedPropsInternal.Caption = "filter";
            appearance25.Image = 1;
            buttonTool53.SharedPropsInternal.AppearancesSmall.Appearance = appearance25;
            buttonTool53.SharedPropsInternal.Caption = "columns";
            buttonTool53.SharedPropsInternal.Visible = false;
            appearance26.Image = 32;
            buttonTool54.SharedPropsInternal.AppearancesSmall.Appearance = appearance26;
            buttonTool54.SharedPropsInternal.Caption = "email";
            appearance27.Image = 37;
            buttonTool55.SharedPropsInternal.AppearancesSmall.Appearance = appearance27;
            buttonTool55.SharedPropsInternal.Caption = "chart";
            buttonTool55.SharedPropsInternal.Visible = false;
            appearance28.Image = 40;
            buttonTool56.SharedPropsInternal.AppearancesSmall.Appearance = appearance28;
            buttonTool56.SharedPropsInternal.Caption = "memorise";
            buttonTool56.SharedPropsInternal.Visible = false;
            appearance29.Image = 27;
            popupMenuTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance29;
            popupMenuTool2.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            popupMenuTool2.SharedPropsInternal.Visible = false;
            popupMenuTool2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool57,
            buttonTool58,
            buttonTool59,
            buttonTool60});
            buttonTool61.SharedPropsInternal.Caption = "No Grouping";
            buttonTool61.SharedPropsInternal.Visible = false;
            buttonTool62.SharedPropsInternal.Caption = "Group First Columns";
            buttonTool62.SharedPropsInternal.Visible = false;
            buttonTool63.SharedPropsInternal.Caption = "Group First 2 Columns";
            buttonTool63.SharedPropsInternal.Visible = false;
            buttonTool64.SharedPropsInternal.Caption = "Group First 3 Columns";
            buttonTool64.SharedPropsInternal.Visible = false;
            buttonTool65.SharedPropsInternal.Caption = "ButtonTool1";
            buttonTool65.SharedPropsInternal.Visible = false;
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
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
            buttonTool42,
            buttonTool43,
            buttonTool44,
            buttonTool45,
            buttonTool46,
            buttonTool47,
            buttonTool48,
            buttonTool49,
            buttonTool50,
            buttonTool51,
            buttonTool52,
            buttonTool53,
            buttonTool54,
            buttonTool55,
            buttonTool56,
            popupMenuTool2,
            buttonTool61,
            buttonTool62,
            buttonTool63,
            buttonTool64,
            buttonTool65});
            // 
            // _CustomReportViewer_Toolbars_Dock_Area_Top
            // 
            this._CustomReportViewer_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CustomReportViewer_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._CustomReportViewer_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._CustomReportViewer_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CustomReportViewer_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._CustomReportViewer_Toolbars_Dock_Area_Top.Name = "_CustomReportViewer_Toolbars_Dock_Area_Top";
            this._CustomReportViewer_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(923, 52);
            this._CustomReportViewer_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _CustomReportViewer_Toolbars_Dock_Area_Bottom
            // 
            this._CustomReportViewer_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CustomReportViewer_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._CustomReportViewer_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._CustomReportViewer_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CustomReportViewer_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 591);
            this._CustomReportViewer_Toolbars_Dock_Area_Bottom.Name = "_CustomReportViewer_Toolbars_Dock_Area_Bottom";
            this._CustomReportViewer_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(923, 0);
            this._CustomReportViewer_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _CustomReportViewer_Toolbars_Dock_Area_Left
            // 
            this._CustomReportViewer_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CustomReportViewer_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._CustomReportViewer_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._CustomReportViewer_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CustomReportViewer_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 52);
            this._CustomReportViewer_Toolbars_Dock_Area_Left.Name = "_CustomReportViewer_Toolbars_Dock_Area_Left";
            this._CustomReportViewer_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 539);
            this._CustomReportViewer_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _CustomReportViewer_Toolbars_Dock_Area_Right
            // 
            this._CustomReportViewer_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._CustomReportViewer_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._CustomReportViewer_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._CustomReportViewer_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._CustomReportViewer_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(923, 52);
            this._CustomReportViewer_Toolbars_Dock_Area_Right.Name = "_CustomReportViewer_Toolbars_Dock_Area_Right";
            this._CustomReportViewer_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 539);
            this._CustomReportViewer_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // CustomReportViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.reportViewer1);
            this.Controls.Add(this._CustomReportViewer_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._CustomReportViewer_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._CustomReportViewer_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._CustomReportViewer_Toolbars_Dock_Area_Top);
            this.Name = "CustomReportViewer";
            this.Size = new System.Drawing.Size(923, 591);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.ResumeLayout(false);
        }

        private PerpetuumSoft.Reporting.View.ReportViewer reportViewer1;
        private System.Windows.Forms.ImageList imageList1;
        private PerpetuumSoft.Reporting.Export.Graph.TiffExportFilter tiffExportFilter1;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CustomReportViewer_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CustomReportViewer_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CustomReportViewer_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CustomReportViewer_Toolbars_Dock_Area_Top;
    }
}
