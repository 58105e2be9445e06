/*
 * Supplies the accounts-receivable account list with its column layout, ribbon tools and record
 * actions for a generic grid form. The constructor registers openDialog with ServiceProvider as an
 * Action<string, char, int>, so other code can open a customer dialog, and registers the context's
 * access manager when one exists. Initialize must run before any tool is clicked: it binds to the
 * parent GridForm, adds the ACCOUNT popup menu and the ledger and register buttons to the
 * HOME/DATAOPT ribbon group, and subscribes onToolbarClicked. A click on one of the five account
 * tools reads the ID of the selected row and passes it with the tool key to the detail form
 * controller. GetGridLayout describes the column set, and OnListGridInitializeLayoutAsync
 * captions, sizes or hides the columns the grid actually receives.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;

using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.Layout;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.BO;
using MELDADEX.APP.Resources;
using AppResources = MELDADEX.APP.Resources.AppResource;

using WinProperties = MELDADEX.Central.Manager.WinUI.Properties;

namespace MELDADEX.Central.Manager.WinUI.SubViewManagers
{
    /// <summary>
    /// Grid sub-view for accounts, driven by the grid form through the IGridSubViewManger calls.
    /// </summary>
    public class AccountsGridSubViewManager : IGridSubViewManger
    {
        #region Class fields
        /// <summary>
        /// Set by Initialize; openDialog uses it as the owner of the customer dialog and
        /// onToolbarClicked reads the selected row from it.
        /// </summary>
        Form _parentForm;
        IGridController _controller;

        UltraToolbarsManager toolbar;
        GridForm gridForm;

        /// <summary>
        /// Receives the account ID and tool key for every account activity chosen from the ribbon.
        /// </summary>
        private readonly AccountReceivableDetailFormController _detailFormController;
        #endregion


        #region Constructor
        public AccountsGridSubViewManager(AccountReceivableDetailFormController formController)
        {
            _detailFormController = formController;
            // Code that resolves this delegate type from ServiceProvider.Instance reaches
            // openDialog on this instance.
            ServiceProvider.Instance.RegisterService(
                typeof(Action<string, Char, int>), new Action<string, Char, int>(openDialog));

            // The null-conditional chain skips registration when the module context, its Context
            // or its Access is null, rather than throwing.
            if (formController.ARModuleContext?.Context?.Access != null)
            {
                ServiceProvider.Instance
                    .RegisterService(typeof(ContextAccessManager), formController.ARModuleContext.Context.Access);
            }
        }
        #endregion


        #region Public methods
        public void AddRecord()
        {
            // Zero is the id used for a new account; EditRecord passes the row's ID instead.
            OpenAddOrEditAccountForm(0);
        }

        public void CopyRecord(IDictionary<string, object> rowData)
        {
            MessageBox.Show("Copying Account hasn't been implemented yet");
        }

        public void EditRecord(IDictionary<string, object> rowData)
        {
            // The unboxing cast needs a boxed int under "ID": a missing key throws
            // KeyNotFoundException and any other numeric type throws InvalidCastException.
            OpenAddOrEditAccountForm((int)rowData["ID"]);
        }

        public void DeleteRecord(IDictionary<string, object> rowData)
        {
            // Always throws, so deleting accounts cannot be done through this manager.
            throw new NotSupportedException();
        }

        public void Initialize(Form parentForm, IGridController controller)
        {
            _parentForm = parentForm;
            _controller = controller;

            // The cast throws InvalidCastException unless the parent is a GridForm whose ToolBar
            // is an UltraToolbarsManager.
            gridForm = (GridForm)_parentForm;
            toolbar = (UltraToolbarsManager)gridForm.ToolBar;

            // The key "ACCOUNT" is used later to place this popup on the ribbon group by key.
            var menuToolAccount = new PopupMenuTool("ACCOUNT");
            menuToolAccount.SharedProps.Caption = AppResources.FRM_NAME_ACCOUNT;
            menuToolAccount.SharedProps.AppearancesLarge.Appearance.Image = WinProperties.Resources.Accounts_3_24;
            menuToolAccount.SharedProps.AppearancesSmall.Appearance.Image = WinProperties.Resources.Accounts_3_24;
            menuToolAccount.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
            menuToolAccount.SharedProps.MergeOrder = 5;

            var menuAccountLink = new ButtonTool("ACCOUNT_LINK");
            menuAccountLink.SharedProps.Caption = AppResources.TOOL_LINK;
            menuAccountLink.SharedProps.Visible = true;

            var menuAccountCust = new ButtonTool("ACCOUNT_CUST");
            menuAccountCust.SharedProps.Caption = AppResources.COL_CUSTOMERID;

            var menuAccountStatement = new ButtonTool("ACCOUNT_STATEMENT");
            menuAccountStatement.SharedProps.Caption = AppResources.LBL_STATEMENT;
            menuAccountStatement.SharedProps.Visible = true;


            // Tools must be in the manager's root Tools collection before they can be placed by
            // key; the three buttons are then added again as instances inside the popup menu.
            toolbar.Tools.AddRange(new ToolBase[] 
            {
                menuToolAccount, menuAccountLink, menuAccountCust, menuAccountStatement
            });

            menuToolAccount.Tools.AddRange(new ToolBase[] { menuAccountLink, menuAccountCust, menuAccountStatement });


            // Add buttons
            toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools.AddTool("ACCOUNT");
            // Starts the account tools with a separator inside the DATAOPT group.
            toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools["ACCOUNT"].InstanceProps.IsFirstInGroup = true;
            toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Caption = AppResources.LBL_DATA_OPT;

            // The ledger and register buttons sit directly on the ribbon group, and their keys are
            // among those handled by onToolbarClicked.
            var toolLedger = new ButtonTool("ACCOUNT_LEDGER");
            toolLedger.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyInMenus;
            toolLedger.SharedProps.Caption = AppResources.TOOL_LEDGER;
            toolLedger.SharedProps.MergeOrder = 5;
            toolLedger.SharedProps.AppearancesLarge.Appearance.Image = WinProperties.Resources.ledger_4_24;
            toolLedger.SharedProps.AppearancesSmall.Appearance.Image = WinProperties.Resources.ledger_4_24;
            toolLedger.SharedProps.Visible = true;
            toolbar.Tools.Add(toolLedger);
            toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools.AddTool("ACCOUNT_LEDGER");

            // Sales Register 'ACCOUNT_REGISTER'
            var toolRegister = new ButtonTool("ACCOUNT_REGISTER");
            toolRegister.SharedProps.DisplayStyle = ToolDisplayStyle.TextOnlyInMenus;
            toolRegister.SharedProps.Caption = AppResources.REGISTER_NEW;
            toolRegister.SharedProps.MergeOrder = 5;
            toolRegister.SharedProps.Visible = true;
            toolRegister.SharedProps.AppearancesLarge.Appearance.Image = WinProperties.Resources.register_8_24;
            toolRegister.SharedProps.AppearancesSmall.Appearance.Image = WinProperties.Resources.register_8_24;
            toolbar.Tools.Add(toolRegister);
            toolbar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools.AddTool("ACCOUNT_REGISTER");

            // One handler receives clicks for every tool of this toolbar manager, including tools
            // the grid form itself added, so keys are filtered inside it.
            toolbar.ToolClick += new ToolClickEventHandler(onToolbarClicked);
        }

        private async void onToolbarClicked(object sender, ToolClickEventArgs e)
        {
            await Task.FromResult(0);

            // With no selected row the click is ignored. The ID is read before the key check, so
            // it is unboxed for every tool clicked while a row is selected.
            IDictionary<string, object> rowData = ((GridForm)_parentForm).GetSelectedRow;
            if (rowData == null) return;

            var accountID = (int)rowData["ID"];
            string toolKey = ((ToolBase)e.Tool).Key;
            // Only the five account keys pass; the "ACCOUNT" popup itself and all other tools fall
            // through. The tool key is passed on so the controller can choose which activity to
            // open.
            if (toolKey == "ACCOUNT_LINK" || toolKey == "ACCOUNT_CUST" || toolKey == "ACCOUNT_STATEMENT"
                || toolKey == "ACCOUNT_REGISTER" || toolKey == "ACCOUNT_LEDGER")
            {
                _detailFormController.OpenAccountActivity(accountID, e.Tool.Key);
            }
        }

        /// <summary>
        /// Walks the first band's columns: known keys get a caption and width, ID-style columns are
        /// hidden and removed from the column chooser, and any other column is hidden but stays in
        /// the chooser so the user can show it.
        /// </summary>
        public Task OnListGridInitializeLayoutAsync(UltraGridLayout layout)
        {
            foreach (var b in layout.Bands[0].Columns)
            {
                switch (b.Key)
                {
                    case "Number":
                        b.Header.Caption = AppResources.SALESREP_COLUMN_NUMBER;
                        b.Width = 100;
                        break;
                    case "Type":
                        b.Header.Caption = AppResources.SUPPLIER_COLUMN_TYPE;
                        b.Width = 60;
                        break;
                    case "Name":
                        b.Header.Caption = AppResources.FRM_SELECT_NAME;
                        b.Width = 150;
                        break;
                    case "Status":
                        b.Header.Caption = AppResources.LBL_STATUS;
                        b.Width = 60;
                        break;
                    case "BillingAccountCode":
                        b.Header.Caption = AppResources.COL_BILLING_ACC;
                        b.Width = 120;
                        break;
                    case "Balance":
                        b.Header.Caption = AppResources.COL_BALANCE;
                        b.Width = 120;
                        // "c" formats as currency for the current culture, so 1234.5 shows as
                        // "$1,234.50" under en-US.
                        b.Format = "c";
                        b.CellAppearance.TextHAlign = HAlign.Right;
                        break;
                    case "Group":
                        b.Header.Caption = AppResources.COL_GROUP_ID;
                        b.Width = 80;
                        break;
                    case "PaymentTerm":
                        b.Header.Caption = AppResources.COL_PAYTERMSID;
                        b.Width = 100;
                        break;
                    case "FinanceCharge":
                        b.Header.Caption = AppResources.COL_FINCHARGEID;
                        b.Width = 100;
                        break;
                    case "PhoneNumber":
                        b.Header.Caption = AppResources.COL_PHONE;
                        b.Width = 100;
                        break;
                    case "EMail":
                        b.Header.Caption = AppResources.COL_EMAIL;
                        b.Width = 100;
                        break;
                    case "ApplicationMethod":
                        b.Header.Caption = AppResources.LBL_APPLICATION_METHOD;
                        break;
                    case "CreditLimitCheck":
                        b.Header.Caption = AppResources.LBL_CREDIT_LIMIT_CHECK;
                        break;
                    case "StatementType":
                        b.Header.Caption = AppResources.COL_STATEMENT_TYPE;
                        break;
                    case "MobileNumber":
                        b.Header.Caption = AppResources.LBL_MOBILE_NUMBER;
                        break;
                    case "Role":
                        b.Header.Caption = AppResources.LBL_ROLE;
                        break;
                    case "State":
                        b.Header.Caption = AppResources.COL_STATE;
                        break;
                    case "Zip":
                        b.Header.Caption = AppResources.COL_ZIP;
                        break;

                    // These key columns remain in the data but are hidden and cannot be brought
                    // back from the column chooser.
                    case "FinChargeID":
                    case "ManagerID":
                    case "PayTermsID":
                    case "GroupID":
                    case "ID":
                        b.Hidden = true;
                        b.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
                        break;
                    default:
                        b.Hidden = true;
                        break;
                }
            }

            // All work above is synchronous, so an already completed task is returned.
            return Task.FromResult(0);
        }

        /// <summary>
        /// Builds a single-band layout of 24 columns, each with a width and three flags, in the
        /// order listed here.
        /// </summary>
        public rrListLayout GetGridLayout()
        {
            var rrLayout = new rrListLayout();
            rrGridBand rrBand = rrLayout.AddBand();

            rrBand.AddColumn("Number", 100, true, true, false);
            rrBand.AddColumn("Type", 70, true, false, false);
            rrBand.AddColumn("Name", 200, true, true, false);
            rrBand.AddColumn("FullName", 200, false, true, false);
            rrBand.AddColumn("JobTitle", 100, false, true, false);
            rrBand.AddColumn("Company", 200, false, true, false);
            rrBand.AddColumn("Status", 70, true, false, false);
            rrBand.AddColumn("BillingAccountCode", 100, true, true, false);
            rrBand.AddColumn("CreditLimit", 80, false, false, false);
            rrBand.AddColumn("Balance", 80, true, false, false);
            rrBand.AddColumn("GroupID", 80, true, false, false);
            rrBand.AddColumn("PayTermsID", 80, true, false, false);
            rrBand.AddColumn("FinChargeID", 80, true, false, false);
            rrBand.AddColumn("ManagerID", 80, false, false, false);
            rrBand.AddColumn("AddressLine1", 150, false, true, false);
            rrBand.AddColumn("AddressLine2", 150, false, true, false);
            rrBand.AddColumn("AddressCity", 100, false, true, false);
            rrBand.AddColumn("AddressState", 80, false, true, false);
            rrBand.AddColumn("AddressZip", 80, false, true, false);
            rrBand.AddColumn("AddressCountry", 100, false, true, false);
            rrBand.AddColumn("AddressPhone", 120, true, true, false);
            rrBand.AddColumn("AddressMobile", 120, false, true, false);
            rrBand.AddColumn("AddressEMail", 150, true, true, false);
            rrBand.AddColumn("LastUpdated", 70, false, false, false);

            return rrLayout;
        }
        #endregion


        #region Private methods
        /// <summary>
        /// Builds the account detail form around the data context the grid controller creates for
        /// the given id.
        /// </summary>
        private void OpenAddOrEditAccountForm(int id)
        {
            var frm = new AR_AccountDetailForm(_controller.GenerateDataContextForRowWithId(id, false));
        }

        /// <summary>
        /// Only a name equal to "customer" in any letter case opens a dialog; other names do
        /// nothing, and a null name throws NullReferenceException. For example ("Customer", 'E',
        /// 42) opens the customer form on ID 42, while 'A' or any other action leaves the context
        /// ID at its default.
        /// </summary>
        private void openDialog(string name, char action, int id)
        {
            if (name.ToLower() == "customer")
            {
                var ctx = new DetailContext();
                if (action == 'A')
                {

                }
                else if (action == 'E')
                {
                    ctx.ID = id;
                }


                CustomerDetailForm frm = new CustomerDetailForm(ctx);

                frm.Owner = _parentForm;
                // Modal, owned by the grid form, so the grid form is blocked until the customer
                // dialog closes.
                frm.ShowDialog();
            }
        }
        #endregion
    }
}
