/*
 * Builds and drives the item-tax detail card. Initialize creates every control in code and wires
 * the toolbar, combo, checkbox and form Load events, and the card fills in when Load fires. On
 * load the sales taxes are fetched once and bound to ten combo boxes. The controller is then
 * initialised with this instance, and the shared card view manager sets up store groups. The
 * IItemTaxModel properties translate between plain values and control state, and toolbar clicks
 * route to the controller for saving, reloading and record navigation. Initialize must run first,
 * and SetContext before the form loads, because the load handler reads the stored context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models.Item;
using MELDADEX.RMSPOP.Forms;
using MELDADEX.APP.Forms.Helper;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// The controller receives this instance in InitializeAsync, so the Description, Code, Options,
    /// TaxIDnn and ShowOnReceiptnn properties below are how the card is read and written as plain
    /// values rather than as controls.
    /// </summary>
    public class ItemTaxesDetailFormViewManager :  IViewManager<ItemTaxesDetailForm>, IItemTaxModel
    {
        // all dropdown boxes should populate the list of sales taxes
        private IEnumerable<SalesTaxModel> _salesTax;
        
        /// <summary>
        /// Source of the sales-tax list and of every load, save, refresh and navigation action;
        /// both the Load handler and the toolbar handler go through it.
        /// </summary>
        private readonly ItemTaxesDetailController _controller;
        /// <summary>
        /// Owns the ribbon toolbar and the change tracking. Initialize hands it the form before
        /// anything else, so its ToolBar exists by the time this class configures it and subscribes
        /// to ToolClick.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;

        /// <summary>
        /// Set by Initialize; CloseView, the Load handler and the toolbar handler all use it, so
        /// they assume Initialize has already run.
        /// </summary>
        private ItemTaxesDetailForm _form;
        /// <summary>
        /// Set by SetContext and read on load and by the save actions; Save and New writes 0 into
        /// its ID before re-initialising the controller.
        /// </summary>
        private DetailContext _context;
        /// <summary>
        /// The control fields from here on are created in Initialize, so they stay null until it
        /// runs, and every view property of this class depends on that.
        /// </summary>
        private UltraTabControl ultraTabControl1;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl1;
        private UltraPanel ultraPanel2;
        private UltraPanel ultraPanel1;
        private UltraGroupBox ultraGroupBox1;
        private UltraCheckEditor chkTax10;
        private UltraCheckEditor chkTax9;
        private UltraCheckEditor chkTax8;
        private UltraCheckEditor chkTax7;
        private UltraCheckEditor chkTax6;
        private UltraCheckEditor chkTax5;
        private UltraCheckEditor chkTax4;
        private UltraCheckEditor chkTax3;
        private UltraCheckEditor chkTax2;
        private UltraCheckEditor chkTax1;
        private UltraComboEditor cmbTax10;
        private UltraComboEditor cmbTax9;
        private UltraComboEditor cmbTax8;
        private UltraComboEditor cmbTax7;
        private UltraComboEditor cmbTax6;
        private UltraComboEditor cmbTax5;
        private UltraComboEditor cmbTax4;
        private UltraComboEditor cmbTax3;
        private UltraComboEditor cmbTax2;
        private UltraComboEditor cmbTax1;
        private UltraLabel lblTax10;
        private UltraLabel lblTax9;
        private UltraLabel lblTax8;
        private UltraLabel lblTax7;
        private UltraLabel lblTax6;
        private UltraLabel lblTax5;
        private UltraLabel lblTax4;
        private UltraLabel lblTax3;
        private UltraLabel lblTax2;
        private UltraLabel lblTax1;
        private UltraLabel ultraLabel3;
        private UltraLabel ultraLabel2;
        private UltraLabel ultraLabel4;
        private UltraCheckEditor chkPrice;
        private UltraCheckEditor chkCost;
        private UltraCheckEditor chkWeight;
        private UltraTextEditor txtCode;
        private UltraTextEditor txtDescription;
        private UltraLabel lblDescription;
        private UltraLabel lblCode;

        /// <summary>
        /// Only stores the two collaborators. No control exists yet, so none of the view properties
        /// can be used until Initialize has been called.
        /// </summary>
        public ItemTaxesDetailFormViewManager(BaseCardViewManager cardViewManager, ItemTaxesDetailController controller) {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        /// <summary>
        /// Maps to txtDescription, whose typed input Initialize caps at 20 characters; the getter
        /// converts the editor's Value to a string.
        /// </summary>
        public string Description
        {
            get => Convert.ToString(this.txtDescription.Value);
            set => this.txtDescription.Value = value;
        }

        /// <summary>
        /// Packs the three mutually exclusive computation checkboxes into one int. The getter
        /// returns a single flag chosen by GetItemTaxOption, and the setter decodes flags with
        /// HasFlag, so Options = (int)enumItemTaxOption.Cost checks chkCost and clears chkPrice and
        /// chkWeight.
        /// </summary>
        public int Options {
            get => GetItemTaxOption();
            set {
                // The int is cast straight to the flags enum; any bits other than Price, Cost and
                // Weight are ignored because only those three are tested below.
                enumItemTaxOption selectedOption = (enumItemTaxOption)value;
                // A value carrying several flags would check more than one box here. When these
                // assignments raise Checkbox_CheckedChanged, it unchecks the other two, so the
                // last flagged box in the order Price, Cost, Weight is the one left checked.
                this.chkPrice.Checked = selectedOption.HasFlag(enumItemTaxOption.Price);
                this.chkCost.Checked = selectedOption.HasFlag(enumItemTaxOption.Cost);
                this.chkWeight.Checked = selectedOption.HasFlag(enumItemTaxOption.Weight);
            }
        }

        #region Tax 01
        /// <summary>
        /// First of ten identical tax slots. The value is the ID of the sales tax chosen in
        /// cmbTax1, and the matching receipt box chkTax1 is only usable when that choice is not the
        /// first list entry.
        /// </summary>
        public int TaxID01
        {
            // Reads 0 when nothing is selected, because SelectedItem is null when SelectedIndex is
            // -1 and Convert.ToInt32 turns null into 0.
            // FillCombo puts every combo on index 0, so a slot only loses its selection through a
            // setter given an unknown ID.
            get => Convert.ToInt32(this.cmbTax1.SelectedItem?.DataValue);
            // Looks the ID up among the combo's items. For items with IDs 2, 4 and 9, writing 9
            // selects index 2 and enables chkTax1, while writing 2 selects index 0 and disables
            // it.
            set
            {
                // An ID missing from the list gives -1, which leaves the combo with no selection;
                // since -1 is not 0, the receipt box is then left enabled.
                this.cmbTax1.SelectedIndex = GetCmbIndex(this.cmbTax1, value);
                // Only the enabled state is set here. Clearing the checkbox when the index is 0 is
                // done by CmbTax1_ValueChanged when the selection change raises it.
                this.chkTax1.Enabled = this.cmbTax1.SelectedIndex == 0 ? false : true;
            }
        }
        /// <summary>
        /// Plain pass-through to chkTax1's checked state. Unlike the combo handler, it does not
        /// consult cmbTax1, so the value written stands whichever tax is selected.
        /// </summary>
        public bool ShowOnReceipt01
        {
            get => this.chkTax1.Checked;
            set => this.chkTax1.Checked = value;
        }
        #endregion

        #region Tax 02
        /// <summary>
        /// Second slot, with the same contract as TaxID01 over cmbTax2 and chkTax2; a combo with no
        /// selected item reads back as 0.
        /// </summary>
        public int TaxID02
        {
            get => Convert.ToInt32(this.cmbTax2.SelectedItem?.DataValue);
            set
            {
                // When the ID is found at index 0, this disables chkTax2, but its checked state is
                // left to CmbTax2_ValueChanged.
                this.cmbTax2.SelectedIndex = GetCmbIndex(this.cmbTax2, value);
                this.chkTax2.Enabled = this.cmbTax2.SelectedIndex == 0 ? false : true;
            }
        }
        /// <summary>
        /// The getter returns false once the slot has been moved back to index 0 through the combo,
        /// because the ValueChanged handler clears the box as it disables it.
        /// </summary>
        public bool ShowOnReceipt02
        {
            get => this.chkTax2.Checked;
            set => this.chkTax2.Checked = value;
        }
        #endregion

        #region Tax 03
        /// <summary>
        /// Third slot, in the row at y 105. The getter converts the selected item's DataValue,
        /// which FillCombo binds to the sales tax ID property.
        /// </summary>
        public int TaxID03
        {
            get => Convert.ToInt32(this.cmbTax3.SelectedItem?.DataValue);
            set
            {
                this.cmbTax3.SelectedIndex = GetCmbIndex(this.cmbTax3, value);
                this.chkTax3.Enabled = this.cmbTax3.SelectedIndex == 0 ? false : true;
            }
        }
        public bool ShowOnReceipt03
        {
            get => this.chkTax3.Checked;
            set => this.chkTax3.Checked = value;
        }
        #endregion

        #region Tax 04
        /// <summary>
        /// Fourth slot. GetCmbIndex returns the first match, so if two list entries share an ID,
        /// this setter selects the earlier one.
        /// </summary>
        public int TaxID04
        {
            get => Convert.ToInt32(this.cmbTax4.SelectedItem?.DataValue);
            set
            {
                this.cmbTax4.SelectedIndex = GetCmbIndex(this.cmbTax4, value);
                this.chkTax4.Enabled = this.cmbTax4.SelectedIndex == 0 ? false : true;
            }
        }
        public bool ShowOnReceipt04
        {
            get => this.chkTax4.Checked;
            set => this.chkTax4.Checked = value;
        }
        #endregion

        #region Tax 05
        /// <summary>
        /// Fifth slot, in the row at y 161. An unknown ID yields index -1 and leaves chkTax5
        /// enabled.
        /// </summary>
        public int TaxID05
        {
            get => Convert.ToInt32(this.cmbTax5.SelectedItem?.DataValue);
            set
            {
                this.cmbTax5.SelectedIndex = GetCmbIndex(this.cmbTax5, value);
                this.chkTax5.Enabled = this.cmbTax5.SelectedIndex == 0 ? false : true;
            }
        }
        public bool ShowOnReceipt05
        {
            get => this.chkTax5.Checked;
            set => this.chkTax5.Checked = value;
        }
        #endregion

        #region Tax 06
        /// <summary>
        /// Sixth slot; its combo takes tab index 10 and its receipt box tab index 11.
        /// </summary>
        public int TaxID06
        {
            get => Convert.ToInt32(this.cmbTax6.SelectedItem?.DataValue);
            set
            {
                this.cmbTax6.SelectedIndex = GetCmbIndex(this.cmbTax6, value);
                this.chkTax6.Enabled = this.cmbTax6.SelectedIndex == 0 ? false : true;
            }
        }
        public bool ShowOnReceipt06
        {
            get => this.chkTax6.Checked;
            set => this.chkTax6.Checked = value;
        }
        #endregion

        #region Tax 07
        /// <summary>
        /// Seventh slot, with the same lookup and enable rule, over cmbTax7 and chkTax7.
        /// </summary>
        public int TaxID07
        {
            get => Convert.ToInt32(this.cmbTax7.SelectedItem?.DataValue);
            set
            {
                this.cmbTax7.SelectedIndex = GetCmbIndex(this.cmbTax7, value);
                this.chkTax7.Enabled = this.cmbTax7.SelectedIndex == 0 ? false : true;
            }
        }
        public bool ShowOnReceipt07
        {
            get => this.chkTax7.Checked;
            set => this.chkTax7.Checked = value;
        }
        #endregion

        #region Tax 08
        /// <summary>
        /// Eighth slot, in the row at y 245, which is 49 + 7 × 28.
        /// </summary>
        public int TaxID08
        {
            get => Convert.ToInt32(this.cmbTax8.SelectedItem?.DataValue);
            set
            {
                this.cmbTax8.SelectedIndex = GetCmbIndex(this.cmbTax8, value);
                this.chkTax8.Enabled = this.cmbTax8.SelectedIndex == 0 ? false : true;
            }
        }
        public bool ShowOnReceipt08
        {
            get => this.chkTax8.Checked;
            set => this.chkTax8.Checked = value;
        }
        #endregion

        #region Tax 09
        /// <summary>
        /// Ninth slot, over cmbTax9 and chkTax9.
        /// </summary>
        public int TaxID09
        {
            get => Convert.ToInt32(this.cmbTax9.SelectedItem?.DataValue);
            set
            {
                this.cmbTax9.SelectedIndex = GetCmbIndex(this.cmbTax9, value);
                this.chkTax9.Enabled = this.cmbTax9.SelectedIndex == 0 ? false : true;
            }
        }
        public bool ShowOnReceipt09
        {
            get => this.chkTax9.Checked;
            set => this.chkTax9.Checked = value;
        }
        #endregion

        #region Tax 10
        /// <summary>
        /// Tenth and last slot, in the bottom row at y 301; its receipt box has the highest tab
        /// index, 19.
        /// </summary>
        public int TaxID10
        {
            get => Convert.ToInt32(this.cmbTax10.SelectedItem?.DataValue);
            set
            {
                this.cmbTax10.SelectedIndex = GetCmbIndex(this.cmbTax10, value);
                this.chkTax10.Enabled = this.cmbTax10.SelectedIndex == 0 ? false : true;
            }
        }

        public bool ShowOnReceipt10
        {
            get => this.chkTax10.Checked;
            set => this.chkTax10.Checked = value;
        }
        #endregion

        /// <summary>
        /// Same string mapping as Description, over txtCode, whose typed input Initialize caps at
        /// 17 characters.
        /// </summary>
        public string Code
        {
            get => Convert.ToString(this.txtCode.Value);
            set => this.txtCode.Value = value;
        }

        /// <summary>
        /// Linear search for the first item whose DataValue, converted to int, equals ID; it
        /// returns -1 when nothing matches or the combo has no items. For example, DataValues 3, 5,
        /// 5 with ID 5 give 1. Convert.ToInt32 turns a null DataValue into 0, so such an item
        /// matches ID 0.
        /// </summary>
        public int GetCmbIndex(UltraComboEditor cmb, int ID)
        {
            int retIndex = -1;
            for (int index = 0; index < cmb.Items.Count; index++)
            {
                if (Convert.ToInt32(cmb.Items[index].DataValue).Equals(ID))
                {
                    retIndex = index;
                    // Stopping at the first hit means duplicate IDs always resolve to the lowest
                    // index.
                    break;
                }
            }

            return retIndex;
        }
        /// <summary>
        /// Stores the context and returns this for chaining. It must be called before the form's
        /// Load event, because OnFormLoadAsync dereferences _context for ID and IsNew.
        /// </summary>
        public ItemTaxesDetailFormViewManager SetContext(DetailContext context)
        {
            this._context = context;
            return this;
        }

        public void CloseView()
        {
            // Closes the form that Initialize stored.
            _form.Close();
        }

        public void SetGroupVisibility(string groupKey, bool isVisible)
        {
            // Shows or hides a ribbon group, looked up by key, on the first non-inherited ribbon
            // tab of the card view manager's toolbar; groupKey must name a group on that tab.
            _cardViewManager.ToolBar.Ribbon.NonInheritedRibbonTabs[0].Groups[groupKey].Visible = isVisible;
        }

        public void SetIconVisibility(string iconKey, bool isVisible)
        {
            // Goes through SharedPropsInternal, the properties shared by all instances of the tool
            // with this key, so every placement of the tool changes together.
            _cardViewManager.ToolBar.Tools[iconKey].SharedPropsInternal.Visible = isVisible;
        }

        public void SetIconEnable(string iconKey, bool isEnable)
        {
            // Same shared-properties route as SetIconVisibility, but toggling Enabled instead of
            // Visible.
            _cardViewManager.ToolBar.Tools[iconKey].SharedPropsInternal.Enabled = isEnable;
        }

        public bool ComputeTaxOnPriceMinusCost { get; set; }

        public float TotalTaxPercentage { get; set; }

        /// <summary>
        /// Load handler wired in Initialize. Being async void, it returns to the message loop at
        /// the first await, and the steps finish later in order. Sales taxes are loaded first
        /// because the TaxIDnn setters can only find an ID among items already in the combos. The
        /// controller is then initialised with this instance, and store groups are set up for the
        /// record's ID under the ItemTax key. The title is built last, so it shows the loaded
        /// values.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            await GetSalesTaxAsync();

            // Runs only after the combos are filled; a TaxIDnn write made against empty combos
            // would find no index and leave the slot unselected.
            await _controller.InitializeAsync(this, _context);
            // Reads _context.ID after InitializeAsync has completed; the two string arguments are
            // passed through unchanged.
            await _cardViewManager.InitialiseStoreGroupsAsync(_controller, _context.ID, "ItemTax", "ID");
            // Existing records get the description and code appended to the base title set in
            // Initialize, giving Item Tax: followed by description, a dash and code; new records
            // get the localized new label instead.
            if (!_context.IsNew)
                _form.Text += $": {this.txtDescription.Value} - {this.txtCode.Value}";
            else
                _form.Text += $": {AppResource.LBL_NEW}";
        }

        /// <summary>
        /// Keeps chkTax10 in step with cmbTax10. Index 0 disables it and clears it, while any other
        /// index, including -1 for no selection, enables it without changing its checked state.
        /// </summary>
        private void CmbTax10_ValueChanged(object sender, EventArgs e)
        {
            this.chkTax10.Enabled = Convert.ToInt32(this.cmbTax10.SelectedIndex) == 0 ? false : true;
            // Clearing as well as disabling means no receipt flag survives on a slot that has been
            // set back to the first entry.
            if (this.chkTax10.Enabled == false)
                this.chkTax10.Checked = false;
        }

        /// <summary>
        /// Same rule as CmbTax10_ValueChanged, applied to the ninth row.
        /// </summary>
        private void CmbTax9_ValueChanged(object sender, EventArgs e)
        {
            this.chkTax9.Enabled = Convert.ToInt32(this.cmbTax9.SelectedIndex) == 0 ? false : true;
            if (this.chkTax9.Enabled == false)
                this.chkTax9.Checked = false;
        }

        private void CmbTax8_ValueChanged(object sender, EventArgs e)
        {
            this.chkTax8.Enabled = Convert.ToInt32(this.cmbTax8.SelectedIndex) == 0 ? false : true;
            if (this.chkTax8.Enabled == false)
                this.chkTax8.Checked = false;
        }

        private void CmbTax7_ValueChanged(object sender, EventArgs e)
        {
            this.chkTax7.Enabled = Convert.ToInt32(this.cmbTax7.SelectedIndex) == 0 ? false : true;
            if (this.chkTax7.Enabled == false)
                this.chkTax7.Checked = false;
        }

        private void CmbTax6_ValueChanged(object sender, EventArgs e)
        {
            this.chkTax6.Enabled = Convert.ToInt32(this.cmbTax6.SelectedIndex) == 0 ? false : true;
            if(this.chkTax6.Enabled == false)
                this.chkTax6.Checked = false;
        }

        /// <summary>
        /// Fifth row: moving cmbTax5 back to index 0 both disables and unchecks chkTax5.
        /// </summary>
        private void CmbTax5_ValueChanged(object sender, EventArgs e)
        {
            this.chkTax5.Enabled = Convert.ToInt32(this.cmbTax5.SelectedIndex) == 0 ? false : true;
            if (this.chkTax5.Enabled == false)
                this.chkTax5.Checked = false;
        }

        private void CmbTax4_ValueChanged(object sender, EventArgs e)
        {
            this.chkTax4.Enabled = Convert.ToInt32(this.cmbTax4.SelectedIndex) == 0 ? false : true;
            if (this.chkTax4.Enabled == false)
                this.chkTax4.Checked = false;
        }

        private void CmbTax3_ValueChanged(object sender, EventArgs e)
        {
            this.chkTax3.Enabled = Convert.ToInt32(this.cmbTax3.SelectedIndex) == 0 ? false : true;
            if (this.chkTax3.Enabled == false)
                this.chkTax3.Checked = false;
        }

        private void CmbTax2_ValueChanged(object sender, EventArgs e)
        {
            this.chkTax2.Enabled = Convert.ToInt32(this.cmbTax2.SelectedIndex) == 0 ? false : true;
            if (this.chkTax2.Enabled == false)
                this.chkTax2.Checked = false;
        }

        /// <summary>
        /// First row. Together with the TaxID01 setter, it means a slot on index 0 never reports
        /// ShowOnReceipt01 as true after a selection change, while any real choice lets the user
        /// tick the box.
        /// </summary>
        private void CmbTax1_ValueChanged(object sender, EventArgs e)
        {
            this.chkTax1.Enabled = Convert.ToInt32(this.cmbTax1.SelectedIndex) == 0 ? false : true;
            if (this.chkTax1.Enabled == false)
                this.chkTax1.Checked = false;
        }

        /// <summary>
        /// Get existing sales taxes and populate the combo boxes
        /// </summary>
        /// <returns></returns>
        public async Task GetSalesTaxAsync()
        {
            // One fetch feeds all ten combos. Each is bound to the same _salesTax sequence, so
            // every slot offers the same list in the same order, and index 0 is the same sales tax
            // in every slot.
            _salesTax = await _controller.GetSalesTaxes();
            FillCombo(cmbTax1);
            FillCombo(cmbTax2);
            FillCombo(cmbTax3);
            FillCombo(cmbTax4);
            FillCombo(cmbTax5);
            FillCombo(cmbTax6);
            FillCombo(cmbTax7);
            FillCombo(cmbTax8);
            FillCombo(cmbTax9);
            FillCombo(cmbTax10);
            // Disables the ten receipt boxes directly after binding, so they start disabled even
            // if setting SelectedIndex in FillCombo raised no ValueChanged.
            DisableCheckBox();
        }
        #region functions
        /// <summary>
        /// Supplementary function of GetSalesTaxAsync()
        /// </summary>
        /// <param name="cmb"></param>
        public void FillCombo(UltraComboEditor cmb)
        {
            // Items display the Description property and carry the ID property as DataValue, which
            // is what the TaxIDnn getters and GetCmbIndex read back.
            cmb.DataSource = _salesTax;
            cmb.DisplayMember = "Description";
            cmb.ValueMember = "ID";
            // Every slot starts on index 0, the position in which the ValueChanged handlers treat
            // the row as having no receipt option.
            cmb.SelectedIndex = 0;
        }
        /// <summary>
        /// Supplementary function of GetSalesTaxAsync()
        /// This function is to DISABLE all tax checkboxes
        /// </summary>
        private void DisableCheckBox()
        {
            // Only direct children of ultraGroupBox1 are visited, and the receipt boxes are picked
            // out by the Name strings assigned in Initialize; a chkTaxN renamed there would no
            // longer be matched here.
            foreach (Control txtBox in ultraGroupBox1.Controls)
            {
                if (txtBox.Name == "chkTax1" || txtBox.Name == "chkTax2" || txtBox.Name == "chkTax3" || txtBox.Name == "chkTax4"
                    || txtBox.Name == "chkTax5" || txtBox.Name == "chkTax6" || txtBox.Name == "chkTax7" || txtBox.Name == "chkTax8"
                    || txtBox.Name == "chkTax9" || txtBox.Name == "chkTax10")
                {
                    txtBox.Enabled = false;
                }
            }
        }
        #endregion
        /// <summary>
        /// Dispatches ribbon tool clicks by key, and keys not listed fall through the switch with
        /// no effect. A save result of null is treated as success; any other result is the error
        /// text, shown in a modal error box titled with the central resource label.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            string errorMesssage;
            switch (e.Tool.Key)
            {
                #region Save and Close
                // Save and Close: on success the form closes. On failure the save buttons are
                // refreshed from change tracking, and the card stays open with its edits.
                case "SAVE1":
                    if ((errorMesssage = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        // The buttons are refreshed before MessageBox.Show, which blocks until the
                        // user dismisses the error.
                        _cardViewManager.changeTracking.RefreshSaveButtons();
                        MessageBox.Show(errorMesssage, MELDADEX.APP.Resources.CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                        _form.Close();
                    break;
                #endregion

                #region Save and New
                // Save and New: after a successful save the form is reused for another record
                // instead of being closed.
                case "SAVE2":
                    if ((errorMesssage = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        // The save buttons stay enabled, so the user can correct the card and save again.
                        _cardViewManager.changeTracking.RefreshSaveButtons(explicitValue: true);
                        MessageBox.Show(errorMesssage, MELDADEX.APP.Resources.CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // The change cache is reset before re-initialising, so tracking starts
                        // over before the controller loads into the card again.
                        _cardViewManager.changeTracking.ResetCache();
                        // ID 0 is handed to InitializeAsync in place of the saved record's ID.
                        // IsNew is not touched here, and the window title keeps the text built on
                        // load.
                        _context.ID = 0;
                        await _controller.InitializeAsync(this, _context);
                    }
                    break;
                #endregion

                #region Save and Keep Changes
                // Save and Keep: on success the cache is reset and the controller is
                // re-initialised with the unchanged context, so the saved record's ID is loaded
                // into the card again.
                case "SAVE3":
                    if ((errorMesssage = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons();
                        MessageBox.Show(errorMesssage, MELDADEX.APP.Resources.CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        _cardViewManager.changeTracking.ResetCache();
                        await _controller.InitializeAsync(this, _context);
                    };
                    break;
                #endregion

                #region Refresh
                // Refresh and the four navigation keys go straight to the controller; this class
                // neither resets change tracking nor rebuilds the title for them.
                case "Refresh":
                    await _controller.RefreshDataAsync();
                    break;
                #endregion

                #region Previous
                case "PREV":
                    await _controller.PrevAsync();
                    break;
                #endregion

                #region Next
                case "NEXT":
                    await _controller.NextAsync();
                    break;
                #endregion

                #region First
                case "FIRST":
                    await _controller.FirstAsync();
                    break;
                #endregion

                #region Last
                case "LAST":
                    await _controller.LastAsync();
                    break;
                    #endregion
            }
        }

        /// <summary>
        /// Returns a single flag, although the type is a flags enum. The boxes are tested in the
        /// order Price, Cost, Weight and the first checked one wins, so with chkCost and chkWeight
        /// both checked the result is Cost; with none checked it returns NONE.
        /// </summary>
        private int GetItemTaxOption()
        {
            if (this.chkPrice.Checked)
                return ((int)enumItemTaxOption.Price);
            if (this.chkCost.Checked)
                return ((int)enumItemTaxOption.Cost);
            if (this.chkWeight.Checked)
                return ((int)enumItemTaxOption.Weight);

            return ((int)enumItemTaxOption.NONE);
        }

        /// <summary>
        /// Shared CheckedChanged handler for chkPrice, chkCost and chkWeight that keeps at most one
        /// of them checked. It acts only when the sender became checked, so the unchecks it
        /// performs come back into this method with Checked false and stop there instead of
        /// looping. Unchecking the only checked box is allowed and leaves Options as NONE.
        /// </summary>
        private void Checkbox_CheckedChanged(object sender, EventArgs e)
        {
            // The cast holds because only those three UltraCheckEditors subscribe this handler in
            // Initialize.
            UltraCheckEditor  checkEditor =  (UltraCheckEditor)sender;
            if (checkEditor.Checked) 
            {
                // Switches on the Name strings set in Initialize; a box with any other name
                // reaches default and changes nothing.
                switch(checkEditor.Name)
                {
                    case "chkPrice":
                        this.chkCost.Checked = false;
                        this.chkWeight.Checked = false;
                        break;
                    case "chkCost":
                        this.chkPrice.Checked = false;
                        this.chkWeight.Checked = false;
                        break;
                    case "chkWeight":
                        this.chkPrice.Checked = false;
                        this.chkCost.Checked = false;
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Builds the whole card in code, in designer style. It creates every control, begins
        /// initialisation and suspends layout, then sets properties and wires events. Finally it
        /// ends initialisation and resumes layout in matching order. It must run before the form
        /// loads and before any view property is used, because every control field is created here.
        /// </summary>
        public void Initialize(ItemTaxesDetailForm form, IContainer container)
        {
            _form = form;
            // The card view manager is initialised with the form first because the ToolBar
            // configured below belongs to it.
            _cardViewManager.Initialize(form, container);

            #region Tab control Setup
            var ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            var ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            var appearance1 = new Infragistics.Win.Appearance();
            var appearance2 = new Infragistics.Win.Appearance();
            var appearance4 = new Infragistics.Win.Appearance();

            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraPanel2 = new Infragistics.Win.Misc.UltraPanel();
            this.ultraPanel1 = new Infragistics.Win.Misc.UltraPanel();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.chkTax10 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkTax9 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkTax8 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkTax7 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkTax6 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkTax5 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkTax4 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkTax3 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkTax2 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkTax1 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cmbTax10 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmbTax9 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmbTax8 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmbTax7 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmbTax6 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmbTax5 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmbTax4 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmbTax3 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmbTax2 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmbTax1 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblTax10 = new Infragistics.Win.Misc.UltraLabel();
            this.lblTax9 = new Infragistics.Win.Misc.UltraLabel();
            this.lblTax8 = new Infragistics.Win.Misc.UltraLabel();
            this.lblTax7 = new Infragistics.Win.Misc.UltraLabel();
            this.lblTax6 = new Infragistics.Win.Misc.UltraLabel();
            this.lblTax5 = new Infragistics.Win.Misc.UltraLabel();
            this.lblTax4 = new Infragistics.Win.Misc.UltraLabel();
            this.lblTax3 = new Infragistics.Win.Misc.UltraLabel();
            this.lblTax2 = new Infragistics.Win.Misc.UltraLabel();
            this.lblTax1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.chkPrice = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkCost = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkWeight = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.txtCode = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtDescription = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblDescription = new Infragistics.Win.Misc.UltraLabel();
            this.lblCode = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            this.ultraPanel2.SuspendLayout();
            this.ultraPanel1.ClientArea.SuspendLayout();
            this.ultraPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTax1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTax2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTax3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTax4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTax5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTax6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTax7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTax8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTax9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTax10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTax1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTax2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTax3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTax4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTax5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTax6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTax7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTax8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTax9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTax10)).BeginInit();
            this._form.SuspendLayout();
            // 
            // _cardViewManager.ToolBar
            // 
            this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            // The application menu's content area and its header both take the same icon file name
            // as their Appearance image.
            appearance2.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance2;
            appearance4.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance4;
            this._cardViewManager.ToolBar.Ribbon.Visible = true;
            // Customising, floating, hiding and docking to the bottom, left or right are all
            // turned off, so the user cannot rearrange the ribbon.
            this._cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;

            // Routes every ribbon tool click to OnToolBarToolClick, the one place in this class
            // where the save and navigation keys are handled.
            this._cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);

            this.ultraTabControl1.Location = new System.Drawing.Point(2, 152);
            this.ultraTabControl1.Name = "ultraTabControl1";
            // The shared-controls page is both added to Controls and assigned as
            // SharedControlsPage, the page whose controls appear on every tab.
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(373, 700);
            this.ultraTabControl1.TabIndex = 0;
            // Only ultraTab1 is added, so the card has a single tab, and its page holds
            // ultraPanel1.
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "ItemTaxes";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(369, 428);
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.ultraPanel1);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(369, 700);
            // 
            // ultraPanel2
            // 
            this.ultraPanel2.Location = new System.Drawing.Point(0, 0);
            this.ultraPanel2.Name = "ultraPanel2";
            this.ultraPanel2.Size = new System.Drawing.Size(369, 444);
            this.ultraPanel2.TabIndex = 0;

            // 
            // ultraPanel1
            // 
            // 
            // ultraPanel1.ClientArea
            // 
            this.ultraPanel1.ClientArea.Controls.Add(this.ultraGroupBox1);
            this.ultraPanel1.ClientArea.Controls.Add(this.chkPrice);
            this.ultraPanel1.ClientArea.Controls.Add(this.chkCost);
            this.ultraPanel1.ClientArea.Controls.Add(this.chkWeight);
            this.ultraPanel1.ClientArea.Controls.Add(this.txtCode);
            this.ultraPanel1.ClientArea.Controls.Add(this.txtDescription);
            this.ultraPanel1.ClientArea.Controls.Add(this.lblDescription);
            this.ultraPanel1.ClientArea.Controls.Add(this.lblCode);


            this.ultraPanel1.Location = new System.Drawing.Point(0, 0);
            this.ultraPanel1.Name = "ultraPanel1";
            this.ultraPanel1.Size = new System.Drawing.Size(368, 490);
            this.ultraPanel1.TabIndex = 0;
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.chkTax10);
            this.ultraGroupBox1.Controls.Add(this.chkTax9);
            this.ultraGroupBox1.Controls.Add(this.chkTax8);
            this.ultraGroupBox1.Controls.Add(this.chkTax7);
            this.ultraGroupBox1.Controls.Add(this.chkTax6);
            this.ultraGroupBox1.Controls.Add(this.chkTax5);
            this.ultraGroupBox1.Controls.Add(this.chkTax4);
            this.ultraGroupBox1.Controls.Add(this.chkTax3);
            this.ultraGroupBox1.Controls.Add(this.chkTax2);
            this.ultraGroupBox1.Controls.Add(this.chkTax1);
            this.ultraGroupBox1.Controls.Add(this.cmbTax10);
            this.ultraGroupBox1.Controls.Add(this.cmbTax9);
            this.ultraGroupBox1.Controls.Add(this.cmbTax8);
            this.ultraGroupBox1.Controls.Add(this.cmbTax7);
            this.ultraGroupBox1.Controls.Add(this.cmbTax6);
            this.ultraGroupBox1.Controls.Add(this.cmbTax5);
            this.ultraGroupBox1.Controls.Add(this.cmbTax4);
            this.ultraGroupBox1.Controls.Add(this.cmbTax3);
            this.ultraGroupBox1.Controls.Add(this.cmbTax2);
            this.ultraGroupBox1.Controls.Add(this.cmbTax1);
            this.ultraGroupBox1.Controls.Add(this.lblTax10);
            this.ultraGroupBox1.Controls.Add(this.lblTax9);
            this.ultraGroupBox1.Controls.Add(this.lblTax8);
            this.ultraGroupBox1.Controls.Add(this.lblTax7);
            this.ultraGroupBox1.Controls.Add(this.lblTax6);
            this.ultraGroupBox1.Controls.Add(this.lblTax5);
            this.ultraGroupBox1.Controls.Add(this.lblTax4);
            this.ultraGroupBox1.Controls.Add(this.lblTax3);
            this.ultraGroupBox1.Controls.Add(this.lblTax2);
            this.ultraGroupBox1.Controls.Add(this.lblTax1);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel3);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel2);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel4);


            // Placed at y 145, just below chkWeight at y 115, inside ultraPanel1's client area.
            this.ultraGroupBox1.Location = new System.Drawing.Point(6, 145);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(352, 333);
            this.ultraGroupBox1.TabIndex = 14;
            this.ultraGroupBox1.Text = AppResource.GRP_APPLY_TAXES;
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Location = new System.Drawing.Point(12, 26);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(44, 15);
            this.ultraLabel3.TabIndex = 14;
            this.ultraLabel3.Text = AppResource.LBL_ORDER;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(53, 26);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(184, 15);
            this.ultraLabel2.TabIndex = 14;
            this.ultraLabel2.Text = AppResource.LBL_SALES_TAX_SELECTION;
            // 
            // ultraLabel4
            // 
            appearance1.TextHAlignAsString = "Center";
            appearance1.TextVAlignAsString = "Middle";
            this.ultraLabel4.Appearance = appearance1;
            this.ultraLabel4.Location = new System.Drawing.Point(282, 26);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(68, 17);
            this.ultraLabel4.TabIndex = 14;
            this.ultraLabel4.Text = AppResource.LBL_ON_RECEIPT;
            // 
            // chkPrice
            // 
            this.chkPrice.Location = new System.Drawing.Point(6, 65);
            this.chkPrice.Name = "chkPrice";
            this.chkPrice.Size = new System.Drawing.Size(352, 20);
            this.chkPrice.TabIndex = 2;
            this.chkPrice.Text = AppResource.CHK_COMPUTE_TAX;
            // All three subscribe the same handler, and that shared handler is what keeps them
            // mutually exclusive.
            this.chkPrice.CheckedChanged += Checkbox_CheckedChanged;
            // 
            // chkCost
            // 
            this.chkCost.Location = new System.Drawing.Point(6, 90);
            this.chkCost.Name = "chkCost";
            this.chkCost.Size = new System.Drawing.Size(352, 20);
            this.chkCost.TabIndex = 2;
            this.chkCost.Text = AppResource.CHK_COMPUTE_TAX_2;
            this.chkCost.CheckedChanged += Checkbox_CheckedChanged;
            // 
            // chkWeight
            // 
            this.chkWeight.Location = new System.Drawing.Point(6, 115);
            this.chkWeight.Name = "chkWeight";
            this.chkWeight.Size = new System.Drawing.Size(352, 20);
            this.chkWeight.TabIndex = 2;
            this.chkWeight.Text = AppResource.CHK_COMPUTE_TAX_3;
            this.chkWeight.CheckedChanged += Checkbox_CheckedChanged;
            // 
            // txtCode
            // 
            this.txtCode.Location = new System.Drawing.Point(102, 38);
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(260, 21);
            this.txtCode.TabIndex = 1;
            // Typed input stops at 17 characters; the Code property returns whatever the editor
            // holds.
            this.txtCode.MaxLength = 17;
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(102, 12);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(260, 21);
            this.txtDescription.TabIndex = 0;
            // Typed input stops at 20 characters, and Description reads this editor.
            this.txtDescription.MaxLength = 20;
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(6, 12);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(79, 21);
            this.lblDescription.TabIndex = 9;
            // The visible caption is the localized field name with a colon appended; the same
            // pattern is used for the code label and the row labels.
            this.lblDescription.Text = AppResource.FLD_ITEM_DESC+":";
            // 
            // lblCode
            // 
            this.lblCode.Location = new System.Drawing.Point(6, 39);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(81, 21);
            this.lblCode.TabIndex = 10;
            this.lblCode.Text = AppResource.FRM_SELECT_CODE + ":";
            // 
            // lblTax1
            // 
            this.lblTax1.Location = new System.Drawing.Point(12, 48);
            this.lblTax1.Name = "lblTax1";
            this.lblTax1.Size = new System.Drawing.Size(35, 23);
            this.lblTax1.TabIndex = 15;
            this.lblTax1.Text = AppResource.LBL_1ST + ":";
            
            // 
            // lblTax2
            // 
            this.lblTax2.Location = new System.Drawing.Point(12, 76);
            this.lblTax2.Name = "lblTax2";
            this.lblTax2.Size = new System.Drawing.Size(35, 23);
            this.lblTax2.TabIndex = 16;
            this.lblTax2.Text = AppResource.LBL_2ND + ":";
           
            // 
            // lblTax3
            // 
            this.lblTax3.Location = new System.Drawing.Point(12, 104);
            this.lblTax3.Name = "lblTax3";
            this.lblTax3.Size = new System.Drawing.Size(35, 23);
            this.lblTax3.TabIndex = 17;
            this.lblTax3.Text = AppResource.LBL_3RD + ":";
           
            // 
            // lblTax4
            // 
            this.lblTax4.Location = new System.Drawing.Point(12, 132);
            this.lblTax4.Name = "lblTax4";
            this.lblTax4.Size = new System.Drawing.Size(35, 23);
            this.lblTax4.TabIndex = 18;
            this.lblTax4.Text = AppResource.LBL_4TH + ":";
            
            // 
            // lblTax5
            // 
            this.lblTax5.Location = new System.Drawing.Point(12, 160);
            this.lblTax5.Name = "lblTax5";
            this.lblTax5.Size = new System.Drawing.Size(35, 23);
            this.lblTax5.TabIndex = 19;
            this.lblTax5.Text = AppResource.LBL_5TH + ":";
            
            // 
            // lblTax6
            // 
            this.lblTax6.Location = new System.Drawing.Point(12, 188);
            this.lblTax6.Name = "lblTax6";
            this.lblTax6.Size = new System.Drawing.Size(35, 23);
            this.lblTax6.TabIndex = 20;
            this.lblTax6.Text = AppResource.LBL_6TH + ":";
           
            // 
            // lblTax7
            // 
            this.lblTax7.Location = new System.Drawing.Point(12, 216);
            this.lblTax7.Name = "lblTax7";
            this.lblTax7.Size = new System.Drawing.Size(35, 23);
            this.lblTax7.TabIndex = 21;
            this.lblTax7.Text = AppResource.LBL_7TH + ":";
           
            // 
            // lblTax8
            // 
            this.lblTax8.Location = new System.Drawing.Point(12, 244);
            this.lblTax8.Name = "lblTax8";
            this.lblTax8.Size = new System.Drawing.Size(35, 23);
            this.lblTax8.TabIndex = 22;
            this.lblTax8.Text = AppResource.LBL_8TH + ":";
            
            // 
            // lblTax9
            // 
            this.lblTax9.Location = new System.Drawing.Point(12, 272);
            this.lblTax9.Name = "lblTax9";
            this.lblTax9.Size = new System.Drawing.Size(35, 23);
            this.lblTax9.TabIndex = 23;
            this.lblTax9.Text = AppResource.LBL_9TH + ":";
           
            // 
            // lblTax10
            // 
            this.lblTax10.Location = new System.Drawing.Point(12, 300);
            this.lblTax10.Name = "lblTax10";
            this.lblTax10.Size = new System.Drawing.Size(40, 23);
            this.lblTax10.TabIndex = 24;
            this.lblTax10.Text = AppResource.LBL_10TH + ":";
            
            // 
            // cmbTax1
            // 
            this.cmbTax1.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbTax1.Location = new System.Drawing.Point(53, 49);
            this.cmbTax1.Name = "cmbTax1";
            this.cmbTax1.Size = new System.Drawing.Size(266, 21);
            // Combos take even tab indexes from 0 to 18 and receipt boxes odd ones from 1 to 19,
            // so Tab moves across a row, from combo to its box, before going down.
            this.cmbTax1.TabIndex = 0;
            // Each combo is wired to its own ValueChanged handler, which enables or disables the
            // receipt box in the same row.
            this.cmbTax1.ValueChanged += CmbTax1_ValueChanged;
            // 
            // cmbTax2
            // 
            this.cmbTax2.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbTax2.Location = new System.Drawing.Point(53, 77);
            this.cmbTax2.Name = "cmbTax2";
            this.cmbTax2.Size = new System.Drawing.Size(266, 21);
            this.cmbTax2.TabIndex = 2;
            this.cmbTax2.ValueChanged += CmbTax2_ValueChanged;
            // 
            // cmbTax3
            // 
            this.cmbTax3.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbTax3.Location = new System.Drawing.Point(53, 105);
            this.cmbTax3.Name = "cmbTax3";
            this.cmbTax3.Size = new System.Drawing.Size(266, 21);
            this.cmbTax3.TabIndex = 4;
            this.cmbTax3.ValueChanged += CmbTax3_ValueChanged;
            // 
            // cmbTax4
            // 
            this.cmbTax4.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbTax4.Location = new System.Drawing.Point(53, 133);
            this.cmbTax4.Name = "cmbTax4";
            this.cmbTax4.Size = new System.Drawing.Size(266, 21);
            this.cmbTax4.TabIndex = 6;
            this.cmbTax4.ValueChanged += CmbTax4_ValueChanged;
            // 
            // cmbTax5
            // 
            this.cmbTax5.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbTax5.Location = new System.Drawing.Point(53, 161);
            this.cmbTax5.Name = "cmbTax5";
            this.cmbTax5.Size = new System.Drawing.Size(266, 21);
            this.cmbTax5.TabIndex = 8;
            this.cmbTax5.ValueChanged += CmbTax5_ValueChanged;
            // 
            // cmbTax6
            // 
            this.cmbTax6.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbTax6.Location = new System.Drawing.Point(53, 189);
            this.cmbTax6.Name = "cmbTax6";
            this.cmbTax6.Size = new System.Drawing.Size(266, 21);
            this.cmbTax6.TabIndex = 10;
            this.cmbTax6.ValueChanged += CmbTax6_ValueChanged;
            // 
            // cmbTax7
            // 
            this.cmbTax7.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbTax7.Location = new System.Drawing.Point(53, 217);
            this.cmbTax7.Name = "cmbTax7";
            this.cmbTax7.Size = new System.Drawing.Size(266, 21);
            this.cmbTax7.TabIndex = 12;
            this.cmbTax7.ValueChanged += CmbTax7_ValueChanged;
            // 
            // cmbTax8
            // 
            this.cmbTax8.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbTax8.Location = new System.Drawing.Point(53, 245);
            this.cmbTax8.Name = "cmbTax8";
            this.cmbTax8.Size = new System.Drawing.Size(266, 21);
            this.cmbTax8.TabIndex = 14;
            this.cmbTax8.ValueChanged += CmbTax8_ValueChanged;
            // 
            // cmbTax9
            // 
            this.cmbTax9.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbTax9.Location = new System.Drawing.Point(53, 273);
            this.cmbTax9.Name = "cmbTax9";
            this.cmbTax9.Size = new System.Drawing.Size(266, 21);
            this.cmbTax9.TabIndex = 16;
            this.cmbTax9.ValueChanged += CmbTax9_ValueChanged;
            // 
            // cmbTax10
            // 
            this.cmbTax10.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbTax10.Location = new System.Drawing.Point(53, 301);
            this.cmbTax10.Name = "cmbTax10";
            this.cmbTax10.Size = new System.Drawing.Size(266, 21);
            this.cmbTax10.TabIndex = 18;
            this.cmbTax10.ValueChanged += CmbTax10_ValueChanged;
            // 
            // chkTax1
            // 
            this.chkTax1.Location = new System.Drawing.Point(328, 49);
            this.chkTax1.Name = "chkTax1";
            this.chkTax1.Size = new System.Drawing.Size(19, 20);
            this.chkTax1.TabIndex = 1;
           
            // 
            // chkTax2
            // 
            this.chkTax2.Location = new System.Drawing.Point(328, 77);
            this.chkTax2.Name = "chkTax2";
            this.chkTax2.Size = new System.Drawing.Size(19, 20);
            this.chkTax2.TabIndex = 3;
            
            // 
            // chkTax3
            // 
            this.chkTax3.Location = new System.Drawing.Point(328, 105);
            this.chkTax3.Name = "chkTax3";
            this.chkTax3.Size = new System.Drawing.Size(19, 20);
            this.chkTax3.TabIndex = 5;
           
            // 
            // chkTax4
            // 
            this.chkTax4.Location = new System.Drawing.Point(328, 133);
            this.chkTax4.Name = "chkTax4";
            this.chkTax4.Size = new System.Drawing.Size(19, 20);
            this.chkTax4.TabIndex = 7;

            // 
            // chkTax5
            // 
            this.chkTax5.Location = new System.Drawing.Point(328, 161);
            this.chkTax5.Name = "chkTax5";
            this.chkTax5.Size = new System.Drawing.Size(19, 20);
            this.chkTax5.TabIndex = 9;

            // 
            // chkTax6
            // 
            this.chkTax6.Location = new System.Drawing.Point(328, 189);
            this.chkTax6.Name = "chkTax6";
            this.chkTax6.Size = new System.Drawing.Size(19, 20);
            this.chkTax6.TabIndex = 11;
           
            // 
            // chkTax7
            // 
            this.chkTax7.Location = new System.Drawing.Point(328, 217);
            this.chkTax7.Name = "chkTax7";
            this.chkTax7.Size = new System.Drawing.Size(19, 20);
            this.chkTax7.TabIndex = 13;
           
            // 
            // chkTax8
            // 
            this.chkTax8.Location = new System.Drawing.Point(328, 245);
            this.chkTax8.Name = "chkTax8";
            this.chkTax8.Size = new System.Drawing.Size(19, 20);
            this.chkTax8.TabIndex = 15;
           
            // 
            // chkTax9
            // 
            this.chkTax9.Location = new System.Drawing.Point(328, 273);
            this.chkTax9.Name = "chkTax9";
            this.chkTax9.Size = new System.Drawing.Size(19, 20);
            this.chkTax9.TabIndex = 17;
            
            // 
            // chkTax10
            // 
            this.chkTax10.Location = new System.Drawing.Point(328, 301);
            this.chkTax10.Name = "chkTax10";
            this.chkTax10.Size = new System.Drawing.Size(19, 20);
            this.chkTax10.TabIndex = 19;
            // 
            // frmItemTaxes
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(385, 670);
            this._form.Controls.Add(this.ultraTabControl1);
            this._form.Name = "frmItemTaxes";
            // Base title. OnFormLoadAsync appends to it with +=, so it has to be set here before
            // Load fires.
            this._form.Text = "Item Tax";
            // Loading is deferred to the form's Load event, so SetContext can still be called
            // between Initialize and showing the form.
            this._form.Load += OnFormLoadAsync;
            this._form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            // FixedSingle stops the user from resizing the window, so the fixed pixel layout above
            // is shown at its set size.
            this._form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this._form.Icon = Resources.Item_Taxes_6_161;
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraPanel2.ResumeLayout(false);
            this.ultraPanel1.ClientArea.ResumeLayout(false);
            // ResumeLayout(false) skips the pending layout pass, so PerformLayout forces one here
            // for the panel's client area and again below for the group box.
            this.ultraPanel1.ClientArea.PerformLayout();
            this.ultraPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTax1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTax2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTax3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTax4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTax5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTax6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTax7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTax8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTax9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTax10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTax1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTax2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTax3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTax4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTax5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTax6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTax7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTax8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTax9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTax10)).EndInit();
            // The form resumes last, without an immediate layout pass, once all its children have
            // finished initialising.
            this._form.ResumeLayout(false);
            #endregion
        }



    }
}
