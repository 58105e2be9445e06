/*
 * Drives a grid form that lists expired licenses: it builds the ribbon buttons, lays out the grid
 * columns and handles every button click. Initialize adds the tools to the toolbar manager, places
 * them in the HOME tab's BATCHOPERATION group and wires the toolbar, grid and form events. The
 * later handlers rely on the form, controller and toolbar that Initialize stores, so it must run
 * first. Toolbar_ToolClick sends each tool key to its own flow: refresh, store change, diagnostics
 * or restore, store reset, database wizard or about. The Diagnostics button's caption and image
 * follow the shared Global.IsDiagnosticsPerform flag, which is read at setup, on each activation
 * and after each diagnostics or restore run.
 */
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using CYVANO.MultiLicensingManager.Common;
using CYVANO.MultiLicensingManager.Helper;
using CYVANO.MultiLicensingManager.Models;
using CYVANO.MultiLicensingManager.Forms;
using CYVANO.MultiLicensingManager.Shared;
using CYVANO.MultiLicensingManager.UiControllers;
using CYVANO.MultiLicensingManager.ViewModels;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.DocumentExport;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using MELDADEX.ProdLicense.Rules;
using CYVANO.MultiLicensingManager.Properties;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.Central.WinUI.Shared.Forms;
using Stores = MELDADEX.ProdLicense.Rules.Stores;

namespace CYVANO.MultiLicensingManager.SubViewManagers
{
    /// <summary>
    /// Its interface members are explicitly implemented, so callers can reach Initialize,
    /// OnListGridInitializeLayoutAsync and EditRecord only through an IGridSubViewManger reference.
    /// </summary>
    public class ExpiredMultiLicensingGridSubViewManager : IGridSubViewManger
    {
        #region IGridSubViewManger Members
        private System.Windows.Forms.SaveFileDialog saveFileExcel = new System.Windows.Forms.SaveFileDialog();
        private System.Windows.Forms.SaveFileDialog saveFilePDF = new System.Windows.Forms.SaveFileDialog();
        private string _FilterDisplayText = "";
        private Form _parentForm;
        private IGridController _controller;
        private IEnumerable<IdAndName> PICConfig;
        private DataSourceKind _dataSourceKind;
        private System.Windows.Forms.Timer timer1 = new System.Windows.Forms.Timer();
        private UltraGridExcelExporter ultraGridExcel;
        private UltraGridDocumentExporter ultraGridExport;
        /// <summary>
        /// Holds the form's grid once OnListGridInitializeLayoutAsync has run, and stays null until
        /// then.
        /// </summary>
        private UltraGrid _listGrid;
        protected DataSet _listData = null;
        private bool showDiscCol = false;
        private string _basicFilter;
        private UltraToolbarsManager toolbar;
        /// <summary>
        /// Set to OK when the OTP dialog or the store details dialog in the EditStore flow returns
        /// OK. It is only written inside this class.
        /// </summary>
        public DialogResult DialogResult { get; private set; }

        /// <summary>
        /// Casts parentForm to GridForm, so any other form type throws InvalidCastException here.
        /// The toolbar, form and controller it stores are used by every later handler.
        /// </summary>
        void IGridSubViewManger.Initialize(Form parentForm, IGridController controller)
        {
            this._parentForm = parentForm;
            this._controller = controller;
            GridForm gridForm = (GridForm)parentForm;
            toolbar = gridForm.ToolBar;
            // Each key must match a case label in Toolbar_ToolClick and a key used by InsertTool
            // below, or clicks on that tool reach no case.
            ButtonTool buttonToolRef = new ButtonTool("Refresh");
            ButtonTool buttonToolLic = new ButtonTool("EditStore");
            ButtonTool buttonToolDiagnostics = new ButtonTool("Diagnostics");
            ButtonTool buttonToolLicensing = new ButtonTool("Licensing");
            ButtonTool buttonToolMemorize = new ButtonTool("Memorize");
            ButtonTool buttonToolLoadList = new ButtonTool("Help");
            ButtonTool buttonToolResetStore = new ButtonTool("ResetStore");
            ButtonTool buttonToolDatabaseWizard = new ButtonTool("DatabaseWizard");
            // The ribbon group's InsertTool calls below refer to tools by key, so the tools have
            // to be in the manager's Tools collection before those calls.
            toolbar.Tools.AddRange(new ToolBase[] { buttonToolRef ,buttonToolLicensing,buttonToolLic, buttonToolDiagnostics, buttonToolResetStore,buttonToolDatabaseWizard, buttonToolLoadList });
            buttonToolRef.SharedPropsInternal.Caption = "Refresh";

            buttonToolLicensing.SharedPropsInternal.Caption = Properties.Resource1.LBL_LICENSING;
            buttonToolLic.SharedPropsInternal.Caption = "Change Store Details";
            buttonToolMemorize.SharedPropsInternal.Caption = "Memorize Grid Layout";
            buttonToolLoadList.SharedPropsInternal.Caption = "Help";
            buttonToolResetStore.SharedPropsInternal.Caption = "Reset Store";
            // With the flag false the caption reads "Diagnostics", and with it true it reads
            // "Restore License". GridForm_Activated and both Diagnostics click paths use the same
            // pairing.
            if (!MELDADEX.ProdLicense.Rules.Global.IsDiagnosticsPerform)
                buttonToolDiagnostics.SharedPropsInternal.Caption = "Diagnostics";
            else
                buttonToolDiagnostics.SharedPropsInternal.Caption = "Restore License";
            buttonToolDatabaseWizard.SharedPropsInternal.Caption = "Database Wizard";



            buttonToolRef.SharedPropsInternal.AppearancesSmall.Appearance.Image = Resource1.Refresh_4_48___Copy;

            buttonToolLicensing.SharedPropsInternal.AppearancesSmall.Appearance.Image =  Resource1.licensing_4_481;

            buttonToolLic.SharedPropsInternal.AppearancesSmall.Appearance.Image = Resource1.edit_store_211;

            buttonToolMemorize.SharedPropsInternal.AppearancesSmall.Appearance.Image = Resource1.Memorize_3_48;

            buttonToolLoadList.SharedPropsInternal.AppearancesSmall.Appearance.Image = Resource1.Help_1_481;

            // The image follows the same flag as the caption: Diagnostics3_48 when diagnostics has
            // not run, Diagnostics1_48 after it has. The click handler swaps both together.
            if (!MELDADEX.ProdLicense.Rules.Global.IsDiagnosticsPerform)
                buttonToolDiagnostics.SharedPropsInternal.AppearancesSmall.Appearance.Image = Resource1.Diagnostics3_48;
            else
                buttonToolDiagnostics.SharedPropsInternal.AppearancesSmall.Appearance.Image = Resource1.Diagnostics1_48;
            buttonToolResetStore.SharedPropsInternal.AppearancesSmall.Appearance.Image = Resource1.Reset_Store2_481;
            buttonToolDatabaseWizard.SharedPropsInternal.AppearancesSmall.Appearance.Image =  Resource1.Diagnostic_BKP3_481;

            // The indexes 0 to 6 set the ribbon order to Refresh, EditStore, Diagnostics,
            // Licensing, ResetStore, DatabaseWizard, Help. This order comes from the indexes, not
            // from the AddRange order above.
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools.InsertTool(0, "Refresh");
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools.InsertTool(1, "EditStore");
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools.InsertTool(2, "Diagnostics");
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools.InsertTool(3, "Licensing");
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools.InsertTool(4, "ResetStore");
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools.InsertTool(5, "DatabaseWizard");

            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools.InsertTool(6, "Help");
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools.ToolbarsManager.RightAlignedMenus = DefaultableBoolean.False;
            // PreferredSizeOnRibbon is set on each tool's instance in this group, so each of the
            // seven buttons shows large in the ribbon.
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools["Refresh"].InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools["Licensing"].InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools["EditStore"].InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools["Diagnostics"].InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools["ResetStore"].InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools["DatabaseWizard"].InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools["Help"].InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            // Diagnostics is hidden for every login. When the user is neither a distributor nor a
            // reseller, it and DatabaseWizard are also disabled.
            buttonToolDiagnostics.SharedProps.Visible = false;
            if (!MELDADEX.ProdLicense.Rules.Global.IsDistributorLogin && !MELDADEX.ProdLicense.Rules.Global.IsResellerLogin)
            {
                buttonToolDiagnostics.SharedProps.Enabled = false;
                buttonToolDatabaseWizard.SharedProps.Enabled = false;
            }
            buttonToolMemorize.SharedPropsInternal.Visible = false;
            // The click handler reads the flag again at click time, so the captions set above need
            // not match the current state.
            toolbar.ToolClick += Toolbar_ToolClick;
            gridForm.Grid.AfterCellUpdate += UltraGrid_AfterCellUpdate; ;
            // Both Closing and FormClosing are hooked. OnFormClosing resets the controller's batch
            // id, and GridForm_FormClosing decides whether the close goes ahead.
            gridForm.Closing += OnFormClosing;
            gridForm.FormClosing += GridForm_FormClosing;
            // The diagnostics flag is static and shared, so it can change while another form is
            // active. Refreshing the caption on activation keeps the button label in step with it.
            gridForm.Activated += new System.EventHandler(this.GridForm_Activated);
        }

        /// <summary>
        /// Updates only the caption, through the ribbon group instance. The image is left as the
        /// last Initialize or click set it.
        /// </summary>
        private void GridForm_Activated(object sender, EventArgs e)
        {
            
            if (!MELDADEX.ProdLicense.Rules.Global.IsDiagnosticsPerform)
                toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools["Diagnostics"].InstanceProps.Caption = "Diagnostics";
            else
                toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools["Diagnostics"].InstanceProps.Caption = "Restore License";
        }

        /// <summary>
        /// Lets the form close only when its MDI parent is closing. A close from the user or from
        /// code is cancelled, so the form lives as long as the MDI parent. This matches ControlBox
        /// being turned off in the layout method.
        /// </summary>
        private void GridForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.MdiFormClosing)
            {
                e.Cancel = false;
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Opens a new connection on the session's connection string, passes it with true to
        /// docDataKey.GetDetailsForStoreKey, and returns the Name of the result. The connection is
        /// disposed when the using block ends.
        /// </summary>
        private string GetStoreDetails()
        {
            string StoreName = System.String.Empty;
            using (SqlConnection conn = new SqlConnection(MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Database.ConnectionString))
            {
                conn.Open();
                StoreName = docDataKey.GetDetailsForStoreKey(conn, true).Name;
            }

            return StoreName;
        }

        /// <summary>
        /// Expands every row under each group-by row as it is created, so grouping by a column
        /// shows the rows open instead of collapsed.
        /// </summary>
        private void _listGrid_InitializeGroupByRow(object sender, InitializeGroupByRowEventArgs e)
        {
            e.Row.ExpandAll();
        }

        /// <summary>
        /// Configures only the first band's columns. The method does no awaited work, so it
        /// completes in one pass.
        /// </summary>
        async Task IGridSubViewManger.OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {

            foreach (UltraGridColumn column in layout.Bands[0].Columns)
            {
                // Set inside the loop with the same value each time, so the grid layout allows
                // cell updates for every band-0 column. Cells can still be blocked per column with
                // CellActivation.
                layout.Override.AllowUpdate = DefaultableBoolean.True;
                // Keys are matched case-sensitively. Any column not named here, including new ones
                // from the data source, falls to the default branch and is hidden.
                switch (column.Key)
                {
                    case "ID":
                        column.Hidden = true;
                        break;
                    case "Productname":
                        column.Header.Caption = "Product Name";
                        column.Header.Appearance.TextHAlign = HAlign.Center;
                        column.Width = 260;
                        break;

                    // Customer name, customer number and base pack keep a caption and width but
                    // start hidden. A user who unhides them gets the formatted header.
                    case "Customername":
                        column.Header.Caption = "Customer Name";
                        column.Header.Appearance.TextHAlign = HAlign.Center;
                        column.Width = 160;
                        column.Hidden = true;
                        break;
                    case "Customernumber":
                        column.Header.Caption = "Customer Number";
                        column.Header.Appearance.TextHAlign = HAlign.Center;
                        column.Width = 140;
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                        column.Hidden = true;
                        break;
                    case "EP_Expiry":
                        column.Header.Caption = "EP Expiry";
                        column.Header.Appearance.TextHAlign = HAlign.Center;
                        column.Width = 140;
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                        break;
                    case "EP_Current":
                        column.Header.Caption = "EP Current";
                        column.Header.Appearance.TextHAlign = HAlign.Center;
                        column.Width = 130;
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                        break;
                    // Activation.Disabled stops the cell from being activated or edited even
                    // though AllowUpdate is on. License Type below is locked the same way.
                    case "Expiry":
                        column.Header.Caption = "Expiry";
                        column.Width = 130;
                        column.CellActivation = Activation.Disabled;
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                        column.Header.Appearance.TextHAlign = HAlign.Center;
                        break;
                    case "Basepack":
                        column.Header.Caption = "Base Pack";
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        column.Header.Appearance.TextHAlign = HAlign.Center;
                        column.Width = 90;
                        column.Hidden = true;
                        break;
                    case "Licensetype":
                        column.Header.Caption = "License Type";
                        column.Width = 140;
                        column.CellActivation = Activation.Disabled;
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                        column.Header.Appearance.TextHAlign = HAlign.Center;
                        break;
                    // The four seat-count columns are right-aligned so their numbers line up by
                    // digit, and their headers are centered like the others.
                    case "Originalseats":
                        column.Header.Caption = "Original Seats";
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        column.Header.Appearance.TextHAlign = HAlign.Center;
                        column.Width = 130;
                        break;
                    case "Redeemedseats":
                        column.Header.Caption = "Redeemed Seats";
                        column.Header.Appearance.TextHAlign = HAlign.Center;
                        column.Width = 130;
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        break;
                    case "Deactivatedseats":
                        column.Header.Caption = "Deactivated Seats";
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        column.Header.Appearance.TextHAlign = HAlign.Center;
                        column.Width = 130;
                        break;
                    case "Availableseats":
                        column.Header.Caption = "Available Seats";
                        column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                        column.Header.Appearance.TextHAlign = HAlign.Center;
                        column.Width = 130;
                        break;
                    // Hides every column without a case, for example a key differing only in case,
                    // such as "productname".
                    default:
                        column.Hidden = true;
                        break;
                }
            }
            // Turning off the control box removes the title-bar close button. Together with the
            // FormClosing handler, this leaves closing to the MDI parent.
            GridForm gridForm = ((GridForm)_parentForm);
            gridForm.ControlBox = false;
            UltraGrid grid = gridForm.Grid;
            _listGrid = grid;
            // The group-by row handler is attached each time this layout method runs.
            _listGrid.InitializeGroupByRow += _listGrid_InitializeGroupByRow;
            UltraGridColumn productColumn = _listGrid.DisplayLayout.Bands[0].Columns["ProductName"];
        }
        void IGridSubViewManger.EditRecord(IDictionary<string, object> rowData)
        {

        }

        private void OpenAddOrEditStocktakeForm(int ProductNumber, int CustomerNumber, string Token)
        {
            using (LicenseForm form = new LicenseForm())
            {
                form.productnumber = ProductNumber;
                form.CustomerNumber = CustomerNumber;
                form.Token = Token;
                form.ShowDialog();
            }
        }
        #endregion
        protected virtual void RefreshLayout()
        {

        }
        /// <summary>
        /// Gets the grid form again from the stored parent on each click. Tool keys without a case
        /// label do nothing.
        /// </summary>
        private void Toolbar_ToolClick(object sender, ToolClickEventArgs e)
        {
            GridForm gridForm = ((GridForm)_parentForm);
            UltraGrid grid = gridForm.Grid;
            switch (e.Tool.Key)
            {
                case "Refresh":
                    // The refresh task is not awaited, so the handler returns at once while the
                    // controller reloads the data.
                    _controller.RefreshDataAsync();

                    break;
                case "Licensing":
                    // In this view Licensing only tells the user that expired licenses cannot be
                    // activated. No licensing form is opened.
                    MessageBox.Show("The expired license cannot be activated.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                // Store change runs a chain of gates: diagnostics must not be active, the store
                // must have a product key, the user must confirm, an OTP must be sent, entered and
                // verified, and a pre-relicense check must pass. Only then is the store details
                // form shown. Each failed gate returns before the next.
                case "EditStore":
                    if (Global.IsDiagnosticsPerform)
                    {
                        MessageBox.Show(" You can not use this function when diagnostics has ran on this database.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    using (SqlConnection conn = new SqlConnection(MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Database.ConnectionString))
                    {
                        conn.Open();
                        // A null or empty product key counts as an unregistered store.
                        if (string.IsNullOrEmpty(MELDADEX.ProdLicense.Rules.Global.GetProductKey(conn)))
                        {
                            MessageBox.Show("The store has not registered,This option is for registered store only.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                    if (MessageBox.Show(Properties.Resource1.MSG_STORE_CHANGE, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;

                    // A null result from the controller ends the flow silently. Otherwise the
                    // returned text is shown in front of the prompt to enter the code.
                    string name = _controller.GetOTPEmails();
                    if (name == null)
                        return;
                    MessageBox.Show(name + Environment.NewLine + "Please enter the code to authorize Change Store Details.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    CYVANO.MultiLicensingManager.Forms.FrmEnterOTP FrmOTP = new Forms.FrmEnterOTP();
                    // DialogResult is set from the OTP dialog, but the flow continues based on the
                    // OTP text below, whatever button closed the dialog.
                    if (FrmOTP.ShowDialog() == DialogResult.OK)
                    {
                        DialogResult = DialogResult.OK;
                    }
                    // An empty OTP, for example after the dialog was closed without input, ends
                    // the flow with no message.
                    if (string.IsNullOrEmpty(FrmOTP.OTP))
                    {
                        return;
                    }
                    string response = _controller.VerifyOTP(FrmOTP.OTP);
                    if (response == null)
                        return;
                    try
                    {
                        // Quotes are stripped before the exact comparison, so a response of
                        // "\"Code validated successfully\"" (a JSON-quoted string) matches as well
                        // as the bare text. Any other text, including different casing, takes the
                        // invalid-code branch.
                        if (response.Replace("\"", "") == "Code validated successfully")
                        {
                            // A ValidationException thrown in this try block, by the check or the
                            // form, is caught below and shown as a message. The store details form
                            // is then not shown.
                            using (SqlConnection connection = new SqlConnection(MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Database.ConnectionString))
                            {
                                LicenseManager.ValidateBeforeReLicense(connection);
                            }
                            // Only when the store details form returns OK is the grid form told to
                            // raise its store-change notification and DialogResult set to OK.
                            Forms.frmStoreDetails form = new Forms.frmStoreDetails(false);
                            if (form.ShowDialog() == DialogResult.OK)
                            {
                                gridForm.RaiseStoreChangeDetails();
                                DialogResult = DialogResult.OK;
                            }
                        }
                        else
                        {
                            MessageBox.Show("Entered invalid code,Please contact your partner or place of purchase for further assistance.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    catch (ValidationException vex)
                    {
                        MessageBox.Show(vex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    break;
                // One button toggles two actions by the shared flag. When diagnostics has run, it
                // deletes the license data and restores the license. Otherwise it offers a backup
                // and runs diagnostics. Each successful run flips the flag, swaps the caption and
                // image, and refreshes the data.
                case "Diagnostics":
                    try
                    {
                        if (Global.IsDiagnosticsPerform)
                        {
                            using (SqlConnection conn = new SqlConnection(MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Database.ConnectionString))
                            {
                                conn.Open();
                                // License data is deleted before RestoreLicense runs on the same
                                // open connection. If the restore returns false, the flag and
                                // button stay as they were and only a message is shown.
                                Global.DeleteLicensesData(conn);
                                if (Global.RestoreLicense(conn))
                                {
                                    MELDADEX.ProdLicense.Rules.Global.IsDiagnosticsPerform = false;
                                    toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools["Diagnostics"].InstanceProps.Caption = "Diagnostics";
                                    toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools["Diagnostics"].InstanceProps.AppearancesSmall.Appearance.Image = Resource1.Diagnostics3_48;
                                    MessageBox.Show("The license has been restored sucessfully.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    RefreshLayout();
                                    _controller.RefreshDataAsync();
                                }
                                else
                                    MessageBox.Show("The restore license has not completed.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            // Returning here keeps one click from running both directions. Without
                            // it, the flag cleared just above would let the diagnostics branch
                            // below run straight away.
                            return;
                        }
                        if (!Global.IsDiagnosticsPerform)
                        {
                            using (SqlConnection conn = new SqlConnection(MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Database.ConnectionString))
                            {
                                conn.Open();
                                // The builder parses the connection string so that the database
                                // name (InitialCatalog) can name the backup file.
                                SqlConnectionStringBuilder connbuilder = new SqlConnectionStringBuilder(conn.ConnectionString);
                                // The backup goes to
                                // CommonApplicationData\SelneRia\<catalog>.bak. A catalog named
                                // Shop1 gives C:\ProgramData\SelneRia\Shop1.bak on a typical
                                // install.
                                string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SelneRia", connbuilder.InitialCatalog + ".bak");
                                DialogResult result = MessageBox.Show("Do you want to take backup of connected database.", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (result == System.Windows.Forms.DialogResult.Yes)
                                {
                                    // Success is recognised only by the string "-1". Any other
                                    // return value shows no message, and diagnostics still runs
                                    // afterwards.
                                    if (Global.BackUpDatabase(conn, file) == "-1")
                                        MessageBox.Show("The database has been backup sucessfully.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                            // Diagnostics runs after the backup connection is disposed, whether or
                            // not the user chose a backup.
                            if (Global.Diagnostics(false))
                            {
                                MELDADEX.ProdLicense.Rules.Global.IsDiagnosticsPerform = true;
                                toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools["Diagnostics"].InstanceProps.Caption = "Restore License";
                                toolbar.Ribbon.Tabs["HOME"].Groups["BATCHOPERATION"].Tools["Diagnostics"].InstanceProps.AppearancesSmall.Appearance.Image = Resource1.Diagnostics1_48;
                                MessageBox.Show("The diagnostics has been run sucessfully.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                RefreshLayout();
                                _controller.RefreshDataAsync();
                            }
                            else
                                MessageBox.Show("The diagnostics has not completed.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    catch (SqlException ex)
                    {
                        MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    break;
                case "ResetStore":
                    // Asks for confirmation with the LBL_StockTake resource as the dialog caption.
                    // Any answer other than Yes skips the reset.
                    DialogResult result1 = MessageBox.Show("Once reset, the previous license will no longer be valid.Do you want to reset store?", Resource1.LBL_StockTake, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result1 == System.Windows.Forms.DialogResult.Yes)
                    {
                        using (SqlConnection conn = new SqlConnection(MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Database.ConnectionString))
                        {
                            conn.Open();
                            // Unlike EditStore, the reset flow gets the OTP recipients and
                            // verifies the code through Global instead of the controller. A null
                            // result ends it silently.
                            string Name = Global.GetOTPResetStoreEmails();
                            if (Name == null)
                                return;
                            MessageBox.Show(Name, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            MELDADEX.ProdLicense.Rules.FrmEnterStoreResetOTP frmResetOTP = new FrmEnterStoreResetOTP();
                            // The dialog's result is ignored. Only whether an OTP was typed
                            // decides whether the flow continues.
                            frmResetOTP.ShowDialog();
                            if (string.IsNullOrEmpty(frmResetOTP.OTP))
                            {
                                return;
                            }
                            string resetResponse = Global.VerifyOTP(frmResetOTP.OTP);
                            if (resetResponse == null)
                                return;
                            try
                            {
                                // Quotes are stripped the same way as in EditStore, so a quoted or
                                // bare "Code validated successfully" both pass.
                                if (resetResponse.Replace("\"", "") == "Code validated successfully")
                                {
                                    MELDADEX.ProdLicense.Rules.Stores webDevstore = new Stores();
                                    string storeKey = string.Empty;
                                    // The reset request carries empty store details. Only the
                                    // store key and the account key, both generated from the open
                                    // connection, and two timestamps in the current culture's
                                    // DateTime.ToString format have values.
                                    MELDADEX.ProdLicense.Rules.Stores store = new MELDADEX.ProdLicense.Rules.Stores()
                                    {
                                        store_id = string.Empty,
                                        store_name = string.Empty,
                                        store_phone = string.Empty,
                                        store_postal_code = string.Empty,
                                        store_state = string.Empty,
                                        store_key = GenerateKey.StoreKey(conn),
                                        store_email = string.Empty,
                                        store_country = string.Empty,
                                        store_city = string.Empty,
                                        store_address = string.Empty,
                                        account_key = GenerateKey.DatabaseKey(conn),
                                        created_at = DateTime.Now.ToString(),
                                        updated_at = DateTime.Now.ToString()
                                    };

                                    storeKey = store.store_key;
                                    string result = Global.RequestResetStore(store);
                                    // Success is recognised by exact text. Any other reply is
                                    // shown as it is, and the application keeps running.
                                    if (result == "Store licenses reset successfully.")
                                    {
                                        // The activity report names the reseller number first,
                                        // then the distributor number, then the customer number.
                                        // The store key is appended with no separator, e.g.
                                        // "...Customer Number :" + number + "StoreKey" + key.
                                        if (MELDADEX.ProdLicense.Rules.Global.IsResellerLogin)
                                        {
                                            MELDADEX.ProdLicense.Rules.Global.ReportMLMActivityToOP(EnumMLMActions.ResettedStore, Storetype.MultiLicensing, string.Empty, "Store licenses reset.Reseller Number:" + MELDADEX.ProdLicense.Rules.Global.ResellerNo + "StoreKey" + storeKey, false);
                                        }
                                        else if (MELDADEX.ProdLicense.Rules.Global.IsDistributorLogin)
                                        {
                                            MELDADEX.ProdLicense.Rules.Global.ReportMLMActivityToOP(EnumMLMActions.ResettedStore, Storetype.MultiLicensing, string.Empty, "Store licenses reset.Distributor Number :" + MELDADEX.ProdLicense.Rules.Global.DistributorNo + "StoreKey" + storeKey, false);
                                        }
                                        else
                                        {
                                            MELDADEX.ProdLicense.Rules.Global.ReportMLMActivityToOP(EnumMLMActions.ResettedStore, Storetype.MultiLicensing, string.Empty, "Store licenses reset.Customer Number :" + MELDADEX.ProdLicense.Rules.Global.CustomerNo + "StoreKey" + storeKey, false);
                                        }
                                        MessageBox.Show(result + " Please restart the application to take effect.", "Multi License Module", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        // The application is shut down after the message so that
                                        // the reset store takes effect on the next start, as the
                                        // message tells the user.
                                        Application.Exit();
                                        Application.ExitThread();
                                    }
                                    else
                                        MessageBox.Show(result, "Multi License Module", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else
                                {
                                    MessageBox.Show("Entered invalid code,Please contact your partner or place of purchase for further assistance.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                                }
                            }
                            catch (ValidationException vex)
                            {
                                MessageBox.Show(vex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                    break;
                // A Memorize key takes the same path as DatabaseWizard: the store must have a
                // product key before the wizard opens modally.
                case "Memorize":
                case "DatabaseWizard":
                    using (SqlConnection conn = new SqlConnection(MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Database.ConnectionString))
                    {
                        conn.Open();
                        if (string.IsNullOrEmpty(MELDADEX.ProdLicense.Rules.Global.GetProductKey(conn)))
                        {
                            MessageBox.Show("The store has not registered,This option is for registered store only.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                    using (CYVANO.MultiLicensingManager.Forms.frmDatabaseWizard form = new Forms.frmDatabaseWizard())
                    {
                        form.ShowDialog();
                    }
                    break;
                // Reads the database configuration and, when it is found, gives the About form the
                // server and database name. A null configuration still shows the form, without
                // them.
                case "About":
                    using (frmAbout frm = new Forms.frmAbout())
                    {
                        rrappConfiguration config = ConfigurationManagement.ReadMLM(null, rrappConfigurationType.Database);
                        if (config != null)
                        {
                            frm.Init(config.Database.Server, config.Database.Name, "Multi License Module");
                        }
                        frm.ShowDialog();
                    }
                    break;
            }
        }


        private void EnableDisableToolbarControls()
        {
            if (_parentForm != null)
            {
                _parentForm.Text = _controller.Title;
            }


        }

        private async void UltraGrid_AfterCellUpdate(object sender, CellEventArgs e)
        {
        }
     
        /// <summary>
        /// Resets the controller's static batch id to 0 whenever the form's Closing event is
        /// raised.
        /// </summary>
        private void OnFormClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            MultiLicensingGridController.intBatchID = 0;
        }

        private async void OpenList()
        {

        }

        private async void OpenBatchModeOptionForm()
        {

        }      
        
        private void UltraGridExport_InitializeRow(object sender, DocumentExportInitializeRowEventArgs e)
        {
            e.SkipDescendants = true;
        }

        private void InitializeComponent2()
        {
            this.saveFileExcel.CreatePrompt = false;
            this.saveFileExcel.OverwritePrompt = false;
            this.saveFileExcel.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            this.saveFileExcel.Filter = "Excel Files (*.xls)|*.xls|(.xlsx)|*.xlsx|All files (*.*)|*.*";
            this.saveFilePDF.CreatePrompt = false;
            this.saveFilePDF.OverwritePrompt = false;
            this.saveFilePDF.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            this.saveFilePDF.Filter = "Portable Document Files (*.pdf)|*.pdf|All files (*.*)|*.*";
        }
    }

}
