/*
 * Builds the POS user role detail form in code and acts as the view model that it hands to its
 * controller: role code and name, a grid of cashier privileges shown as checkboxes, and an
 * over/short limit picked by three radio buttons with amount and percent editors. Initialize must
 * run first, because it creates every control, wires all events and hooks the form's Load to the
 * controller's InitializeAsync with the context stored by SetContext. SetAccessRules binds one
 * grid row per privilege option, and the Privileges property writes the checked rows back into the
 * controller's PrivilegesOptions and returns their combined value as a string. A shared
 * _privilegesChanged flag, set by grid and limit edits and cleared by SetAccessRules, decides
 * whether saving an existing role first asks the user to confirm an overwrite. Toolbar clicks go
 * to the controller to save, reload or move between records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.APP.Common;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Security;
using MELDADEX.APP.Core.Shared.Contracts;
using MELDADEX.APP.Resources;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Implements both the form's view manager, which lays out controls, and
    /// ICentralUserRoleDetailViewModel, so the controller reads and writes the form only through
    /// the properties and methods below.
    /// </summary>
    public class POSUserRolesDetailFormViewManager : IViewManager<POSUserRolesDetailForm>, ICentralUserRoleDetailViewModel
    {
        /// <summary>
        /// Gives this class the PrivilegesOptions used to fill and read the grid, and runs loading,
        /// saving and record navigation.
        /// </summary>
        private POSUserRolesDetailController _controller;

        /// <summary>
        /// Stays null until Initialize runs, so every interface property and handler assumes
        /// Initialize has already been called.
        /// </summary>
        private POSUserRolesDetailForm _form;
        private AccessRuleEditor _ruleEditor;
        private POSUserRoles BO;
        /// <summary>
        /// Dirty flag for privilege and over/short limit edits only; code and name edits never set
        /// it, so changing just those never raises the overwrite prompt.
        /// </summary>
        private bool _privilegesChanged;
        /// <summary>
        /// Owns the shared ribbon toolbar and the change tracking whose save buttons and cache are
        /// refreshed after each save attempt.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        /// <summary>
        /// Passed to the controller on every (re)initialization; its IsNew and IsCopy flags gate
        /// the overwrite prompt and SAVE2 resets its ID.
        /// </summary>
        private UserRolesDetailContext _context;

        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridSecurity;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtLimitPercent;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtLimitAmount;
        private System.Windows.Forms.RadioButton rdLimitPercent;
        private System.Windows.Forms.RadioButton rdLimitAmount;
        private System.Windows.Forms.Label lblShortLimit;
        private System.Windows.Forms.RadioButton rdNoLimit;
        private Infragistics.Win.Misc.UltraLabel lblCode;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCode;
        private Infragistics.Win.Misc.UltraLabel lblName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;

        /// <summary>
        /// Stores the collaborators only; no controls exist until Initialize runs.
        /// </summary>
        public POSUserRolesDetailFormViewManager(BaseCardViewManager cardViewManager, POSUserRolesDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        /// <summary>
        /// Returns this so it can be chained; the cast throws InvalidCastException for any
        /// DetailContext that is not a UserRolesDetailContext. Call it before the form loads, since
        /// the Load handler passes _context to the controller.
        /// </summary>
        public POSUserRolesDetailFormViewManager SetContext(DetailContext context)
        {
            _context = (UserRolesDetailContext)context;
            return this;
        }

        #region InterfaceImplementation

        /// <summary>
        /// The title is kept on the form itself, so the controller can change the window caption,
        /// which Initialize first sets to the user roles label.
        /// </summary>
        string ICentralUserRoleDetailViewModel.FormTitle
        {
            get
            {
                return _form.Text;
            }
            set
            {
                _form.Text = value;
            }
        }
        /// <summary>
        /// Convert.ToString turns a null editor value into an empty string, so readers never get
        /// null.
        /// </summary>
        string ICentralUserRoleDetailViewModel.Code
        {
            get
            {
                return Convert.ToString(txtCode.Value);
            }
            set
            {
                txtCode.Value = value;
            }
        }
        string ICentralUserRoleDetailViewModel.Name
        {
            get
            {
                return Convert.ToString(txtName.Value);
            }
            set
            {
                txtName.Value = value;
            }
        }
        /// <summary>
        /// Each read re-reads the whole grid and rewrites the controller's PrivilegesOptions as a
        /// side effect, so it is not a cheap getter.
        /// </summary>
        public string Privileges =>GetPrivileges();

        /// <summary>
        /// Maps the three radio buttons to the UserOverShortLimitType values as Int16.
        /// </summary>
        Int16 ICentralUserRoleDetailViewModel.OverShortLimitType
        {
            get
            {
                // Checks the radios in the order no limit, amount, percent; if none is checked the
                // result is 0.
                return rdNoLimit.Checked ? Convert.ToInt16(UserOverShortLimitType.NoLimit) : rdLimitAmount.Checked ? Convert.ToInt16(UserOverShortLimitType.FixedAmount) : rdLimitPercent.Checked ? Convert.ToInt16(UserOverShortLimitType.Percentage) : (Int16)0;
            }
            set
            {
                // Each Checked assignment can fire the matching CheckedChanged handler, which also
                // toggles the editors and sets _privilegesChanged. The Enabled lines give the
                // final state, e.g. for FixedAmount only the amount editor ends enabled; a value
                // matching no type leaves all radios unchecked.
                rdNoLimit.Checked = value == Convert.ToInt16(UserOverShortLimitType.NoLimit);
                txtLimitAmount.Enabled = value == Convert.ToInt16(UserOverShortLimitType.FixedAmount);
                txtLimitPercent.Enabled = value == Convert.ToInt16(UserOverShortLimitType.Percentage);

                // Setting one radio to true unchecks its siblings in the same group box, because
                // RadioButton.AutoCheck is on by default.
                rdLimitAmount.Checked = value == Convert.ToInt16(UserOverShortLimitType.FixedAmount);
                rdLimitPercent.Checked = value == Convert.ToInt16(UserOverShortLimitType.Percentage);
            }
        }
        /// <summary>
        /// Convert.ToDecimal maps a null editor value to 0, and the editor itself holds a double
        /// (NumericType.Double), which is converted here.
        /// </summary>
        public decimal MaxOverShortAmount
        {
            get
            {
                return Convert.ToDecimal(txtLimitAmount.Value);
            }
            set
            {
                // Even a programmatic load marks the role as changed; SetAccessRules clears the
                // flag again at its end.
                _privilegesChanged = true;
                txtLimitAmount.Value = value;
            }
        }
        /// <summary>
        /// Like MaxOverShortAmount: a null value reads as 0, and setting it marks the privileges as
        /// changed.
        /// </summary>
        public double MaxOverShortPercent
        {
            get
            {
                return Convert.ToDouble(txtLimitPercent.Value);
            }
            set
            {
                _privilegesChanged = true;
                txtLimitPercent.Value = value;
            }
        }
        #endregion

        #region EventHandler
        /// <summary>
        /// async void because it is an event handler; the controller fills the form through this
        /// view model only once the form loads, so SetContext must already have run.
        /// </summary>
        private async void _form_Load(object sender, EventArgs e)
        {
            await _controller.InitializeAsync(this, _context);
        }
        #endregion

        /// <summary>
        /// Builds one grid row per privilege option, paired with its localized caption. Each row's
        /// Id is the option's current value converted with Convert.ToInt16, which the checkbox
        /// column shows as checked or unchecked. Its position in the list becomes its row index.
        /// </summary>
        public void SetAccessRules(string privileges)
        {
            BO = new POSUserRoles(privileges);

            // GetPrivileges and the hiding code below find rows by index
            // Convert.ToInt16(UserPrivilegesEnum value), so this list order must match the enum's
            // numeric order exactly; inserting or reordering an entry shifts every later row onto
            // the wrong privilege.
            var perviledges = new List<IdAndName>
            {
                new IdAndName(Convert.ToInt16(_controller.PrivilegesOptions.Allowed_ToViewCostInformation), AppResource.PRIVILEGES_ALLOWEDTOVIEWCOSTINFOR),
                new IdAndName(Convert.ToInt16(_controller.PrivilegesOptions.Allowed_ToReviewPrintedJournals), AppResource.PRIVILEGES_ALLOWEDTOREVIEWPRINTEDJOURNALS),
                new IdAndName(Convert.ToInt16(_controller.PrivilegesOptions.Allowed_ToExitPOS),AppResource.PRIVILEGES_ALLOWEDTOEXITPOS),
                new IdAndName(Convert.ToInt16(_controller.PrivilegesOptions.Allowed_ToViewSalesGraphs),AppResource.PRIVILEGES_ALLOWEDTOVIEWSALESGRAPHS),
                new IdAndName(Convert.ToInt16(_controller.PrivilegesOptions.Allowed_ToGenerateXReports),AppResource.PRIVILEGES_ALLOWDTOGENERATEXREPORTS),
                new IdAndName(Convert.ToInt16(_controller.PrivilegesOptions.Allowed_ToEditTimeClockEntries), AppResource.PRIVILEGES_ALLOWEDTOEDITTIMECLOCKENTRIES),
                new IdAndName(Convert.ToInt16(_controller.PrivilegesOptions.Allowed_ToViewOthersTimeClockEntries), AppResource.PRIVILEGES_ALLOWEDTOVIEWOTHERSTIMECLOCKENTRIES),
                new IdAndName(Convert.ToInt16(_controller.PrivilegesOptions.Allowed_ToEnterOpeningAmounts), AppResource.PRIVILEGES_ALLOWEDTOENTEROPENINGAMT),
                new IdAndName(Convert.ToInt16(_controller.PrivilegesOptions.Allowed_ToEnterClosingAmounts), AppResource.PRIVILEGES_ALLOWEDTOENTERCLOSINGAMT),
                new IdAndName(Convert.ToInt16(_controller.PrivilegesOptions.Manager_Rights), AppResource.PRIVILEGES_MANAGERRIGHTS),
                new IdAndName(Convert.ToInt16(_controller.PrivilegesOptions.Allowed_ToAccessPricing), AppResource.PRIVILEGES_ALLOWEDTOACCESSPRICING),
                new IdAndName(Convert.ToInt16(_controller.PrivilegesOptions.Allowed_ToChangeTaxStatus),AppResource.PRIVILEGES_ALLOWEDTOCHANGETAXSTATUS),
                new IdAndName(Convert.ToInt16(_controller.PrivilegesOptions.Allowed_ToPerformNoSales),AppResource.PRIVILEGES_ALLOWEDTOPERFORMNOSALES),
                new IdAndName(Convert.ToInt16(_controller.PrivilegesOptions.Allowed_ToPerformDropsAndPayOuts),AppResource.PRIVILEGES_ALLOWEDTOPERFORMDROPSANDPAYOUTS),
                new IdAndName(Convert.ToInt16(_controller.PrivilegesOptions.Allowed_ToPutTransactionsOnHold),AppResource.PRIVILEGES_ALLOWEDTOPUTTRANSONHOLD), 
                new IdAndName(Convert.ToInt16(_controller.PrivilegesOptions.Allowed_ToPerformCloseouts),AppResource.PRIVILEGES_ALLOWEDTOPERFORMCLOSEOUTS),
                new IdAndName(Convert.ToInt16(_controller.PrivilegesOptions.Administrator_Rights),AppResource.PRIVILEGES_ADMINRIGHTS),
                new IdAndName(Convert.ToInt16(_controller.PrivilegesOptions.Allowed_ToGenerateZAndZZReports),AppResource.PRIVILEGES_ALLOWEDTOGENERATEZANDZZREPORTS),
                new IdAndName(Convert.ToInt16(_controller.PrivilegesOptions.Allowed_ToDeleteEntriesFromTransactions),AppResource.PRIVILEGES_ALLOWEDTODELETEENTRIESFROMTRANS),
                new IdAndName(Convert.ToInt16(_controller.PrivilegesOptions.AllowedToViewAndEditAllCustomers),AppResource.PRIVILEGES_ALLOWEDTOVIEWANDEDITALLCUSTS),
                new IdAndName(Convert.ToInt16(_controller.PrivilegesOptions.Allowed_ToPostEmptyTransactions),AppResource.PRIVILEGES_ALLOWEDTOPOSTEMPTYTRANS),
                new IdAndName(Convert.ToInt16(_controller.PrivilegesOptions.Allowed_ToSellToEmployeesWithDiscounts),AppResource.PRIVILEGES_ALLOWEDTOSELLTOEMPSWITHDIS),
                new IdAndName(Convert.ToInt16(_controller.PrivilegesOptions.Allowed_ToAbortTransaction),AppResource.PREVILEGES_ALLOWEDTOABOUTTRANS)
            };
            // Setting DataSource raises InitializeLayout, which sets the column captions, the
            // checkbox style and the header checkbox.
            ultraGridSecurity.DataSource = perviledges;
            ultraGridSecurity.DataBind();

            // The four hidden privileges are not editable here; their rows still hold the loaded
            // values, so GetPrivileges writes them back unchanged, and the BeforeCellUpdate
            // handler in Initialize stops the header checkbox from turning them on.
            ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Manager_Rights)].Hidden = true;
            ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Administrator_Rights)].Hidden = true;
            ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Allowed_ToEditTimeClockEntries)].Hidden = true;
            ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Allowed_ToViewOthersTimeClockEntries)].Hidden = true;
            OverShortLimit_Validation();
            // Binding and any property setters that ran earlier may have set the flag, so clearing
            // it here makes only later user edits count as changes.
            _privilegesChanged = false;
        }
        /// <summary>
        /// Rebuilds the controller's privilege set from the grid and returns its combined value as
        /// text.
        /// </summary>
        private string GetPrivileges()
        {
            // Commits any checkbox still in edit mode so the value read below is the one the user
            // sees.
            ultraGridSecurity.PerformAction(UltraGridAction.ExitEditMode);

            // Clears the combined value first, so only the flags read from the grid below
            // contribute to the result.
            _controller.PrivilegesOptions.Privileges = 0;
            ultraGridSecurity.PerformAction(UltraGridAction.ExitEditMode);

            // Each assignment reads the ID cell of the row at the enum's index; Convert.ToBoolean
            // turns 1 into true and 0 into false.
            _controller.PrivilegesOptions.Allowed_ToViewCostInformation = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Allowed_ToViewCostInformation)].Cells["ID"].Value);
            _controller.PrivilegesOptions.Allowed_ToReviewPrintedJournals = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Allowed_ToReviewPrintedJournals)].Cells["ID"].Value);
            _controller.PrivilegesOptions.Allowed_ToExitPOS = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Allowed_ToExitPOS)].Cells["ID"].Value);
            _controller.PrivilegesOptions.Allowed_ToViewSalesGraphs = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Allowed_ToViewSalesGraphs)].Cells["ID"].Value);
            _controller.PrivilegesOptions.Allowed_ToGenerateXReports = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Allowed_ToGenerateXReports)].Cells["ID"].Value);
            _controller.PrivilegesOptions.Allowed_ToEditTimeClockEntries = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Allowed_ToEditTimeClockEntries)].Cells["ID"].Value);
            _controller.PrivilegesOptions.Allowed_ToViewOthersTimeClockEntries = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Allowed_ToViewOthersTimeClockEntries)].Cells["ID"].Value);
            _controller.PrivilegesOptions.Allowed_ToEnterOpeningAmounts = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Allowed_ToEnterOpeningAmounts)].Cells["ID"].Value);
            _controller.PrivilegesOptions.Allowed_ToEnterClosingAmounts = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Allowed_ToEnterClosingAmounts)].Cells["ID"].Value);
            _controller.PrivilegesOptions.Manager_Rights = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Manager_Rights)].Cells["ID"].Value);
            _controller.PrivilegesOptions.Allowed_ToAccessPricing = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Allowed_ToAccessPricing)].Cells["ID"].Value);
            _controller.PrivilegesOptions.Allowed_ToChangeTaxStatus = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Allowed_ToChangeTaxStatus)].Cells["ID"].Value);
            _controller.PrivilegesOptions.Allowed_ToPerformNoSales = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Allowed_ToPerformNoSales)].Cells["ID"].Value);
            _controller.PrivilegesOptions.Allowed_ToPerformDropsAndPayOuts = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Allowed_ToPerformDropsAndPayOuts)].Cells["ID"].Value);
            _controller.PrivilegesOptions.Allowed_ToPutTransactionsOnHold = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Allowed_ToPutTransactionsOnHold)].Cells["ID"].Value);
            _controller.PrivilegesOptions.Allowed_ToPerformCloseouts = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Allowed_ToPerformCloseouts)].Cells["ID"].Value);
            _controller.PrivilegesOptions.Administrator_Rights = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Administrator_Rights)].Cells["ID"].Value);
            _controller.PrivilegesOptions.Allowed_ToGenerateZAndZZReports = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Allowed_ToGenerateZAndZZReports)].Cells["ID"].Value);
            _controller.PrivilegesOptions.Allowed_ToDeleteEntriesFromTransactions = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Allowed_ToDeleteEntriesFromTransactions)].Cells["ID"].Value);
            _controller.PrivilegesOptions.AllowedToViewAndEditAllCustomers = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.AllowedToViewAndEditAllCustomers)].Cells["ID"].Value);
            _controller.PrivilegesOptions.Allowed_ToPostEmptyTransactions = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Allowed_ToPostEmptyTransactions)].Cells["ID"].Value);
            _controller.PrivilegesOptions.Allowed_ToSellToEmployeesWithDiscounts = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Allowed_ToSellToEmployeesWithDiscounts)].Cells["ID"].Value);
            _controller.PrivilegesOptions.Allowed_ToAbortTransaction = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Allowed_ToAbortTransaction)].Cells["ID"].Value);
            _controller.PrivilegesOptions.Allowed_ToEditTimeClockEntries = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Allowed_ToEditTimeClockEntries)].Cells["ID"].Value);
            _controller.PrivilegesOptions.Allowed_ToViewOthersTimeClockEntries = Convert.ToBoolean(ultraGridSecurity.Rows[Convert.ToInt16(UserPrivilegesEnum.Allowed_ToViewOthersTimeClockEntries)].Cells["ID"].Value);

            // Returns the combined Privileges value after every flag has been assigned, as a
            // string.
            return _controller.PrivilegesOptions.Privileges.ToString();
        }

        private void OverShortLimit_Validation()
        {
        }

        #region EventHandle
        /// <summary>
        /// Fires on every checkbox edit in the grid, so any toggle marks the role as changed even
        /// if it is toggled back.
        /// </summary>
        private void UltraGridSecurity_CellChange(object sender, CellEventArgs e)
        {
            OverShortLimit_Validation();
            _privilegesChanged = true;
        }

        /// <summary>
        /// Enables only the percent editor while this radio is checked; when it is unchecked the
        /// amount editor is enabled, and the next radio's handler settles the final state.
        /// </summary>
        private void RdLimitPercent_CheckedChanged(object sender, EventArgs e)
        {
            txtLimitPercent.Enabled = rdLimitPercent.Checked;
            txtLimitAmount.Enabled = !rdLimitPercent.Checked;
            _privilegesChanged = true;
        }

        /// <summary>
        /// Mirror of the percent handler: the amount editor is enabled only while this radio is
        /// checked.
        /// </summary>
        private void RdLimitAmount_CheckedChanged(object sender, EventArgs e)
        {
            txtLimitAmount.Enabled = rdLimitAmount.Checked;
            txtLimitPercent.Enabled = !rdLimitAmount.Checked;
            _privilegesChanged = true;
        }

        /// <summary>
        /// Disables both editors while no limit is chosen and re-enables both when it is cleared,
        /// before the newly checked radio's handler disables the other editor.
        /// </summary>
        private void RdNoLimit_CheckedChanged(object sender, EventArgs e)
        {
            txtLimitAmount.Enabled = !rdNoLimit.Checked;
            txtLimitPercent.Enabled = !rdNoLimit.Checked;
            _privilegesChanged = true;
        }

        /// <summary>
        /// Runs when the grid is bound in SetAccessRules, after the DisplayLayout settings made in
        /// Initialize, so settings here override those.
        /// </summary>
        private void UltraGridSecurity_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            // Replaces the SortMulti header click set in Initialize, so clicking a header no
            // longer sorts the rows. The row order must stay fixed because rows are found by
            // index.
            e.Layout.Override.HeaderClickAction = HeaderClickAction.Default;
            // The header checkbox lets the user tick or clear every row at once; hidden rows are
            // kept from being ticked by the BeforeCellUpdate handler.
            e.Layout.Bands[0].Columns["ID"].Header.CheckBoxVisibility = HeaderCheckBoxVisibility.Always;

            // Gives the Id column an allowed caption and checkbox style and makes the Name column
            // read-only, so only the checkboxes can be edited.
            foreach (var oColumn in e.Layout.Bands[0].Columns)
            {
                switch (oColumn.Key)
                {
                    case "Id":
                        oColumn.Header.Caption = AppResource.COL_ALLOWED;
                        oColumn.Style = ColumnStyle.CheckBox;
                        break;
                    case "Name":
                        oColumn.Header.Caption = AppResource.COL_CASHIERRIGHT;
                        oColumn.CellActivation = Activation.NoEdit;
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Handles every ribbon tool through a single handler; keys not listed in the switch are
        /// ignored.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            // The prompt applies only to an existing role (neither new nor copied) whose
            // privileges or limit changed, and only for the three save keys.
            if (!_context.IsNew && !_context.IsCopy && _privilegesChanged && new[] { "SAVE1", "SAVE3", "SAVE2" }.Any(x => x.Equals(e.Tool.Key)))
            {
                // Asks whether to overwrite the role's stored rights; other save errors come back
                // from the controller as messages.
                if (MessageBox.Show(AppResource.MSG_CONFIRM_OVERWRITE_USERROLES, CentralResource.LBL_CENTRAL_OPR_MANAGER,
                    MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    // Answering No reloads the role through the controller, dropping the unsaved
                    // edits, and nothing is saved.
                    await _controller.InitializeAsync(this, _context);
                    return;
                }
            }

            string resultMessage;
            switch (e.Tool.Key)
            {
                // Save and close: a non-null message means the save failed, so the form stays open
                // and shows the message; a null result closes the form.
                case "SAVE1":
                    if ((resultMessage = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        // Lets the change tracking redraw the save buttons after a failed save so
                        // they still reflect unsaved changes.
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, null);

                        MessageBox.Show(resultMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);

                    }
                    else
                    {
                        _form.Close();
                    }
                    break;
                // Save and continue: on success, clears the tracked changes, sets the context ID
                // to 0 and reloads the form through the controller for another entry.
                case "SAVE2":
                    if ((resultMessage = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        // The second argument differs from the other save keys on failure; its
                        // meaning depends on RefreshSaveButtons.
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, true);

                        MessageBox.Show(resultMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);
                    }
                    else
                    {
                        _cardViewManager.changeTracking.ResetCache();

                        // Must be set before InitializeAsync, which reads _context to decide what
                        // to load.
                        _context.ID = 0;
                        await _controller.InitializeAsync(this, _context);
                    }
                    break;

                // Save and stay: on success, only the tracked changes are cleared and the form
                // keeps showing the saved role.
                case "SAVE3":
                    if ((resultMessage = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, null);

                        MessageBox.Show(resultMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);
                    }
                    else
                    {
                        _cardViewManager.changeTracking.ResetCache();
                    }
                    break;

                // Still handled although Initialize hides the Refresh tool, so it only runs if the
                // tool is shown again.
                case "Refresh":
                    await _controller.RefreshDataAsync();
                    break;

                // PREV, NEXT, FIRST and LAST each hand record navigation to the controller, which
                // refills the form through this view model.
                case "PREV":
                    await _controller.PrevAsync();
                    break;

                case "NEXT":
                    await _controller.NextAsync();
                    break;

                case "FIRST":
                    await _controller.FirstAsync();
                    break;

                case "LAST":
                    await _controller.LastAsync();
                    break;
            }
        }
        /// <summary>
        /// Creates, lays out and wires every control on the given form and must run before the form
        /// loads. It keeps the usual BeginInit/SuspendLayout pairs around the setup, with each
        /// EndInit/ResumeLayout at the end of this method; adding a control means keeping both ends
        /// balanced.
        /// </summary>
        public void Initialize(POSUserRolesDetailForm form, System.ComponentModel.IContainer container)
        {
            this._form = form;
            // Lets the card view manager set up the shared toolbar on this form first, since the
            // code below configures that toolbar.
            _cardViewManager.Initialize(form, container);
            // Fourteen separate Appearance objects, one per styled element, so that changing one
            // does not alter another.
            var appearance = new Infragistics.Win.Appearance();
            var appearance2 = new Infragistics.Win.Appearance();
            var appearance3 = new Infragistics.Win.Appearance();
            var appearance4 = new Infragistics.Win.Appearance();
            var appearance5 = new Infragistics.Win.Appearance();
            var appearance6 = new Infragistics.Win.Appearance();
            var appearance7 = new Infragistics.Win.Appearance();
            var appearance8 = new Infragistics.Win.Appearance();
            var appearance9 = new Infragistics.Win.Appearance();
            var appearance10 = new Infragistics.Win.Appearance();
            var appearance11 = new Infragistics.Win.Appearance();
            var appearance12 = new Infragistics.Win.Appearance();
            var appearance13 = new Infragistics.Win.Appearance();
            var appearance14 = new Infragistics.Win.Appearance();
            ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            ultraGridSecurity = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            txtLimitPercent = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            txtLimitAmount = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            rdLimitPercent = new System.Windows.Forms.RadioButton();
            rdLimitAmount = new System.Windows.Forms.RadioButton();
            lblShortLimit = new System.Windows.Forms.Label();
            rdNoLimit = new System.Windows.Forms.RadioButton();
            lblCode = new Infragistics.Win.Misc.UltraLabel();
            txtCode = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            lblName = new Infragistics.Win.Misc.UltraLabel();
            txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)_cardViewManager.ToolBar).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ultraGroupBox1).BeginInit();
            ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ultraGridSecurity).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ultraGroupBox2).BeginInit();
            ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)txtLimitPercent).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtLimitAmount).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtCode).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtName).BeginInit();
            // Suspends the form's layout until every child control is added, so the layout is
            // calculated once in ResumeLayout at the end.
            _form.SuspendLayout();
            //
            // ToolBar
            // 
            _cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            appearance.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance;
            appearance2.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance2;
            _cardViewManager.ToolBar.Ribbon.Visible = true;
            _cardViewManager.ToolBar.ToolbarSettings.ForceSerialization = true;
            // Routes all toolbar clicks to OnToolBarToolClick for saving and navigation.
            _cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;
            // Hides the Refresh tool on this form; OnToolBarToolClick still handles its key.
            _cardViewManager.ToolBar.Tools["Refresh"].SharedProps.Visible = false;
            // 
            // ultraGroupBox1
            // 
            ultraGroupBox1.Controls.Add(ultraGridSecurity);
            ultraGroupBox1.Location = new System.Drawing.Point(17, 241);
            ultraGroupBox1.Name = "ultraGroupBox1";
            ultraGroupBox1.Size = new System.Drawing.Size(316, 194);
            ultraGroupBox1.TabIndex = 4;
            ultraGroupBox1.Text = AppResource.LBL_USER_ROLES;
            // 
            // ultraGridSecurity
            // 
            appearance3.BackColor = System.Drawing.SystemColors.Window;
            appearance3.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            ultraGridSecurity.DisplayLayout.Appearance = appearance3;
            ultraGridSecurity.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            ultraGridSecurity.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance4.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance4.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance4.BorderColor = System.Drawing.SystemColors.Window;
            ultraGridSecurity.DisplayLayout.GroupByBox.Appearance = appearance4;
            appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
            ultraGridSecurity.DisplayLayout.GroupByBox.BandLabelAppearance = appearance5;
            ultraGridSecurity.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance6.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance6.BackColor2 = System.Drawing.SystemColors.Control;
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance6.ForeColor = System.Drawing.SystemColors.GrayText;
            ultraGridSecurity.DisplayLayout.GroupByBox.PromptAppearance = appearance6;
            ultraGridSecurity.DisplayLayout.MaxColScrollRegions = 1;
            ultraGridSecurity.DisplayLayout.MaxRowScrollRegions = 1;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            appearance7.ForeColor = System.Drawing.SystemColors.ControlText;
            ultraGridSecurity.DisplayLayout.Override.ActiveCellAppearance = appearance7;
            appearance8.BackColor = System.Drawing.SystemColors.Highlight;
            appearance8.ForeColor = System.Drawing.SystemColors.HighlightText;
            ultraGridSecurity.DisplayLayout.Override.ActiveRowAppearance = appearance8;
            ultraGridSecurity.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            ultraGridSecurity.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            ultraGridSecurity.DisplayLayout.Override.CardAreaAppearance = appearance9;
            appearance10.BorderColor = System.Drawing.Color.Silver;
            appearance10.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            ultraGridSecurity.DisplayLayout.Override.CellAppearance = appearance10;
            // A single click both enters edit mode and selects, so checkbox cells toggle without
            // an extra click.
            ultraGridSecurity.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            ultraGridSecurity.DisplayLayout.Override.CellPadding = 0;
            appearance11.BackColor = System.Drawing.SystemColors.Control;
            appearance11.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance11.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance11.BorderColor = System.Drawing.SystemColors.Window;
            ultraGridSecurity.DisplayLayout.Override.GroupByRowAppearance = appearance11;
            appearance12.TextHAlignAsString = "Left";
            ultraGridSecurity.DisplayLayout.Override.HeaderAppearance = appearance12;
            // Overridden to Default by UltraGridSecurity_InitializeLayout once the grid is bound.
            ultraGridSecurity.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            ultraGridSecurity.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            appearance13.BorderColor = System.Drawing.Color.Silver;
            ultraGridSecurity.DisplayLayout.Override.RowAppearance = appearance13;
            ultraGridSecurity.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance14.BackColor = System.Drawing.SystemColors.ControlLight;
            ultraGridSecurity.DisplayLayout.Override.TemplateAddRowAppearance = appearance14;
            ultraGridSecurity.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            ultraGridSecurity.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            ultraGridSecurity.InitializeLayout += UltraGridSecurity_InitializeLayout;
            ultraGridSecurity.CellChange += UltraGridSecurity_CellChange;
            // Cancels any update that would set a hidden row's cell to 1, e.g. when the header
            // checkbox ticks all rows, while clearing those rows to 0 is still allowed.
            ultraGridSecurity.BeforeCellUpdate += (s, e) =>
            {
                if (e.Cell.Row.Hidden && Convert.ToInt16(e.NewValue) == 1)
                    e.Cancel = true;
            };
            // Counts header checkbox changes as edits only while the grid has focus, so state
            // changes from binding do not mark the role as changed.
            ultraGridSecurity.AfterHeaderCheckStateChanged += (s, e) =>
            {
                if (ultraGridSecurity.Focused)
                    _privilegesChanged = true;
            };
            ultraGridSecurity.Location = new System.Drawing.Point(9, 24);
            ultraGridSecurity.Name = "ultraGridSecurity";
            ultraGridSecurity.Size = new System.Drawing.Size(302, 158);
            ultraGridSecurity.TabIndex = 5;
            ultraGridSecurity.Text = "ultraGrid1";
            // 
            // ultraGroupBox2
            // 
            ultraGroupBox2.Controls.Add(txtLimitPercent);
            ultraGroupBox2.Controls.Add(txtLimitAmount);
            ultraGroupBox2.Controls.Add(rdLimitPercent);
            ultraGroupBox2.Controls.Add(rdLimitAmount);
            ultraGroupBox2.Controls.Add(lblShortLimit);
            ultraGroupBox2.Controls.Add(rdNoLimit);
            ultraGroupBox2.Location = new System.Drawing.Point(345, 241);
            ultraGroupBox2.Name = "ultraGroupBox2";
            ultraGroupBox2.Size = new System.Drawing.Size(274, 194);
            ultraGroupBox2.TabIndex = 6;
            ultraGroupBox2.Text = AppResource.GRP_OVER_LIMIT;
            // 
            // txtLimitPercent
            // 
            txtLimitPercent.Location = new System.Drawing.Point(131, 136);
            txtLimitPercent.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            txtLimitPercent.Name = "txtLimitPercent";
            txtLimitPercent.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            txtLimitPercent.Size = new System.Drawing.Size(100, 21);
            txtLimitPercent.TabIndex = 11;
            // Allows up to eight integer and two decimal digits with a literal percent sign;
            // unlike the amount editor, no minimum value is set.
            txtLimitPercent.MaskInput = "nnnnnnnn.nn%";
            //    
            // txtLimitAmount
            // 
            txtLimitAmount.Location = new System.Drawing.Point(131, 102);
            txtLimitAmount.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            // Stops negative amounts from being entered.
            txtLimitAmount.MinValue = 0d;
            txtLimitAmount.Name = "txtLimitAmount";
            txtLimitAmount.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            txtLimitAmount.Size = new System.Drawing.Size(100, 21);
            txtLimitAmount.TabIndex = 9;
            txtLimitAmount.MaskInput = "nnnnnnnn.nn";
            // Shows the amount in the current culture's currency format when not editing.
            txtLimitAmount.FormatString = "c";
            // 
            // rdLimitPercent
            // 
            rdLimitPercent.Location = new System.Drawing.Point(21, 138);
            rdLimitPercent.Name = "rdLimitPercent";
            rdLimitPercent.Size = new System.Drawing.Size(104, 17);
            rdLimitPercent.TabIndex = 10;
            rdLimitPercent.Text = AppResource.RD_LIMIT_PERCENT;
            rdLimitPercent.UseVisualStyleBackColor = true;
            rdLimitPercent.CheckedChanged += RdLimitPercent_CheckedChanged;
            // 
            // rdLimitAmount
            // 
            rdLimitAmount.AutoSize = true;
            rdLimitAmount.Location = new System.Drawing.Point(21, 106);
            rdLimitAmount.Name = "rdLimitAmount";
            rdLimitAmount.Size = new System.Drawing.Size(84, 17);
            rdLimitAmount.TabIndex = 8;
            rdLimitAmount.Text = AppResource.RD_LIMIT_AMT;
            rdLimitAmount.UseVisualStyleBackColor = true;
            rdLimitAmount.CheckedChanged += RdLimitAmount_CheckedChanged;
            // 
            // lblShortLimit
            // 
            lblShortLimit.AutoSize = true;
            lblShortLimit.BackColor = System.Drawing.Color.Transparent;
            lblShortLimit.Location = new System.Drawing.Point(18, 21);
            lblShortLimit.MaximumSize = new System.Drawing.Size(220, 0);
            lblShortLimit.MinimumSize = new System.Drawing.Size(125, 0);
            lblShortLimit.Name = "lblShortLimit";
            lblShortLimit.Size = new System.Drawing.Size(219, 39);
            lblShortLimit.TabIndex = 0;
            lblShortLimit.Text = AppResource.LBL_OVER_SHORT_AMT;
            // 
            // rdNoLimit
            // 
            rdNoLimit.AutoSize = true;
            rdNoLimit.Location = new System.Drawing.Point(21, 78);
            rdNoLimit.Name = "rdNoLimit";
            rdNoLimit.Size = new System.Drawing.Size(63, 17);
            rdNoLimit.TabIndex = 7;
            rdNoLimit.Text = AppResource.RD_NO_LIMIT;
            rdNoLimit.UseVisualStyleBackColor = true;
            // Set before the handler below is attached, so this default does not fire
            // RdNoLimit_CheckedChanged or set the flag, and both editors keep their default
            // enabled state until OverShortLimitType is set or a radio is toggled.
            rdNoLimit.Checked = true;
            rdNoLimit.CheckedChanged += RdNoLimit_CheckedChanged;

            // 
            // lblCode
            // 
            lblCode.Location = new System.Drawing.Point(17, 175);
            lblCode.Name = "lblCode";
            lblCode.Size = new System.Drawing.Size(121, 23);
            lblCode.TabIndex = 0;
            lblCode.Text = AppResource.COL_CAP_CODE + ":";
            // 
            // txtCode
            // 
            txtCode.Location = new System.Drawing.Point(144, 175);
            // Caps the role code at 20 characters and the role name (below) at 50.
            txtCode.MaxLength = 20;
            txtCode.Name = "txtCode";
            txtCode.Size = new System.Drawing.Size(133, 21);
            txtCode.TabIndex = 1;
            // 
            // lblName
            // 
            lblName.Location = new System.Drawing.Point(17, 201);
            lblName.Name = "lblName";
            lblName.Size = new System.Drawing.Size(121, 23);
            lblName.TabIndex = 2;
            lblName.Text = AppResource.LBL_ROLE_NAME + ":";
            // 
            // txtName
            // 
            txtName.Location = new System.Drawing.Point(144, 201);
            txtName.MaxLength = 50;
            txtName.Name = "txtName";
            txtName.Size = new System.Drawing.Size(242, 21);
            txtName.TabIndex = 3;
            // 
            // frmUserRoles
            // 
            _form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            _form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            _form.ClientSize = new System.Drawing.Size(653, 457);
            _form.Controls.Add(txtName);
            _form.Controls.Add(lblName);
            _form.Controls.Add(txtCode);
            _form.Controls.Add(lblCode);
            _form.Controls.Add(ultraGroupBox2);
            _form.Controls.Add(ultraGroupBox1);
            _form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            _form.Icon = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.POS_Roles_2_161;
            _form.Name = "frmUserRoles";
            _form.Text = AppResource.LBL_USER_ROLES;
            // Starts the controller's InitializeAsync each time the form loads; see _form_Load.
            _form.Load += _form_Load;
            // Each SetChildIndex(…, 0) moves that control to the front, so after the six calls
            // txtName is frontmost and ultraGroupBox1 is furthest back of these controls.
            _form.Controls.SetChildIndex(ultraGroupBox1, 0);
            _form.Controls.SetChildIndex(ultraGroupBox2, 0);
            _form.Controls.SetChildIndex(lblCode, 0);
            _form.Controls.SetChildIndex(txtCode, 0);
            _form.Controls.SetChildIndex(lblName, 0);
            _form.Controls.SetChildIndex(txtName, 0);
            ((System.ComponentModel.ISupportInitialize)_cardViewManager.ToolBar).EndInit();
            ((System.ComponentModel.ISupportInitialize)ultraGroupBox1).EndInit();
            // The group boxes resume layout before the form does, so their children are placed
            // before the form's final layout pass.
            ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)ultraGridSecurity).EndInit();
            ((System.ComponentModel.ISupportInitialize)ultraGroupBox2).EndInit();
            ultraGroupBox2.ResumeLayout(false);
            ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)txtLimitPercent).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtLimitAmount).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtCode).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtName).EndInit();
            // Closes the SuspendLayout from the start of the method; PerformLayout then applies
            // the positions and sizes set above.
            _form.ResumeLayout(false);
            _form.PerformLayout();
        }
    }
}
