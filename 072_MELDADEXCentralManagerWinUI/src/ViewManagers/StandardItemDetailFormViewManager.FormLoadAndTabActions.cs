/*
 * Drives the standard item detail form from load time through its tab actions. On load it disables
 * the toolbar and shows a wait cursor, then in order initializes the controller with this manager
 * and the context, loads store groups, fills both profit margin boxes and attaches the combo-box
 * handlers. It then syncs with the extended object and builds the extended-properties tab, and
 * finally clears IsFormLoad and restores the toolbar. Toolbar actions, commission and pricing
 * toggles and the picture, parent item and item message editor buttons mostly hand their work to
 * _controller. Store tab grids, panels and pages are built by three helpers meant to be chained
 * grid into panel into page.
 */
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using MELDADEX.APP.Common.Helper;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;
using MELDADEX.Framework;
using MELDADEX.RMSPOP.Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.AccessControl;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELDADEX.Central.Manager.UiControllers.Helper;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
	public sealed partial class StandardItemDetailFormViewManager : IViewManager<StandardItemDetailForm>, IStandardItemDetailViewModel,
		IGeneralTabStandardItemDetailViewModel, IBaseToolbarViewModel, IBaseViewModel, IPricingTabStandardItemDetailViewModel,
		ICommissionTabStandardItemDetailViewModel, IInventoryTabStandardItemDetailViewModel, IDiscountTabStandardItemDetailViewModel,
		IAliasesTabStandardItemDetailViewModel, ISubstitutesTabStandardItemDetailViewModel, ISpecialTabStandardItemDetailViewModel,
		IOptionsTabStandardItemDetailViewModel, IStoreQuantityTabStandardItemDetailViewModel, IStoreTaxTabStandardItemDetailViewModel,
		IStorePricesTabStandardItemDetailViewModel, IStoreSalePricesTabStandardItemDetailViewModel, IStoreCostTabStandardItemDetailViewModel,
		IVoucherTabStandardItemDetailViewModel, ISerialTabStandardItemDetailViewModel, IKitTabStandardItemDetailViewModel,
		IPurchaseTabStandardItemDetailViewModel, IEntityPickerViewModel
    {
		/// <summary>
		/// Observe 'Load' event of frmCreateitem
		/// </summary>
		private async void OnFormLoadAsync(object sender, EventArgs e)
		{
            // Both cursors and the toolbar are restored only at the end of this method, so the
            // toolbar cannot be used while the awaited initialization steps below are still
            // running.
            _cardViewManager.ToolBar.Cursor = Cursors.WaitCursor;
            _form.Cursor = Cursors.WaitCursor;
            _cardViewManager.ToolBar.Enabled = false;
            // Must run first: the following steps read the controller's store group data, profit
            // margin and ExtendedObject, which this call sets up with this manager as the view
            // model.
            await _controller.InitializeAsync(this, _context);

            // Store groups are loaded for the item identified by _context.ID.
            await _cardViewManager.InitialiseStoreGroupsAsync(_controller, _context.ID);
            // One computed margin is written to both the general tab and pricing tab margin boxes,
            // so they start with the same value.
            _txtGProfitMargin.Value = _txtPProfitMargin.Value = await _controller.CalculateProfitMarginAsync();

                        // The combo-box handlers are attached only after the awaits above
                        // complete, so they respond only from this point on.
                        cmbItemPurchaseTax.AfterCloseUp += cmbItemPurchaseTax_AfterCloseUp;
                        cmbItemPurchaseTax.Validating += cmbItemPurchaseTax_Validating;
                        cmbItemPurchaseTax.EditorButtonClick += cmbItemPurchaseTax_EditorButtonClick;

                       cmbUnitOfMeasure.AfterCloseUp += cmbUnitOfMeasure_AfterCloseUp;
            cmbUnitOfMeasure.Validating += cmbUnitOfMeasure_Validating;

            cmbPurchUOM1.AfterCloseUp += cmbPurchUOM1_AfterCloseUp;
            cmbPurchUOM1.Validating += cmbPurchUOM1_Validating;

                       cmbPurchUOM2.AfterCloseUp += cmbPurchUOM2_AfterCloseUp;
            cmbPurchUOM2.Validating += cmbPurchUOM2_Validating;

                       cmbPurchUOM3.AfterCloseUp += cmbPurchUOM3_AfterCloseUp;
            cmbPurchUOM3.Validating += cmbPurchUOM3_Validating;

                        cmbPurchaseUOM.AfterCloseUp += cmbPurchaseUOM_AfterCloseUp;
            cmbPurchaseUOM.Validating += cmbPurchaseUOM_Validating;

            // After subscribing, the handler is called once by hand with the name "ExtendedObject"
            // so the form matches the extended object's current state without waiting for a
            // change.
            _controller.ExtendedObject.PropertyChanged += ExtendedObject_PropertyChanged;
            ExtendedObject_PropertyChanged(this, new PropertyChangedEventArgs("ExtendedObject"));
            
            // The helper must be initialized with the extended object and form before its events
            // are hooked and the tab is loaded.
            extPropertiesHelper.Initialize(_controller.ExtendedObject, _form);
            extPropertiesHelper.FormatExtendedGrid += FrmCreateItem_FormatExtendedGrid;
            extPropertiesHelper.ResetExtendedGrid += FrmCreateItem_ResetExtendedGrid;
            extPropertiesHelper.LoadExtendedPropertiesTab();
            // Change tracking is refreshed on the grid the helper just built, so edits in that
            // grid are noticed.
            _cardViewManager.changeTracking.RefreshControls(extPropertiesHelper.ExtendedPropertiesGrid);

            // From here on CheckFormOnLoading returns null instead of the loading message.
            IsFormLoad = false;
            _cardViewManager.ToolBar.Enabled = true;
            _cardViewManager.ToolBar.Cursor = Cursors.Default;
            _form.Cursor = Cursors.Default;
        }

		/// <summary>
		/// Assigns the discount type property to itself through the interface, which runs its
		/// getter and setter again. The setter's effects are thereby re-applied to the current
		/// value. Nothing happens while the backing field _viewQuantityDiscountType has no value.
		/// </summary>
		private void OnDiscountTypeCheckedChanged(object sender, EventArgs e)
		{
			// -- guard clause. For instance do we need to update.
			if (!_viewQuantityDiscountType.HasValue)
				return;

			((IDiscountTabStandardItemDetailViewModel)this).ViewQuantityDiscountType = ((IDiscountTabStandardItemDetailViewModel)this).ViewQuantityDiscountType;
		}

		/// <summary>
		/// Returns the loading message from CentralResource while IsFormLoad is true, otherwise
		/// null, so callers can treat null as "no error".
		/// </summary>
		private string CheckFormOnLoading()
		{
			string errorMessage = null;
			if (IsFormLoad)
			{
				errorMessage = CentralResource.LBL_FORM_ON_LOADING;
			}
			return errorMessage;
		}

		#region ToolClick

		#region Supplier Logic
		/// <summary>
		/// to set as primary supplier
		/// </summary>
		private void SetAsPrimary()
		{
			// Needs an active supplier row bound to a SupplierListViewModel. Otherwise it returns
			// without doing anything.
			if (ugSupl.ActiveRow == null) return;
			object item = ugSupl.ActiveRow.ListObject;
			if (item is SupplierListViewModel == false) return;
			// The active cell is saved so it can be reactivated after the row's Primary cell is
			// activated and the controller updates the primary supplier.
			var current = ugSupl.ActiveCell;
			ugSupl.ActiveRow.Cells["Primary"].Activate();
			this._controller.SetPrimarySupplier((SupplierListViewModel)item);
			// With no cell active beforehand, activation is left on the Primary cell.
			if (current == null) return;
			current.Activate();
		}

		/// <summary>
		/// to update supply prices
		/// </summary>
		private async void AddSuppCost()
		{
			// -- gaurd clause.
			if (ugSupl.Rows.Count == 0)
				return;

			// The dialog gets ID 0 and the controller's supplier, cost and UOM lists. Its title
			// joins the trimmed lookup code and description, e.g. "ABC1 - Blue Widget". It is
			// preset to the purchase UOM currently selected in cmbPurchaseUOM.
			frmItemPrice frmSuppCost = new frmItemPrice(new ItemPriceDetailContext()
			{
				ID = 0,
				lstSuppliers = _controller.selectedSupplierList,
				FormName = _txtItemlookupcode.Text.Trim() + " - " + _txtDescription.Text.Trim(),
				lstSupplierCost = _controller.selectedSupplierCostList,
				lstUOM = _controller.selectedUOM(),
				selectedUOM = cmbPurchaseUOM.SelectedItem.DisplayText
			});

			// Any result other than Cancel counts as acceptance, but a dialog that produced no
			// NewSupplierCost still adds nothing.
			if (frmSuppCost.ShowDialog() != DialogResult.Cancel)
			{
				SupplierCostViewModel supplierCost = frmSuppCost.NewSupplierCost;

				// -- guard clause.
				if (supplierCost == null)
					return;

				_controller.AddSupplierCost(supplierCost);
			}
		}

		#endregion
		/// <summary>
		/// Add new element
		/// </summary>
		private void NewElement(string selectedTab)
		{
			// Matches the tab name exactly; names other than "Aliases", "Substitutes" and "Kit" do
			// nothing. Each dialog gets this manager as its view model, is owned by the form and
			// is modal.
			switch (selectedTab)
			{
				case "Aliases":
					{
						var aliasForm = new NewAliasForm(this);
						aliasForm.Owner = _form;
						aliasForm.ShowDialog();
					}
					break;

				case "Substitutes":
					{
						// The RelatedEntity value passed to ChooseItemForm tells it which relation
						// the chosen item fills: substitute here, kit below.
						var substituteForm = new ChooseItemForm(this, RelatedEntity.Substitute);
						substituteForm.Owner = _form;
						substituteForm.ShowDialog();

					}
					break;

				case "Kit":
					{
						var kitForm = new ChooseItemForm(this, RelatedEntity.Kit);
						kitForm.Owner = _form;
						kitForm.ShowDialog();
					}
					break;
			}
		}

		/// <summary>
		/// Delete selected element
		/// </summary>
		private async Task DeleteElementAsync(string selectedTab, string buttonName = "Delete")
		{
			// Choosing No on the confirmation ends the method before anything is deleted.
			if (MessageBox.Show(AppResource.VAL_CONFIRMDELETE, "MELDADEX Central Manager - Delete Entry",
				MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
				return;

			// buttonName is passed to the controller as given, and defaults to "Delete".
			await _controller.DeleteSelectedElementAsync(buttonName);
			// The form is marked as changed only after the controller's delete finishes, so change
			// tracking treats the deletion as an unsaved edit.
			_cardViewManager.changeTracking.HasChanges = true;
		}

		#endregion ToolClick

		#region Comission

		private void OnCommissionBasisValueChanged(object sender, EventArgs e)
        {
            // All four commission inputs are enabled only when the option at index 2 (the third)
            // is checked, and disabled for any other choice.
            _txtMaxCommission.Enabled = _optCommissionBasis.CheckedIndex == 2;
            _txtPercentProfit.Enabled = _optCommissionBasis.CheckedIndex == 2;
            _txtPercentSale.Enabled = _optCommissionBasis.CheckedIndex == 2 ? true : false;
            _txtFixedAmt.Enabled = _optCommissionBasis.CheckedIndex == 2 ? true : false;
        }

		#endregion Comission

		#region Pricing

		/// <summary>
		/// The date editor's check button controls whether a sale start date is used. Unchecking
		/// clears the value and makes the editor read-only; checking makes it editable and fills in
		/// the current date and time. The three handlers below follow the same pattern for their
		/// own editors.
		/// </summary>
		private void OnSaleStartDateAfterCheckStateChanged(object sender, EditorButtonEventArgs e)
        {
            var button = e.Button as StateEditorButton;
            if (!button.Checked)
            {
                _dtpSaleStartDate.Value = null;
                _dtpSaleStartDate.ReadOnly = true;
            }
            else
            {
                _dtpSaleStartDate.ReadOnly = false;
                _dtpSaleStartDate.Value = DateTime.Now;
            }
        }

		/// <summary>
		/// Same clear-or-fill pattern as the sale start date, applied to the sale end date editor.
		/// </summary>
		private void OnSaleEndDateAfterCheckStateChanged(object sender, EditorButtonEventArgs e)
        {
            var button = e.Button as StateEditorButton;
            if (!button.Checked)
            {
                _dtpSaleEndDate.Value = null;
                _dtpSaleEndDate.ReadOnly = true;
            }
            else
            {
                _dtpSaleEndDate.ReadOnly = false;
                _dtpSaleEndDate.Value = DateTime.Now;
            }
        }

		/// <summary>
		/// Same pattern for the block-before date editor: unchecked gives null and read-only,
		/// checked gives the current time and editable.
		/// </summary>
		private void OnBlockBeforeDateAfterCheckStateChanged(object sender, EditorButtonEventArgs e)
        {
            var button = e.Button as StateEditorButton;
            if (!button.Checked)
            {
                _dtpBlockBefore.Value = null;
                _dtpBlockBefore.ReadOnly = true;
            }
            else
            {
                _dtpBlockBefore.ReadOnly = false;
                _dtpBlockBefore.Value = DateTime.Now;
            }
        }

		/// <summary>
		/// Same pattern for the block-after date editor.
		/// </summary>
		private void OnBlockAfterDateAfterCheckStateChanged(object sender, EditorButtonEventArgs e)
        {
            var button = e.Button as StateEditorButton;
            if (!button.Checked)
            {
                _dtpBlockAfter.Value = null;
                _dtpBlockAfter.ReadOnly = true;
            }
            else
            {
                _dtpBlockAfter.ReadOnly = false;
                _dtpBlockAfter.Value = DateTime.Now;
            }
        }

		#endregion Pricing

		#region Store Quantity
		/// <summary>
		/// The on-sale check box gates the sale price and both period/schedule options. The date
		/// pickers also need the period option, and the schedule combo needs the schedule option.
		/// Example: on sale with period checked enables both dates and disables the schedule combo.
		/// </summary>
		private void EvaluatePricingControlsToEnableOrDisable()
        {
            bool flag = _chkItemOnSale.Checked;
            _txtSalePrice.Enabled = flag;
            _optPeriod.Enabled = flag;
            _optSchedule.Enabled = flag;
            _dtpSaleStartDate.Enabled = flag && _optPeriod.Checked;
            _dtpSaleEndDate.Enabled = flag && _optPeriod.Checked;
            _cmbSchedule.Enabled = flag && _optSchedule.Checked;
            // Turning the sale off also unchecks both options, so they start cleared when the sale
            // is turned on again.
            if (!_chkItemOnSale.Checked)
            {
                _optPeriod.Checked = _optSchedule.Checked = false;
            }
        }

		/// <summary>
		/// Gives a store tab grid a fixed look and layout and optionally hooks cell update
		/// handlers. Each Appearance object is created fresh here and assigned to one grid part.
		/// </summary>
		private void InitializeStoreTabGrid(UltraGrid grid, BeforeCellUpdateEventHandler onBeforeCellUpdate,
			CellEventHandler onAfterCellUpdate)
        {
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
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

            // Anchored on all four sides so the grid resizes with its container.
            grid.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                       | AnchorStyles.Right)));

            appearance.BackColor = System.Drawing.SystemColors.Window;
            appearance.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            grid.DisplayLayout.Appearance = appearance;
            grid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            grid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;

            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            grid.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            grid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            grid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            grid.DisplayLayout.GroupByBox.Hidden = true;

            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;

            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            grid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            grid.DisplayLayout.MaxColScrollRegions = 1;
            grid.DisplayLayout.MaxRowScrollRegions = 1;

            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            grid.DisplayLayout.Override.ActiveCellAppearance = appearance5;

            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            grid.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            grid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            grid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;

            appearance7.BackColor = System.Drawing.SystemColors.Window;
            grid.DisplayLayout.Override.CardAreaAppearance = appearance7;

            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            grid.DisplayLayout.Override.CellAppearance = appearance8;

            grid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            grid.DisplayLayout.Override.CellPadding = 0;

            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            grid.DisplayLayout.Override.GroupByRowAppearance = appearance9;

            appearance10.TextHAlignAsString = "Left";
            grid.DisplayLayout.Override.HeaderAppearance = appearance10;
            grid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;

            appearance11.BackColor = System.Drawing.Color.White;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            grid.DisplayLayout.Override.RowAppearance = appearance11;
            grid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;

            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            grid.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            grid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            grid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            grid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;

            grid.Location = new System.Drawing.Point(1, 1);
            // A name is generated only when the grid has none, e.g. "ultraGrid" followed by 32 hex
            // digits, since format "N" leaves out hyphens; an existing name is kept.
            if (string.IsNullOrEmpty(grid.Name))
            {
                grid.Name = "ultraGrid" + Guid.NewGuid().ToString("N");
            }
            grid.Size = new System.Drawing.Size(1210, 399);
            grid.TabIndex = 6;
            // The grid's Text is set to its name, whether given or generated.
            grid.Text = grid.Name;
            // ExternalSortSingle sorts by one column at a time, with sorting left to code outside
            // the grid rather than done by it.
            grid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.ExternalSortSingle;
            grid.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            grid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;

            // Either handler may be null; only non-null handlers are attached.
            if (onBeforeCellUpdate != null)
                grid.BeforeCellUpdate += onBeforeCellUpdate;

            if (onAfterCellUpdate != null)
                grid.AfterCellUpdate += onAfterCellUpdate;

        }

		/// <summary>
		/// Puts the grid into a panel that fills its parent. The panel gets a name that differs
		/// each call, with the same Guid format as the grid.
		/// </summary>
		private void InitializeStoreTabPanel(Panel panel, UltraGrid grid)
        {
            panel.Controls.Add(grid);
            panel.Dock = DockStyle.Fill;
            panel.Location = new Point(1, 1);
            panel.Name = "pnlStoreTab" + Guid.NewGuid().ToString("N");
            panel.TabIndex = 0;
            panel.Size = new Size(1210, 399);
        }

		/// <summary>
		/// Puts the panel onto a tab page that is given an off-screen location and a name that
		/// differs each call.
		/// </summary>
		private void InitializeStoreTabPage(Infragistics.Win.UltraWinTabControl.UltraTabPageControl page,
			Panel panel)
        {
            page.Controls.Add(panel);
            page.Location = new Point(-10000, -10000);
            page.Name = "ultraTabPageControl" + Guid.NewGuid().ToString("N");
            page.Size = new Size(1210, 399);
        }


		#endregion Store Quantity
		#region Extended Property
		private async void OnPictureEditorButtonClick(object sender, EditorButtonEventArgs e)
		{
			// "lookup" and "lookupPicture" behave the same, as do "delete" and "deletePicture";
			// other keys are ignored.
			switch (e.Button.Key)
			{
				case "lookup":
				case "lookupPicture":
					OpenFileDialog fileDialog = new OpenFileDialog
					{
						Title = AppResource.LBL_SELECT_PIC,
						Filter = "Pictures(*.BMP;*.JPG;*.GIF;*.PNG;)|*.BMP;*.JPG;*.GIF;*.PNG;",
						InitialDirectory = ImageHelper.GetDefaultImagePath()
					};
					// Cancelling the file dialog leaves the picture text and stored file
					// unchanged.
					if (fileDialog.ShowDialog() != DialogResult.OK)
						break;

					// The box shows only the file name, while the full path goes to the controller
					// to be copied.
					this._txtPicture.Text = fileDialog.SafeFileName;
					await _controller.CopyFileAndGetNewFilePathAsync(fileDialog.FileName);
					break;
                case "delete":
				case "deletePicture":
					// Removing the picture is delegated entirely to the controller.
					await this._controller.TryRemoveItemPictureAsync();
					break;
			}
		}

		private async void OnPictureEditorAfterExitEditMode(object sender, EventArgs e)
		{
			// The typed text is kept so it can be compared with the box after the controller call.
			string enteredValue = _txtPicture.Text;
			// The check below counts a box emptied by this call as a path that could not be found.
			await _controller.CopyFileAndGetNewFilePathAsync(_txtPicture.Text);
			// -- guard clause. User is trying to save data but the picture does not exist.
			if (!string.IsNullOrWhiteSpace(enteredValue) && string.IsNullOrWhiteSpace(_txtPicture.Text))
				MessageBox.Show(AppResource.VAL_NOTFOUND_PICTURE_PATH,
					CentralResource.LBL_CENTRAL_OPR_MANAGER,
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

		}

		/// <summary>
		/// The chooser is disposed by the using block once it closes. "lookup" and
		/// "lookupParentItem" behave the same, as do "delete" and "deleteParentItem".
		/// </summary>
		private async void OnParentItemEditorButtonClick(object sender, EditorButtonEventArgs e)
        {
			string key = e.Button.Key;
            switch (key)
            {
                case "lookup":
				case "lookupParentItem":
					using (ChooseItemForm chooseItemForm = new ChooseItemForm(this, RelatedEntity.ParentItem))
					{
						chooseItemForm.Owner = _form;
						chooseItemForm.ShowDialog();
						// A parent item text after the dialog moves focus to the child quantity
						// box. An empty text resets the current item's ParentItem to 0, meaning no
						// parent.
						if (!string.IsNullOrEmpty(_txtParentItem.Text))
							_txtChildQty.Focus();
						else
							_controller.CurrentItem.ParentItem = 0;
					}
					break;
				case "delete":
				case "deleteParentItem":
					// Removing the parent item is delegated to the controller.
					await _controller.RemoveParentItemAsync();
						break;
                
            }
        }


		private async void OnItemMessageEditorButtonClick(object sender, EditorButtonEventArgs e)
		{
			switch (e.Button.Key)
			{
				case "lookupItemMsg":

					LookupManager lookUpManager = new LookupManager();

					// -- guard clause. The user did not select an item message to search for item
					ItemMessageModel selectedItemMessage = lookUpManager.
						ViewLookupDialog<ItemMessageModel>(DataSourceKind.ItemMessages);
					// Closing the lookup without a selection leaves the current item message
					// untouched.
					if (selectedItemMessage == null)
						return;

					// The message text is shown in the box and its ID is kept in Tag for later
					// use.
					_txtItemMessage.Text = selectedItemMessage.Message;
					_txtItemMessage.Tag = selectedItemMessage.ID;
					break;
				case "deleteItemMsg":
					// "deleteItemMsg" hands removal to the controller; keys other than the two
					// listed are ignored.
					await _controller.RemoveItemMessage();
					break;
			}
		}
		#endregion Extended
	}
}
