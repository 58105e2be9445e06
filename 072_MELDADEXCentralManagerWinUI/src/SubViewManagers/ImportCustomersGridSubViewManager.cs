/*
 * Drives a grid of customer-import records: it adjusts the ribbon and columns of a host GridForm,
 * lets the user pick an account for each row, and posts the edited rows. Initialize must run
 * first, because it stores the controller and GridForm that the other members read, adds the
 * Commit button and hooks the toolbar click handler. Column setup depends on the controller's
 * ImportBalance flag: in balance mode the ImportBalance checkbox replaces the Action column and
 * the AccountCode column becomes read-only. On Commit, cell values are copied back into the
 * controller's business object by row position, a posting dialog is shown, and the grid is
 * reloaded from the controller.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core;
using MELDADEX.APP.Forms;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.RMS.AR.BO;
using MELDADEX.RMS.AR.Forms;
using MELDADEX.APP.Resources;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    /// <summary>
    /// The account detail controller passed to the constructor supplies the lookup context used
    /// when an AccountCode cell button is clicked or a record is edited.
    /// </summary>
    public class ImportCustomersGridSubViewManager : IGridSubViewManger
    {
        private Form _parentForm;
        private IGridController _controller;
        private GridForm gridForm;
        private UltraToolbarsManager toolbar;
        private IConnectionStringFactory _csf;
        private Infragistics.Win.ValueList vlAction;
        private AccountReceivableDetailFormController _arDetailController;
        borRmsCustImport[] _importCustomerList;

        /// <summary>
        /// Starts true and is cleared after the first layout initialization, so the ClickCellButton
        /// handler is attached once; without it each re-initialization would add another
        /// subscription and run the lookup again per click.
        /// </summary>
        private bool _ischeck = true;

        public ImportCustomersGridSubViewManager(IConnectionStringFactory csf, AccountReceivableDetailFormController arDetailFormController)
        {
            _csf = csf;
            _arDetailController = arDetailFormController;
        }
        /// <summary>
        /// Passes 0 as the id; the called method opens the controller's import form and then
        /// reloads the grid, and being async void it can return here before that work finishes.
        /// </summary>
        public void AddRecord() { OpenAddOrEditImportCustomerForm(0); }
        public void CopyRecord(IDictionary<string, object> rowData)
        {
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
        }

        public void EditRecord(IDictionary<string, object> rowData)
        {
            try
            {
                UltraGridRow ugr = gridForm.Grid.ActiveRow;
                // The data context is built from the row's AutoID so that its
                // BO.Parameters.ImportBalance decides whether a looked-up account may be applied.
                ImportCustomerDetailContext dataContext = (ImportCustomerDetailContext)_controller.GenerateDataContextForRowWithId(Convert.ToInt32(rowData["AutoID"]));
                borRmsCustImport detailCus = rowData as borRmsCustImport;
                // Returns without changes when rowData is not a borRmsCustImport instance.
                if (detailCus == null) return;
                borAccountBase account;

                switch (rowData["AccountCode"] as string)
                {
                    case "AccountCode":
                        account = _arDetailController.ARModuleContext.Lookup.Account(_arDetailController.ARModuleContext.LookupRule, false, detailCus.AccountCode);
                        // The account is applied only when the lookup found one and the import is
                        // not in balance mode.
                        if (account != null && dataContext.BO.Parameters.ImportBalance == false)
                        {
                            detailCus.SetAccount(account);
                        }
                        break;
                }

            }
            catch (Exception exc)
            {
                // Any failure here, such as a missing AutoID key or a failed cast, goes to the
                // error dialog instead of reaching the grid.
                Dialog.HandleError(null, exc);
            }
        }

        private Infragistics.Win.ValueList FillRmsCustImportActionList()
        {
            Infragistics.Win.ValueList vlist = new Infragistics.Win.ValueList();
            // Item data values are the indexes 0 up to the count of enum names minus one, each
            // cast to RmsCustImportAction, with ToString as display text; e.g. three names give
            // items 0, 1 and 2.
            for (int i = 0; i < Enum.GetNames(typeof(MELDADEX.Central.Models.Enums.RmsCustImportAction)).Length; i++)
            {
                vlist.ValueListItems.Add((MELDADEX.Central.Models.Enums.RmsCustImportAction)i, ((MELDADEX.Central.Models.Enums.RmsCustImportAction)i).ToString());
            }
            return vlist;
        }

        public void Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;
            gridForm = (GridForm)parentForm;
            toolbar = (UltraToolbarsManager)gridForm.ToolBar;
            // The new tool is registered in the manager's Tools collection before the ribbon
            // insert, because InsertTool adds it to the group by key; index 3 makes it the fourth
            // tool of DATAOPT.
            ButtonTool btnCommit = new ButtonTool("btnCommit");
            btnCommit.SharedProps.Caption = AppResource.CMD_COMMIT;
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            appearance.Image = Central.Manager.WinUI.Properties.Resources.commit_1_48;
            btnCommit.SharedProps.AppearancesSmall.Appearance = appearance;
            toolbar.Tools.AddRange(new ToolBase[] { btnCommit });
            toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools.InsertTool(3, "btnCommit");
            
            // RecAdd is relabeled with the Open caption, and the edit, copy and delete tools are
            // hidden from the group.
            toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools["RecAdd"].SharedProps.Caption = AppResource.COL_OPEN;
            toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools["RecEdit"].SharedProps.Visible = false;
            toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools["RecCopy"].SharedProps.Visible = false;
            toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools["RecDel"].SharedProps.Visible = false;

            toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools["btnCommit"].InstanceProps.PreferredSizeOnRibbon =
                                RibbonToolSize.Large;
            toolbar.ToolClick += OnToolBarToolClick;
        }

        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            try
            {
                // Ending edit mode first commits any cell the user is still typing in, so the
                // values read from row.Cells below include that last edit.
                gridForm.Grid.PerformAction(UltraGridAction.ExitEditMode);
                UltraGrid ultraGrid = gridForm.Grid;
                switch (e.Tool.Key)
                {
                    
                    case "RecAdd":
                        // Commit is enabled only when the grid has rows; e.g. with 0 rows it stays
                        // disabled.
                        toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools["btnCommit"].SharedProps.Enabled = (ultraGrid.Rows.Count != 0);    
                        break;

                    case "btnCommit":
                        int sIndex = 0;
                        // Nothing is posted when the controller's BO list is empty; the case then
                        // ends without showing the dialog.
                        if (((ImportCustomersGridController)_controller).BO.List.Count != 0)
                        {
                            
                            _importCustomerList = new borRmsCustImport[ultraGrid.Rows.Count];

                            foreach (var row in ultraGrid.Rows)
                            {
                                // Grid rows and BO entries are paired by position: sIndex advances
                                // for every row, and values are copied only when the BO entry at
                                // that index has the same AccountNumber as the row.
                                if(((ImportCustomersGridController)_controller).BO[sIndex].AccountNumber == Convert.ToString(row.Cells["AccountNumber"].Value))
                                {
                                  // In normal mode the chosen AccountCode and Action are written
                                  // back, the Action cell's enum value passing through Int16; in
                                  // balance mode only the ImportBalance flag is copied.
                                  if (((ImportCustomersGridController)_controller).ImportBalance == false)
                                  {
                                      ((ImportCustomersGridController)_controller).BO[sIndex].AccountCode = Convert.ToString(row.Cells["AccountCode"].Value);
                                      ((ImportCustomersGridController)_controller).BO[sIndex].Action = (RmsCustImportAction)Convert.ToInt16(row.Cells["Action"].Value);
                                  }
                                  else
                                      ((ImportCustomersGridController)_controller).BO[sIndex].ImportBalance = Convert.ToBoolean(row.Cells["ImportBalance"].Value);
                                }
                                sIndex++;
                            }
                            using (var x = new frmRmsCustImportPost(((ImportCustomersGridController)_controller).BO))
                            {
                                // On Cancel the BO keeps the copied values, but the snapshot and
                                // the grid reload are skipped.
                                if (x.ShowDialog() == DialogResult.Cancel)
                                {
                                    break;
                                }
                                 ((ImportCustomersGridController)_controller)._importCustomerList = new borRmsCustImport[((ImportCustomersGridController)_controller).BO.List.Count];
                                ((ImportCustomersGridController)_controller).BO.List.CopyTo(((ImportCustomersGridController)_controller)._importCustomerList, 0); 
                                // After the BO list is snapshotted into the controller's
                                // _importCustomerList, the grid is reloaded and Commit stays
                                // enabled only if rows remain.
                                await RefreshGrid();
                                toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools["btnCommit"].SharedProps.Enabled = (ultraGrid.Rows.Count != 0);
                            }
                        }
                        break;
                }

            }
            catch (CancelException) { }
            catch (ValidationException v)
            {
                // Validation failures show only their message; CancelException is swallowed
                // silently, and other errors go to the general error dialog.
                Dialog.HandleValidation(v.Message);

            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        private async Task RefreshGrid()
        {
            await _controller.RefreshDataAsync();
        }

        private async void OpenAddOrEditImportCustomerForm(int id)
        {
            // The grid is reloaded only after the controller's import form task completes, so rows
            // it produced appear in the list.
            await ((ImportCustomersGridController)_controller).OpenImportCustomerForm();
            await RefreshGrid();

        }

        public Task OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            // Cells are selected on click and updates are allowed at grid level; per-column
            // CellActivation below then keeps the NoEdit columns read-only.
            layout.Override.CellClickAction = CellClickAction.CellSelect;
            layout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;

            if (_ischeck)
            {
                 ((UltraGrid)layout.Grid).ClickCellButton += ImportCustomersGridSubViewManager_ClickCellButton;
                _ischeck = false;
            }

             // Only band 0 is configured; any column whose key is not listed falls to default and
             // is hidden and kept out of the column chooser.
             foreach (var column in layout.Bands[0].Columns)
            {
                switch (column.Key)
                {
                    case "AccountNumber":
                        column.Header.Caption = AppResource.COL_ACC_NUM;
                        column.CellActivation = Activation.NoEdit;
                        // Lavender marks read-only cells throughout this layout; AccountNumber is
                        // also fixed at position 0 so it stays visible when scrolling sideways.
                        column.CellAppearance.BackColor = Color.Lavender;
                        column.Header.VisiblePosition = 0;
                        column.Header.Fixed = true;
                        break;

                    case "Action":
                        column.Header.Caption = AppResource.LBL_ACTION;
                        column.Nullable = Infragistics.Win.UltraWinGrid.Nullable.Nothing;
                        // A fresh value list built from the enum backs the dropdown, and
                        // DropDownValidate rejects text matching no item; Action is hidden in
                        // balance mode, where ImportBalance is shown instead.
                        column.ValueList = FillRmsCustImportActionList();
                        column.Style = ColumnStyle.DropDownValidate;
                        column.FilterOperandStyle = FilterOperandStyle.Combo;
                        column.CellActivation = Activation.AllowEdit;
                        column.Tag = new rrGridColumnTag(true, false);
                        column.Header.VisiblePosition = 1;
                        column.Hidden = ((ImportCustomersGridController)_controller).ImportBalance;

                        break;
                    case "AccountCode":
                        column.Header.Caption = AppResource.FRM_NAME_ACCOUNT;
                        column.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
                        // The edit button appears when the cell is activated, and clicking it
                        // raises ClickCellButton, which runs the account lookup; in balance mode
                        // the column is read-only and drops the button style.
                        column.ButtonDisplayStyle = ButtonDisplayStyle.OnCellActivate;
                        column.Tag = new rrGridColumnTag(true, false);
                        column.Header.VisiblePosition = 2;
                        column.Width = 120;
                        if (((ImportCustomersGridController)_controller).ImportBalance == true)
                        {
                            column.CellAppearance.BackColor = Color.Lavender;
                            column.CellActivation = Activation.NoEdit;
                            column.Style = ColumnStyle.Default;
                        }
                        else
                            column.Style = ColumnStyle.EditButton;
                        break;

                    case "ImportBalance":
                        column.Header.Caption = AppResource.LBL_IMPORT_BAL;
                        column.Style = ColumnStyle.CheckBox;
                        column.Tag = new rrGridColumnTag(true, false);
                        column.Header.VisiblePosition = 3;
                        // Shown only in balance mode, the opposite of the Action column.
                        column.Hidden = !((ImportCustomersGridController)_controller).ImportBalance;
                        break;

                    case "AccountBalance":
                        column.Header.Caption = AppResource.AR_REPORT_ACC_BAL;
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        // The c2 format shows the balance as currency with two decimals in the
                        // current culture, e.g. 1234.5 as $1,234.50 under en-US.
                        column.Format = "c2";
                        column.CellActivation = Activation.NoEdit;
                        column.CellAppearance.BackColor = Color.Lavender;
                        column.Header.VisiblePosition = 4;
                       
                        break;
                    case "FirstName":
                        column.Header.Caption = AppResource.COL_FIRST_NAME;
                        column.CellActivation = Activation.NoEdit;
                        column.CellAppearance.BackColor = Color.Lavender;
                        column.Header.VisiblePosition = 5;
                        column.Width = 120;
                        break;
                    case "LastName":
                        column.Header.Caption = AppResource.COL_LAST2_NAME;
                        column.CellActivation = Activation.NoEdit;
                        column.CellAppearance.BackColor = Color.Lavender;
                        column.Header.VisiblePosition = 6;
                        column.Width = 120;
                        break;
                    case "Company":
                        column.Header.Caption = AppResource.COL_COMPANY;
                        column.CellActivation = Activation.NoEdit;
                        column.CellAppearance.BackColor = Color.Lavender;
                        column.Header.VisiblePosition = 7;
                        column.Width = 150;
                        break;
                    case "PhoneNumber":
                        column.Header.Caption = AppResource.COL_PHONE;
                        column.CellActivation = Activation.NoEdit;
                        column.CellAppearance.BackColor = Color.Lavender;
                        column.Header.VisiblePosition = 8;
                        column.Width = 100;
                        break;
                    case "EMail":
                        column.Header.Caption = AppResource.LBL_EMAIL;
                        column.CellActivation = Activation.NoEdit;
                        column.CellAppearance.BackColor = Color.Lavender;
                        column.Header.VisiblePosition = 9;
                        break;

                    default:
                        column.Hidden = true;
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        break;
                }
            }

             // Returns an already completed task since all setup here is synchronous.
             return Task.FromResult(0);
        }

        public rrListLayout GetGridLayout()
        {
            // Returning null supplies no layout from this manager.
            return null;
        }

        private void ImportCustomersGridSubViewManager_ClickCellButton(object sender, CellEventArgs e)
        {
            var activeRow = gridForm.Grid.ActiveRow;
            // Nothing happens unless a cell is active; the active cell's column, not e.Cell,
            // selects the case below.
            if (gridForm.Grid.ActiveCell == null) return;
            ImportCustomerDetailContext dataContext = (ImportCustomerDetailContext)_controller.GenerateDataContextForRowWithId(Convert.ToInt32(activeRow.Cells["AutoID"].Value));
            // The cell's current AccountCode text is the lookup key passed to Account along with
            // the module's LookupRule.
            string accNum = Convert.ToString(activeRow.Cells["AccountCode"].Value);
            switch(gridForm.Grid.ActiveCell.Column.Key)
            {
                case "AccountCode":
                    var account = _arDetailController.ARModuleContext.Lookup.Account(_arDetailController.ARModuleContext.LookupRule, false, accNum);
                    if (account != null && dataContext.BO.Parameters.ImportBalance == false)
                    {
                        // On a match outside balance mode the cell gets the account's Number, and
                        // the row's Action is set to Edit.
                        e.Cell.Value = account.Number;
                        gridForm.Grid.ActiveRow.Cells["Action"].Value = RmsCustImportAction.Edit;
                    }
                    break;
            }

        }

    }
}
