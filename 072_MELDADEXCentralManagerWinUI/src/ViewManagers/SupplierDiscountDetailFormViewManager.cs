/*
 * Builds and drives the supplier discount detail window: a ribbon toolbar from the shared card
 * manager, a grid of discount rows, and Add and Delete buttons. SetContext must be called before
 * the form loads, because the load handler, the add dialog and save-and-close all read the
 * context. On load, the controller is initialized with this manager as its
 * ISupplierDiscountDetailViewModel, and the grid is bound and rebound through that interface's two
 * methods. Edits in editable cells are written straight into the bound SupplierDiscountViewModel
 * objects, and additions and deletions go through the controller. The toolbar's save tools ask the
 * controller to persist, and save-and-close then closes the form with OK.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Helper;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models;
using MELDADEX.RMSPOP.Common;
using MELDADEX.RMSPOP.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Appearance = Infragistics.Win.Appearance;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
using CancellException = MELDADEX.APP.Core.CancelException;
using ValidationException = MELDADEX.APP.Core.ValidationException;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
  /// <summary>
  /// The same instance plays two roles: the view manager that builds frmSupplierDiscount, and the
  /// view model interface that the controller is handed on load.
  /// </summary>
  public sealed class SupplierDiscountDetailFormViewManager : IViewManager<frmSupplierDiscount>, ISupplierDiscountDetailViewModel
  {
    /// <summary>
    /// Shared card behaviour: it supplies the ribbon toolbar and the change-tracking flag that is
    /// set after deletions.
    /// </summary>
    private readonly BaseCardViewManager _cardViewManager;
    private readonly SupplierDiscountDetailController _controller;
    private frmSupplierDiscount _form;
    /// <summary>
    /// Holds the supplier shown in the title and the Discounts list that save-and-close fills; it
    /// stays null until SetContext runs.
    /// </summary>
    private SupplierDiscountDetailContext _context;
    private IdAndName[] EntryList;
    private Panel pnlCmd;
    private UltraButton cmdDel;
    private UltraButton cmdAdd;
    private Panel pnlBody;
    private UltraGrid ugDisc;

    public SupplierDiscountDetailFormViewManager(
      BaseCardViewManager cardViewManager,
      SupplierDiscountDetailController controller)
    {
      this._cardViewManager = cardViewManager;
      this._controller = controller;
    }

    /// <summary>
    /// Returns this so the call can be chained when the manager is created; it must run before the
    /// form's Load event fires.
    /// </summary>
    public SupplierDiscountDetailFormViewManager SetContext(
      SupplierDiscountDetailContext context)
    {
      this._context = context;
      return this;
    }

    /// <summary>
    /// Builds the form's controls in code and wires every event. The card manager is initialized
    /// first because its ToolBar is configured right after. Each BeginInit or SuspendLayout below
    /// is matched by an EndInit or ResumeLayout at the end, so layout runs once with all settings
    /// applied.
    /// </summary>
    public void Initialize(frmSupplierDiscount form, IContainer container)
    {
      this._form = form;
      this._cardViewManager.Initialize((Form) form, container);
      Appearance appearance1 = new Appearance();
      Appearance appearance2 = new Appearance();
      Appearance appearance3 = new Appearance();
      Appearance appearance4 = new Appearance();
      Appearance appearance5 = new Appearance();
      Appearance appearance6 = new Appearance();
      Appearance appearance7 = new Appearance();
      ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (frmSupplierDiscount));
      this.pnlCmd = new Panel();
      this.cmdDel = new UltraButton();
      this.cmdAdd = new UltraButton();
      this.pnlBody = new Panel();
      this.ugDisc = new UltraGrid();
      this._cardViewManager.ToolBar.BeginInit();
      this.pnlCmd.SuspendLayout();
      this.pnlBody.SuspendLayout();
      this.ugDisc.BeginInit();
      this._form.SuspendLayout();
      this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
      appearance1.Image = "SelneRia_Large 32.ico";
      this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = (AppearanceBase) appearance1;
      appearance2.Image = "SelneRia_Large 32.ico";
      this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = (AppearanceBase) appearance2;
      this._cardViewManager.ToolBar.Ribbon.Visible = true;
      this._cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = DefaultableBoolean.False;
      this._cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = DefaultableBoolean.False;
      this._cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = DefaultableBoolean.False;
      this._cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = DefaultableBoolean.False;
      this._cardViewManager.ToolBar.ToolbarSettings.AllowFloating = DefaultableBoolean.False;
      this._cardViewManager.ToolBar.ToolbarSettings.AllowHiding = DefaultableBoolean.False;
      // Every ribbon tool click, including the save tools, is routed to OnToolBarToolClick.
      this._cardViewManager.ToolBar.ToolClick += new ToolClickEventHandler(this.OnToolBarToolClick);
      this.pnlCmd.Controls.Add(this.cmdDel);
      this.pnlCmd.Controls.Add(this.cmdAdd);
      this.pnlCmd.Dock = DockStyle.Bottom;
      this.pnlCmd.Location = new System.Drawing.Point(8, 332);
      this.pnlCmd.Name = nameof (pnlCmd);
      this.pnlCmd.Size = new System.Drawing.Size(584, 32);
      this.pnlCmd.TabIndex = 1;
      this.cmdDel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.cmdDel.ButtonStyle = UIElementButtonStyle.WindowsVista;
      this.cmdDel.Location = new System.Drawing.Point(506, 4);
      this.cmdDel.Name = "cmdDel";
      this.cmdDel.Size = new System.Drawing.Size(72, 23);
      this.cmdDel.TabIndex = 1;
      this.cmdDel.Text = AppResource.MSG_ASK_DELETE;
      this.cmdDel.Click += new EventHandler(this.cmdDel_Click);
      // Starts disabled; UgDisc_AfterSelectChange enables it only while at least one row is
      // selected.
      this.cmdDel.Enabled = false;
      this.cmdAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.cmdAdd.ButtonStyle = UIElementButtonStyle.WindowsVista;
      this.cmdAdd.Location = new System.Drawing.Point(426, 4);
      this.cmdAdd.Name = "cmdAdd";
      this.cmdAdd.Size = new System.Drawing.Size(72, 23);
      this.cmdAdd.TabIndex = 0;
      this.cmdAdd.Text = AppResource.BTN_ADD;
      this.cmdAdd.Click += new EventHandler(this.cmdAdd_Click);
      this.pnlBody.Controls.Add(this.ugDisc);
      this.pnlBody.Dock = DockStyle.Fill;
      this.pnlBody.Location = new System.Drawing.Point(8, 151);
      this.pnlBody.Name = nameof (pnlBody);
      this.pnlBody.Size = new System.Drawing.Size(584, 181);
      this.pnlBody.TabIndex = 0;
      this.ugDisc.Cursor = Cursors.Default;
      appearance3.BackColor = Color.White;
      this.ugDisc.DisplayLayout.Appearance = (AppearanceBase) appearance3;
      this.ugDisc.DisplayLayout.GroupByBox.Prompt = " ";
      this.ugDisc.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.None;
      appearance4.BackColor = Color.Transparent;
      this.ugDisc.DisplayLayout.Override.CardAreaAppearance = (AppearanceBase) appearance4;
      this.ugDisc.DisplayLayout.Override.CellPadding = 3;
      appearance5.TextHAlignAsString = "Left";
      this.ugDisc.DisplayLayout.Override.HeaderAppearance = (AppearanceBase) appearance5;
      appearance6.BorderColor = Color.LightGray;
      appearance6.TextVAlignAsString = "Middle";
      this.ugDisc.DisplayLayout.Override.RowAppearance = (AppearanceBase) appearance6;
      appearance7.BackColor = Color.LightSteelBlue;
      appearance7.BorderColor = Color.Black;
      appearance7.ForeColor = Color.Black;
      this.ugDisc.DisplayLayout.Override.SelectedRowAppearance = (AppearanceBase) appearance7;
      this.ugDisc.DisplayLayout.RowConnectorStyle = RowConnectorStyle.None;
      this.ugDisc.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
      this.ugDisc.Dock = DockStyle.Fill;
      this.ugDisc.Location = new System.Drawing.Point(0, 0);
      this.ugDisc.Name = "ugDisc";
      this.ugDisc.Size = new System.Drawing.Size(584, 181);
      this.ugDisc.TabIndex = 0;
      this.ugDisc.InitializeLayout += new InitializeLayoutEventHandler(this.ugDisc_InitializeLayout);
      this.ugDisc.InitializeRow += new InitializeRowEventHandler(this.ugDisc_InitializeRow);
      this.ugDisc.ClickCellButton += new CellEventHandler(this.ugDisc_ClickCellButton);
      // BeforeCellUpdate copies each edited value into the bound view model, and InitializeRow
      // hides deleted rows and styles code cells.
      this.ugDisc.BeforeCellUpdate += new BeforeCellUpdateEventHandler(this.ugDisc_BeforeCellUpdate);
      this.ugDisc.AfterSelectChange += new AfterSelectChangeEventHandler(this.UgDisc_AfterSelectChange);
      this.ugDisc.Enter += new EventHandler(this.ugDisc_Enter);
      this.ugDisc.KeyDown += new KeyEventHandler(this.ugDisc_KeyDown);
      this._form.AutoScaleDimensions = new SizeF(6f, 13f);
      this._form.ClientSize = new System.Drawing.Size(700, 372);
      this._form.Controls.Add(this.pnlBody);
      this._form.Controls.Add(this.pnlCmd);
      this._form.Icon = Resources.SupplierIcon;
      this._form.MaximizeBox = true;
      this._form.MinimizeBox = true;
      this._form.MinimumSize = new System.Drawing.Size(700, 372);
      this._form.Name = "frmSupplierDiscount";
      // Data loading waits for Load, so the controller is only initialized once the form is being
      // shown and the context has been set.
      form.Load += new EventHandler(this.OnFormLoadAsync);
      // Moving pnlCmd and then pnlBody to index 0 leaves pnlBody first. WinForms docks in reverse
      // z-order, so the bottom command panel takes its 32 pixels before the body fills what is
      // left.
      this._form.Controls.SetChildIndex(this.pnlCmd, 0);
      this._form.Controls.SetChildIndex(this.pnlBody, 0);
      this._cardViewManager.ToolBar.EndInit();
      this.pnlCmd.ResumeLayout(false);
      this.pnlBody.ResumeLayout(false);
      this.ugDisc.EndInit();
      this._form.ResumeLayout(false);
    }

    private void cmdDel_Click(object sender, EventArgs e)
    {
      if (this.ugDisc.Selected == null || this.ugDisc.Selected.Rows == null || this.ugDisc.Selected.Rows.Count == 0)
        return;
      // Each selected row's SyncGuid cell is the key handed to the controller; with three rows
      // selected, three Guids are passed, boxed as objects.
      IEnumerable<Guid> list = ((IEnumerable<object>) this.ugDisc.Selected.Rows.All).OfType<UltraGridRow>().Select<UltraGridRow, Guid>((Func<UltraGridRow, Guid>) (o => (Guid) o.GetCellValue("SyncGuid")));
      this._controller.DeleteData(list.OfType<object>());
      // Marks the card as changed, so the deletion counts as unsaved work in the card manager's
      // change tracking.
      this._cardViewManager.changeTracking.HasChanges = true;
    }

    private void UgDisc_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
    {
      this.cmdDel.Enabled = this.ugDisc.Selected != null && this.ugDisc.Selected.Rows != null && this.ugDisc.Selected.Rows.Count > 0;
    }

    /// <summary>
    /// Being async void, this handler lets the form continue loading at the await. The toolbar
    /// changes, value list and title are applied only after the controller has finished
    /// initializing.
    /// </summary>
    private async void OnFormLoadAsync(object sender, EventArgs e)
    {
      await this._controller.InitializeAsync((ISupplierDiscountDetailViewModel) this, this._context);
      this._cardViewManager.ToolBar.Tools["SAVE2"].SharedProps.Visible = false;
      this._cardViewManager.ToolBar.Tools["REFRESH"].SharedProps.Visible = false;
      this.ugDisc.DrawFilter = (IUIElementDrawFilter) new NoFocusRectDrawFilter();
      this.ugDisc.DisplayLayout.ValueLists.Add("ENTRY");
      this.ugDisc.DisplayLayout.ValueLists["ENTRY"].DisplayStyle = ValueListDisplayStyle.DataValue;
      // The title reads "label: code - name"; without a supplier, both parts are blank, which
      // leaves "label:  - ".
      if (this._context._suppModel != null)
        this._form.Text = string.Format("{0}: {1} - {2}", MELDADEX.APP.Resources.AppResource.SUPPLIER_DISCOUNT, this._context._suppModel.Code, this._context._suppModel.SupplierName);
      else
        this._form.Text = string.Format("{0}: {1} - {2}", MELDADEX.APP.Resources.AppResource.SUPPLIER_DISCOUNT, "", "");
    }

    /// <summary>
    /// Configures the grid's columns. Row deletion and new-row entry are switched off in the grid
    /// itself, so rows change only through the Add and Delete buttons, and any column not named
    /// below is hidden.
    /// </summary>
    private async void ugDisc_InitializeLayout(object sender, InitializeLayoutEventArgs e)
    {
      Color crlro = Color.Gainsboro;
      e.Layout.Override.AllowDelete = DefaultableBoolean.False;
      e.Layout.Override.AllowAddNew = AllowAddNew.No;
      e.Layout.Override.SelectTypeCol = SelectType.None;
      e.Layout.Override.SelectTypeRow = SelectType.Default;
      e.Layout.Override.HeaderClickAction = HeaderClickAction.Default;
      ValueList vlENTRY = new ValueList();
      // The value list maps each entry Id to its name, so the EntryType cell shows the name.
      // Everything after this await runs only once the controller's list arrives.
      foreach (IdAndName data in await this._controller.GetIdAndNameOfEntry())
        vlENTRY.ValueListItems.Add(new ValueListItem(data.Id, data.Name));
      // The 20 and the 30 are taken off before share-based widths are given out; the 30 is the
      // fixed EntryType width. For a 584-pixel grid, availableWidth = 534.
      int availableWidth = this.ugDisc.ClientSize.Width - 20 - 30;
      using (ColumnEnumerator columnEnumerator = e.Layout.Bands[0].Columns.GetEnumerator())
      {
        while (columnEnumerator.MoveNext())
        {
          UltraGridColumn column = columnEnumerator.Current;
          switch (column.Key)
          {
            case "EntryType":
              column.Header.Caption = MELDADEX.APP.Resources.AppResource.SUPPLIER_COLUMN_TYPE;
              // The chained assignment pins the column at 30 by giving Width, MaxWidth and
              // MinWidth the same value, and it stores 30 in Tag as well.
              column.Tag = column.MinWidth = column.MaxWidth = column.Width = 30;
              // NoEdit plus the Gainsboro back colour marks the entry columns as read-only; only
              // MinQuantity, the two dates and Discount stay editable.
              column.CellActivation = Activation.NoEdit;
              column.CellAppearance.BackColor = crlro;
              column.ValueList = vlENTRY;
              column.Header.VisiblePosition = 0;
              continue;
            case "EntryCode":
              column.Header.Caption = MELDADEX.APP.Resources.AppResource.FRM_SELECT_CODE;
              column.CellActivation = Activation.NoEdit;
              column.CellAppearance.BackColor = crlro;
              // With availableWidth = 534, 534 * 0.19 = 101.46, which gives 101. Convert.ToInt32
              // rounds halves to even, so 133.5 for EntryName gives 134.
              column.Width = Convert.ToInt32(availableWidth * 0.19);
              column.CellButtonAppearance.BorderAlpha = Alpha.Transparent;
              column.Header.VisiblePosition = 1;
              continue;
            case "EntryName":
              column.Header.Caption = MELDADEX.APP.Resources.AppResource.FRM_SELECT_NAME;
              column.CellActivation = Activation.NoEdit;
              column.CellAppearance.BackColor = crlro;
              column.Width = Convert.ToInt32(availableWidth * 0.25);
              column.Header.VisiblePosition = 2;
              continue;
            case "UOMCode":
              column.Header.Caption = MELDADEX.APP.Resources.AppResource.SUPPLIERDIS_LBL_UOM;
              column.CellActivation = Activation.NoEdit;
              column.CellAppearance.BackColor = crlro;
              // 534 * 0.1 = 53.4, which gives 53; MinQuantity gets the same width.
              column.Width = Convert.ToInt32(availableWidth * 0.1);
              column.Header.VisiblePosition = 3;
              continue;
            case "MinQuantity":
              column.Header.Caption = MELDADEX.APP.Resources.AppResource.SUPPLIERDIS_LBL_MINQTY;
              column.CellAppearance.TextHAlign = HAlign.Right;
              column.Width = Convert.ToInt32(availableWidth * 0.1);
              column.Header.VisiblePosition = 5;
              continue;
            case "StartingDate":
              column.Header.Caption = MELDADEX.APP.Resources.AppResource.SUPPLIERDIS_LBL_STARTDATE;
              // 534 * 0.13 = 69.42, which gives 69 for each of the two date columns.
              column.Width = Convert.ToInt32(availableWidth * 0.13);
              column.Header.VisiblePosition = 6;
              continue;
            case "EndingDate":
              column.Header.Caption = MELDADEX.APP.Resources.AppResource.SUPPLIERDIS_LBL_ENDDATE;
              column.Width = Convert.ToInt32(availableWidth * 0.13);
              column.Header.VisiblePosition = 7;
              continue;
            case "Discount":
              column.Header.Caption = MELDADEX.APP.Resources.AppResource.MERCH_DISCOUNTS;
              column.CellAppearance.TextHAlign = HAlign.Right;
              // Accepts up to two digits before and two after the decimal point, displayed with
              // the percent literal; unfilled positions show as spaces.
              column.MaskInput = "nn.nn%";
              column.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
              column.PromptChar = ' ';
              // 534 * 0.15 = 80.1, which gives 80. The seven shares add up to 1.05, so these
              // widths (559, plus the fixed 30) slightly exceed a 584-pixel grid until auto-fit
              // rescales them.
              column.Width = Convert.ToInt32(availableWidth * 0.15);
              column.Header.VisiblePosition = 9;
              continue;
            default:
              column.Hidden = true;
              continue;
          }
        }
      }
      // ResizeAllColumns scales every column to the grid's width, so the widths set above act as
      // proportions.
      e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
    }

    /// <summary>
    /// Writes the new cell value into the row's bound SupplierDiscountViewModel before the grid
    /// commits it. If there is no active row, or the row is not bound to that type, nothing is
    /// written.
    /// </summary>
    private void ugDisc_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
    {
      try
      {
        if (this.ugDisc.ActiveRow == null)
          return;
        SupplierDiscountViewModel listObject = e.Cell.Row.ListObject as SupplierDiscountViewModel;
        if (listObject == null)
          return;
        switch (e.Cell.Column.Key)
        {
          case "MinQuantity":
            // A cleared MinQuantity or Discount keeps its previous value, whereas a cleared date
            // becomes null.
            if (Convert.IsDBNull(e.NewValue))
              break;
            // The value is read as a double and narrowed to float; for example, 12.5 becomes
            // 12.5f.
            listObject.MinQuantity = (float) Convert.ToDouble(e.NewValue);
            break;
          case "StartingDate":
            if (Convert.IsDBNull(e.NewValue))
            {
              listObject.StartingDate = new DateTime?();
              break;
            }
            listObject.StartingDate = new DateTime?(Convert.ToDateTime(e.NewValue));
            break;
          case "EndingDate":
            if (Convert.IsDBNull(e.NewValue))
            {
              listObject.EndingDate = new DateTime?();
              break;
            }
            listObject.EndingDate = new DateTime?(Convert.ToDateTime(e.NewValue));
            break;
          case "Discount":
            if (Convert.IsDBNull(e.NewValue))
              break;
            listObject.Discount = (float) Convert.ToDouble(e.NewValue);
            break;
        }
      }
      catch (CancellException ex)
      {
      }
      catch (ConstraintException ex)
      {
        // A ConstraintException is reported with the generic uniqueness message, while a
        // ValidationException shows its own text.
        Global.HandleValidation(MELDADEX.APP.Resources.AppResource.VAL_UNIQUEMSG);
      }
      catch (ValidationException ex)
      {
        Global.HandleValidation(ex.Message);
      }
      catch (System.Exception ex)
      {
        throw ex;
      }
    }

    private void ugDisc_Enter(object sender, EventArgs e)
    {
      // Entering the grid asks GridHelper to activate the Discount cell, so keyboard focus lands
      // on the main editable value.
      GridHelper.ActivateGridCell(this.ugDisc, "Discount", false);
    }

    private void ugDisc_KeyDown(object sender, KeyEventArgs e)
    {
      GridHelper.ActiveCellKeyDown(this.ugDisc, e, true);
    }

    private void ugDisc_InitializeRow(object sender, InitializeRowEventArgs e)
    {
      try
      {
        // Rows whose model reports IsDeleted are hidden rather than removed, and a model that is
        // not a SynchronizableModel counts as not deleted. RefreshSupplierDisc fires this handler
        // again, so the hiding is reapplied after each refresh.
        e.Row.Hidden = (e.Row.ListObject as SynchronizableModel)?.IsDeleted ?? false;
        // Only rows whose EntryType converts to 5 get an edit button in their EntryCode cell; all
        // other rows keep the column's default style.
        if (Convert.ToInt32(e.Row.Cells["EntryType"].Value) != 5)
          return;
        e.Row.Cells["EntryCode"].Style = ColumnStyle.EditButton;
      }
      catch
      {
      }
    }

    private void ugDisc_ClickCellButton(object sender, CellEventArgs e)
    {
      try
      {
        // ModifierKeys must equal Keys.Control exactly, so Ctrl+Shift or no modifier returns at
        // once.
        if (Control.ModifierKeys != Keys.Control)
          return;
        e.Cell.Column.Key.Equals("EntryCode");
      }
      catch (System.Exception ex)
      {
        throw ex;
      }
    }

    private void cmdAdd_Click(object sender, EventArgs e)
    {
      try
      {
        this.ShowSupplierDiscountAddForm();
      }
      catch (System.Exception ex)
      {
        throw ex;
      }
      // Moves focus back to the grid once the add dialog sequence has finished.
      this.ugDisc.Select();
    }

    /// <summary>
    /// Shows the add dialog modally. OK or Retry adds the dialog's model through the controller,
    /// and Retry then reopens the dialog recursively; the last dialog's result is returned. For
    /// example, Retry, Retry, OK adds three discounts and returns OK, while Cancel adds nothing.
    /// </summary>
    private DialogResult ShowSupplierDiscountAddForm()
    {
      frmSupplierDiscountAdd supplierDiscountAdd = new frmSupplierDiscountAdd(this._context);
      DialogResult dialogResult = supplierDiscountAdd.ShowDialog();
      if (dialogResult == DialogResult.OK || dialogResult == DialogResult.Retry)
      {
        this._controller.AddSupplierDiscount(supplierDiscountAdd.getSuppDiscountModel);
        if (dialogResult == DialogResult.Retry)
          dialogResult = this.ShowSupplierDiscountAddForm();
      }
      return dialogResult;
    }

    void ISupplierDiscountDetailViewModel.LoadSupplierDiscounts(
      IEnumerable<SupplierDiscountViewModel> suppDiscount)
    {
      // Binds the controller's collection directly, so edits made in ugDisc_BeforeCellUpdate land
      // in those same objects.
      this.ugDisc.SetDataBinding(suppDiscount, "");
    }

    void ISupplierDiscountDetailViewModel.RefreshSupplierDisc()
    {
      this.ugDisc.DataBind();
      // FireInitializeRow makes ugDisc_InitializeRow run again for every row, which reapplies the
      // deleted-row hiding and the edit-button style.
      this.ugDisc.Rows.Refresh(RefreshRow.FireInitializeRow);
    }

    /// <summary>
    /// Handles the ribbon tools. The controller's save returns null on success and an error text
    /// otherwise; a blank or whitespace error text shows no message and leaves the form open.
    /// </summary>
    private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
    {
      switch (e.Tool.Key)
      {
        case "SAVE1":
          string saveAndCloseError = await this._controller.TrySaveOrGetErrorMessageAsync();
          if (saveAndCloseError == null)
          {
            // Copies every bound row, not just new ones, into the context's Discounts list so the
            // caller can read them after the dialog closes with OK. If the data source is not an
            // ObservableCollection, nothing is copied.
            if (this.ugDisc.DataSource is ObservableCollection<SupplierDiscountViewModel> dataSource)
            {
              foreach (SupplierDiscountViewModel discountViewModel in dataSource)
                this._context.Discounts.Add(discountViewModel);
            }
            this._form.DialogResult = DialogResult.OK;
            this._form.Close();
            break;
          }
          if (!string.IsNullOrWhiteSpace(saveAndCloseError))
          {
            MessageBox.Show(saveAndCloseError, MELDADEX.APP.Resources.CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            break;
          }
          break;
        case "Refresh":
          await this._controller.RefreshDataAsync();
          break;
        case "SAVE3":
          // SAVE3 saves but keeps the window open, and it does not copy any rows into the context.
          string saveError = await this._controller.TrySaveOrGetErrorMessageAsync();
          if (saveError != null)
          {
            if (!string.IsNullOrWhiteSpace(saveError))
            {
              MessageBox.Show(saveError, MELDADEX.APP.Resources.CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Hand);
              break;
            }
            break;
          }
          break;
      }
    }
  }
}
