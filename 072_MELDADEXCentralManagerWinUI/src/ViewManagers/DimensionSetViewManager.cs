/*
 * Builds and runs the dimension-set detail card. Initialize first lets the shared card view
 * manager set up the form, then adds two 40-character text boxes and an editable attribute grid to
 * the form it is given. The same instance is the view model the controller reads and writes:
 * DimSet and Dim map to the text boxes, and Attributes maps to the grid's DataSet. SetContext must
 * run before the form loads, because the Load handler and the save buttons pass the stored
 * DetailContext to the controller's InitializeAsync. Toolbar clicks lead to save variants that
 * close the form, reload, or reset the ID and reload, and the grid handlers block leaving a blank
 * cell and ask before deleting rows.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.WinUI.Properties;
using Appearance = Infragistics.Win.Appearance;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{

    /// <summary>
    /// Implements both the view-manager contract for DimensionSetForm and IDimensionSetViewModel,
    /// so this one object is what the controller fills on load and after each save.
    /// </summary>
    public sealed class DimensionSetViewManager : IViewManager<DimensionSetForm>, IDimensionSetViewModel
    {
        #region fields

        /// <summary>
        /// Shared card setup. Its Initialize runs first in Initialize, and its ToolBar supplies the
        /// ribbon, the SAVE1/SAVE2/SAVE3/Refresh tools and the ToolClick event handled here.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        /// <summary>
        /// Does the loading and saving; this class only passes itself and the context to it and
        /// reacts to its results.
        /// </summary>
        private DimensionSetController _controller;
        private DimensionSetForm _form;
        /// <summary>
        /// Stored by SetContext and null until then. frmDimensionSet_Load reads IsNew and
        /// OnToolBarToolClick writes ID, so SetContext has to come before the form is shown.
        /// </summary>
        private DetailContext _context;

        private ArrayList _deletedAttributeKeys;

        /// <summary>
        /// These controls are created in Initialize, not in the constructor, so the view-model
        /// properties below work only after Initialize has run.
        /// </summary>
        private UltraLabel ultraLabel1;
        private UltraLabel ultraLabel2;
        private UltraTextEditor txtSet;
        private UltraTextEditor txtDimension;
        private UltraGrid grdAttribute;

        #endregion fields

        #region constructors

        public DimensionSetViewManager(
            BaseCardViewManager cardViewManager,
            DimensionSetController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;

            _deletedAttributeKeys = new ArrayList();
        }

        #endregion constructors

        /// <summary>
        /// Only stores the context and returns this, so it can be chained after construction. The
        /// controller does not see the context until the form loads.
        /// </summary>
        internal object SetContext(DetailContext context)
        {
            _context = context;
            return this;
        }

        #region methods

        #region initialization

        /// <summary>
        /// Must be called with the form before it is shown, because this is where Load, ToolClick
        /// and the grid events are wired. The work sits between BeginInit/EndInit and
        /// SuspendLayout/ResumeLayout, so the controls take their settings as one batch instead of
        /// laying out again after each property.
        /// </summary>
        public void Initialize(
            DimensionSetForm form,
            IContainer container)
        {
            _form = form;

            // Called before any ToolBar setting below, so the card manager's own setup of the form
            // and container comes first.
            this._cardViewManager.Initialize(_form, container);

            Appearance appearance1 = new Appearance();
            Appearance appearance8 = new Appearance();
            Appearance appearance9 = new Appearance();
            // The overrides set on this band (add row on top, delete allowed, click to edit, row
            // selectors) repeat the layout-wide overrides set further down.
            UltraGridBand ultraGridBand1 = new UltraGridBand("", -1);
            Appearance appearance11 = new Appearance();
            Appearance appearance12 = new Appearance();
            Appearance appearance13 = new Appearance();
            Appearance appearance14 = new Appearance();
            Appearance appearance15 = new Appearance();
            Appearance appearance16 = new Appearance();
            Appearance appearance17 = new Appearance();
            Appearance appearance18 = new Appearance();
            Appearance appearance19 = new Appearance();
            Appearance appearance20 = new Appearance();
            Appearance appearance21 = new Appearance();

            this.ultraLabel1 = new UltraLabel();
            this.ultraLabel2 = new UltraLabel();
            this.txtSet = new UltraTextEditor();
            this.txtDimension = new UltraTextEditor();
            this.grdAttribute = new UltraGrid();
            ((ISupportInitialize)(this._cardViewManager.ToolBar)).BeginInit();
            ((ISupportInitialize)(this.txtSet)).BeginInit();
            ((ISupportInitialize)(this.txtDimension)).BeginInit();
            ((ISupportInitialize)(this.grdAttribute)).BeginInit();

            this._form.SuspendLayout();

            // _cardViewManager
            this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;

            appearance1.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance1;

            appearance8.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance8;
            this._cardViewManager.ToolBar.Ribbon.Visible = true;

            this._cardViewManager.ToolBar.ToolbarSettings.ForceSerialization = true;
            // Every tool click comes here, but OnToolBarToolClick acts only on the three save
            // keys.
            this._cardViewManager.ToolBar.ToolClick += new ToolClickEventHandler(this.OnToolBarToolClick);

            // ultraLabel1
            this.ultraLabel1.Location = new Point(14, 165);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new Size(91, 19);
            this.ultraLabel1.TabIndex = 14;
            this.ultraLabel1.Text = "Dimension set:";

            // ultraLabel2
            this.ultraLabel2.Location = new Point(14, 190);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new Size(91, 19);
            this.ultraLabel2.TabIndex = 14;
            this.ultraLabel2.Text = "Dimension:";

            // txtSet
            this.txtSet.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtSet.Location = new Point(108, 161);
            this.txtSet.Name = "txtSet";
            this.txtSet.Size = new Size(374, 21);
            this.txtSet.TabIndex = 0;
            // Both text boxes limit input to 40 characters.
            this.txtSet.MaxLength = 40;

            // txtDimension
            this.txtDimension.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDimension.Location = new Point(108, 190);
            this.txtDimension.Name = "txtDimension";
            this.txtDimension.Size = new Size(374, 21);
            this.txtDimension.TabIndex = 1;
            this.txtDimension.MaxLength = 40;

            // grdAttribute
            this.grdAttribute.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            appearance9.BackColor = SystemColors.Window;
            appearance9.BorderColor = SystemColors.InactiveCaption;
            this.grdAttribute.DisplayLayout.Appearance = appearance9;
            this.grdAttribute.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            // A fixed add row stays at the top for entering new attributes. Together with
            // AllowDelete, this is how rows are added to and removed from the bound table.
            ultraGridBand1.Override.AllowAddNew = AllowAddNew.FixedAddRowOnTop;
            ultraGridBand1.Override.AllowDelete = DefaultableBoolean.True;
            ultraGridBand1.Override.CellClickAction = CellClickAction.Edit;
            ultraGridBand1.Override.RowSelectors = DefaultableBoolean.True;
            ultraGridBand1.Override.RowSelectorStyle = HeaderStyle.Standard;
            ultraGridBand1.Override.SelectTypeCell = SelectType.Single;
            ultraGridBand1.Override.SelectTypeCol = SelectType.Single;
            this.grdAttribute.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.grdAttribute.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            this.grdAttribute.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            appearance11.BackColor = SystemColors.ActiveBorder;
            appearance11.BackColor2 = SystemColors.ControlDark;
            appearance11.BackGradientStyle = GradientStyle.Horizontal;
            appearance11.BorderColor = SystemColors.Window;
            this.grdAttribute.DisplayLayout.GroupByBox.Appearance = appearance11;
            appearance12.ForeColor = SystemColors.GrayText;
            this.grdAttribute.DisplayLayout.GroupByBox.BandLabelAppearance = appearance12;
            this.grdAttribute.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
            this.grdAttribute.DisplayLayout.GroupByBox.Hidden = true;
            appearance13.BackColor = SystemColors.ControlLightLight;
            appearance13.BackColor2 = SystemColors.Control;
            appearance13.BackGradientStyle = GradientStyle.ForwardDiagonal;
            appearance13.ForeColor = SystemColors.GrayText;
            this.grdAttribute.DisplayLayout.GroupByBox.PromptAppearance = appearance13;
            this.grdAttribute.DisplayLayout.MaxColScrollRegions = 1;
            this.grdAttribute.DisplayLayout.MaxRowScrollRegions = 1;
            appearance14.BackColor = SystemColors.Window;
            appearance14.ForeColor = SystemColors.ControlText;
            this.grdAttribute.DisplayLayout.Override.ActiveCellAppearance = appearance14;
            appearance15.BackColor = SystemColors.Highlight;
            appearance15.ForeColor = SystemColors.HighlightText;
            this.grdAttribute.DisplayLayout.Override.ActiveRowAppearance = appearance15;
            this.grdAttribute.DisplayLayout.Override.AllowAddNew = AllowAddNew.FixedAddRowOnTop;
            this.grdAttribute.DisplayLayout.Override.AllowDelete = DefaultableBoolean.True;
            this.grdAttribute.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
            this.grdAttribute.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
            appearance16.BackColor = SystemColors.Window;
            this.grdAttribute.DisplayLayout.Override.CardAreaAppearance = appearance16;
            appearance17.BorderColor = Color.Silver;
            appearance17.TextTrimming = TextTrimming.EllipsisCharacter;
            this.grdAttribute.DisplayLayout.Override.CellAppearance = appearance17;
            this.grdAttribute.DisplayLayout.Override.CellClickAction = CellClickAction.Edit;
            this.grdAttribute.DisplayLayout.Override.CellPadding = 0;
            appearance18.BackColor = SystemColors.Control;
            appearance18.BackColor2 = SystemColors.ControlDark;
            appearance18.BackGradientAlignment = GradientAlignment.Element;
            appearance18.BackGradientStyle = GradientStyle.ForwardDiagonal;
            appearance18.BorderColor = SystemColors.Window;
            this.grdAttribute.DisplayLayout.Override.GroupByRowAppearance = appearance18;
            appearance19.TextHAlignAsString = "Left";
            this.grdAttribute.DisplayLayout.Override.HeaderAppearance = appearance19;
            this.grdAttribute.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            this.grdAttribute.DisplayLayout.Override.HeaderStyle = HeaderStyle.XPThemed;
            // An invalid value typed into a cell is reverted, and focus stays in that cell.
            this.grdAttribute.DisplayLayout.Override.InvalidValueBehavior = InvalidValueBehavior.RevertValueAndRetainFocus;
            appearance20.BackColor = SystemColors.Window;
            appearance20.BorderColor = Color.Silver;
            this.grdAttribute.DisplayLayout.Override.RowAppearance = appearance20;
            this.grdAttribute.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
            this.grdAttribute.DisplayLayout.Override.RowSelectorStyle = HeaderStyle.Standard;
            appearance21.BackColor = SystemColors.ControlLight;
            this.grdAttribute.DisplayLayout.Override.TemplateAddRowAppearance = appearance21;
            this.grdAttribute.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
            this.grdAttribute.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            this.grdAttribute.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            this.grdAttribute.Location = new Point(13, 217);
            this.grdAttribute.Name = "grdAttribute";
            this.grdAttribute.Size = new Size(471, 193);
            this.grdAttribute.TabIndex = 2;
            this.grdAttribute.Text = "ultraGrid1";
            grdAttribute.BeforeCellDeactivate += grdAttribute_BeforeCellDeactivate;
            // With these two handlers, an empty cell cannot be left and the Delete key asks before
            // removing rows.
            grdAttribute.KeyDown += grdAttribute_KeyDown;

            // frmDimensionSet
            this._form.AutoScaleDimensions = new  SizeF(6F, 13F);
            this._form.AutoScaleMode = AutoScaleMode.Font;
            this._form.BackColor = SystemColors.Control;
            this._form.ClientSize = new Size(494, 422);
            this._form.Controls.Add(this.grdAttribute);
            this._form.Controls.Add(this.txtSet);
            this._form.Controls.Add(this.ultraLabel1);
            this._form.Controls.Add(this.ultraLabel2);
            this._form.Controls.Add(this.txtDimension);
            this._form.MaximizeBox = true;
            this._form.Name = "frmDimensionSet";
            this._form.Text = "Dimension Set";
            this._form.Icon = Resources.ItemsIcon;
            this._form.ControlBox = false;
            // Data is first fetched in frmDimensionSet_Load, so nothing is loaded until the form
            // is first shown.
            this._form.Load += frmDimensionSet_Load;
            // Each SetChildIndex(..., 0) brings that control to the front. Done in this order, the
            // z-order ends up as grdAttribute at 0, then txtSet, ultraLabel1, ultraLabel2 and
            // txtDimension, all ahead of the controls added earlier by the card manager.
            this._form.Controls.SetChildIndex(this.txtDimension, 0);
            this._form.Controls.SetChildIndex(this.ultraLabel2, 0);
            this._form.Controls.SetChildIndex(this.ultraLabel1, 0);
            this._form.Controls.SetChildIndex(this.txtSet, 0);
            this._form.Controls.SetChildIndex(this.grdAttribute, 0);
            ((ISupportInitialize)(this._cardViewManager.ToolBar)).EndInit();
            ((ISupportInitialize)(this.txtSet)).EndInit();
            ((ISupportInitialize)(this.txtDimension)).EndInit();
            ((ISupportInitialize)(this.grdAttribute)).EndInit();
            // ResumeLayout(false) skips the immediate layout, and PerformLayout then runs one pass
            // with all controls in place.
            this._form.ResumeLayout(false);
            this._form.PerformLayout();
           
        }
        
        #endregion initialization

        #region IDimensionSetViewModel implementation

        /// <summary>
        /// On load the controller fills the view through the IDimensionSetViewModel members, using
        /// the stored context. For an existing record (IsNew false), SAVE2 and SAVE3 are hidden and
        /// only SAVE1 is left. Refresh is hidden in every case. The tools are read by key through
        /// the indexer, so these keys must exist on the card toolbar.
        /// </summary>
        async void frmDimensionSet_Load(
            object sender,
            EventArgs e)
        {
            await _controller.InitializeAsync(this, _context);

            if (!_context.IsNew)
            {
                this._cardViewManager.ToolBar.Tools["SAVE2"].SharedProps.Visible = false;
                this._cardViewManager.ToolBar.Tools["SAVE3"].SharedProps.Visible = false;
            }

            this._cardViewManager.ToolBar.Tools["Refresh"].SharedProps.Visible = false;
        }

        string IDimensionSetViewModel.DimSet
        {
            get { return this.txtSet.Text; }
            set { this.txtSet.Text = value; }
        }

        string IDimensionSetViewModel.Dim
        {
            get { return this.txtDimension.Text; }
            set { this.txtDimension.Text = value; }
        }

        System.Data.DataSet IDimensionSetViewModel.Attributes
        {
            // Returns whatever was bound and casts it to DataSet; the setter below is the only
            // place in this class that assigns DataSource.
            get { return (System.Data.DataSet)grdAttribute.DataSource; }
            set
            {
                // Binding creates the band's columns, which AttributeGridDisplayCHnages then sets
                // up. If the order were reversed there would be no columns to set up.
                grdAttribute.DataSource = value;

                AttributeGridDisplayCHnages();
            }
        }

        /// <summary>
        /// Leaves only the Attribute column (up to 30 characters) and the Code column (up to 5
        /// characters) visible and editable. Every other column of the bound table is hidden and
        /// disabled.
        /// </summary>
        void AttributeGridDisplayCHnages()
        {
            grdAttribute.Refresh();

            // Only band 0 is visited, so the columns of any child bands keep their defaults.
            foreach (UltraGridColumn column in grdAttribute.DisplayLayout.Bands[0].Columns)
            {
                switch (column.Key)
                {
                    case "Attribute":
                        column.Header.Caption = "Attribute";
                        column.CellActivation = Activation.AllowEdit;
                        column.MaxLength = 30;
                        break;

                    case "Code":
                        column.Header.Caption = "Code";
                        column.CellActivation = Activation.AllowEdit;
                        column.MaxLength = 5;
                        break;

                    default:
                        column.Hidden = true;
                        column.CellActivation = Activation.Disabled;
                        break;
                }
            }
        }

        /// <summary>
        /// All three save tools first ask the controller to save. A non-null message means the save
        /// failed: it is shown and nothing else happens. On success, SAVE1 closes the form, SAVE3
        /// reloads with the same context, and SAVE2 sets the context ID to 0 and then reloads.
        /// </summary>
        async void OnToolBarToolClick(
            object sender,
            ToolClickEventArgs e)
        {
            string errorMessage;

            switch (e.Tool.Key)
            {
                case "SAVE1":
                case "SAVE3":
                case "SAVE2":

                    if ((errorMessage = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        MessageBox.Show(
                            errorMessage,
                            CentralResource.LBL_CENTRAL_OPR_MANAGER,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Leaves the switch, skipping the close and reload steps below.
                        break;
                    }

                    if (e.Tool.Key == "SAVE1")
                    {
                        _form.Close();
                    }
                    else if (e.Tool.Key == "SAVE3")
                    {
                        await _controller.InitializeAsync(this, _context);
                    }
                    else if (e.Tool.Key == "SAVE2")
                    {
                        // _context is the same object used on Load, so ID stays 0 for any later
                        // reload through this instance.
                        _context.ID = 0;
                        await _controller.InitializeAsync(this, _context);
                    }

                    break;
            }
        }

        /// <summary>
        /// Setting Cancel keeps the cell active, so the user cannot leave a cell whose value is
        /// DBNull until something is entered. Only DBNull counts as blank; an empty string passes.
        /// </summary>
        void grdAttribute_BeforeCellDeactivate(
            object sender,
            CancelEventArgs e)
        {
            if (grdAttribute.ActiveCell.Value == System.DBNull.Value)
            {
                MessageBox.Show(
                    "Cell can not be blank.",
                    CentralResource.LBL_CENTRAL_OPR_MANAGER,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk,
                    MessageBoxDefaultButton.Button1);

                e.Cancel = true;
            }
            else
                e.Cancel = false;
        }

        /// <summary>
        /// Catches Delete anywhere in the grid. After Yes, the selected rows are removed with the
        /// grid's own prompt turned off (false). e.Handled is set whether or not the user
        /// confirmed, so the grid does not handle the key itself.
        /// </summary>
        void grdAttribute_KeyDown(
            object sender,
            KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                if (MessageBox.Show(
                        "The selected entry will be deleted.\n This operation can NOT be undone, do you wish to continue?",
                        CentralResource.LBL_CENTRAL_OPR_MANAGER,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    grdAttribute.DeleteSelectedRows(false);
                }

                e.Handled = true;
            }
        }
        #endregion
    }
    #endregion methods
}
