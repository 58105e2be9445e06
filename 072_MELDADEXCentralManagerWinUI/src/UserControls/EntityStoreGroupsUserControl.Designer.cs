using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Resources;
using Appearance = Infragistics.Win.Appearance;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace MELDADEX.Central.Manager.WinUI.UserControls
{
    public class EntityStoreGroupsUserControl : UserControl
    {
        public EntityStoreGroupsUserControl()
        {
            InitializeComponent();
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var appearance1 = new Appearance();
            var appearance2 = new Appearance();
            var appearance3 = new Appearance();
            var appearance4 = new Appearance();
            var appearance5 = new Appearance();
            var appearance6 = new Appearance();
            var appearance7 = new Appearance();
            var appearance8 = new Appearance();
            var appearance9 = new Appearance();
            var appearance10 = new Appearance();
            var appearance11 = new Appearance();
            var appearance12 = new Appearance();
            ultraGrid1 = new UltraGrid();
            ((ISupportInitialize)(ultraGrid1)).BeginInit();
            SuspendLayout();
            // 
            // ultraGrid1
            // 
            appearance1.BackColor = SystemColors.Window;
            appearance1.BorderColor = SystemColors.InactiveCaption;
            ultraGrid1.DisplayLayout.Appearance = appearance1;
            ultraGrid1.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            ultraGrid1.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            appearance2.BackColor = SystemColors.ActiveBorder;
            appearance2.BackColor2 = SystemColors.ControlDark;
            appearance2.BackGradientStyle = GradientStyle.Vertical;
            appearance2.BorderColor = SystemColors.Window;
            ultraGrid1.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = SystemColors.GrayText;
            ultraGrid1.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            ultraGrid1.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
            appearance4.BackColor = SystemColors.ControlLightLight;
            appearance4.BackColor2 = SystemColors.Control;
            appearance4.BackGradientStyle = GradientStyle.Horizontal;
            appearance4.ForeColor = SystemColors.GrayText;
            ultraGrid1.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            ultraGrid1.DisplayLayout.MaxColScrollRegions = 1;
            ultraGrid1.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = SystemColors.Window;
            appearance5.ForeColor = SystemColors.ControlText;
            ultraGrid1.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = SystemColors.Highlight;
            appearance6.ForeColor = SystemColors.HighlightText;
            ultraGrid1.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            ultraGrid1.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
            ultraGrid1.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
            appearance7.BackColor = SystemColors.Window;
            ultraGrid1.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = Color.Silver;
            appearance8.TextTrimming = TextTrimming.EllipsisCharacter;
            ultraGrid1.DisplayLayout.Override.CellAppearance = appearance8;
            ultraGrid1.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            ultraGrid1.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = SystemColors.Control;
            appearance9.BackColor2 = SystemColors.ControlDark;
            appearance9.BackGradientAlignment = GradientAlignment.Element;
            appearance9.BackGradientStyle = GradientStyle.Horizontal;
            appearance9.BorderColor = SystemColors.Window;
            ultraGrid1.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            ultraGrid1.DisplayLayout.Override.HeaderAppearance = appearance10;
            ultraGrid1.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            ultraGrid1.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = SystemColors.Window;
            appearance11.BorderColor = Color.Silver;
            ultraGrid1.DisplayLayout.Override.RowAppearance = appearance11;
            ultraGrid1.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            appearance12.BackColor = SystemColors.ControlLight;
            ultraGrid1.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            ultraGrid1.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            ultraGrid1.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            ultraGrid1.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            ultraGrid1.Dock = DockStyle.Fill;

            ultraGrid1.Location = new System.Drawing.Point(0, 0);
            ultraGrid1.Name = "ultraGrid1";
            ultraGrid1.Dock = DockStyle.Fill;
            ultraGrid1.TabIndex = 0;
            ultraGrid1.Text = "ultraGrid1";
            ultraGrid1.InitializeLayout += new InitializeLayoutEventHandler(UltraGrid1_InitializeLayout);
            // 
            // UserControl1
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(ultraGrid1);
            Name = "UserControl1";

            ((ISupportInitialize)(ultraGrid1)).EndInit();
            ResumeLayout(false);
            
        }

        #endregion

        private void UltraGrid1_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.GroupByBox.Hidden = true;
            e.Layout.AutoFitStyle = AutoFitStyle.None;
            foreach (var band in e.Layout.Bands)
            {
                if (band.Index == 0)
                {
                    foreach (UltraGridColumn col in band.Columns)
                    {
                        col.CellActivation = Activation.Disabled;
                        col.CellAppearance.BackColor = Color.LightGray;
                        switch (col.Key.ToLower())
                        {
                            
                            case "status":
                                col.Header.Caption = "";
                                col.Style = ColumnStyle.CheckBox;
                                col.CellActivation = Activation.AllowEdit;
                                col.CellAppearance.BackColor = Color.White;
                                col.Header.CheckBoxVisibility = HeaderCheckBoxVisibility.AlwaysVisible;
                                col.Width = 10;
                                break;
                            case "code":
                                col.Header.Caption = AppResource.COL_CAP_CODE;
                                break;
                            case "description":
                                col.Header.Caption = AppResource.FLD_ITEM_DESC;
                                break;
                            default:
                                col.Hidden = true;
                                break;
                        }
                    }
                    continue;
                }
                foreach (UltraGridColumn col in band.Columns)
                {
                    col.CellActivation = Activation.Disabled;
                    col.CellAppearance.BackColor = Color.LightGray;
                    switch (col.Key.ToLower())
                    {
                        
                        case "isselected":
                            col.Header.Caption = "";
                            col.Style = ColumnStyle.CheckBox;
                            col.CellActivation = Activation.AllowEdit;
                            col.CellAppearance.BackColor = Color.White;
                            col.Header.CheckBoxVisibility = HeaderCheckBoxVisibility.AlwaysVisible;
                            col.Width = 50;
                            col.Hidden = !AllowStoreSelection;
                            break;
                        case "id":
                            col.Header.Caption = CentralResource.COL_STORE_ID;
                            break;
                        case "name":
                            col.Header.Caption = CentralResource.COL_NAME;
                            break;
                        default:
                            col.Hidden = true;
                            break;
                    }
                }
            }
        }

        #region Public Properties/Event
        public bool AllowStoreSelection { get; set; }

        public UltraGrid StoreGroups
        {
            get { return ultraGrid1; }
        }
        #endregion

        #region Private Properties
        private bool _allowStoreSelection;
        private UltraGrid ultraGrid1;
        #endregion
    }
}
