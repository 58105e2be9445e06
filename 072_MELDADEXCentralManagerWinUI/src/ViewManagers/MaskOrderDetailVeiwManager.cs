namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    #region Using
    using System;
    using System.Data;
    using System.Windows.Forms;
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinGrid;
    using MELDADEX.APP.Resources;
    using MELDADEX.Central.Manager.UiControllers;
    using MELDADEX.Central.Manager.ViewModels;
    using MELDADEX.Central.Manager.WinBase;
    using MELDADEX.Central.Manager.WinUI.Forms;
    using MELDADEX.Central.Manager.WinUI.Properties;
    using MELDADEX.Central.Models;
    using MELDADEX.Central.Models.Enums;
    #endregion
    /// <summary>
    /// Represents a class to manage view of Mask detail view.
    /// </summary>
    public partial class MaskOrderDetailVeiwManager : IViewManager<MaskOrderForm>, IMaskOrderViewModel
    {
        #region Fields
        private MaskViewModel _mask;
        private int _intType;
        #region private string fields
        private string _strMask;
        private string _strSeperator;
        private string _strConstant1;
        private string _strConstant2;
        private string _strConstant3;
        #endregion
        private MaskOrderType _orderType;
        private readonly BaseCardViewManager _cardViewManager;
        private readonly MaskOrderDetailController _controller;
        private MaskOrderForm _form;
        #endregion
        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="MaskOrderDetailVeiwManager"/> class.
        /// </summary>
        /// <param name="cardViewManager">
        /// The card view manager.
        /// </param>
        /// <param name="controller">
        /// The controller.
        /// </param>
        public MaskOrderDetailVeiwManager(BaseCardViewManager cardViewManager, MaskOrderDetailController controller)
        {
            this._cardViewManager = cardViewManager;
            this._controller = controller;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets mask table.
        /// </summary>
        DataTable IMaskOrderViewModel._dtMask
        {
            get
            {
                // DataSource is expected to be a DataTable. Any other source type makes this cast
                // throw.
                return (DataTable)this.grdMask.DataSource;
            }

            set
            {
                this.grdMask.DataSource = value;
                this.grdMask.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;

                // Show row selector in UltraGrid.
                this.grdMask.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;

                // Clicking a header does not select the whole column.
                this.grdMask.DisplayLayout.Override.SelectTypeCol = SelectType.None;

                if (this.grdMask.DisplayLayout.Bands[0].Columns["value"].ToString() == "C1")
                {
                    this.grdMask.DisplayLayout.Bands[0].Columns["value"].CellActivation = Activation.NoEdit;
                }

                foreach (UltraGridColumn column in this.grdMask.DisplayLayout.Bands[0].Columns)
                {
                    switch (column.Key.ToLower())
                    {
                        case "mask fields":
                            column.CellAppearance.TextHAlign = HAlign.Center;
                            column.Header.Caption = AppResource.MASKFIELDS;
                            column.CellActivation = Activation.NoEdit;
                            column.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                            // Widths are shares of the current grid width. At 620 pixels this
                            // gives 217 here, 174 for code (173.6 rounded) and 112 for value
                            // (111.6 rounded).
                            column.Width = Convert.ToInt32(this.grdMask.Width * 0.35);
                            break;

                        case "code":
                            column.CellAppearance.TextHAlign = HAlign.Center;
                            column.Header.Caption = AppResource.FRM_SELECT_CODE;
                            column.CellActivation = Activation.NoEdit;
                            column.CellAppearance.BackColor = System.Drawing.Color.Gainsboro;
                            column.Width = Convert.ToInt32(this.grdMask.Width * 0.28);
                            break;

                        case "value":
                            column.CellAppearance.TextHAlign = HAlign.Center;
                            column.Header.Caption = AppResource.LBL_PROPERTYVALUE;
                            column.Width = Convert.ToInt32(this.grdMask.Width * 0.18);
                            // A constant may be at most 50 characters, even though the example is
                            // limited to 20 for order numbers.
                            column.MaxLength = 50;
                            break;

                        case "select":
                            column.CellAppearance.TextHAlign = HAlign.Center;
                            column.Header.Caption = AppResource.MNU_SELECT;
                            break;
                    }
                }

                // Per-row states can only be applied after the data source has created the rows.
                this.DisplayGridRows();
            }
        }

        /// <summary>
        /// Displaying Grid Rows.
        /// </summary>
        private void DisplayGridRows()
        {
            foreach (UltraGridRow row in this.grdMask.Rows)
            {
                // Only the constant rows C1, C2 and C3 keep an editable Value. All other rows are
                // greyed and disabled.
                if (row.Cells["Code"].Value.ToString() != "C1" && row.Cells["Code"].Value.ToString() != "C2"
                    && row.Cells["Code"].Value.ToString() != "C3")
                {
                    row.Cells["Value"].Activation = Activation.Disabled;
                    row.Cells["Value"].Appearance.BackColor = System.Drawing.Color.Gainsboro;
                }
                
                // The SN row's Select cell is disabled, so the serial number cannot be unticked
                // from the grid.
                if (row.Cells["Code"].Value.ToString() == "SN")
                {
                    row.Cells["Select"].Activation = Activation.Disabled;
                    row.Cells["Select"].Appearance.BackColor = System.Drawing.Color.Gainsboro;
                    row.Cells["Select"].Selected = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets Seperator under (-,/,%,etc.).
        /// </summary>
        string IMaskOrderViewModel.Seperator
        {
            get
            {
                return this.cmbSeparator.Text;
            }

            set
            {
                this.cmbSeparator.Text = value;
            }
        }
        #endregion

        #region Private Functions

        /// <summary>
        /// Fill Seperator Combo box.
        /// </summary>
        private void FillSeperatorCombo()
        {
            // The empty entry is a valid choice and comes back from Seperator as an empty string.
            this.cmbSeparator.Items.Add(string.Empty);
            this.cmbSeparator.Items.Add("/");
            this.cmbSeparator.Items.Add("*");
            this.cmbSeparator.Items.Add("%");
            this.cmbSeparator.Items.Add("-");
        }
        #endregion
        #region Private Event Handlers
       
        /// <summary>
        /// Event Handles OnFormLoad.
        /// </summary>
        /// <param name="sender">
        /// The sender object.
        /// </param>
        /// <param name="e">
        /// The Event Argument parameter.
        /// </param>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            // The combo is a DropDownList, so it can only show a listed item. The items must exist
            // before the stored separator is assigned.
            this.FillSeperatorCombo();
            this.cmbSeparator.Text = this._strSeperator;
            // The preview below reads grdMask, so the controller's initialization must finish
            // first.
            await this._controller.InitializeAsync(this);

            this._controller.MaskTable(this._strMask, this._strConstant1, this._strConstant2, this._strConstant3, this.cmbSeparator.Text);
            this.lblShowMask.Text = this._controller.DisplayMaskLabel(this.grdMask, this.cmbSeparator.Text);
            this.lblExample.Text = this._controller.DisplayExampleLabel(this.lblShowMask.Text, this._strConstant1, this._strConstant2, this._strConstant3, this.cmbSeparator.Text);

            // Form Change according to form Mask order type
            switch (this._strConstant1)
            {
                case "PO":
                    this._form.Text = AppResource.LBL_MASK + " - " + AppResource.FRM_CONF_CHK_ORDER;
                    break;
                case "TO":
                    this._form.Text = AppResource.LBL_MASK + " - " + AppResource.LBL_TRANSFER_IN;
                    break;
                case "TI":
                    this._form.Text = AppResource.LBL_MASK + " - " + AppResource.LBL_TRANSFER_OUT;
                    break;
                case "PI":
                    this._form.Text = AppResource.LBL_MASK + " - " + AppResource.LBL_INVOICE;
                    break;
                case "CI":
                    this._form.Text = AppResource.LBL_MASK + " - " + AppResource.LBL_CREDIT_INVOICE;
                    break;
            }
        }

        /// <summary>
        /// Sets the user defined entities to fill the dropdown.
        /// </summary>
        /// <param name="mask">
        /// User defined entities.
        /// </param>
        /// <param name="orderType">
        /// Order, Invoice, Transfer type.
        /// </param>
        /// <returns>
        /// date format mask object.
        /// </returns>
        public MaskOrderDetailVeiwManager SetContext(MaskViewModel mask, MaskOrderType orderType)
        {
            // Values are copied into fields so that edits stay local. Only the OK handler writes
            // them back to the mask, so Cancel leaves it untouched. This must be called before the
            // form loads, because load reads these fields.
            this._mask = mask;
            this._strMask = mask.Mask;
            this._strConstant1 = mask.Constant1;
            this._strConstant2 = mask.Constant2;
            this._strConstant3 = mask.Constant3;
            this._strSeperator = mask.Seperator;
            this._orderType = orderType;
            return this;
        }

        /// <summary>
        /// Handles the ValueChanged event of the cmbSeparator control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmbSeparatorValueChanged(object sender, EventArgs e)
        {
            // Setting the separator text during load fires this handler before the mask table is
            // loaded, so the preview is rebuilt only once the grid has a data source.
            if (this.grdMask.DataSource != null)
            {
                this.lblShowMask.Text = this._controller.DisplayMaskLabel(this.grdMask, this.cmbSeparator.Text);
                this.lblExample.Text = this._controller.DisplayExampleLabel(this.lblShowMask.Text, this._strConstant1, this._strConstant2, this._strConstant3, this.cmbSeparator.Text);
            }
        }

        /// <summary>
        /// This function Disable before Edit Cell occur
        /// </summary>
        /// <param name="sender">The object.</param>
        /// <param name="e">The argument.</param>
        private void grdMaskBeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            // Disable SN in Row
            if (this.grdMask.Rows[this.grdMask.ActiveRow.Index].Cells["Code"].Value.ToString() == "SN")
            {
                e.Cancel = true;
                return;
            }

            // Cells[2] and Cells[3] are taken by position and are assumed to be the Value and
            // Select columns, matching the "value" and "select" keys styled above. Reordering the
            // table's columns changes which branch runs.
            if (this.grdMask.ActiveRow.Cells[2].Activated)
            {
                string codeName = this.grdMask.Rows[this.grdMask.ActiveRow.Index].Cells["Code"].Value.ToString();
                if (codeName == "C1" || codeName == "C2" || codeName == "C3")
                {
                    // Cancel is cleared explicitly so that constant rows stay editable.
                    e.Cancel = false;
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Handles the AfterCellUpdate event of the grdMask control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CellEventArgs"/> instance containing the event data.</param>
        private void grdMaskAfterCellUpdate(object sender, CellEventArgs e)
        {
            try
            {
                // Executing when change is made in choose column (Select DropDown)
                if (this.grdMask.ActiveRow.Cells[3].Activated)
                {
                    this.lblShowMask.Text = this._controller.DisplayMaskLabel(this.grdMask, this.cmbSeparator.Text);
                    this.lblExample.Text = this._controller.DisplayExampleLabel(this.lblShowMask.Text, this._strConstant1, this._strConstant2, this._strConstant3, this.cmbSeparator.Text);
                }
                else if (this.grdMask.ActiveRow.Cells[2].Activated)
                {
                    switch (this.grdMask.Rows[this.grdMask.ActiveRow.Index].Cells["Code"].Value.ToString())
                    {
                        case "C1":
                            // The edited constant is kept in its field so that the example and the
                            // OK handler use the new value.
                            this._strConstant1 = this.grdMask.Rows[this.grdMask.ActiveRow.Index].Cells["Value"].Value.ToString();
                            break;
                        case "C2":
                            this._strConstant2 = this.grdMask.Rows[this.grdMask.ActiveRow.Index].Cells["Value"].Value.ToString();
                            break;
                        case "C3":
                            this._strConstant3 = this.grdMask.Rows[this.grdMask.ActiveRow.Index].Cells["Value"].Value.ToString();
                            break;
                    }

                    // Executing when change is made in choose column (1st textbox) value column.  
                    this.lblShowMask.Text = this._controller.DisplayMaskLabel(this.grdMask, this.cmbSeparator.Text);
                    this.lblExample.Text = this._controller.DisplayExampleLabel(this.lblShowMask.Text, this._strConstant1, this._strConstant2, this._strConstant3, this.cmbSeparator.Text);
                }

                // The 20-character limit is checked on the example text, not on the pattern, and
                // is skipped when the first constant is CI or PI. For instance, a 21-character
                // example is rejected and one of exactly 20 passes. Rejection unticks Select on
                // the active row.
                if (this._strConstant1 != "CI" && this._strConstant1 != "PI" && this.lblExample.Text.Length > 20)
                {
                    MessageBox.Show(string.Format(CentralResource.LBL_FIELDLENGTH_VALIDATION, AppResource.LBL_ORDER_NUMBER, "20"));
                    this.grdMask.Rows[this.grdMask.ActiveRow.Index].Cells["Select"].Value = false;
                }
            }
            catch (Exception)
            {
                // On any failure the edited cell returns to its original value and both labels are
                // rebuilt, so the preview matches the grid again.
                e.Cell.Value = e.Cell.OriginalValue;
                this.lblShowMask.Text = this._controller.DisplayMaskLabel(this.grdMask, this.cmbSeparator.Text);
                this.lblExample.Text = this._controller.DisplayExampleLabel(this.lblShowMask.Text, this._strConstant1, this._strConstant2, this._strConstant3, this.cmbSeparator.Text);
            }
        }
        #endregion

        #region Control Event Handlers

        /// <summary>
        /// Handles the Click event of the cmdOk control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmdOkClick(object sender, EventArgs e)
        {
            // The saved mask is the preview label text, so the stored order is whatever the grid
            // showed at the last refresh.
            this._mask.Mask = this._strMask = this.lblShowMask.Text;
            this._mask.Seperator = this.cmbSeparator.Text;
            this._mask.Constant1 = this._strConstant1;
            this._mask.Constant2 = this._strConstant2;
            this._mask.Constant3 = this._strConstant3;
            // Type codes are the order settings' positions, under which that screen reads the mask
            // back: purchase order 0, transfer in 1, transfer out 2, invoice 3, credit note 4.
            switch (this._orderType)
            {
                case MaskOrderType.Purchase:
                    this._mask.Type = 0;
                    break;
                case MaskOrderType.CreditNote:
                    this._mask.Type = 4;
                    break;
                case MaskOrderType.Invoice:
                    this._mask.Type = 3;
                    break;
                case MaskOrderType.TransferIn:
                    this._mask.Type = 1;
                    break;
                case MaskOrderType.TransferOut:
                    this._mask.Type = 2;
                    break;
            }

            // DialogResult is set before Close so that the caller sees OK.
            this._form.DialogResult = DialogResult.OK;
            this._form.Close();
        }

        /// <summary>
        /// Handles the Click event of the cmdUp control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmdUpClick(object sender, EventArgs e)
        {
            // Moves the Active Row
            if (this.grdMask.ActiveRow != null && this.grdMask.ActiveRow.Index >= 1)
            {
                this.grdMask.Rows.Move(this.grdMask.ActiveRow, this.grdMask.ActiveRow.Index - 1);
            }

            // Executing when row is updated by Up Button
            this.lblShowMask.Text = this._controller.DisplayMaskLabel(this.grdMask, this.cmbSeparator.Text);
            this.lblExample.Text = this._controller.DisplayExampleLabel(this.lblShowMask.Text, this._strConstant1, this._strConstant2, this._strConstant3, this.cmbSeparator.Text);
        }

        /// <summary>
        /// Handles the Click event of the cmdDown control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmdDownClick(object sender, EventArgs e)
        {
            // Moves the Active Row
            if (this.grdMask.ActiveRow != null && this.grdMask.ActiveRow.Index < this.grdMask.Rows.Count - 1)
            {
                this.grdMask.Rows.Move(this.grdMask.ActiveRow, this.grdMask.ActiveRow.Index + 1);
            }

            // Executing when row is updated by Down Button
            this.lblShowMask.Text = this._controller.DisplayMaskLabel(this.grdMask, this.cmbSeparator.Text);
            this.lblExample.Text = this._controller.DisplayExampleLabel(this.lblShowMask.Text, this._strConstant1, this._strConstant2, this._strConstant3, this.cmbSeparator.Text);
        }

        /// <summary>
        /// Handles the Click event of the cmdCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmdCancelClick(object sender, EventArgs e)
        {
            // Closes without writing back to the mask. The button itself also carries
            // DialogResult.Cancel.
            this._form.Close();
        }
        #endregion
    }
}
