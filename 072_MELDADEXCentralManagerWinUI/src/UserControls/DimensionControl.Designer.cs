namespace MELDADEX.Central.Manager.WinUI.UserControls
{
    public partial class DimensionControl
    {
        private System.Windows.Forms.SplitContainer _splitContainer1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtDimension;
        private System.Windows.Forms.ImageList _imageList1;
        private Infragistics.Win.UltraWinGrid.UltraGrid _grdDimension;

        private void InitializeComponent()
        {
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
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            this._splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._txtDimension = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._imageList1 = new System.Windows.Forms.ImageList();
            this._grdDimension = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this._splitContainer1)).BeginInit();
            this._splitContainer1.Panel1.SuspendLayout();
            this._splitContainer1.Panel2.SuspendLayout();
            this._splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._txtDimension)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._grdDimension)).BeginInit();
            this.SuspendLayout();
            // 
            // _splitContainer1
            // 
            this._splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this._splitContainer1.IsSplitterFixed = true;
            this._splitContainer1.Location = new System.Drawing.Point(0, 0);
            this._splitContainer1.Name = "splitContainer1";
            this._splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this._splitContainer1.Panel1.Controls.Add(this._txtDimension);
            this._splitContainer1.Panel2.Controls.Add(this._grdDimension);
            this._splitContainer1.Size = new System.Drawing.Size(241, 158);
            this._splitContainer1.SplitterDistance = 27;
            this._splitContainer1.SplitterWidth = 1;
            this._splitContainer1.TabIndex = 0;
            // 
            // _txtDimension
            // 
            this._txtDimension.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.Image = "Delete.BMP";
            this.btndelete.Appearance = appearance1;
            this.btndelete.Key = "delete";
            this.btndelete.AccessibleName = "delete";
            appearance2.Image = "lookup.ico";
            this.btnlookup.Appearance = appearance2;
            this.btnlookup.Key = "lookup";
            this.btnlookup.AccessibleName = "lookup";
            appearance3.Image = "save.ico";
            this.btnsave.Appearance = appearance3;
            this.btnsave.Key = "save";
            this.btnsave.AccessibleName = "save";
            this._txtDimension.ButtonsRight.Add(this.btndelete);
            this._txtDimension.ButtonsRight.Add(this.btnlookup);
            this._txtDimension.ButtonsRight.Add(this.btnsave);
            this._txtDimension.ImageList = this._imageList1;
            this._txtDimension.Location = new System.Drawing.Point(3, 3);
            this._txtDimension.Name = "txtDimension";
            this._txtDimension.Size = new System.Drawing.Size(235, 21);
            this._txtDimension.TabIndex = 0;
            this._txtDimension.ValueChanged += new System.EventHandler(this.OnTextOfDimensionValueChanged);
            this._txtDimension.EditorButtonClick += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.OnTextOfDimensionEditorButtonClick);
            this._txtDimension.TextChanged += new System.EventHandler(this.OnTextOfDimensionTextChanged);
            // 
            // _imageList1
            // 
            this._imageList1.ImageStream = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.imageList2_ImageStream;
            this._imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this._imageList1.Images.SetKeyName(0, "Delete.BMP");
            this._imageList1.Images.SetKeyName(1, "lookup.ico");
            this._imageList1.Images.SetKeyName(2, "save.ico");
            // 
            // _grdDimension
            // 
            this._grdDimension.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            appearance4.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this._grdDimension.DisplayLayout.Appearance = appearance4;
            this._grdDimension.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this._grdDimension.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance5.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance5.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance5.BorderColor = System.Drawing.SystemColors.Window;
            this._grdDimension.DisplayLayout.GroupByBox.Appearance = appearance5;
            appearance6.ForeColor = System.Drawing.SystemColors.GrayText;
            this._grdDimension.DisplayLayout.GroupByBox.BandLabelAppearance = appearance6;
            this._grdDimension.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this._grdDimension.DisplayLayout.GroupByBox.Hidden = true;
            appearance7.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance7.BackColor2 = System.Drawing.SystemColors.Control;
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance7.ForeColor = System.Drawing.SystemColors.GrayText;
            this._grdDimension.DisplayLayout.GroupByBox.PromptAppearance = appearance7;
            this._grdDimension.DisplayLayout.MaxColScrollRegions = 1;
            this._grdDimension.DisplayLayout.MaxRowScrollRegions = 1;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            appearance8.ForeColor = System.Drawing.SystemColors.ControlText;
            this._grdDimension.DisplayLayout.Override.ActiveCellAppearance = appearance8;
            appearance9.BackColor = System.Drawing.SystemColors.Highlight;
            appearance9.ForeColor = System.Drawing.SystemColors.HighlightText;
            this._grdDimension.DisplayLayout.Override.ActiveRowAppearance = appearance9;
            this._grdDimension.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this._grdDimension.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            this._grdDimension.DisplayLayout.Override.CardAreaAppearance = appearance10;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            appearance11.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this._grdDimension.DisplayLayout.Override.CellAppearance = appearance11;
            this._grdDimension.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this._grdDimension.DisplayLayout.Override.CellPadding = 0;
            appearance12.BackColor = System.Drawing.SystemColors.Control;
            appearance12.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance12.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance12.BorderColor = System.Drawing.SystemColors.Window;
            this._grdDimension.DisplayLayout.Override.GroupByRowAppearance = appearance12;
            appearance13.TextHAlignAsString = "Left";
            this._grdDimension.DisplayLayout.Override.HeaderAppearance = appearance13;
            this._grdDimension.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this._grdDimension.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance14.BackColor = System.Drawing.SystemColors.Window;
            appearance14.BorderColor = System.Drawing.Color.Silver;
            this._grdDimension.DisplayLayout.Override.RowAppearance = appearance14;
            this._grdDimension.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance15.BackColor = System.Drawing.SystemColors.ControlLight;
            this._grdDimension.DisplayLayout.Override.TemplateAddRowAppearance = appearance15;
            this._grdDimension.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._grdDimension.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._grdDimension.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this._grdDimension.Dock = System.Windows.Forms.DockStyle.Fill;
            this._grdDimension.Location = new System.Drawing.Point(0, 0);
            this._grdDimension.Name = "grdDimension";
            this._grdDimension.Size = new System.Drawing.Size(241, 130);
            this._grdDimension.TabIndex = 0;
            this._grdDimension.Text = "ultraGrid1";
            // 
            // default attributes
            // 
            System.Data.DataSet dataSet = new System.Data.DataSet();
            System.Data.DataTable dataTable = new System.Data.DataTable();
            dataSet.Tables.Add(dataTable);
            dataTable.Columns.Add("ID");
            dataTable.Columns.Add("Attribute");
            dataTable.Columns.Add("Code");
            this.DimensionAttributes = dataSet;
            // 
            // DimensionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this._splitContainer1);
            this.Name = "ctlDimension";
            this.Size = new System.Drawing.Size(241, 158);
            this._splitContainer1.Panel1.ResumeLayout(false);
            this._splitContainer1.Panel1.PerformLayout();
            this._splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._splitContainer1)).EndInit();
            this._splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._txtDimension)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._grdDimension)).EndInit();
            this.ResumeLayout(false);
            this._grdDimension.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.GrdDimension_InitializeLayout1);
            this._grdDimension.AfterRowUpdate += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.GrdDimension_AfterRowUpdate);
            this._grdDimension.AfterRowInsert += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.GrdDimension_AfterRowInsert);
            this._grdDimension.BeforeCellDeactivate += new System.ComponentModel.CancelEventHandler(this.GrdDimension_BeforeCellDeactivate);
            this._grdDimension.BeforeRowUpdate += new Infragistics.Win.UltraWinGrid.CancelableRowEventHandler(this.GrdDimension_BeforeRowUpdate);
            this._grdDimension.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.GrdDimension_BeforeRowsDeleted);
        }
    }
}
