/*
 * Builds the sales-tax detail form and exposes its editors to SalesTaxesDetailController through
 * explicit ISalesTaxModel members, so the controller reads and writes values without touching
 * controls. The designer partial's Initialize creates the controls and copies the configuration
 * and format settings. SetContext must run before the form loads, because OnFormLoadAsync and the
 * save handlers read _context. On load the controller fills the fields and the store groups are
 * set up. Toolbar clicks are then routed to the controller's save and navigation calls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;

using MELDADEX.APP.Forms;
using MELDADEX.APP.Forms.Helper;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces.Data.Configuration;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Helper;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Models.Item;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public partial class SalesTaxesDetailFormViewManager : IViewManager<SalesTaxesDetailForm>, ISalesTaxModel, IBaseToolbarViewModel, IBaseViewModel
    {
        /// <summary>
        /// Injected collaborators; the card view manager owns the ribbon toolbar and change
        /// tracking used by the toolbar handlers.
        /// </summary>
        private readonly SalesTaxesDetailController _controller;
        private readonly BaseCardViewManager _cardViewManager;
        private readonly ICentralConfigurationHolder _centralConfiguration;

        /// <summary>
        /// Assigned by Initialize; CloseView and the load handler depend on it having run first.
        /// </summary>
        private SalesTaxesDetailForm _form;
        private DetailContext _context;
        /// <summary>
        /// Read from configuration in Initialize; when true, the min and max amount editors, the
        /// minimum check, the partial-dollar check and the grid start disabled.
        /// </summary>
        private bool _useValueTax;

        /// <summary>
        /// Set in Initialize: _currencyFormat is "c" followed by the decimal digit count (for
        /// example "c2" for 2 digits), and it is used by the currency editors and the grid columns.
        /// </summary>
        private string _currencyFormat;
        private string _percentageFormat;

        public SalesTaxesDetailFormViewManager(BaseCardViewManager cardViewManager, SalesTaxesDetailController controller, ICentralConfigurationHolder centralConfigurationHolder)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
            _centralConfiguration = centralConfigurationHolder;
        }

        /// <summary>
        /// Getters convert editor values with Convert, so a null value reads as 0, an empty string
        /// or false rather than throwing.
        /// </summary>
        decimal ISalesTaxModel.FixedAmount
        {
            get { return Convert.ToDecimal(txtFixAmt.Value); }
            set { txtFixAmt.Value = value; }
        }

        string ISalesTaxModel.Description
        {
            get { return Convert.ToString(txtDescription.Value); }
            set { txtDescription.Value = value; }
        }

        double ISalesTaxModel.Percentage
        {
            get { return Convert.ToDouble(txtRate.Value); }
            set { txtRate.Value = value; }
        }

        bool ISalesTaxModel.UsePartialDollar
        {
            get { return Convert.ToBoolean(chkPartialDollar.Checked); }
            // The grid's Enabled state follows the value here, as it does in
            // ChkPartialDollar_CheckedChanged.
            set
            {
                chkPartialDollar.Checked = value;
                grdPartial.Enabled = value;
            }
        }

        decimal ISalesTaxModel.ItemMaximum
        {
            get { return Convert.ToDecimal(txtMaxAmt.Value); }
            set { txtMaxAmt.Value = value; }
        }

        bool ISalesTaxModel.IncludePreviousTax
        {
            get { return Convert.ToBoolean(chkPrevious.Checked); }
            set { chkPrevious.Checked = value; }
        }

        string ISalesTaxModel.Code
        {
            get { return Convert.ToString(txtCode.Value); }
            set { txtCode.Value = value; }
        }

        decimal ISalesTaxModel.ItemMinimum
        {
            get { return Convert.ToDecimal(txtMinAmt.Value); }
            set { txtMinAmt.Value = value; }
        }

        bool ISalesTaxModel.ApplyOverMinimum
        {
            get { return Convert.ToBoolean(chkMinAmt.Checked); }
            set { chkMinAmt.Checked = value; }
        }

        /// <summary>
        /// Enables or disables every editor at once through their shared panel.
        /// </summary>
        bool ISalesTaxModel.IsEnable
        {
            get { return panel1.Enabled; }
            set { panel1.Enabled = value; }
        }

        /// <summary>
        /// The getter casts DataSource back to the list, giving null when nothing is bound.
        /// </summary>
        System.Collections.Generic.List<PartialTaxTable> ISalesTaxModel._PartialTaxTable
        {
            get { return (System.Collections.Generic.List<PartialTaxTable>)grdPartial.DataSource; }
            // The setter binds the list, then lays out band 0 so that only the SalesTax and
            // UpperBracket columns stay visible.
            set
            {
                grdPartial.DataSource = value;
                grdPartial.Refresh();
                grdPartial.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
                grdPartial.DisplayLayout.ViewStyleBand = ViewStyleBand.Vertical;

                foreach (UltraGridColumn column in grdPartial.DisplayLayout.Bands[0].Columns)
                {
                    switch (column.Key)
                    {
                        case "SalesTax":
                            column.Header.Caption = AppResource.MERCH_SALES_TAXES;
                            // At the designer width of 404, 0.40 gives 161.6, which
                            // Convert.ToInt32 rounds to 162; UpperBracket's 0.55 gives 222.2,
                            // which rounds to 222.
                            column.Width = Convert.ToInt32(grdPartial.Width * 0.40);
                            // SalesTax is shown grey and cannot be edited; the user enters only
                            // the upper bracket values.
                            column.CellActivation = Activation.Disabled;
                            column.CellAppearance.BackColor = Color.LightGray;
                            column.Format = _currencyFormat;
                            column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                            break;
                        case "UpperBracket":
                            column.Width = Convert.ToInt32(grdPartial.Width * 0.55);
                            column.Format = _currencyFormat;
                            column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                            column.Style = ColumnStyle.Currency;
                            column.Header.Caption = AppResource.COL_UPPER_BRACKET;
                            column.PromptChar = ' ';
                            break;
                        default:
                            column.Hidden = true;
                            break;
                    }
                }
            }
        }

        public void CloseView()
        {
            _form.Close();
        }

        /// <summary>
        /// Returns this so the call can be chained before the form is shown.
        /// </summary>
        public SalesTaxesDetailFormViewManager SetContext(DetailContext context)
        {
            _context = context;
            return this;
        }

        public void SetGroupVisibility(string groupKey, bool isVisible)
        {
            // The group is looked up only in the first ribbon tab.
            _cardViewManager.ToolBar.Ribbon.NonInheritedRibbonTabs[0].Groups[groupKey].Visible = isVisible;
        }

        public void SetIconVisibility(string iconKey, bool isVisible)
        {
            _cardViewManager.ToolBar.Tools[iconKey].SharedPropsInternal.Visible = isVisible;
        }

        public void SetIconEnable(string iconKey, bool isEnable)
        {
            _cardViewManager.ToolBar.Tools[iconKey].SharedPropsInternal.Enabled = isEnable;
        }

        /// <summary>
        /// The three save keys share TrySaveOrGetErrorMessageAsync, which returns null on success
        /// and an error message otherwise; they differ only in what follows a success.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "SAVE1":
                    var message1 = await _controller.TrySaveOrGetErrorMessageAsync();
                    if (message1 != null)
                    {
                        // On failure the save buttons are refreshed before the error box is shown,
                        // and the form stays open.
                        _cardViewManager.changeTracking.RefreshSaveButtons();
                        MessageBox.Show(message1, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else _form.Close();
                    break;

                case "SAVE2":
                    var message2 = await _controller.TrySaveOrGetErrorMessageAsync();
                    if (message2 != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, true);
                        MessageBox.Show(message2, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // Clears the change cache and reloads the controller with ID 0 in the same
                        // shared context object.
                        _cardViewManager.changeTracking.ResetCache();
                        _context.ID = 0;
                        await _controller.InitializeAsync(this, _context);
                    }
                    break;

                case "SAVE3":
                    var message3 = await _controller.TrySaveOrGetErrorMessageAsync();
                    if (message3 != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons();
                        MessageBox.Show(message3, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // Reloads the same context, keeping the current ID after the save.
                        _cardViewManager.changeTracking.ResetCache();
                        await _controller.InitializeAsync(this, _context);
                    }
                    break;

                // Refresh and the navigation keys delegate to the controller; any other key is
                // ignored.
                case "Refresh":
                    await _controller.RefreshDataAsync();
                    break;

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

        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            // The controller must fill the fields first, because the title below reads
            // txtDescription and txtCode.
            await _controller.InitializeAsync(this, _context);
            await _cardViewManager.InitialiseStoreGroupsAsync(_controller, _context.ID, "Tax", "ID");

            if (!_context.IsNew)
            {
                // For example, description "State" and code "ST" append ": State - ST" to the
                // resource title.
                _form.Text += string.Format(": {0} - {1}", txtDescription.Value, txtCode.Value);
            }
            else
            {
                _form.Text += ": NEW";
            }
        }
        private void ChkPartialDollar_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the grid's enabled state in step with the partial-dollar check box.
            grdPartial.Enabled = chkPartialDollar.Checked;
        }
    }
}
