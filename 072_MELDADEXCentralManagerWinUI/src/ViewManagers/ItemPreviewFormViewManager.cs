/*
 * Drives the item preview dialog: it builds the form's grid and buttons in code, feeds the grid's
 * rows and columns from a DataSet, and passes the Check, OK, select-all and select-none actions to
 * an ItemPreviewDetailController. The caller first sets the context through SetContext, then
 * Initialize creates the controls, and the form's Load event hands this object, as the view model,
 * to the controller together with that context. Assigning PreviewItemsGrd binds a DataSet, then
 * sets captions, visibility and editability per column and editability per row. OK runs the same
 * duplicate check as Check before saving. On success it closes the dialog with the saved lookup
 * codes.
 */
#region Inner Imports
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Item;
#endregion

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;
using System.Data;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Serves as both the builder and event handler for frmItemPreview and the
    /// IItemPreviewViewModel that the controller receives in InitializeAsync.
    /// </summary>
    public sealed class ItemPreviewFormViewManager : IViewManager<frmItemPreview>, IItemPreviewViewModel
    {
        #region Private Fields
        /// <summary>
        /// Runs the duplicate check, the save and the tick-all or untick-all work on the grid's
        /// data.
        /// </summary>
        private readonly ItemPreviewDetailController _controller;
        private readonly BaseCardViewManager _cardViewManager;
        /// <summary>
        /// Set only by Initialize; every handler below dereferences it, so Initialize must run
        /// before the form raises events.
        /// </summary>
        private frmItemPreview _form;
        /// <summary>
        /// This and the following context fields hold whatever SetContext stored; OnFormLoadAsync
        /// passes them to the controller unchanged, and they stay null if SetContext was never
        /// called.
        /// </summary>
        private MaskDetailContex _context;
        private ItemCreationWizardModel _CurrentItem;
        private ItemCreationWizardModel oItem2;
        /// <summary>
        /// Also controls which of the three ItemClassDetail columns the grid shows and how they are
        /// titled.
        /// </summary>
        private DimensionsICWContext _DimnesionContext;
        private ICW_ItemClassModel _ItemClass;
        private OpenFormType _openFormType;
        #endregion

        #region Constructor
        /// <summary>
        /// Stores only the two dependencies; the form comes later through Initialize and the data
        /// context through SetContext.
        /// </summary>
        public ItemPreviewFormViewManager(BaseCardViewManager cardViewManager,
            ItemPreviewDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Stores the context fields and returns this so the call can be chained. It has to run
        /// before the form's Load event, because OnFormLoadAsync reads these fields at that moment.
        /// </summary>
        public ItemPreviewFormViewManager SetContext(MaskDetailContex context, ItemCreationWizardModel ItemModel, ItemCreationWizardModel ItemModel2, ICW_ItemClassModel ItemClass, DimensionsICWContext DimnesionContext, OpenFormType openFormType)
        {
            _DimnesionContext = DimnesionContext;
            _CurrentItem = ItemModel;
            _context = context;
            oItem2 = ItemModel2;
            _ItemClass = ItemClass;
            _openFormType = openFormType;
            return this;
        }
        /// <summary>
        /// The getter casts the grid's DataSource to DataSet, so a null source gives null and a
        /// source of any other type throws InvalidCastException. Both accessors need grdItems,
        /// which exists only after Initialize.
        /// </summary>
        public DataSet PreviewItemsGrd
        {
            get
            {
                return (DataSet)grdItems.DataSource;
            }
            set
            {
                // Binding the DataSet builds band 0's columns from its first table, so the layout
                // loop below has to come after this assignment.
                grdItems.DataSource = value;
                grdItems.Refresh(); 
                Color col = Color.FromArgb(239, 239, 239);
                // Only band 0 is configured, matching the SingleBand view style set in Initialize.
                // Every key not listed in the switch falls to the default branch and is hidden and
                // disabled, so a new column in the DataSet stays invisible until it gets a case
                // here.
                foreach (UltraGridColumn objUltraGridColumn in grdItems.DisplayLayout.Bands[0].Columns)
                {
                    switch (objUltraGridColumn.Key)
                    {
                        // The include column stays editable; GrdItems_CellChange watches its edits
                        // to lock or unlock the rest of the row.
                        case "Inc":
                            objUltraGridColumn.Header.Caption = "Inc.";
                            objUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                            break;
                        // Dimension column N is shown only when the context reports at least N
                        // dimensions. For example, Dimensions = 2 shows ItemClassDetail1 and
                        // ItemClassDetail2 with the titles of DimensionList[0] and
                        // DimensionList[1] and hides ItemClassDetail3. A null context hides all
                        // three.
                        case "ItemClassDetail1":
                            if (_DimnesionContext != null)
                            {
                                if (_DimnesionContext.Dimensions >= 1)
                                {
                                    // Shown columns are read-only, tinted light yellow and moved
                                    // next to the start of the row at positions 1 to 3.
                                    objUltraGridColumn.Header.Caption = _DimnesionContext.DimensionList[0].Title;
                                    objUltraGridColumn.CellAppearance.BackColor = Color.LightGoldenrodYellow;
                                    objUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
                                    objUltraGridColumn.Header.VisiblePosition = 1;
                                }
                                else
                                    objUltraGridColumn.Hidden = true;
                            }
                            else
                                objUltraGridColumn.Hidden = true;
                            break;
                        case "ItemClassDetail2":
                            if (_DimnesionContext != null)
                            {
                                if (_DimnesionContext.Dimensions >= 2)
                                {
                                    objUltraGridColumn.Header.Caption = _DimnesionContext.DimensionList[1].Title;
                                    objUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
                                    objUltraGridColumn.CellAppearance.BackColor = Color.LightGoldenrodYellow;
                                    objUltraGridColumn.Header.VisiblePosition = 2;
                                }
                                else
                                    objUltraGridColumn.Hidden = true;
                            }
                            else
                                objUltraGridColumn.Hidden = true;
                            break;
                        case "ItemClassDetail3":
                            if (_DimnesionContext != null)
                            {
                                if (_DimnesionContext.Dimensions >= 3)
                                {
                                    objUltraGridColumn.Header.Caption = _DimnesionContext.DimensionList[2].Title;
                                    objUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
                                    objUltraGridColumn.CellAppearance.BackColor = Color.LightGoldenrodYellow;
                                    objUltraGridColumn.Header.VisiblePosition = 3;
                                }
                                else
                                    objUltraGridColumn.Hidden = true;
                            }
                            else
                                objUltraGridColumn.Hidden = true;
                            break;
                        // The plain data columns from here on get a localized caption and
                        // AllowEdit at column level. SetActivationOfRows can still lock individual
                        // cells per row afterwards.
                        case "ItemLookupCode":
                            objUltraGridColumn.Header.Caption = AppResource.LBL_LOOKUP_CODE;
                            objUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                            break;
                        // Also asks for VisiblePosition 2. It is visible only while the
                        // controller's ICW_Config.HandleItemAlias flag is true.
                        case "Alias":
                            objUltraGridColumn.Header.Caption = AppResource.LBL_ALIAS;
                            objUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                            objUltraGridColumn.Header.VisiblePosition = 2;
                            objUltraGridColumn.Hidden = !_controller.ICW_Config.HandleItemAlias;
                            break;

                        case "Description":
                            objUltraGridColumn.Header.Caption = AppResource.FLD_ITEM_DESC;
                            objUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                            break;
                        case "ExtendedDescription":
                            objUltraGridColumn.Header.Caption = AppResource.LBL_EXT_DESC;
                            objUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                            break;
                        case "BinLocation":
                            objUltraGridColumn.Header.Caption = AppResource.FLD_ITEM_BINL;
                            objUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                            break;
                        case "SubDescription1":
                            objUltraGridColumn.Header.Caption = AppResource.ITEM_COLCAP_SUBDESC1;
                            objUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                            break;
                        case "SubDescription2":
                            objUltraGridColumn.Header.Caption = AppResource.ITEM_COLCAP_SUBDESC2;
                            objUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                            break;
                        case "SubDescription3":
                            objUltraGridColumn.Header.Caption = AppResource.ITEM_COLCAP_SUBDESC3;
                            objUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                            break;
                        case "SupplierCost":
                            objUltraGridColumn.Header.Caption = AppResource.ITEMADDPRICE_LBL_SUPCOST;
                            objUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                            break;
                        case "Cost":
                            // "c" is the .NET standard currency format, so cost and the price
                            // columns display in the current culture's currency style.
                            objUltraGridColumn.Format = "c";
                            objUltraGridColumn.Header.Caption = AppResource.VAL_ITEM_COST;
                            objUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                            break;
                        case "Price":
                            objUltraGridColumn.Format = "c";
                            objUltraGridColumn.Header.Caption = AppResource.LBL_PRICE;
                            objUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                            break;
                        case "PriceA":
                            objUltraGridColumn.Format = "c";
                            objUltraGridColumn.Header.Caption = AppResource.COL_CAP_PRICEA;
                            objUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                            break;
                        case "PriceB":
                            objUltraGridColumn.Format = "c";
                            objUltraGridColumn.Header.Caption = AppResource.COL_CAP_PRICEB;
                            objUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                            break;
                        case "PriceC":
                            objUltraGridColumn.Format = "c";
                            objUltraGridColumn.Header.Caption = AppResource.COL_CAP_PRICEC;
                            objUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                            break;
                        case "ReorderPoint":
                            objUltraGridColumn.Header.Caption = AppResource.COL_CAPTION_REORDER_POINT;
                            objUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                            break;
                        case "RestockLevel":
                            objUltraGridColumn.Header.Caption = AppResource.COL_CAPTION_RESTOCK_LEVEL;
                            objUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                            break;
                        case "Inactive":
                            objUltraGridColumn.Header.Caption = AppResource.LBL_INACTIVE;
                            objUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                            break;
                        case "ItemNotDiscountable":
                            objUltraGridColumn.Header.Caption = AppResource.WIZ_LBL_NOT_DISCOUNTABLE;
                            objUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                            break;
                        // Hidden columns keep their data. SetActivationOfRows still reads the
                        // hidden ModifyRow cell.
                        default:
                            objUltraGridColumn.Hidden = true;
                            objUltraGridColumn.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
                            break;
                    }
                }
                // Runs after the column pass, so the per-row cell settings are applied to the
                // final set of columns.
                SetActivationOfRows();
            }
        }
        #endregion

        #region IViewManager implementation

        /// <summary>
        /// Creates and lays out the panel, the five buttons and the grid in code and wires their
        /// events. It must be called once, before the form is shown and before PreviewItemsGrd is
        /// used.
        /// </summary>
        public void Initialize(frmItemPreview form, IContainer container)
        {
            _form = form;

            #region Ultra Grids

            //
            // grdItems
            //
            Infragistics.Win.Appearance appearance74 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance79 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance80 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance81 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance82 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance83 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance84 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance85 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance86 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance87 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance88 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance89 = new Infragistics.Win.Appearance();

            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCancel = new UltraButton();
            this.btnOk = new UltraButton();
            this.btnCheck = new UltraButton();
            this.grdItems = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.btnSelectAll = new UltraButton();
            this.btnDeselect = new UltraButton();
            // Layout is suspended and the grid is put into initialization while properties are
            // set. The matching ResumeLayout and EndInit calls come at the end of the method, so a
            // throw in between leaves them unbalanced.
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdItems)).BeginInit();
            _form.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnDeselect);
            this.panel1.Controls.Add(this.btnSelectAll);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.btnCheck);
            // Docked to the bottom, so the fixed location and size here are replaced by the
            // docking layout.
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 474);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(757, 35);
            this.panel1.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Right))));
            this.btnCancel.Location = new System.Drawing.Point(668, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 25);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = AppResource.BTN_CANCEL;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Right))));
            this.btnOk.Location = new System.Drawing.Point(579, 5);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(86, 25);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = AppResource.CMD_OK;
            // The handler is async void, as WinForms event handlers require. The button stays
            // disabled while the save runs.
            this.btnOk.Click += new System.EventHandler(this.BtnOk_ClickAsync);
            // 
            // btnCheck
            // 
            this.btnCheck.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Right))));
            this.btnCheck.Location = new System.Drawing.Point(488, 5);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new System.Drawing.Size(86, 25);
            this.btnCheck.TabIndex = 0;
            this.btnCheck.Text = AppResource.LBL_CHECK;
            this.btnCheck.Click += new System.EventHandler(this.BtnCheck_Click);
            // 
            // grdItems
            // 
            appearance74.BackColor = System.Drawing.SystemColors.Window;
            appearance74.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdItems.DisplayLayout.Appearance = appearance74;
            this.grdItems.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdItems.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance79.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance79.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance79.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance79.BorderColor = System.Drawing.SystemColors.Window;
            this.grdItems.DisplayLayout.GroupByBox.Appearance = appearance79;
            appearance80.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdItems.DisplayLayout.GroupByBox.BandLabelAppearance = appearance80;
            this.grdItems.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance81.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance81.BackColor2 = System.Drawing.SystemColors.Control;
            appearance81.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance81.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdItems.DisplayLayout.GroupByBox.PromptAppearance = appearance81;
            this.grdItems.DisplayLayout.MaxColScrollRegions = 1;
            this.grdItems.DisplayLayout.MaxRowScrollRegions = 1;
            appearance82.BackColor = System.Drawing.SystemColors.Window;
            appearance82.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdItems.DisplayLayout.Override.ActiveCellAppearance = appearance82;
            appearance83.BackColor = System.Drawing.SystemColors.Highlight;
            appearance83.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdItems.DisplayLayout.Override.ActiveRowAppearance = appearance83;
            this.grdItems.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdItems.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance84.BackColor = System.Drawing.SystemColors.Window;
            this.grdItems.DisplayLayout.Override.CardAreaAppearance = appearance84;
            appearance85.BorderColor = System.Drawing.Color.Silver;
            appearance85.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdItems.DisplayLayout.Override.CellAppearance = appearance85;
            // A click enters edit mode and selects the cell text, so typing replaces the value.
            this.grdItems.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.grdItems.DisplayLayout.Override.CellPadding = 0;
            appearance86.BackColor = System.Drawing.SystemColors.Control;
            appearance86.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance86.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance86.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance86.BorderColor = System.Drawing.SystemColors.Window;
            this.grdItems.DisplayLayout.Override.GroupByRowAppearance = appearance86;
            appearance87.TextHAlignAsString = "Left";
            this.grdItems.DisplayLayout.Override.HeaderAppearance = appearance87;
            // Clicking headers sorts, and sorting by several columns is allowed.
            this.grdItems.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdItems.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance88.BackColor = System.Drawing.SystemColors.Window;
            appearance88.BorderColor = System.Drawing.Color.Silver;
            this.grdItems.DisplayLayout.Override.RowAppearance = appearance88;
            this.grdItems.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance89.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdItems.DisplayLayout.Override.TemplateAddRowAppearance = appearance89;
            this.grdItems.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdItems.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            // Only the first band is displayed, which is why the data setter configures only
            // Bands[0].
            this.grdItems.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.grdItems.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            // Fills the space above the docked panel; the size given below is replaced by the
            // fill.
            this.grdItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdItems.Location = new System.Drawing.Point(0, 0);
            this.grdItems.Name = "grdItems";
            this.grdItems.Size = new System.Drawing.Size(757, 474);
            this.grdItems.TabIndex = 1;
            this.grdItems.Text = "ultraGrid1";
            // CellChange fires while a cell is being edited, before the value is committed. This
            // lets ticking or unticking the include box change the row's editability at once.
            this.grdItems.CellChange += new CellEventHandler(this.GrdItems_CellChange);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left))));
            this.btnSelectAll.Location = new System.Drawing.Point(12, 5);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(86, 25);
            this.btnSelectAll.TabIndex = 1;
            this.btnSelectAll.Text = AppResource.LBL_SELECTALL;
            this.btnSelectAll.Click += new System.EventHandler(this.BtnSelectAll_Click);
            // 
            // btnDeselect
            // 
            this.btnDeselect.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left))));
            this.btnDeselect.Location = new System.Drawing.Point(104, 5);
            this.btnDeselect.Name = "btnDeselect";
            this.btnDeselect.Size = new System.Drawing.Size(86, 25);
            this.btnDeselect.TabIndex = 2;
            this.btnDeselect.Text = AppResource.BTN_NONE;
            this.btnDeselect.Click += new System.EventHandler(this.btnDeselect_Click);
            // 
            // frmItemPreview
            // 
            _form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            _form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            // The client area is wider than the 757-pixel design sizes above. The docked grid and
            // panel stretch to this width.
            _form.ClientSize = new System.Drawing.Size(1380, 480);
            _form.Controls.Add(this.grdItems);
            _form.Controls.Add(this.panel1);
            _form.Name = "frmItemPreview";
            _form.Icon = Resources.Item_messages_2_161;
            _form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            _form.Text = AppResource.LBL_ITEM_PREVIEW;
            // Loading the form starts controller initialization with the context stored by
            // SetContext.
            _form.Load += new System.EventHandler(this.OnFormLoadAsync);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdItems)).EndInit();
            _form.ResumeLayout(false);
            #endregion
        }
        #endregion

        #region GrdItems Events
        /// <summary>
        /// Reacts only to edits in the include column and uses the new state to make the other
        /// cells of that row editable or read-only.
        /// </summary>
        private void GrdItems_CellChange(object sender, CellEventArgs e)
        {
            if (e.Cell.Column == null)
                return;
            // Compares the last three characters of the column's formula name with "Inc". A name
            // shorter than three characters makes Substring throw ArgumentOutOfRangeException.
            if (e.Cell.Column.FormulaAbsoluteName.Substring((e.Cell.Column.FormulaAbsoluteName.Length - 3), 3) == "Inc")
            {
                // The raw edit text is read because the cell's Value is not yet committed during
                // CellChange. Convert.ToBoolean accepts "True" or "False" in any letter case and
                // throws FormatException for any other text.
                if (Convert.ToBoolean(e.Cell.GetText(Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw)) == true)
                {
                    SetActivationOfColumns(true, e.Cell.Row);
                }
                else
                {
                    SetActivationOfColumns(false, e.Cell.Row);
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Sets every cell from index 1 to the end of the row to AllowEdit or NoEdit; the cell at
        /// index 0 keeps its activation. iRow is dereferenced at once, so callers must pass a row
        /// despite the null default.
        /// </summary>
        private void SetActivationOfColumns(bool IsAllowEdit, UltraGridRow iRow = null)
        {
            for (int i = 1; i < iRow.Cells.Count; i++)
            {
                if (IsAllowEdit == true)
                {
                    iRow.Cells[i].Activation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                }
                else
                {
                    iRow.Cells[i].Activation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
                }
            }
        }
        /// <summary>
        /// Applies each row's initial lock state. A row whose ModifyRow text is "Red" gets a red
        /// background and is locked whatever its include flag says. Any other row is white and is
        /// editable only when Inc is true. For example, ModifyRow "" with Inc true gives an
        /// editable white row. Both ModifyRow and Inc must be columns of the bound table, or the
        /// cell lookup throws.
        /// </summary>
        private void SetActivationOfRows()
        {
            foreach (UltraGridRow Row in grdItems.DisplayLayout.Rows)
            {
                // Convert.ToString turns null or DBNull into an empty string, so such rows take
                // the else branch.
                if (Convert.ToString(Row.Cells["ModifyRow"].Value) == "Red")
                {
                    Row.Appearance.BackColor = Color.Red;
                    SetActivationOfColumns(false, Row);
                }
                else
                {
                    Row.Appearance.BackColor = Color.White;
                    // Convert.ToBoolean returns false for a null object but throws
                    // InvalidCastException for DBNull.
                    if (Convert.ToBoolean(Row.Cells["Inc"].Value) == true)
                    {
                        SetActivationOfColumns(true, Row);
                    }
                    else
                    {
                        SetActivationOfColumns(false, Row);
                    }
                }
            }
        }
        /// <summary>
        /// Sends false to the controller, which unticks every row.
        /// </summary>
        private void btnDeselect_Click(object sender, EventArgs e)
        {
            _controller.Select_UnSelectAllTick(false);
        }
        /// <summary>
        /// Sends true to the controller, which ticks every row.
        /// </summary>
        private void BtnSelectAll_Click(object sender, EventArgs e)
        {
            _controller.Select_UnSelectAllTick(true);
        }
        /// <summary>
        /// Shows the wait cursor and disables Check while the asynchronous duplicate check runs,
        /// then restores both.
        /// </summary>
        private async void BtnCheck_Click(object sender, EventArgs e)
        {
            _form.Cursor = Cursors.WaitCursor;
            btnCheck.Enabled = false;
            await CheckList();
            btnCheck.Enabled = true;
            _form.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Asks the controller to check the lists and shows the duplicate-entry message when the
        /// result is false. The result is returned so that SaveItemPrivew can stop before saving.
        /// </summary>
        private async Task<bool> CheckList()
        {
            bool result = await _controller.CheckLists(false);
            if (result == false)
            {
                MessageBox.Show(AppResource.LBL_DUPLICATE_ENTRY);
            }
            return result;
        }
        /// <summary>
        /// Follows the same pattern as Check: wait cursor and disabled OK button while the check
        /// and save run, then both are restored. On success the form has already closed by then.
        /// </summary>
        private async void BtnOk_ClickAsync(object sender, EventArgs e)
        {
            _form.Cursor = Cursors.WaitCursor;
            btnOk.Enabled = false;
            await SaveItemPrivew();
            btnOk.Enabled = true;
            _form.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Saves only after CheckList passes; when it fails, CheckList has already shown the
        /// duplicate message. A non-null array of lookup codes, including an empty one, counts as
        /// success. The codes are stored on the form, the dialog result is set to OK and the form
        /// closes. A null result shows the save error and leaves the dialog open.
        /// </summary>
        private async Task SaveItemPrivew()
        {            
            if (await CheckList() == false)
                return;
            string[] result = await _controller.SaveItemPrivew();
            if (result != null)
            {
                _form.strItemLookupCodes = result;
                _form.DialogResult = DialogResult.OK;
                _form.Close();
            }
            else
            {
                MessageBox.Show(CentralResource.MSG_ERROR_SAVE_AND_PREVIEW);
            }
        }
        /// <summary>
        /// Sets the Cancel result before closing, so code that opened the dialog with ShowDialog
        /// sees Cancel.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            _form.DialogResult = DialogResult.Cancel;
            _form.Close();
        }
        /// <summary>
        /// Gives the controller this object as the view model together with the SetContext values.
        /// CheckList then starts without being awaited, so the load handler returns while the check
        /// runs, and a failed check shows only the duplicate message.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            await _controller.InitializeAsync(this, _context, _CurrentItem, oItem2, _ItemClass, _DimnesionContext);
            CheckList();
        }
        #endregion

        #region Private Controls Variables
        /// <summary>
        /// The control fields are created in Initialize and stay null until then.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdItems;
        private UltraButton btnCancel;
        private UltraButton btnOk;
        private UltraButton btnCheck;
        private UltraButton btnDeselect;
        private UltraButton btnSelectAll;
        #endregion
    }
}
