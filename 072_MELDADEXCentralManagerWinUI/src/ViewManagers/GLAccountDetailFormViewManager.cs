/*
 * Builds and drives a window for assigning general-ledger accounts per store, using Infragistics
 * controls. Initialize creates a two-tab layout: one tab holds an editable batch grid and the
 * other an invoice grid. It also adds a store combo box to the ribbon that the shared card view
 * manager provides. When the form loads, the store list is fetched to fill the combo, and the
 * controller's InitializeAsync receives this object as its IGLAccountViewModel. The controller
 * reads and writes the grids through that interface. Toolbar clicks are routed by tool key to save
 * through the controller, copy accounts to other stores, or add, edit, soft-delete and copy
 * invoice entries in an in-memory list. Initialize must run before the form is shown, and
 * SetContext before COPY is used.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Serves both as the form's view manager and as the view model the controller fills. The grids
    /// and the store combo are the shared state between the two roles.
    /// </summary>
    public class GLAccountDetailFormViewManager : IViewManager<GLAccountDetailForm>, IGLAccountViewModel
    {
        /// <summary>
        /// Supplies the ribbon toolbar and change tracking. Initialize hands it the form before any
        /// toolbar tool is touched.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        private readonly GLAccountDetailController _controller;
        /// <summary>
        /// Set only in Initialize, so CloseView, the toolbar handler and OnFormLoad all depend on
        /// Initialize having run.
        /// </summary>
        private GLAccountDetailForm _form;
        /// <summary>
        /// Passed unchanged to the copy-accounts dialog in the COPY branch.
        /// </summary>
        private DetailContext _context;
        /// <summary>
        /// The controls from here down are created in Initialize, not in the constructor, and are
        /// null until then.
        /// </summary>
        private UltraTabControl ultraTabControl1;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.Misc.UltraPanel ultraPanel1;
        private UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.Misc.UltraPanel ultraPanel2;
        private UltraGrid grdBatchGL;
        private UltraGrid grdInvoiceGL;

        /// <summary>
        /// Master list of invoice GL entries, including those flagged IsDeleted. The invoice grid
        /// is usually bound to a filtered copy of this list, so both lists hold the same objects
        /// but are different lists.
        /// </summary>
        private List<Invoice_GLAccountModel> _lstinvoice_GLAccountModel = new List<Invoice_GLAccountModel>();
        /// <summary>
        /// Inserted into the HOME ribbon tab at index 3 in Initialize, where the store combo is
        /// then placed.
        /// </summary>
        private RibbonGroup ribbonGroupGL = new RibbonGroup("Filter");
        /// <summary>
        /// Store selector whose Value is the selected store ID. Its key "StoreList" is what
        /// Initialize uses to place it on the ribbon.
        /// </summary>
        Infragistics.Win.UltraWinToolbars.ComboBoxTool glAccStore = new ComboBoxTool("StoreList");
        /// <summary>
        /// Filled by GetStoreList during form load. The COPY branch filters it, so COPY depends on
        /// the load having finished.
        /// </summary>
        private StoreAndStoreGroupListModel[] StoreList;

        /// <summary>
        /// Only stores its dependencies. No control exists until Initialize is called.
        /// </summary>
        public GLAccountDetailFormViewManager(BaseCardViewManager cardViewManager, GLAccountDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }
        /// <summary>
        /// Reverses the disabling done in OnFormLoad while the controller loads data, enabling the
        /// store combo and the tool keyed "Copy" again.
        /// </summary>
        void IGLAccountViewModel.LoadingFinished()
        {
            glAccStore.SharedProps.Enabled = true;
            _cardViewManager.ToolBar.Tools["Copy"].SharedProps.Enabled = true;
        }

        /// <summary>
        /// The getter casts the grid's current data source back to a list. It returns null if
        /// nothing was bound, and the cast holds only while a List&lt;Batch_GLAccountModel&gt; is
        /// the source.
        /// </summary>
        System.Collections.Generic.List<Batch_GLAccountModel> IGLAccountViewModel.batch_GLAccount
        {
            get { return (System.Collections.Generic.List<Batch_GLAccountModel>)grdBatchGL.DataSource; }
            // Each assignment rebinds the batch grid and reapplies the whole column setup, so a
            // fresh list always gets the same three visible columns.
            set
            {
                grdBatchGL.DataSource = value;
                grdBatchGL.Refresh();
                grdBatchGL.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.Select;
                // Header clicks end up as ExternalSortSingle because the later assignment replaces
                // the one before it. This also replaces the SortMulti set in Initialize.
                grdBatchGL.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.ExternalSortSingle;
                grdBatchGL.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
                grdBatchGL.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;

                // Vertical band style and an autosize pass over the visible rows replace the
                // OutlookGroupBy style and the default widths set in Initialize.
                this.grdBatchGL.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.Vertical;
                this.grdBatchGL.DisplayLayout.PerformAutoResizeColumns(true, PerformAutoSizeType.VisibleRows);

                // Only Description, DebitAccount and CreditAccount stay visible. Every other
                // property of the bound model becomes a hidden column.
                foreach (var column in this.grdBatchGL.DisplayLayout.Bands[0].Columns)
                {
                    switch (column.Key)
                    {
                        case "Description":
                            column.Header.Caption = AppResource.FLD_ITEM_DESC;
                            column.CellAppearance.BackColor = System.Drawing.Color.LightGray;
                            column.Width = 300;
                            // Setting min and max equal to Width pins the description column at
                            // 300 pixels so the user cannot resize it.
                            column.MinWidth = column.Width;
                            column.MaxWidth = column.Width;
                            column.CellActivation = Activation.NoEdit;
                            break;
                        // The two account columns are the only editable cells in the batch grid,
                        // and each accepts up to 100 characters.
                        case "DebitAccount":
                            column.Header.Caption = AppResource.LBL_DEBIT_ACCOUTN;
                            column.CellActivation = Activation.AllowEdit;
                            column.MaxLength = 100;
                            break;
                        case "CreditAccount":
                            column.Header.Caption = AppResource.LBL_CREDIT_ACCOUNT;
                            column.CellActivation = Activation.AllowEdit;
                            column.MaxLength = 100;
                            break;
                        default:
                            column.Hidden = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Exposes the master list itself, deleted-flagged entries included. The setter swaps the
        /// list but does not rebind the grid; OnFormLoad binds the grid after InitializeAsync, so a
        /// list set during that call is the one shown.
        /// </summary>
        List<Invoice_GLAccountModel> IGLAccountViewModel.invoice_GLAccount
        {
            get
            {
                return _lstinvoice_GLAccountModel;
            }
            set
            {
                _lstinvoice_GLAccountModel = value;
            }
        }
        /// <summary>
        /// Closes the form set in Initialize.
        /// </summary>
        public void CloseView() { _form.Close(); }

        /// <summary>
        /// One async handler serves every tool on the shared toolbar, and keys not listed below do
        /// nothing. A fresh entry model and entry dialog are created on every click, even for
        /// branches that never use them.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            Invoice_GLAccountModel _inv_GLAccModel = new Invoice_GLAccountModel();
            InvoiceGLAccountDetailForm _Inv_GLAccForm = new InvoiceGLAccountDetailForm();
            switch (e.Tool.Key)
            {
                // Save and close. A non-null message means the save failed: the save buttons are
                // refreshed, the error is shown, and the form stays open.
                case "SAVE1":
                    var message = await _controller.TrySaveOrGetErrorMessageAsync();
                    if (message != null)
                    {
                        this._cardViewManager.changeTracking.RefreshSaveButtons();
                        MessageBox.Show(message, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    _form.Close();
                    break;
                // Save and stay. On success the change-tracking cache is reset, so the saved state
                // becomes the new baseline.
                case "SAVE3":
                    message = await _controller.TrySaveOrGetErrorMessageAsync();
                    if (message != null)
                    {
                        this._cardViewManager.changeTracking.RefreshSaveButtons();
                        MessageBox.Show(message, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    this._cardViewManager.changeTracking.ResetCache();
                    break;
                case "COPY":
                    // Offers every store except ID 0 entries and the currently selected store. For
                    // example, IDs {0, 5, 7, 9} with 7 selected give {5, 9}. Convert.ToInt32 turns
                    // a null Value into 0, so with nothing selected only the ID 0 entries are
                    // dropped.
                    StoreAndStoreGroupListModel[] _lstSGlist = StoreList.Where(a => a.ID != 0 && a.ID != Convert.ToInt32(glAccStore.Value)).ToArray();
                    CopyStoreAccountDetailFormViewManager copyStoreAccountDetailFormViewManager = new CopyStoreAccountDetailFormViewManager(_context, _lstSGlist);
                    // Owning the dialog ties it to this form while it is shown modally.
                    copyStoreAccountDetailFormViewManager.Owner = _form;
                    if (copyStoreAccountDetailFormViewManager.ShowDialog() == DialogResult.OK)
                    {
                        // A second confirmation guards the overwrite. Cancelling skips the copy,
                        // but the save tools below are still enabled because the dialog itself
                        // returned OK.
                        if (MessageBox.Show(CentralResource.MSG_OVERRIDE_ACCOUNTS, CentralResource.LBL_COPYSTORE_ACCOUNTS, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                        {
                            // The selected ID is read as Int32, as elsewhere for the same ID.
                            await _controller.CopyStoreAccounts(copyStoreAccountDetailFormViewManager.copyStoreList, Convert.ToInt32(glAccStore.Value));
                        }
                        // Both save tools are enabled after a copy dialog OK, so the copied data
                        // can be saved.
                        _cardViewManager.ToolBar.Tools["SAVE1"].SharedProps.Enabled = true;
                        _cardViewManager.ToolBar.Tools["SAVE3"].SharedProps.Enabled = true;
                    }
                    break;
                // Adds a new invoice entry from the dialog. At most one row per AccountType is
                // allowed among the rows the grid shows. For example, with rows of types 1 and 3,
                // adding type 3 shows the duplicate message, while type 2 is appended.
                case "SaveGL":
                    if (_Inv_GLAccForm.ShowDialog() == DialogResult.OK)
                    {
                        // When the grid already has a source, the new entry is checked against the
                        // shown rows. Otherwise the entry is added unchecked and the master list
                        // is bound directly.
                        if (grdInvoiceGL.DataSource != null)
                        {
                            _inv_GLAccModel = _Inv_GLAccForm.Result;
                            // Cell values are converted with Convert.ToInt16 so they compare with
                            // the model's AccountType. Rows hidden by the IsDeleted filter do not
                            // count as duplicates.
                            if (grdInvoiceGL.Rows.Count > 0 && grdInvoiceGL.Rows.Where(r => Convert.ToInt16(r.Cells["AccountType"].Value) == _inv_GLAccModel.AccountType).Count() > 0)
                            {
                                MessageBox.Show(AppResource.LBL_DUPLICATE_ENTRY);
                            }
                            else
                            {
                                _lstinvoice_GLAccountModel.Add(_inv_GLAccModel);
                                // Rebinding to a newly filtered list is needed because the grid
                                // shows a separate copy, so adding to the master list alone would
                                // not appear in the grid.
                                grdInvoiceGL.DataSource = _lstinvoice_GLAccountModel.Where(a => a.IsDeleted == false).ToList();
                            }
                        }
                        else
                        {
                            _lstinvoice_GLAccountModel.Add(_inv_GLAccModel);
                            // Binds the master list itself, so deleted-flagged entries are only
                            // filtered out once a later branch rebinds.
                            grdInvoiceGL.DataSource = _lstinvoice_GLAccountModel;
                        }
                        grdInvoiceGL.DataBind();
                    };
                    break;
                // Edits the active row through the dialog, seeded with that row's bound object.
                // With no active row the click is ignored.
                case "EditGL":
                    if (grdInvoiceGL.ActiveRow == null)
                        return;
                    _inv_GLAccModel = (Invoice_GLAccountModel)grdInvoiceGL.ActiveRow.ListObject;
                    _Inv_GLAccForm.Result = _inv_GLAccModel;
                    // The results are written back through the row's cells, which update the bound
                    // object the row shows.
                    if (_Inv_GLAccForm.ShowDialog() == DialogResult.OK)
                    {
                        // The row being edited is skipped so an entry can keep its own type.
                        if (grdInvoiceGL.Rows.Count > 0 && grdInvoiceGL.Rows.Where(r => Convert.ToInt16(r.Cells["AccountType"].Value) == _Inv_GLAccForm.Result.AccountType && r != grdInvoiceGL.ActiveRow).Count() > 0)
                        {
                            MessageBox.Show("Duplicate entry");
                        }
                        else
                        {
                            grdInvoiceGL.ActiveRow.Cells["ID"].Value = _Inv_GLAccForm.Result.ID;
                            // The Type cell gets AccountType cast to NominalAccountType, so the
                            // displayed type follows the stored number.
                            grdInvoiceGL.ActiveRow.Cells["Type"].Value = (NominalAccountType)_Inv_GLAccForm.Result.AccountType;
                            grdInvoiceGL.ActiveRow.Cells["AccountType"].Value = _Inv_GLAccForm.Result.AccountType;
                            grdInvoiceGL.ActiveRow.Cells["AccountNo"].Value = _Inv_GLAccForm.Result.AccountNo;
                            grdInvoiceGL.ActiveRow.Cells["Description"].Value = _Inv_GLAccForm.Result.Description;
                            grdInvoiceGL.DataBind();
                        }
                    };
                    break;
                // Soft delete: the entry is only flagged, so it stays in the master list the
                // getter returns, and the grid is rebound to a copy of the non-deleted entries. No
                // confirmation is asked.
                case "DeleteGL":
                    if (grdInvoiceGL.ActiveRow == null)
                        return;
                    _inv_GLAccModel = (Invoice_GLAccountModel)grdInvoiceGL.ActiveRow.ListObject;
                    _inv_GLAccModel.IsDeleted = true;
                    grdInvoiceGL.DataSource = _lstinvoice_GLAccountModel.Where(a => a.IsDeleted == false).ToList();
                    break;
                // Duplicates the active row through the dialog. Unlike the edit check, the
                // duplicate check here includes the source row, so the copy must have a different
                // AccountType from every shown row.
                case "CopyGL":
                    if (grdInvoiceGL.ActiveRow == null)
                        return;
                    _inv_GLAccModel = (Invoice_GLAccountModel)grdInvoiceGL.ActiveRow.ListObject;
                    _Inv_GLAccForm.Result = _inv_GLAccModel;
                    if (_Inv_GLAccForm.ShowDialog() == DialogResult.OK)
                    {
                        if (grdInvoiceGL.Rows.Where(r => Convert.ToInt16(r.Cells["AccountType"].Value) == _Inv_GLAccForm.Result.AccountType).Count() > 0)
                        {
                            MessageBox.Show(AppResource.LBL_DUPLICATE_ENTRY);
                        }
                        else
                        {
                            // ID 0 marks the copy as a new record.
                            _Inv_GLAccForm.Result.ID = 0;
                            _lstinvoice_GLAccountModel.Add(_Inv_GLAccForm.Result);
                            grdInvoiceGL.DataSource = _lstinvoice_GLAccountModel.Where(a => a.IsDeleted == false).ToList();
                            grdInvoiceGL.DataBind();
                        }
                    };
                    break;
            }
        }

        /// <summary>
        /// Returns the same instance so it can be chained after construction.
        /// </summary>
        public GLAccountDetailFormViewManager SetContext(DetailContext context)
        {
            _context = context;
            return this;
        }

        /// <summary>
        /// Load order matters here. The store list is fetched first, which fills the combo and
        /// wires its change handler. Next, the combo and the Copy tool are disabled while the
        /// controller initializes, and the invoice grid is bound. Last, the first store is selected
        /// and SAVE2 is enabled.
        /// </summary>
        private async void OnFormLoad(object sender, EventArgs e)
        {
            await GetStoreList();
            // The wait cursor object is disposed when the using block ends, including when an
            // awaited call throws.
            using (new APP.Forms.WaitCursor(_form))
            {
                glAccStore.SharedProps.Enabled = false;
                _cardViewManager.ToolBar.Tools["Copy"].SharedProps.Enabled = false;
                await _controller.InitializeAsync(this, StoreList);
                // The grid is bound after InitializeAsync, so any list assigned through
                // invoice_GLAccount during that call is the one displayed.
                grdInvoiceGL.DataSource = _lstinvoice_GLAccountModel;
            }
            EnabledisableRibbonGroup();
            // With no stores in the combo, nothing is selected and no store's details are
            // requested.
            if (glAccStore.ValueList.ValueListItems.Count > 0)
            {
                // Selecting an item sets the combo's Value. Store details are loaded by the
                // ToolValueChanged handler wired in GetStoreList.
                glAccStore.SelectedIndex = 0;
            }
            // SAVE2 was hidden in Initialize. This only enables it.
            _cardViewManager.ToolBar.Tools["SAVE2"].SharedProps.Enabled = true;
        }
        /// <summary>
        /// Resolves the store query service, stores the result as an array, adds each entry with a
        /// non-zero ID to the combo as ID and Name, and then subscribes to value changes. Items and
        /// the handler are appended on every call. Its one caller in this class is OnFormLoad.
        /// </summary>
        private async System.Threading.Tasks.Task GetStoreList()
        {
            StoreList = (await ServiceFactory.Default.Resolve<IStoreGroupQueries>().GetStoreAndStoreGroupListAsync()).ToArray();
            foreach (var item in StoreList)
            {
                // Entries with ID 0 are kept in StoreList but not offered for selection, which
                // matches the ID 0 filter in the COPY branch.
                if (item.ID != 0)
                {
                    glAccStore.ValueList.ValueListItems.Add(item.ID, item.Name);
                }
            }
            // The lambda runs the awaitable handler each time the selected store changes.
            glAccStore.ToolValueChanged += async (o, e) => { await glAccStore_ToolValueChanged(); };
        }
        /// <summary>
        /// Converts the combo Value to an int (null gives 0) and asks the controller to show that
        /// store's details. It then renames the first tab to "&lt;store name&gt; GL Accounts",
        /// replacing the resource caption set in Initialize. The rename happens only after the
        /// await completes.
        /// </summary>
        private async System.Threading.Tasks.Task glAccStore_ToolValueChanged()
        {
            await _controller.DisplayAccountingDetails(Convert.ToInt32(glAccStore.Value));
            this.ultraTabControl1.Tabs[0].Text = glAccStore.Text + " GL Accounts";
        }

        /// <summary>
        /// Configures the invoice grid's columns whenever its layout initializes. Only Type,
        /// AccountNo and Description are shown, all read-only, so entries change only through the
        /// toolbar dialogs.
        /// </summary>
        private void GrdInvoiceGL_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            grdInvoiceGL.DataBind();
            this.grdInvoiceGL.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.Select;
            // As in the batch grid, the second assignment wins and header clicks use
            // ExternalSortSingle.
            this.grdInvoiceGL.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.ExternalSortSingle;
            this.grdInvoiceGL.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            this.grdInvoiceGL.DisplayLayout.Override.SelectTypeRow = SelectType.Extended;
            // Clicking any cell selects the whole row, which gives the edit, delete and copy
            // branches an active row to act on.
            this.grdInvoiceGL.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            this.grdInvoiceGL.DisplayLayout.Override.AllowMultiCellOperations = AllowMultiCellOperation.Undo | AllowMultiCellOperation.Redo;
            // Widths are shares of the client width minus 20. For example, a width of 555 gives
            // 535, so Type is 107, AccountNo 133.75 rounded to 134, and Description 267.5 rounded
            // to 268 (Convert rounds halves to even). ResizeAllColumns may then stretch them to
            // fill the grid.
            int totalWidth = this.grdInvoiceGL.ClientSize.Width - 20;
            foreach (var column in this.grdInvoiceGL.DisplayLayout.Bands[0].Columns)
            {
                switch (column.Key)
                {
                    case "Type":
                        column.Header.Caption = "Type";
                        column.Width = Convert.ToInt32(totalWidth * 0.2);
                        column.CellActivation = Activation.NoEdit;
                        break;
                    case "AccountType":
                        column.Hidden = true;
                        break;
                    case "AccountNo":
                        column.Header.Caption = AppResource.ACCOUNTLISTEDIT_LBL_ACCNO;
                        column.Width = Convert.ToInt32(totalWidth * 0.25);
                        column.CellActivation = Activation.NoEdit;
                        break;
                    case "Description":
                        column.Header.Caption = AppResource.DESCRIPTION_CAPTION;
                        column.Width = Convert.ToInt32(totalWidth * 0.5);
                        column.CellActivation = Activation.NoEdit;
                        break;
                    default:
                        column.Hidden = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Shows the store combo only while the first tab is selected. The second tab starts
        /// hidden, and nothing in this class makes it visible.
        /// </summary>
        private void EnabledisableRibbonGroup()
        {
            glAccStore.SharedPropsInternal.Visible = this.ultraTabControl1.Tabs[0].Selected;
        }
        /// <summary>
        /// Reevaluates the combo's visibility whenever the tab control is clicked.
        /// </summary>
        private void UltraTabControl1_Click(object sender, EventArgs e)
        {
            EnabledisableRibbonGroup();
        }

        public void SetGroupVisibility(string groupKey, bool isVisible)
        {
        }

        public void SetIconVisibility(string iconKey, bool isVisible)
        {
        }

        public void SetIconEnable(string iconKey, bool isEnable)
        {
        }

        /// <summary>
        /// Builds the whole layout in code. The card view manager is initialized first because
        /// everything after it edits its ToolBar. Controls and the form are put into BeginInit and
        /// SuspendLayout at the start, and these are paired with EndInit and ResumeLayout at the
        /// end.
        /// </summary>
        public void Initialize(GLAccountDetailForm form, IContainer container)
        {
            _form = form;

            _cardViewManager.Initialize(form, container);

            #region Instantiating Controls
            // Appearances 1 to 12 style the batch grid, 13 to 24 style the invoice grid, and the
            // two unnumbered ones style the ribbon application menu.
            UltraTab ultraTab1 = new UltraTab();
            UltraTab ultraTab2 = new UltraTab();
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
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            this.ultraTabControl1 = new UltraTabControl();
            this.ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
            this.ultraTabPageControl1 = new UltraTabPageControl();
            this.ultraTabPageControl2 = new UltraTabPageControl();
            this.ultraPanel1 = new Infragistics.Win.Misc.UltraPanel();
            this.ultraPanel2 = new Infragistics.Win.Misc.UltraPanel();
            this.grdBatchGL = new UltraGrid();
            this.grdInvoiceGL = new UltraGrid();
            ((ISupportInitialize)this._cardViewManager.ToolBar).BeginInit();
            ((ISupportInitialize)this.ultraTabControl1).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            this.ultraPanel1.ClientArea.SuspendLayout();
            this.ultraPanel1.SuspendLayout();
            this.ultraPanel2.ClientArea.SuspendLayout();
            this.ultraPanel2.SuspendLayout();
            ((ISupportInitialize)this.grdBatchGL).BeginInit();
            ((ISupportInitialize)this.grdInvoiceGL).BeginInit();
            _form.SuspendLayout();
            #endregion

            #region Toolbar and Ribbon

            // The GL filter group goes to index 3 of the HOME tab. The store combo is later added
            // to the group at that same index.
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups.Insert(3, ribbonGroupGL);

            this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;

            appearance.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance;
            appearance40.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance40;
            this._cardViewManager.ToolBar.Ribbon.Visible = true;
            this._cardViewManager.ToolBar.ToolbarSettings.ForceSerialization = true;

            // Hides SAVE2 and Refresh and shows SAVE3 and COPY, which are the keys the toolbar
            // handler acts on.
            this._cardViewManager.ToolBar.Tools["SAVE2"].SharedProps.Visible = false;
            this._cardViewManager.ToolBar.Tools["SAVE3"].SharedProps.Visible = true;
            this._cardViewManager.ToolBar.Tools["Refresh"].SharedProps.Visible = false;
            this._cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Visible = true;
            this._cardViewManager.ToolBar.Tools["COPY"].SharedProps.Visible = true;
            // All toolbar clicks on the shared toolbar reach OnToolBarToolClick from here on.
            this._cardViewManager.ToolBar.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.OnToolBarToolClick);

            // The combo must be in the toolbar's Tools collection before it can be placed on the
            // ribbon by its key.
            this._cardViewManager.ToolBar.Tools.AddRange(new ToolBase[] { glAccStore });

            // Group index 3 is where ribbonGroupGL was inserted above, so the store combo shows
            // inside that Filter group.
            this._cardViewManager.ToolBar.Ribbon.Tabs["Home"].Groups[3].Tools.AddTool("StoreList");
            Infragistics.Win.Appearance appearanceSmall = new Infragistics.Win.Appearance();
            this.glAccStore.SharedPropsInternal.AppearancesSmall.Appearance = appearanceSmall;
            this.glAccStore.SharedPropsInternal.Caption = AppResource.MNU_STORE;
            // Enabled here, then disabled again in OnFormLoad until LoadingFinished reenables it.
            this.glAccStore.SharedPropsInternal.Enabled = true;
            this.ribbonGroupGL.Visible = true;
            #endregion

            #region ultraTabControl1
            // ultraTabControl1
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl1.Dock = DockStyle.Fill;
            this.ultraTabControl1.Location = new System.Drawing.Point(8, 151);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(559, 276);
            this.ultraTabControl1.TabIndex = 9;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = AppResource.TAB_GL_ACCOUNT;
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = AppResource.LBL_INVOICE_GLACCUNTS;
            this.ultraTabControl1.Tabs.AddRange(new UltraTab[] {
            ultraTab1,
            ultraTab2});
            this.ultraTabControl1.Click += new EventHandler(this.UltraTabControl1_Click);
            // The invoice tab is created but hidden, so only the batch tab is visible and
            // selectable at start.
            this.ultraTabControl1.Tabs[1].Visible = false;
            #endregion

            #region ultraTabSharedControlsPage1
            // ultraTabSharedControlsPage1
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(555, 250);
            #endregion

            #region ultraTabPageControl1
            // ultraTabPageControl1
            this.ultraTabPageControl1.Controls.Add(this.ultraPanel1);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(555, 250);
            #endregion

            #region ultraTabPageControl2
            // ultraTabPageControl2
            this.ultraTabPageControl2.Controls.Add(this.ultraPanel2);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(555, 250);
            #endregion

            #region ultraPanel1
            // ultraPanel1
            // ultraPanel1.ClientArea
            this.ultraPanel1.ClientArea.Controls.Add(this.grdBatchGL);
            this.ultraPanel1.Dock = DockStyle.Fill;
            this.ultraPanel1.Location = new System.Drawing.Point(0, 0);
            this.ultraPanel1.Name = "ultraPanel1";
            this.ultraPanel1.Size = new System.Drawing.Size(555, 250);
            this.ultraPanel1.TabIndex = 0;
            #endregion

            #region ultraPanel2
            // ultraPanel2
            // ultraPanel2.ClientArea
            this.ultraPanel2.ClientArea.Controls.Add(this.grdInvoiceGL);
            this.ultraPanel2.Dock = DockStyle.Fill;
            this.ultraPanel2.Location = new System.Drawing.Point(0, 0);
            this.ultraPanel2.Name = "ultraPanel2";
            this.ultraPanel2.Size = new System.Drawing.Size(555, 250);
            this.ultraPanel2.TabIndex = 0;
            #endregion

            #region  grdBatchGL
            // grdBatchGL
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdBatchGL.DisplayLayout.Appearance = appearance1;
            this.grdBatchGL.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdBatchGL.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.grdBatchGL.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdBatchGL.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.grdBatchGL.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdBatchGL.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.grdBatchGL.DisplayLayout.MaxColScrollRegions = 1;
            this.grdBatchGL.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdBatchGL.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdBatchGL.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.grdBatchGL.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdBatchGL.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.grdBatchGL.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdBatchGL.DisplayLayout.Override.CellAppearance = appearance8;
            // EditAndSelectText lets the user type straight into the two editable account columns.
            this.grdBatchGL.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.grdBatchGL.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.grdBatchGL.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.grdBatchGL.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.grdBatchGL.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdBatchGL.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.grdBatchGL.DisplayLayout.Override.RowAppearance = appearance11;
            this.grdBatchGL.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdBatchGL.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.grdBatchGL.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdBatchGL.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdBatchGL.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            // Anchored on all four sides, so it resizes with its panel. The invoice grid uses Dock
            // Fill instead.
            this.grdBatchGL.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.grdBatchGL.Location = new System.Drawing.Point(0, 0);
            this.grdBatchGL.Name = "grdBatchGL";
            this.grdBatchGL.Size = new System.Drawing.Size(555, 250);
            this.grdBatchGL.TabIndex = 0;
            this.grdBatchGL.Text = "ultraGrid1";
            #endregion

            #region  grdInvoiceGL
            // grdInvoiceGL
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            appearance13.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdInvoiceGL.DisplayLayout.Appearance = appearance13;
            this.grdInvoiceGL.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdInvoiceGL.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance14.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance14.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance14.BorderColor = System.Drawing.SystemColors.Window;
            this.grdInvoiceGL.DisplayLayout.GroupByBox.Appearance = appearance14;
            appearance15.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdInvoiceGL.DisplayLayout.GroupByBox.BandLabelAppearance = appearance15;
            this.grdInvoiceGL.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance16.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance16.BackColor2 = System.Drawing.SystemColors.Control;
            appearance16.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance16.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdInvoiceGL.DisplayLayout.GroupByBox.PromptAppearance = appearance16;
            this.grdInvoiceGL.DisplayLayout.MaxColScrollRegions = 1;
            this.grdInvoiceGL.DisplayLayout.MaxRowScrollRegions = 1;
            appearance17.BackColor = System.Drawing.SystemColors.Window;
            appearance17.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdInvoiceGL.DisplayLayout.Override.ActiveCellAppearance = appearance17;
            appearance18.BackColor = System.Drawing.SystemColors.Highlight;
            appearance18.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdInvoiceGL.DisplayLayout.Override.ActiveRowAppearance = appearance18;
            this.grdInvoiceGL.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdInvoiceGL.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance19.BackColor = System.Drawing.SystemColors.Window;
            this.grdInvoiceGL.DisplayLayout.Override.CardAreaAppearance = appearance19;
            appearance20.BorderColor = System.Drawing.Color.Silver;
            appearance20.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdInvoiceGL.DisplayLayout.Override.CellAppearance = appearance20;
            this.grdInvoiceGL.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.grdInvoiceGL.DisplayLayout.Override.CellPadding = 0;
            appearance21.BackColor = System.Drawing.SystemColors.Control;
            appearance21.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance21.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance21.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance21.BorderColor = System.Drawing.SystemColors.Window;
            this.grdInvoiceGL.DisplayLayout.Override.GroupByRowAppearance = appearance21;
            appearance22.TextHAlignAsString = "Left";
            this.grdInvoiceGL.DisplayLayout.Override.HeaderAppearance = appearance22;
            this.grdInvoiceGL.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdInvoiceGL.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance23.BackColor = System.Drawing.SystemColors.Window;
            appearance23.BorderColor = System.Drawing.Color.Silver;
            this.grdInvoiceGL.DisplayLayout.Override.RowAppearance = appearance23;
            this.grdInvoiceGL.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance24.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdInvoiceGL.DisplayLayout.Override.TemplateAddRowAppearance = appearance24;
            this.grdInvoiceGL.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdInvoiceGL.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdInvoiceGL.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.grdInvoiceGL.Dock = DockStyle.Fill;
            this.grdInvoiceGL.Location = new System.Drawing.Point(0, 0);
            this.grdInvoiceGL.Name = "grdInvoiceGL";
            this.grdInvoiceGL.Size = new System.Drawing.Size(555, 250);
            this.grdInvoiceGL.TabIndex = 0;
            this.grdInvoiceGL.Text = "ultraGrid2";
            // Column setup for the invoice grid runs from this handler rather than in this method.
            this.grdInvoiceGL.InitializeLayout += this.GrdInvoiceGL_InitializeLayout;
            #endregion

            #region GLAccountDetailForm
            // GLAccountDetailForm
            _form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            _form.AutoScaleMode = AutoScaleMode.Font;
            _form.ClientSize = new System.Drawing.Size(600, 600);
            _form.Controls.Add(this.ultraTabControl1);
            _form.Name = "GLAccount";
            _form.Text = CentralResource.LBL_ASSIGN_GL_ACCOUNTS;
            // Child index 0 puts the tab control at the front of the z-order. WinForms docks in
            // reverse z-order, so the Fill control takes the space left after the other docked
            // controls.
            _form.Controls.SetChildIndex(this.ultraTabControl1, 0);
            _form.StartPosition = FormStartPosition.CenterScreen;
            _form.MaximizeBox = true;
            _form.Icon = Resources.Account_Groups_2_16;
            // OnFormLoad runs only after this method has built every control it uses.
            _form.Load += OnFormLoad;
            #endregion

            ((ISupportInitialize)this._cardViewManager.ToolBar).EndInit();
            ((ISupportInitialize)this.ultraTabControl1).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraPanel1.ClientArea.ResumeLayout(false);
            this.ultraPanel1.ResumeLayout(false);
            this.ultraPanel2.ClientArea.ResumeLayout(false);
            this.ultraPanel2.ResumeLayout(false);
            ((ISupportInitialize)this.grdBatchGL).EndInit();
            ((ISupportInitialize)this.grdInvoiceGL).EndInit();
            _form.ResumeLayout(false);
        }
    }
}
