/*
 * Handles the matrix item form's tab switching, component creation, quantity grid setup and store
 * tax grid setup. When a tab is selected, the tab handler validates the General tab through the
 * controller. Before opening a quantity tab or the store tax tab, it calls LoadQuantityView, which
 * blocks while any dimension control reports a change. After CreateComponents succeeds,
 * _PromptForSavetoViewQty is set, and the next visit to those tabs asks the user to save and
 * reload. FillQuantityView fills the dimension and display combos and asks the controller to build
 * the view. The display combo then sets _DisplayQtyView, which EnableQuantityGrid reads to decide
 * which columns may be edited.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTree;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.DB;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;
using System.Threading.Tasks;
using AppResource = MELDADEX.APP.Resources.AppResource;
using Appearance = Infragistics.Win.Appearance;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// this class is a UI Element, It holds the use cases for the matrix item detail form
    /// </summary>
    public sealed partial class MatrixItemDetailFormViewManager : IViewManager<MatrixItemDetailForm>, IMatrixItemDetailViewModel
    {
        #region CreateComponent Actions

        /// <summary>
        /// Component Item grid Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _grdCompItem_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
        {
            //prevent form the prompt Delete component
            e.DisplayPromptMsg = false;
        }

        /// <summary>
        /// To Assign value to Store TaxGrid New Cell..
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void _listStoreTaxGrid_BeforeCellActivate(object sender, CancelableCellEventArgs e)
        {
            //To load Tax value in Active row Combo dropdown.
            if (Convert.ToString(_listStoreTaxGrid.Rows[_listStoreTaxGrid.ActiveRow.Index].Cells["TaxID"].Value) != "-1")
                return;
            // Only a row whose TaxID reads "-1" gets a list. Writing 0 before the await means a
            // second activation during the await reads "0" and returns early, so the list is built
            // once per row. The 0 also matches the "<not assigned>" entry added below.
            _listStoreTaxGrid.Rows[_listStoreTaxGrid.ActiveRow.Index].Cells["TaxID"].Value = 0;
            // The handler is async void, so cell activation goes ahead without waiting for this
            // list to arrive.
            var taxNames = await _controller.GetAllItemTaxesAsync();
            var items = new ValueList();
            items.ValueListItems.Add(0, "<not assigned>");
            foreach (var obj in taxNames)
            {
                items.ValueListItems.Add(obj.Id, obj.Name);
            }
            // The ValueList is set on this one cell, not on the TaxID column, so each new row gets
            // its own list of taxes.
            _listStoreTaxGrid.Rows[_listStoreTaxGrid.ActiveRow.Index].Cells["TaxID"].ValueList = items;

        }

        #endregion
        #region Tab Events
        /// <summary>
        /// Intializes the Store Tab Grid Properties
        /// </summary>
        /// <param name="grid"></param>
        private void InitializeStoreTabGrid(UltraGrid grid, BeforeCellUpdateEventHandler onBeforeCellUpdate, CellEventHandler onAfterCellUpdate)
        {
            // Each Appearance instance below is given to exactly one layout element, so changing
            // one element's look does not affect the others.
            var appearance49 = new Appearance();
            var appearance50 = new Appearance();
            var appearance51 = new Appearance();
            var appearance52 = new Appearance();
            var appearance53 = new Appearance();
            var appearance55 = new Appearance();
            var appearance58 = new Appearance();
            var appearance59 = new Appearance();
            var appearance60 = new Appearance();
            var appearance61 = new Appearance();
            var appearance62 = new Appearance();
            var appearance63 = new Appearance();
            // Anchoring on all four sides makes the grid resize with the panel that holds it.
            grid.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);

            appearance49.BackColor = SystemColors.Window;
            appearance49.BorderColor = SystemColors.InactiveCaption;
            grid.DisplayLayout.Appearance = appearance49;
            grid.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            grid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            appearance50.BackColor = SystemColors.ActiveBorder;
            appearance50.BackColor2 = SystemColors.ControlDark;
            appearance50.BackGradientStyle = GradientStyle.Vertical;
            appearance50.BorderColor = SystemColors.Window;
            grid.DisplayLayout.GroupByBox.Appearance = appearance50;
            appearance51.ForeColor = SystemColors.GrayText;
            grid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance51;
            grid.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
            // The group-by box is styled but kept hidden, so users cannot drag columns into it.
            grid.DisplayLayout.GroupByBox.Hidden = true;
            appearance52.BackColor = SystemColors.ControlLightLight;
            appearance52.BackColor2 = SystemColors.Control;
            appearance52.BackGradientStyle = GradientStyle.Horizontal;
            appearance52.ForeColor = SystemColors.GrayText;
            grid.DisplayLayout.GroupByBox.PromptAppearance = appearance52;
            grid.DisplayLayout.MaxColScrollRegions = 1;
            grid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance53.BackColor = SystemColors.Window;
            appearance53.ForeColor = SystemColors.ControlText;
            grid.DisplayLayout.Override.ActiveCellAppearance = appearance53;
            appearance55.BackColor = SystemColors.Highlight;
            appearance55.ForeColor = SystemColors.HighlightText;
            grid.DisplayLayout.Override.ActiveRowAppearance = appearance55;
            grid.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
            grid.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
            appearance58.BackColor = SystemColors.Window;
            grid.DisplayLayout.Override.CardAreaAppearance = appearance58;
            appearance59.BorderColor = Color.Silver;
            appearance59.TextTrimming = TextTrimming.EllipsisCharacter;
            grid.DisplayLayout.Override.CellAppearance = appearance59;
            // Clicking a cell goes straight into edit mode with its text selected.
            grid.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            grid.DisplayLayout.Override.CellPadding = 0;
            appearance60.BackColor = SystemColors.Control;
            appearance60.BackColor2 = SystemColors.ControlDark;
            appearance60.BackGradientAlignment = GradientAlignment.Element;
            appearance60.BackGradientStyle = GradientStyle.Horizontal;
            appearance60.BorderColor = SystemColors.Window;
            grid.DisplayLayout.Override.GroupByRowAppearance = appearance60;
            appearance61.TextHAlignAsString = "Left";
            grid.DisplayLayout.Override.HeaderAppearance = appearance61;
            grid.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            appearance62.BackColor = Color.White;
            appearance62.BorderColor = Color.Silver;
            grid.DisplayLayout.Override.RowAppearance = appearance62;
            grid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            appearance63.BackColor = SystemColors.ControlLight;
            grid.DisplayLayout.Override.TemplateAddRowAppearance = appearance63;
            grid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            grid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            grid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;

            grid.Location = new Point(1, 1);
            // The "N" format gives 32 hex digits with no hyphens. A new GUID for each call keeps
            // names distinct when several store tab grids are built. The same value is copied into
            // Text below.
            grid.Name = "ultraGrid" + Guid.NewGuid().ToString("N");
            grid.Size = new Size(1210, 399);
            grid.TabIndex = 6;
            grid.Text = grid.Name;
            // With ExternalSortSingle, a header click shows the sort indicator on one column but
            // leaves the row order to code outside the grid.
            grid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.ExternalSortSingle;
            grid.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;

            grid.DisplayLayout.Override.SelectTypeRow = SelectType.Single;
            // Both handlers are optional: null skips the subscription. Calling this twice on the
            // same grid with the same handler subscribes it twice.
            if (onBeforeCellUpdate != null)
            {
                grid.BeforeCellUpdate += onBeforeCellUpdate;
            }

            if (onAfterCellUpdate != null)
            {
                grid.AfterCellUpdate += onAfterCellUpdate;
            }
        }

        private async Task SetDefaultDimCoulmns(UserControls.DimensionControl ctl)
        {
            // The control's attributes are replaced with whatever blank set the controller returns
            // for the argument 0.
            ctl.DimensionAttributes = await _controller.GetBlankDimensionAtrributes(0);
        }
        /// <summary>
        /// Initialize the Store Tab Panel
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="grid"></param>
        private void InitializeStoreTabPanel(Panel panel, UltraGrid grid)
        {
            // The grid goes into this panel, and InitializeStoreTabPage then puts the panel into a
            // tab page, so the grid must already be set up before this call. Dock.Fill means the
            // location and size below are overridden once the panel has a parent.
            panel.Controls.Add(grid);
            panel.Dock = DockStyle.Fill;
            panel.Location = new Point(1, 1);
            panel.Name = "pnlStoreTab" + Guid.NewGuid().ToString("N");
            panel.TabIndex = 0;
            panel.Size = new Size(1210, 399);
        }
        /// <summary>
        /// Initializes the Store Tab Page Properties
        /// </summary>
        /// <param name="page"></param>
        /// <param name="panel"></param>
        private void InitializeStoreTabPage(UltraTabPageControl page, Panel panel)
        {
            page.Controls.Add(panel);
            // The off-screen location keeps the page out of view until the tab control shows it.
            page.Location = new Point(-10000, -10000);
            page.Name = "ultraTabPageControl" + Guid.NewGuid().ToString("N");
            page.Size = new Size(1210, 399);
        }
        #endregion
        private async void _btnCreatComponent_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// To validate Dimensions
        /// </summary>
        /// <returns></returns>
        private bool ValidateDimensions()
        {
            // Each control is checked even after an earlier one fails, so all three run their own
            // validation. Joining the calls with && would skip the later ones.
            var ret = true;
            if (!_ctlDimension1.ValidateDimension(1)) ret = false;
            if (!_ctlDimension2.ValidateDimension(2)) ret = false;
            if (!_ctlDimension3.ValidateDimension(3)) ret = false;
            return ret;
        }
        private void MarkDuplicateRows()
        {
            // A Duplicate value of 1 paints the row red. Any other value resets it to transparent,
            // so a row that stops being a duplicate loses the red on the next call.
            for (int i = 0; i <= _grdCompItem.Rows.Count - 1; i++)
            {
                if (Convert.ToInt32(_grdCompItem.Rows[i].Cells["Duplicate"].Value) == 1)
                {
                    _grdCompItem.Rows[i].Appearance.BackColor = Color.Red;
                }
                else
                {
                    _grdCompItem.Rows[i].Appearance.BackColor = Color.Transparent;
                }
            }
        }
        private async void CreateComponents()
        {
            var warningMessages = CentralResource.VAL_CONFIRMSCREATECOMPITEMS;
            var infoMessages = AppResource.VAL_MSGCREATECOMPITEMS;
            // The && order means ValidateDimensions runs only after the user answers Yes.
            // Answering No returns without validating anything.
            if (DialogResult.Yes == MessageBox.Show(warningMessages + "\r\n" + infoMessages, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)
                && ValidateDimensions())
            {
                // All four combo boxes read below need a selected item, since
                // SelectedItem.DataValue is read directly. The text fields are trimmed before they
                // are passed on.
                CreateComponentsForm cp = new CreateComponentsForm(new CreateComponentsDetailContext
                {
                    Dimensions = _dimensions,
                    ItemLookupCode = _txtLookupCode.Text.Trim(),
                    Description = _txtDescription.Text.Trim(),
                    Price = Convert.ToDecimal(_txtPrice.Value),
                    Cost = Convert.ToDecimal(_txtCost.Value),
                    DepartmentID = Convert.ToInt32(_cmbDepartment.SelectedItem.DataValue),
                    CatagoryID = Convert.ToInt32(_cmbCategory.SelectedItem.DataValue),
                    SupplierID = Convert.ToInt32(_cmbSupplier.SelectedItem.DataValue),
                    BarcodeFormat = Convert.ToInt32(_cmbBarcode.SelectedItem.DataValue),
                    SubDescription1 = _txtSubDesc1.Text.Trim(),
                    SubDescription2 = _txtSubDesc2.Text.Trim(),
                    SubDescription3 = _txtDesc3.Text.Trim(),
                    Notes = _txtNotes.Text.Trim()
                })
                {Owner = _form};

                // Components reach the controller only when the dialog returns OK. Any other
                // result leaves the state unchanged.
                if (cp.ShowDialog() == DialogResult.OK)
                {
                    await _controller.SetDimensionComponent(cp.getComponents);
                    // Setting the flag makes the next quantity or store tax tab visit prompt to
                    // save. Clearing the three DimensionChanged flags lets LoadQuantityView return
                    // true again, so those tabs stop sending the user back to CompItem.
                    _PromptForSavetoViewQty = true;
                    _ctlDimension1.DimensionChanged = false;
                    _ctlDimension2.DimensionChanged = false;
                    _ctlDimension3.DimensionChanged = false;
                }
            }
        }
        #region Events
        /// <summary>
        /// Event for Tab Selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void _tabMatrix_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            // A change with no previous tab is ignored, so nothing is validated or loaded for it.
            if (e.PreviousSelectedTab == null) return;
            using (WaitCursor waitCursor = new WaitCursor(_form))
            {
                try
                {
                    // The tab control and toolbar stay disabled across the awaits below, so no
                    // second tab switch or toolbar action can start mid-load. The finally block
                    // turns them back on for every exit, including the early returns.
                    _tabMatrix.Enabled = false;
                    _cardViewManager.ToolBar.Enabled = false;

                    #region switch the tab

                    // Leaving the General tab needs the controller's lookup validation. A non-null
                    // string is the error text to show.
                    if (e.PreviousSelectedTab.Key == "General")
                    {
                        // check required fields and validate them on General Tab

                        string txtMessages = await _controller.ValidateMatrixItemLookup();
                        if (txtMessages != null)
                        {
                            MessageBox.Show(txtMessages,
                                CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            // Reselecting the previous tab raises this event again, this time with
                            // the rejected tab as the previous one.
                            e.PreviousSelectedTab.Selected = true;
                            _txtLookupCode.Focus();
                            return;
                        }

                    }

                    // Any tab other than these four keys is treated as a quantity view tab.
                    if (!e.Tab.Key.Equals("General") && !e.Tab.Key.Equals("CompItem") && !e.Tab.Key.Equals("EntityStoreGroup") && !e.Tab.Key.Equals("StoreTax"))
                    {

                        // While dimensions have unsaved changes, the user is sent back to the
                        // CompItem tab.
                        if (LoadQuantityView() == false)
                        {
                            _tabMatrix.Tabs["CompItem"].Selected = true;
                            return;
                        }

                        //If dimensions were changed and comp items were not create then prompt user whether or not they
                        //would like to save and refresh the dimension tab
                        bool reload=false;
                        // After components are created, the user must save before the quantity
                        // view is shown. Answering No returns to CompItem.
                        if (_PromptForSavetoViewQty)
                        {
                            if (MessageBox.Show(CentralResource.LBL_COMPITEMS_SAVEDTO_CENTRAL,
                                CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                //Save the changes and do a requery
                                try
                                {
                                    // The controller returns null when the save succeeds, or a
                                    // message explaining why it did not. On success, the
                                    // dimensions are fetched again so the view reflects what was
                                    // saved.
                                    string txtMesage = await _controller.TrySaveOrGetErrorMessageAsync(true);
                                    if (txtMesage != null)
                                    {
                                        _tabMatrix.Tabs["CompItem"].Selected = true;
                                        MessageBox.Show(txtMesage, CentralResource.LBL_CENTRAL_OPR_MANAGER,
                                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        return;
                                    }
                                    await GetDimensionAsync();
                                }
                                catch (Exception ex)
                                {
                                    throw ex;
                                }
                                // The flag is cleared and a reload forced only after a successful
                                // save.
                                _PromptForSavetoViewQty = false;
                                reload = true;
                            }
                            else
                            {
                                _tabMatrix.Tabs["CompItem"].Selected = true;
                                return;
                            }
                        }
                        // FillQuantityView resets the display combo to its first entry, so the
                        // current choice is saved here and restored after the reload.
                        var tempint = _cmbDisplayQty.SelectedIndex;

                        // An empty quantity grid always reloads, even without a save. This covers
                        // the first visit.
                        if (_grdQuantity.Rows.Count == 0) reload = true;

                        if (reload)
                        {
                            // One empty slot is made for each store in the display store combo, so
                            // four stores give an array of four null entries. The combo's data
                            // source must be an IdAndName array, or the cast throws.
                            _controller._ClassComponents = new IEnumerable<ItemClassComponenView>[Convert.ToInt16(((IdAndName[])(_cmbDisplayStore.DataSource)).Length)];
                            await FillQuantityView();
                        }


                        _cmbDisplayQty.SelectedIndex = tempint;
                        // Runs on every quantity tab visit, whether or not the view was reloaded.
                        SetEnabelDisabelQuntityViewAsPerStoreGroup();
                    }

                    if (e.Tab.Key.Equals("StoreTax"))
                    {
                        // The store tax tab uses the same gating and save prompt as the quantity
                        // tabs, but does not track a reload flag.
                        if (LoadQuantityView() == false)
                        {
                            _tabMatrix.Tabs["CompItem"].Selected = true;
                            return;
                        }
                        //If dimensions were changed and comp items were not create then prompt user whether or not they
                        //would like to save and refresh the dimension tab
                        if (_PromptForSavetoViewQty)
                        {
                            if (MessageBox.Show(CentralResource.LBL_COMPITEMS_SAVEDTO_CENTRAL,
                                CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                //Save the changes and do a requery
                                try
                                {
                                    string txtMesage = await _controller.TrySaveOrGetErrorMessageAsync(true);
                                    if (txtMesage != null)
                                    {
                                        _tabMatrix.Tabs["CompItem"].Selected = true;
                                        MessageBox.Show(txtMesage, CentralResource.LBL_CENTRAL_OPR_MANAGER,
                                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        return;
                                    }
                                    await GetDimensionAsync();
                                }
                                catch (Exception ex)
                                {
                                    throw ex;
                                }
                                _PromptForSavetoViewQty = false;
                            }
                            else
                            {
                                _tabMatrix.Tabs["CompItem"].Selected = true;
                                return;
                            }
                        }
                        // Populate StoreTax Grid on click of StoreTax Tab.
                        if (_listStoreTaxGrid.DataSource == null)
                        {
                            await _controller.UpdateStoreTaxTabAsync();
                            return;
                        }

                        EnableDisableStoreGridRows(_listStoreTaxGrid);
                    }
                    #endregion
                }
                finally
                {
                    _tabMatrix.Enabled = true;
                    _cardViewManager.ToolBar.Enabled = true;
                }
            }
        }


        /// <summary>
        /// Event for Display Qty. Changes the Quantity Grid 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void cmbDisplayQty_SelectionChanged(object sender, EventArgs e)
        {
            // No selection gives 0, which is then cast to the quantity view enum.
            var DisplayQuantityValue = 0;
            if (_cmbDisplayQty.SelectedItem != null)
                DisplayQuantityValue = Convert.ToInt32(_cmbDisplayQty.SelectedItem.DataValue);

            // The shared field must be set before the controller rebuilds the view and before
            // FormatQuantityGrid, which reads it through EnableQuantityGrid.
            _DisplayQtyView = (Models.Enums.enumQuantityView)DisplayQuantityValue;
            await _controller.SetQuantityView();
            FormatQuantityGrid();
        }
        #endregion

        #region Quantity Grid
        /// <summary>
        /// To format the Quantity Grid
        /// </summary>
        private void FormatQuantityGrid()
        {
            // Column states are set first, and the "(none)" column is then disabled on top of
            // them.
            EnableQuantityGrid();
            //dim the none column as default
            int noneIndex = _grdQuantity.DisplayLayout.Bands[0].Columns.IndexOf("(none)");
            // IndexOf gives -1 when the column is missing. The > 0 test also skips a "(none)"
            // column sitting at index 0.
            if (noneIndex > 0)
                _grdQuantity.DisplayLayout.Bands[0].Columns[noneIndex].CellActivation = Activation.Disabled;
        }
        /// <summary>
        /// To Enable  columns acording to Display View Selection
        /// </summary>
        private void EnableQuantityGrid()
        {
            // In the three OH views, every column is gray, read-only and shown with the "G"
            // format. In all other views, only the two dimension columns and SubTotal are locked,
            // while Quantity and any other columns can be edited.
            switch (_DisplayQtyView)
            {
                case Models.Enums.enumQuantityView.OHonHand:
                case Models.Enums.enumQuantityView.OHonOrd:
                case Models.Enums.enumQuantityView.OHonPar:
                    foreach (UltraGridColumn grdCols in _grdQuantity.DisplayLayout.Bands[0].Columns)
                    {
                        grdCols.Format = "G";
                        grdCols.CellActivation = Activation.Disabled;
                        grdCols.CellAppearance.BackColor = Color.LightGray;
                    }
                    break;
                default:
                    foreach (UltraGridColumn grdCols in _grdQuantity.DisplayLayout.Bands[0].Columns)
                    {
                        switch (grdCols.Key)
                        {
                            case "Dimension1":
                                grdCols.Header.Caption = CentralResource.LBL_DIMENSION_1;
                                grdCols.CellActivation = Activation.Disabled;
                                grdCols.CellAppearance.BackColor = Color.LightGray;
                                break;
                            case "Dimension2":
                                grdCols.Header.Caption = CentralResource.LBL_DIMENSION_2;
                                grdCols.CellActivation = Activation.Disabled;
                                grdCols.CellAppearance.BackColor = Color.LightGray;
                                break;
                            case "SubTotal":
                                grdCols.Header.Caption = AppResource.LBL_SUB_TOT;
                                grdCols.CellActivation = Activation.Disabled;
                                grdCols.CellAppearance.BackColor = Color.LightGray;
                                break;
                            case "Quantity":
                                grdCols.Header.Caption = AppResource.LBL_QUANTITY;
                                grdCols.CellActivation = Activation.AllowEdit;
                                grdCols.CellAppearance.BackColor = Color.Transparent;
                                // A space prompt character shows unfilled mask positions as
                                // blanks, and IncludeLiterals keeps the mask's literal characters
                                // in the displayed text.
                                grdCols.PromptChar = ' ';
                                grdCols.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
                                break;
                            default:
                                grdCols.CellActivation = Activation.AllowEdit;
                                grdCols.CellAppearance.BackColor = Color.Transparent;
                                grdCols.PromptChar = ' ';
                                grdCols.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
                                break;
                        }


                    }
                    break;
            }
        }
        #endregion
        #region Combo Fill Methods
        private async System.Threading.Tasks.Task FillQuantityView()
        {
            int intCounter = 0;
            // Only non-empty dimension texts become rows, numbered from 1 in the order they
            // appear. For example, texts "Size", "" and "Color" give rows (1, Size) and (2,
            // Color), with a counter of 2.
            var dtDimensions = new DataTable();
            dtDimensions.Columns.Add("ID");
            dtDimensions.Columns.Add("Description");
            foreach (IDimensionData dimensionItem in _dimensions)
            {
                if (dimensionItem.DimensionText != "")
                {
                    DataRow dr = dtDimensions.NewRow();

                    dr["ID"] = Convert.ToInt32(intCounter + 1);
                    dr["Description"] = dimensionItem.DimensionText;
                    dtDimensions.Rows.Add(dr);

                    intCounter++;
                }
            }

            // The number of non-empty dimensions decides which quantity combos are enabled. A
            // count of 0 matches no case and leaves their enabled states as they were.
            switch (intCounter)
            {
                case 1:
                    _cmbQty1.Enabled = true;
                    _cmbQty2.Enabled = false;
                    _cmbQty3.Enabled = false;
                    break;
                case 2:
                    _cmbQty1.Enabled = true;
                    _cmbQty2.Enabled = false;
                    _cmbQty3.Enabled = true;
                    break;
                case 3:
                    _cmbQty1.Enabled = true;
                    _cmbQty2.Enabled = true;
                    _cmbQty3.Enabled = true;
                    break;
            }

            // All three quantity combos are bound to the same table, each with a different
            // starting index.
            FillCombo(_cmbQty1, dtDimensions, "Description", 0);
            FillCombo(_cmbQty2, dtDimensions, "Description", 1);
            FillCombo(_cmbQty3, dtDimensions, "Description", 2);


            // The display combo is reset to its first view. This is why the tab handler saves and
            // restores its index around this call.
            FillCombo(_cmbDisplayQty, QuantityView, "Description", 0);
            // The controller builds the quantity view from the combos just filled.
            await _controller.SetQuantityView();
        }
        private void FillCombo(UltraComboEditor cmb, DataTable dt, string strDisplayMember, int intSelectedIndex)
        {
            // The display member must name a column of the table that is passed in, since it is
            // what the combo shows.
            cmb.DataSource = dt;
            cmb.DisplayMember = strDisplayMember;
            cmb.SelectedIndex = 0;
            cmb.SelectedIndex = intSelectedIndex;
        }
        #endregion
        #region  Load Quantity View
        private bool LoadQuantityView()
        {
            // Returns true only when none of the three dimension controls reports a change. Any
            // change returns false, and CreateComponents clears these flags after components are
            // created.
            if (_ctlDimension1.DimensionChanged ||
                _ctlDimension2.DimensionChanged || _ctlDimension3.DimensionChanged)
            {
                // The message is shown only when validation also fails. A change that passes
                // validation still returns false, without any message.
                if (!ValidateDimensions())
                {
                    MessageBox.Show(string.Format("{0}\r\n{1}",
                    AppResource.VAL_ITEMCHANGEATTRIBUTEFORMATRIX, AppResource.MSG_CLOSE_ITEM_WITHOUT_CREATING_NEWCOMPS), CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);
                    return false;
                }
                return false;
            }

            return true;
        }
        #endregion
    }
}
