/*
 * Builds, fills and saves an item-creation settings dialog whose eight tabs are created in code
 * rather than in a designer file. Initialize must run first: it creates every control, wires the
 * toolbar, tab and form Load handlers, and lays out the form. The form's Load event then awaits
 * the controller and runs Load, which fills the combos, adjusts the ribbon and copies saved
 * ID/Value rows from ICWConfigFactory into the controls. Saving goes the other way: SaveItemCreate
 * packs control states into ID/Value rows inside one SQL transaction opened by SaveStoreConfig.
 * The last tab manages item profiles through the shared toolbar's New, Edit and Delete tools.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Core;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting;
using MELDADEX.Central.Manager.WinUI.Helper;
using MELDADEX.Central.Manager.WinUI.UserControls;
using MELDADEX.Central.Models;
using MELDADEX.RMSPOP.Common;
using MELDADEX.RMSPOP.Forms;
using GlobalRMS = MELDADEX.RMSPOP.Forms.GlobalRMS;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Acts both as the view manager that builds the form and as the view model handed to the
    /// controller in OnFormLoadAsync. Controls are plain fields rather than designer members, so
    /// none of them exist until Initialize has been called; every other member that touches a
    /// control assumes that call has already happened.
    /// </summary>
    public sealed class ItemCreationSettingDetailViewManager : IViewManager<ItemCreationSettingForm>, IItemCreationSettingViewModel
    {
        bool blnLTMaskClick = false;
        bool FormInLoad = false;
        private enum EnumCustFielsOnTaxMatching
        {
            None = 0,
            State = 1,
            Country = 2,
            ZipCode = 3,
            City = 4,
            ShipToState = 5,
            ShipToCountry = 6,
            ShipToZipCode = 7,
            ShipToCity = 8
        }

        /// <summary>
        /// Supplies the two items of cmbLookupCodeCheck, minimum at position 0 and maximum at
        /// position 1. The stored setting keeps the combo's SelectedIndex rather than the enum
        /// value, so this declaration order must match the order of the items added in
        /// ItemCreateTab, or a saved digit would select the other choice on reload.
        /// </summary>
        private enum EnumLCodeLengthCheck
        {
            minimum,
            maximum
        }

        #region "Designer Variable Declaration"

        UltraTabControl tabBuyback;

        public bool blnFBChkEnabled = false;
        public bool isStandard;
        private const int KEY = 101100003;
        RMSPOP.Forms.borMatrix CBO;
        List<MaskViewModel> _mask;
        /// <summary>
        /// Shared card view manager that owns the ribbon toolbar. Every tool key used here (SAVE1,
        /// NEW, EDIT, MASK group and so on) is looked up in its ToolBar, so Initialize forwards the
        /// form to it before any tool is touched.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        /// <summary>
        /// Controller that is initialized with this instance when the form loads and that serves
        /// the record navigation tools; its own logic is outside this class.
        /// </summary>
        private readonly ItemCreationSettingDetailController _controller;
        /// <summary>
        /// The form passed to Initialize; it stays null until then, and SaveStoreConfig, the key
        /// handler and the toolbar handler all write to it or close it.
        /// </summary>
        private ItemCreationSettingForm _form;

        /// <summary>
        /// Tab control created in Initialize. Other methods find tabs by position, not by key:
        /// index 3 holds the standard mask buttons, index 4 the matrix mask buttons and index 7 the
        /// item profile grid, so reordering the AddRange call in Initialize breaks SetMaskEditor,
        /// utbItemCreate_Click and the toolbar handler.
        /// </summary>
        private UltraTabControl ultraTab;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl12;
        private UltraTabPageControl ultraTabPageControl13;
        private UltraTabPageControl ultraTabPageControl14;
        private UltraTabPageControl ultraTabPageControl15;
        private UltraTabPageControl ultraTabPageControl16;
        private UltraTabPageControl ultraTabPageControl17;
        private UltraCheckEditor chkMatrixSeq;
        private UltraLabel ultraLabel2;
        private UltraLabel lblLookUpLength;
        private UltraComboEditor cmbLookupCodeCheck;
        private UltraCheckEditor chkDescription;
        private UltraTextEditor txtCalcOrder;
        private UltraTextEditor txtPriceC;
        private UltraTextEditor txtPriceB;
        private UltraTextEditor txtPriceA;
        private UltraTextEditor txtPrice;
        private UltraTextEditor txtRCost;
        private UltraTextEditor txtCost;
        private UltraLabel lblCalcOrder;
        private UltraLabel lblPriceC;
        private UltraLabel lblPriceB;
        private UltraLabel lblPriceA;
        private UltraLabel lblPrice;
        private UltraLabel lblRCost;
        private UltraLabel lblCost;
        private UltraLabel lblSuppTaxRate;
        private UltraLabel lblBarcode;
        private UltraLabel lblTax;
        private UltraComboEditor cmbBarCode;
        private UltraComboEditor cmbTax;
        private UltraNumericEditor txtLookupCodeLength;
        private UltraCheckEditor chkSupplierCurr;
        private UltraCheckEditor chkItemAlise;
        private UltraCheckEditor chkMatrixAtt;
        private UltraCheckEditor chkBinLocation;
        private UltraCheckEditor chkWeight;
        private UltraCheckEditor chksubDesc3;
        private UltraCheckEditor chksubDesc2;
        private UltraCheckEditor chksubDesc1;
        private UltraCheckEditor chkCategory;
        private UltraCheckEditor chkDepartment;
        private UltraCheckEditor chkExtDescription;
        private UltraNumericEditor txtSuppTaxRate;
        private UltraLabel lblLookupCodeAtt;
        private UltraTabPageControl ultraTabPageControl20;
        private UserFields ctlUserFields1;
        private UltraTabPageControl ultraTabPageControl18;
        public ItemProfileUC ctlItemProfile1;
        /// <summary>
        /// Mask buttons for standard items, all placed on pnlAutoMode; each maps to one setting ID
        /// in SaveItemCreate and LoadItemCreateTab, and SetMaskEditor reaches them by scanning that
        /// panel.
        /// </summary>
        private MaskButton1 ctLItemLookupCode;
        private MaskButton1 ctlChildDiscription;
        private MaskButton1 ctlChildLCode;
        private MaskButton1 ctlSDesc3;
        private MaskButton1 ctlSDesc2;
        private MaskButton1 ctlSDesc1;
        private MaskButton1 ctlBinLocation;
        private MaskButton1 ctlExtDiscription;
        private MaskButton1 ctlDescription;
        /// <summary>
        /// Mask buttons for matrix items, all placed on pnlMatrix; they use their own setting IDs,
        /// separate from the standard ones, and SetMaskEditor reaches them by scanning that panel.
        /// </summary>
        private MaskButton1 ctlAttLookupCode;
        private MaskButton1 ctlMatrixDesc;
        private MaskButton1 ctlMatrixLookupCode;
        private MaskButton1 ctlSDescMatrix3;
        private MaskButton1 ctlSDescMatrix2;
        private MaskButton1 ctlSDescMatrix1;
        private MaskButton1 ctlBinLocationMatrix;
        private MaskButton1 ctlExtDescriptionMatrix;
        private MaskButton1 ctlDescriptionMatrix;
        private MaskButton1 ctlILCodeMatrix;
        private Panel panel1;
        private Panel panel3;
        private Panel panel4;
        private Panel panel5;
        private Panel pnlAutoMode;
        private Panel pnlMatrix;
        private Panel panel8;
        private Panel panel2;
        private Panel panel9;
        private Panel panel10;
        private Panel panel11;
        private Panel panel12;
        private UltraTextEditor txtStoreID;
        private UltraCheckEditor chkChildReorder;
        private UltraCheckEditor chkKitReorder;
        private UltraCheckEditor chkCheckMPQ;
        private Panel panel6;
        private UltraCheckEditor chkHideMatrixHeader;
        private UltraComboEditor cmbMatrixDim2;
        private UltraLabel ultraLabel7;
        private UltraLabel ultraLabel13;
        private UltraLabel ultraLabel12;
        private UltraLabel ultraLabel11;
        private UltraComboEditor cmbMatrixDim3;
        private UltraNumericEditor numMtxColumns;
        private UltraGroupBox grpAccInformation;
        private UltraComboEditor cmbAccInfo;
        #endregion


        #region "Form Designer function declaration"
        /// <summary>
        /// Public so the item profile dialog can call it through its onUpdateItemProfile callback
        /// and refresh the grid on the profile tab while the dialog is still open.
        /// </summary>
        public void LoadItemProfile()
        {
            ctlItemProfile1.LoadItemProfile();
        }

        /// <summary>
        /// Re-applies resource captions after Initialize has built the controls. Several captions
        /// here use different resource keys from the ones set in Initialize, and most labels gain a
        /// trailing colon, so whatever runs last decides the visible text; Load calls this after
        /// the controls exist and before InitForm.
        /// </summary>
        private void AssignLabel()
        {
            #region "Matrix Items"

            this.ultraLabel12.Text = APP.Resources.AppResource.LBL_2_DIAMENSIONS;
            this.ultraLabel13.Text = APP.Resources.AppResource.LBL_3_DIAMENSIONS;
            this.ultraLabel11.Text = APP.Resources.AppResource.FRM_LISTVIEW;
            this.chkHideMatrixHeader.Text = APP.Resources.AppResource.CHK_HIDE_MATRIX_HEADER;
            this.chkChildReorder.Text = APP.Resources.AppResource.CHK_CHILD_REORDER;
            this.chkKitReorder.Text = APP.Resources.AppResource.CHK_KIT_REORDER;
            this.chkCheckMPQ.Text = APP.Resources.AppResource.CHK_CHECK_MPQ;

            // The colon is added in code rather than kept in the resource string, so the same
            // resource text can serve places that need no colon.
            this.lblLookUpLength.Text = APP.Resources.AppResource.LBL_LOOKUP_CODE_LENGTH + ":";
            this.ultraLabel2.Text = APP.Resources.AppResource.LBL_LC_CHECKLENGTH + ":";
            this.chkMatrixSeq.Text = APP.Resources.AppResource.CHK_MATRIX_SEQ;
            this.chkMatrixAtt.Text = APP.Resources.AppResource.CHK_MAT_ATTR;
            this.chkItemAlise.Text = APP.Resources.AppResource.CHK_CR_ITEM_ALIASES;
            this.chkSupplierCurr.Text = APP.Resources.AppResource.CHK_SUPP_CURRENCY;
            this.chkDescription.Text = APP.Resources.AppResource.LBL_GENERAL_DESCRIPTION;
            this.chkExtDescription.Text = APP.Resources.AppResource.LBL_EXT_DESC;
            this.chkDepartment.Text = APP.Resources.AppResource.MASK_DEPARTMENT;
            this.chkCategory.Text = APP.Resources.AppResource.LBL_CATEGORY;
            this.chksubDesc1.Text = APP.Resources.AppResource.LBL_SUB_DESC_1;
            this.chksubDesc2.Text = APP.Resources.AppResource.LBL_SUB_DESC_2;
            this.chksubDesc3.Text = APP.Resources.AppResource.LBL_SUB_DESC_3;
            this.chkWeight.Text = APP.Resources.AppResource.LBL_WEIGHT;
            this.chkBinLocation.Text = APP.Resources.AppResource.COL_CAPTION_BINLOCATION;
            this.lblCost.Text = APP.Resources.AppResource.COL_CAPTION_COST + ":";
            this.lblRCost.Text = APP.Resources.AppResource.COL_CAPTION_REPLACEMENT_COST + ":";
            this.lblPrice.Text = APP.Resources.AppResource.LBL_PRICE + ":";
            this.lblPriceA.Text = APP.Resources.AppResource.ITEM_COLCAP_PRICEA + ":";
            this.lblPriceB.Text = APP.Resources.AppResource.ITEM_COLCAP_PRICEB + ":";
            this.lblPriceC.Text = APP.Resources.AppResource.ITEM_COLCAP_PRICEC + ":";
            this.lblCalcOrder.Text = APP.Resources.AppResource.LBL_CALC_ORDER + ":";
            // ctlAttLookupCode's caption is assigned twice in this method; the later assignment
            // further down, with BTN_ATTR_LOOKUP_CODE, is the one that stays on screen.
            this.ctlAttLookupCode.Caption = APP.Resources.AppResource.LBL_ITEM_LOOKUP_CODE;
            this.ctlDescription.Caption = APP.Resources.AppResource.POLE_COLUMN_DESCRIPTION;
            this.ctlExtDiscription.Caption = APP.Resources.AppResource.LBL_EXT_DESC;
            this.ctlBinLocation.Caption = APP.Resources.AppResource.COL_CAPTION_BINLOCATION;
            this.ctlSDesc1.Caption = APP.Resources.AppResource.LBL_SUB_DESC_1;
            this.ctlSDesc2.Caption = APP.Resources.AppResource.LBL_SUB_DESC_2;
            this.ctlSDesc3.Caption = APP.Resources.AppResource.LBL_SUB_DESC_3;
            this.ctlChildLCode.Caption = APP.Resources.AppResource.BTN_CHILED_LOOKUP_CODE;
            this.ctlChildDiscription.Caption = APP.Resources.AppResource.BTN_CHIELD_DESC;
            this.ctlILCodeMatrix.Caption = APP.Resources.AppResource.LBL_ITEM_LOOKUP_CODE;
            this.ctlDescriptionMatrix.Caption = APP.Resources.AppResource.POLE_COLUMN_DESCRIPTION;
            this.ctlExtDescriptionMatrix.Caption = APP.Resources.AppResource.LBL_EXT_DESC;
            this.ctlBinLocationMatrix.Caption = APP.Resources.AppResource.COL_CAPTION_BINLOCATION;
            this.ctlSDescMatrix1.Caption = APP.Resources.AppResource.LBL_SUB_DESC_1;
            this.ctlSDescMatrix2.Caption = APP.Resources.AppResource.LBL_SUB_DESC_2;
            this.ctlSDescMatrix3.Caption = APP.Resources.AppResource.LBL_SUB_DESC_3;
            this.ctlMatrixLookupCode.Caption = APP.Resources.AppResource.BTN_MAT_LOOKUP_CODE;
            this.ctlMatrixDesc.Caption = APP.Resources.AppResource.MASK_MATRIX_DESC;
            this.ctlAttLookupCode.Caption = APP.Resources.AppResource.BTN_ATTR_LOOKUP_CODE;
            this.lblTax.Text = APP.Resources.AppResource.LBL_TAX + ":";
            this.lblBarcode.Text = APP.Resources.AppResource.ITEM_BARCODE_CAPTION + ":";
            this.lblSuppTaxRate.Text = APP.Resources.AppResource.LBL_SUPP_TAXRATE + ":";


            #endregion
        }

        /// <summary>
        /// Turns the shared toolbar into a single-record settings bar: record navigation and the
        /// extra save variants are hidden, SAVE1 stays visible, and the captions come from
        /// resources. It always returns true, so callers get no failure signal from it.
        /// </summary>
        public bool InitForm()
        {
            _cardViewManager.ToolBar.Tools["FIRST"].SharedProps.Visible = false;
            _cardViewManager.ToolBar.Tools["PREV"].SharedProps.Visible = false;
            _cardViewManager.ToolBar.Tools["NEXT"].SharedProps.Visible = false;
            _cardViewManager.ToolBar.Tools["LAST"].SharedProps.Visible = false;
            _cardViewManager.ToolBar.Tools["SAVE1"].SharedProps.Visible = true;
            _cardViewManager.ToolBar.Tools["SAVE2"].SharedProps.Visible = false;
            _cardViewManager.ToolBar.Tools["SAVE3"].SharedProps.Visible = false;
            _cardViewManager.ToolBar.Tools["SAVE1"].SharedProps.Caption = AppResource.TOOL_BTN_SAVE1;
            _cardViewManager.ToolBar.Tools["REFRESH"].SharedProps.Caption = AppResource.LBL_REFRESH;
            _cardViewManager.ToolBar.Tools["CLOSE"].SharedProps.Caption = AppResource.CMD_CLOSE;
            _cardViewManager.ToolBar.Tools["NEW"].SharedProps.Caption = AppResource.LBL_NEW;
            _cardViewManager.ToolBar.Tools["DELETE"].SharedProps.Caption = AppResource.ATN_Delete;
            return true;
        }

        #endregion

        #region "Methods and Events"

        /// <summary>
        /// Runs the whole save in one connection and transaction so the item-create rows and the
        /// user-field rows are committed or rolled back together. The outcome reaches
        /// OnToolBarToolClick only through _form.DialogResult: OK after a commit, None after any
        /// rollback, and the form is closed only on OK.
        /// </summary>
        private void SaveStoreConfig()
        {
            using (var connection = new SqlConnection(Global.ConnectionString))
            {
                // Open and BeginTransaction sit outside the try, so a failure to connect is not
                // rolled back or reported here and propagates to the toolbar handler instead.
                SqlTransaction tran = null;
                connection.Open();
                tran = connection.BeginTransaction();
                try
                {
                    SaveItemCreate(tran);
                    // The commit comes before the restart message, so the user is told to restart
                    // only after the rows are really stored.
                    tran.Commit();
                    connection.Close();
                    Dialog.HandleValidation(CentralResource.MSG_RESTART_CENTRAL_MANAGER_TO_EFFECTIVE_CHANGES);
                    _form.DialogResult = DialogResult.OK;
                }
                catch (ValidationException vx)
                { 
                    GlobalRMS.HandleValidation(vx.Message);
                    tran.Rollback();
                    connection.Close();
                    _form.DialogResult = DialogResult.None; 
                }
                catch (InvalidOperationException)
                {
                    tran.Rollback();
                    connection.Close();
                    _form.DialogResult = DialogResult.None;
                }
                catch (Exception ex)
                {
                    tran.Rollback();
                    connection.Close();
                    _form.DialogResult = DialogResult.None;
                    GlobalRMS.HandleError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Escape disposes and closes the form at once; nothing is saved, so pending edits are
        /// lost.
        /// </summary>
        private void frmStoreConfiguration_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                _form.Dispose();
                _form.Close();
            }
        }

        /// <summary>
        /// Hands one mask-editing callback to every MaskButton1 on the standard and matrix tabs. It
        /// finds them through tab indexes 3 and 4 and the panel names pnlAutoMode and pnlMatrix set
        /// in Initialize, so those names and positions must stay in step; the empty catch swallows
        /// any lookup failure, and the buttons are then left without an editor.
        /// </summary>
        private void SetMaskEditor(Func<string,string> maskEditor)
        {
            try
            {
                foreach (var control in ultraTab.Tabs[3].TabPage.Controls["pnlAutoMode"].Controls.OfType<MaskButton1>())
                {
                    control.SetMaskEditor(maskEditor);
                }

                foreach (var control in ultraTab.Tabs[4].TabPage.Controls["pnlMatrix"].Controls.OfType<MaskButton1>())
                {
                    control.SetMaskEditor(maskEditor);
                }
            }
            catch { }
        }

        /// <summary>
        /// Second half of setup, reached only through OnFormLoadAsync after the controller has
        /// initialized. The order matters: ItemCreateTab binds the combos before LoadItemCreateTab
        /// assigns saved values to them, and SetMaskEditor runs last, after the mask texts have
        /// been loaded.
        /// </summary>
        private void Load()
        {
            this._form.KeyDown += new KeyEventHandler(frmStoreConfiguration_KeyDown);

            // The combo item keys are fixed positions: for two dimensions key 0 lists row 1 and
            // column 2 and key 1 swaps them; for three dimensions keys 0 to 5 list all six
            // orderings, for example key 3 gives "Row - 2, Column - 1, Selector - 3".
            this.cmbMatrixDim2.Items.Add(0, string.Format("Row - {0}, Column - {1}", 1, 2));
            this.cmbMatrixDim2.Items.Add(1, string.Format("Row - {0}, Column - {1}", 2, 1));
            this.cmbMatrixDim3.Items.Add(0, string.Format("Row - {0}, Column - {1}, Selector - {2}", 1, 2, 3));
            this.cmbMatrixDim3.Items.Add(1, string.Format("Row - {0}, Column - {1}, Selector - {2}", 1, 3, 2));
            this.cmbMatrixDim3.Items.Add(2, string.Format("Row - {0}, Column - {1}, Selector - {2}", 2, 3, 1));
            this.cmbMatrixDim3.Items.Add(3, string.Format("Row - {0}, Column - {1}, Selector - {2}", 2, 1, 3));
            this.cmbMatrixDim3.Items.Add(4, string.Format("Row - {0}, Column - {1}, Selector - {2}", 3, 1, 2));
            this.cmbMatrixDim3.Items.Add(5, string.Format("Row - {0}, Column - {1}, Selector - {2}", 3, 2, 1));

            // Binds the tax and barcode combos and adds the lookup-check items; it must come
            // before the saved settings are loaded, or their assigned values would have no items
            // to match.
            ItemCreateTab();
            ctlUserFields1.LoadUserField();
            ctlItemProfile1.LoadItemProfile();

            // Inserts a MASK group at position 1 of the HOME ribbon tab. The FN_MASK button is
            // first added to the toolbar's Tools collection, because the group's AddTool call
            // refers to the tool by that key and needs it to exist already.
            RibbonGroup group = new Infragistics.Win.UltraWinToolbars.RibbonGroup("MASK", "Mask");
            this._cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups.Insert(1,group);

            ButtonTool btmask = new ButtonTool("FN_MASK");
            btmask.SharedProps.Caption = APP.Resources.AppResource.LBL_MASK;
            btmask.SharedProps.AppearancesLarge.Appearance.Image = Central.Manager.WinUI.Properties.Resources.legend_2_48a;
            btmask.SharedProps.AppearancesSmall.Appearance.Image = Central.Manager.WinUI.Properties.Resources.legend_2_24a;
            _cardViewManager.ToolBar.Tools.Add(btmask);
            group.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;

            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["MASK"].Tools.AddTool("FN_MASK"); //For add button at above
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["MASK"].Tools["FN_MASK"].InstanceProps.IsFirstInGroup = true;
            // The MASK group starts hidden; utbItemCreate_Click shows it only while the tab at
            // index 6 is selected.
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["MASK"].Visible = false;
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["MASK"].Caption = APP.Resources.AppResource.LBL_MASK;
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Caption = APP.Resources.AppResource.LBL_HOME;
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Visible = false;
            _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["SAVE"].Caption = APP.Resources.AppResource.TOOL_RIBBON_SAVE;
            _cardViewManager.ToolBar.Tools["EDIT"].SharedProps.Caption = APP.Resources.AppResource.ATN_Edit;
            _cardViewManager.ToolBar.Tools["COPY"].SharedProps.Caption = APP.Resources.AppResource.BTN_COPY;

            // Profile commands start hidden and disabled; utbItemCreate_Click shows them when the
            // profile tab is selected, and the toolbar handler also checks that tab before acting.
            _cardViewManager.ToolBar.Tools["NEW"].SharedProps.Visible = false;
            _cardViewManager.ToolBar.Tools["NEW"].SharedProps.Enabled = false;
            _cardViewManager.ToolBar.Tools["DELETE"].SharedProps.Visible = false;
            _cardViewManager.ToolBar.Tools["DELETE"].SharedProps.Enabled = false;
            _cardViewManager.ToolBar.Tools["EDIT"].SharedProps.Visible = false;
            _cardViewManager.ToolBar.Tools["EDIT"].SharedProps.Enabled = false;

            // The accounting combo gets exactly two items with keys 0 and 9, and 0 is selected by
            // default.
            cmbAccInfo.Items.Clear();
            cmbAccInfo.Items.AddRange(new ValueListItem[] { new ValueListItem(0, APP.Resources.AppResource.TXT_ACTION_NONE), new ValueListItem(9, APP.Resources.AppResource.LBL_MELDADEX_XML) });
            cmbAccInfo.Value = 0;
            

            //Assign lable from res file...
            AssignLabel();
            InitForm();

            // Loads the stored ID/Value rows through the config factory. When the table is empty,
            // the defaults set in Initialize and ItemCreateTab stay in place, such as the
            // calculation-order text, the checked matrix-sequence box and the checked description
            // box.
            DataTable temp = _configFactory.LoadData_ItemCreateTab(new SqlConnection(Global.ConnectionString));
            if (temp.Rows.Count > 0)
            {
                LoadItemCreateTab(temp);
            }

            // Given LoadMaskEditor as the callback, so every mask button opens the same editor
            // dialog.
            SetMaskEditor(LoadMaskEditor);
        }

        /// <summary>
        /// Unpacks a compact parameter string and opens the mask editor. Char 0 is a flag equal to
        /// "1", chars 1 to 3 are single digits for index, minimum length and maximum length, and
        /// the rest is the current mask. For example "1025ABC" gives condition true, index 0, min
        /// 2, max 5 and mask "ABC". It returns null for input that is too short, non-digit, or for
        /// a cancelled dialog; otherwise it returns the new mask prefixed with "1".
        /// </summary>
        private string LoadMaskEditor(string param)
        {
            if (string.IsNullOrEmpty(param))
            {
                return null;
            }

            // Four leading characters are required; exactly four is allowed, and then Substring(4)
            // passes an empty mask to the editor.
            if (param.Length < 4)
            {
                return null;
            }

            // Any first character other than "1" yields false, not an error.
            bool condition = param.Substring(0, 1) == "1";

            byte index;
            // byte.TryParse on one character accepts only 0 to 9, so each of these three values
            // has that range.
            if (!byte.TryParse(param.Substring(1, 1), out index))
            {
                return null;
            }

            byte lengthMin;
            if (!byte.TryParse(param.Substring(2, 1), out lengthMin))
            {
                return null;
            }

            byte lengthMax;
            if (!byte.TryParse(param.Substring(3, 1), out lengthMax))
            {
                return null;
            }


            // The dialog is disposed by using whether it is confirmed or cancelled; its Mask is
            // read before disposal.
            using (var form = new frmICWMaskEditor(param.Substring(4), condition, index, lengthMin, lengthMax))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    return "1" + form.Mask;
                }
            }

            return null;
        }

        /// <summary>
        /// Runs on a click on the tab control and adjusts the ribbon for the selected tab. Index 6
        /// is the tab whose page holds ctlUserFields1 and shows the MASK group; index 7 is the
        /// profile tab and shows the data-option group and the profile commands. Any other tab
        /// hides both groups.
        /// </summary>
        private void utbItemCreate_Click(object sender, EventArgs e)
        {
            if (ultraTab.Tabs[6].Selected == true)
            {
                _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["MASK"].Visible = true;
                _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Visible = false;
            }
            else if (ultraTab.Tabs[7].Selected == true)
            {
                _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Visible = true;
                _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["MASK"].Visible = false;

                // NEW is always enabled on the profile tab, while EDIT and DELETE also need at
                // least one grid row, because their handlers read the ID from the grid's active
                // row.
                _cardViewManager.ToolBar.Tools["NEW"].SharedProps.Visible = true;
                _cardViewManager.ToolBar.Tools["NEW"].SharedProps.Enabled = true;
                _cardViewManager.ToolBar.Tools["EDIT"].SharedProps.Visible = true;
                _cardViewManager.ToolBar.Tools["DELETE"].SharedProps.Visible = true;
                if (((UltraGrid)ctlItemProfile1.UltraGrid).Rows.Count > 0)
                {
                    _cardViewManager.ToolBar.Tools["EDIT"].SharedProps.Enabled = true;
                    _cardViewManager.ToolBar.Tools["DELETE"].SharedProps.Enabled = true;
                }
                else
                {
                    _cardViewManager.ToolBar.Tools["EDIT"].SharedProps.Enabled = false;
                    _cardViewManager.ToolBar.Tools["DELETE"].SharedProps.Enabled = false;
                }
            }
            else
            {
                _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["MASK"].Visible = false;
                _cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Visible = false;
            }
        }

        /// <summary>
        /// Fills the lookup-check combo and binds the tax and barcode combos to ID/Description
        /// tables. SelectedIndex 0 selects the first row; for the tax combo the query puts a "None"
        /// row with ID 0 there, and SaveItemCreate writes tax and barcode only when the index is
        /// above 0.
        /// </summary>
        private void ItemCreateTab()
        {
            this.cmbLookupCodeCheck.Items.AddRange(new ValueListItem[] { new ValueListItem(ItemCreationSettingDetailViewManager.EnumLCodeLengthCheck.minimum, APP.Resources.AppResource.LBL_MINIMUM),
                new ValueListItem(ItemCreationSettingDetailViewManager.EnumLCodeLengthCheck.maximum,APP.Resources.AppResource.LBL_MAXIMUM) });

            DataTable dtTax = LoadItemTax();
            this.cmbTax.ValueMember = "ID";
            this.cmbTax.DisplayMember = "Description";
            this.cmbTax.DataSource = dtTax;
            this.cmbTax.SelectedIndex = 0;

            DataTable dtBarType = RMSPOP.Forms.PreviewData.BarcodeType;

            this.cmbBarCode.ValueMember = "ID";
            this.cmbBarCode.DisplayMember = "Description";
            this.cmbBarCode.DataSource = dtBarType;
            this.cmbBarCode.SelectedIndex = 0;

            // Checking the sequence box here runs chkMatrixSeq_CheckedChanged, wired in
            // Initialize, which also disables and unchecks the attribute box; the next line
            // repeats the disabling directly.
            this.chkMatrixSeq.CheckState = CheckState.Checked;
            this.chkMatrixAtt.Enabled = false;

            // Description is locked on, so bit 0 of the mandatory-field string is 1 unless a
            // stored value overrides Checked; even then the box stays disabled.
            this.chkDescription.CheckState = CheckState.Checked;
            this.chkDescription.Enabled = false;
        }

        /// <summary>
        /// Opens a fresh connection and returns the tax list. If the query throws, the error is
        /// shown and an empty DataTable is returned instead, so the tax combo gets a data source
        /// with no rows.
        /// </summary>
        private DataTable LoadItemTax()
        {
            DataTable dtTax = new DataTable();
            SqlConnection myConnection = new SqlConnection(Global.ConnectionString);
            myConnection.Open();

            try
            {
                dtTax = SelectItemTax(myConnection);
            }
            catch (Exception ex)
            {
                myConnection.Close();
                RMSPOP.Forms.GlobalRMS.HandleError(ex.Message);
            }

            return dtTax;
        }

        /// <summary>
        /// Adds a synthetic row with ID 0 and Description "None" to the ItemTax rows through a
        /// UNION, giving the tax combo an explicit no-tax choice; UNION also drops exact duplicate
        /// rows. The caller's connection must already be open.
        /// </summary>
        private DataTable SelectItemTax(SqlConnection con)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = con;
            cmd.CommandText = @"SELECT     0 AS ID, 'None' AS Description
UNION
SELECT     ID, Description
FROM         ItemTax";
            DataSet ds = new DataSet();
            SqlDataAdapter dad = new SqlDataAdapter(cmd);
            dad.Fill(ds);
            return ds.Tables[0];
        }

        /// <summary>
        /// Single factory used for both directions: LoadData_ItemCreateTab during Load and
        /// SaveItemCreate inside the save transaction.
        /// </summary>
        private ICWConfigFactory _configFactory = new ICWConfigFactory();

        #region Item Create
        /// <summary>
        /// Setting IDs written by SaveItemCreate. LoadItemCreateTab matches the same IDs as string
        /// literals in its switch, so changing a value here without changing the matching case
        /// would save a setting that is never read back.
        /// </summary>
        private string strLookupCodeLength = "1000";
        private string strLookupCodeLengthCheck = "1070";
        private string strMandatory = "1072";
        private string strTax = "1080";
        private string strBarCode = "1081";
        private string strSuppTaxRate = "1082";

        /// <summary>
        /// IDs for the calculation tab: calculation order, then cost, replacement cost, price and
        /// prices A to C, saved only when the editor's Value is not null.
        /// </summary>
        private string strCalcOrder = "1040";
        private string strCost = "1041";
        private string strRCost = "1042";
        private string strPrice = "1043";
        private string strPriceA = "1044";
        private string strPriceB = "1045";
        private string strPriceC = "1046";

        /// <summary>
        /// Keeps the two matrix options exclusive: checking the sequence box disables and unchecks
        /// the attribute box, and unchecking it enables the attribute box again. An indeterminate
        /// state matches neither branch and leaves the attribute box unchanged.
        /// </summary>
        private void chkMatrixSeq_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkMatrixSeq.CheckState == (CheckState.Unchecked))
            {
                this.chkMatrixAtt.Enabled = true;
            }
            else if (chkMatrixSeq.CheckState == (CheckState.Checked))
            {
                this.chkMatrixAtt.Enabled = false;
                this.chkMatrixAtt.CheckState = (CheckState.Unchecked);
            }
            
        }

        private void chkMatrixAtt_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Schema for the rows handed to the config factory: an integer ID, a string Value and a
        /// string Data column. The setting IDs are string constants stored into the int column, so
        /// each must be numeric text; numeric editor values land in the string column.
        /// </summary>
        private DataTable ItemCrateTable()
        {
            return new DataTable
            {
                Columns =
                {
                    {"ID", typeof(int)},
                    {"Value", typeof(string)},
                    {"Data", typeof(String)}
                }
            };

        }

        /// <summary>
        /// Builds every setting row in one table, then saves it together with the user fields on
        /// the caller's transaction. The loop runs i from 1 to 6, and each case collects one tab's
        /// settings. A field that is empty, null or at its zero default gets no row at all, except
        /// for the two flag strings, which are always written.
        /// </summary>
        private void SaveItemCreate(SqlTransaction tran)
        {
            try
            {
                DataTable ItemCreate = ItemCrateTable();
                string val = "";
                DataRow dr;
                for (int i = 1; i < 7; i++)
                {
                    switch (i)
                    {

                        case 1:
                            // The length editor is limited to 0 to 25 in Initialize; 0, or a null
                            // value that converts to 0, writes no length row.
                            if (Convert.ToInt16(this.txtLookupCodeLength.Value) > 0)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = strLookupCodeLength;
                                dr["Value"] = this.txtLookupCodeLength.Value;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }

                            // Flag string for the general tab, one character per position: matrix
                            // sequence, matrix attribute, item aliases, supplier currency, then
                            // the lookup-check index. For example sequence on, attribute off,
                            // aliases on, currency off and Maximum chosen gives "10101"; no
                            // selection (-1) and Minimum (0) both give a trailing "0".
                            dr = ItemCreate.NewRow();
                            val = Convert.ToInt16(this.chkMatrixSeq.Checked).ToString();
                            val = val + Convert.ToInt16(this.chkMatrixAtt.Checked).ToString();
                            val = val + Convert.ToInt16(this.chkItemAlise.Checked).ToString();
                            val = val + Convert.ToInt16(this.chkSupplierCurr.Checked).ToString();
                            if (Convert.ToInt16(this.cmbLookupCodeCheck.SelectedIndex) > 0)
                            {
                                val = val + Convert.ToInt16(this.cmbLookupCodeCheck.SelectedIndex).ToString();
                            }
                            else
                            {
                                val = val + 0.ToString();
                            }

                            dr["ID"] = strLookupCodeLengthCheck;
                            dr["Value"] = val;
                            dr["Data"] = null;
                            ItemCreate.Rows.Add(dr);
                            break;

                        // Mandatory-field string of nine characters in the fixed order
                        // description, extended description, department, category,
                        // sub-descriptions 1 to 3, weight and bin location; for example everything
                        // checked except weight and bin gives "111111100". LoadItemCreateTab reads
                        // the characters back by the same positions.
                        case 2:
                            val = "";
                            dr = ItemCreate.NewRow();
                            val = Convert.ToInt16(this.chkDescription.Checked).ToString();
                            val = val + Convert.ToInt16(this.chkExtDescription.Checked).ToString();
                            val = val + Convert.ToInt16(this.chkDepartment.Checked).ToString();
                            val = val + Convert.ToInt16(this.chkCategory.Checked).ToString();
                            val = val + Convert.ToInt16(this.chksubDesc1.Checked).ToString();
                            val = val + Convert.ToInt16(this.chksubDesc2.Checked).ToString();
                            val = val + Convert.ToInt16(this.chksubDesc3.Checked).ToString();
                            val = val + Convert.ToInt16(this.chkWeight.Checked).ToString();
                            val = val + Convert.ToInt16(this.chkBinLocation.Checked).ToString();

                            dr["ID"] = strMandatory;
                            dr["Value"] = val;
                            dr["Data"] = null;
                            ItemCreate.Rows.Add(dr);
                            break;

                        case 3:
                            if (this.txtCalcOrder.Value != null)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = strCalcOrder;
                                dr["Value"] = this.txtCalcOrder.Value;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            if (this.txtCost.Value != null)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = strCost;
                                dr["Value"] = this.txtCost.Value;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            if (this.txtRCost.Value != null)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = strRCost;
                                dr["Value"] = this.txtRCost.Value;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            if (this.txtPrice.Value != null)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = strPrice;
                                dr["Value"] = this.txtPrice.Value;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            if (this.txtPriceA.Value != null)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = strPriceA;
                                dr["Value"] = this.txtPriceA.Value;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            if (this.txtPriceB.Value != null)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = strPriceB;
                                dr["Value"] = this.txtPriceB.Value;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            if (this.txtPriceC.Value != null)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = strPriceC;
                                dr["Value"] = this.txtPriceC.Value;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            break;

                        // Standard-item masks; GetText null means the button holds no mask, and
                        // then no row is written for that ID.
                        case 4:
                            if (this.ctLItemLookupCode.GetText != null)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = "1001";
                                dr["Value"] = this.ctLItemLookupCode.GetText;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            if (this.ctlDescription.GetText != null)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = "1006";
                                dr["Value"] = this.ctlDescription.GetText;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            if (this.ctlExtDiscription.GetText != null)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = "1011";
                                dr["Value"] = this.ctlExtDiscription.GetText;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            if (this.ctlBinLocation.GetText != null)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = "1016";
                                dr["Value"] = this.ctlBinLocation.GetText;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            if (this.ctlSDesc1.GetText != null)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = "1021";
                                dr["Value"] = this.ctlSDesc1.GetText;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            if (this.ctlSDesc2.GetText != null)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = "1026";
                                dr["Value"] = this.ctlSDesc2.GetText;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            if (this.ctlSDesc3.GetText != null)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = "1027";
                                dr["Value"] = this.ctlSDesc3.GetText;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            if (this.ctlChildLCode.GetText != null)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = "1031";
                                dr["Value"] = this.ctlChildLCode.GetText;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            if (this.ctlChildDiscription.GetText != null)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = "1036";
                                dr["Value"] = this.ctlChildDiscription.GetText;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            break;

                        // Matrix-item masks use their own IDs, separate from the standard ones;
                        // each is read back by the matching case in LoadItemCreateTab.
                        case 5:
                            if (this.ctlILCodeMatrix.GetText != null)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = "1002";
                                dr["Value"] = this.ctlILCodeMatrix.GetText;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            if (this.ctlDescriptionMatrix.GetText != null)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = "1007";
                                dr["Value"] = this.ctlDescriptionMatrix.GetText;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            if (this.ctlExtDescriptionMatrix.GetText != null)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = "1012";
                                dr["Value"] = this.ctlExtDescriptionMatrix.GetText;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            if (this.ctlBinLocationMatrix.GetText != null)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = "1017";
                                dr["Value"] = this.ctlBinLocationMatrix.GetText;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            if (this.ctlSDescMatrix1.GetText != null)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = "1022";
                                dr["Value"] = this.ctlSDescMatrix1.GetText;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            if (this.ctlSDescMatrix2.GetText != null)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = "1025";
                                dr["Value"] = this.ctlSDescMatrix2.GetText;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            if (this.ctlSDescMatrix3.GetText != null)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = "1028";
                                dr["Value"] = this.ctlSDescMatrix3.GetText;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            if (this.ctlMatrixLookupCode.GetText != null)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = "1032";
                                dr["Value"] = this.ctlMatrixLookupCode.GetText;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            if (this.ctlMatrixDesc.GetText != null)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = "1037";
                                dr["Value"] = this.ctlMatrixDesc.GetText;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            if (this.ctlAttLookupCode.GetText != null)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = "1039";
                                dr["Value"] = this.ctlAttLookupCode.GetText;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            break;

                        case 6:
                            // An index above 0 skips the "None" row; the stored value is the
                            // combo's Value, which is the tax ID from the bound table.
                            if (this.cmbTax.SelectedIndex > 0)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = strTax;
                                dr["Value"] = this.cmbTax.Value;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }

                            // The barcode setting stores the selected position in the list, not
                            // the row's ID column.
                            if (this.cmbBarCode.SelectedIndex > 0)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = strBarCode;
                                dr["Value"] = this.cmbBarCode.SelectedIndex;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }

                            // Convert.ToInt16 returns 0 for a null value, so an empty rate editor
                            // writes no row, just like an explicit 0.
                            if (Convert.ToInt16(this.txtSuppTaxRate.Value) != 0)
                            {
                                dr = ItemCreate.NewRow();
                                dr["ID"] = strSuppTaxRate;
                                dr["Value"] = this.txtSuppTaxRate.Value;
                                dr["Data"] = null;
                                ItemCreate.Rows.Add(dr);
                            }
                            break;
                    }
                }

                // The factory save and the user-field save share the caller's transaction; an
                // exception from either reaches SaveStoreConfig, which rolls both back.
                _configFactory.SaveItemCreate(ItemCreate, tran);
                ctlUserFields1.SaveRecord(tran);
            }
            catch (Exception op)
            {
                throw op;
            }
        }

        /// <summary>
        /// Copies stored rows into the controls, dispatching on the ID text; IDs with no case are
        /// ignored. A flag string shorter than expected sets only its leading controls, and extra
        /// characters are skipped. A non-digit character makes int.Parse throw, which ends the load
        /// for all remaining rows and passes the exception up to Load.
        /// </summary>
        private void LoadItemCreateTab(DataTable dt)
        {
            try
            {
                foreach (DataRow row in dt.Rows)
                {
                    string pid = Convert.ToString(row["ID"]);
                    string pvalue = Convert.ToString(row["Value"]);
                    string pData = Convert.ToString(row["Data"]);
                    int i;
                    switch (pid)
                    {
                        case "1000":
                            this.txtLookupCodeLength.Value = pvalue;
                            break;

                        case "1070":
                            i = 0;

                            // The character position decides the control. The sequence flag is
                            // applied before the attribute flag, so when both are 1 the handler's
                            // unchecking of the attribute box is overwritten and it ends checked
                            // but disabled.
                            foreach (char ch in pvalue)
                            {
                                if (i == 0)
                                {
                                    // Convert.ToBoolean treats any non-zero digit as true, so "2"
                                    // also checks the box.
                                    this.chkMatrixSeq.Checked = Convert.ToBoolean(int.Parse(ch.ToString()));
                                }
                                else if (i == 1)
                                {
                                    this.chkMatrixAtt.Checked = Convert.ToBoolean(int.Parse(ch.ToString()));
                                }
                                else if (i == 2)
                                {
                                    this.chkItemAlise.Checked = Convert.ToBoolean(int.Parse(ch.ToString()));
                                }
                                else if (i == 3)
                                {
                                    this.chkSupplierCurr.Checked = Convert.ToBoolean(int.Parse(ch.ToString()));
                                }
                                else if (i == 4)
                                {
                                    // This digit becomes the SelectedIndex directly, so 0 selects
                                    // Minimum and 1 selects Maximum, following the item order from
                                    // ItemCreateTab.
                                    this.cmbLookupCodeCheck.SelectedIndex = Convert.ToInt16(int.Parse(ch.ToString()));
                                }
                                i = i + 1;
                            }
                            break;

                        case "1072":
                            i = 0;

                            foreach (char ch in pvalue)
                            {
                                if (i == 0)
                                {
                                    this.chkDescription.Checked = Convert.ToBoolean(int.Parse(ch.ToString()));
                                }
                                else if (i == 1)
                                {
                                    this.chkExtDescription.Checked = Convert.ToBoolean(int.Parse(ch.ToString()));
                                }
                                else if (i == 2)
                                {
                                    this.chkDepartment.Checked = Convert.ToBoolean(int.Parse(ch.ToString()));
                                }
                                else if (i == 3)
                                {
                                    this.chkCategory.Checked = Convert.ToBoolean(int.Parse(ch.ToString()));
                                }
                                else if (i == 4)
                                {
                                    this.chksubDesc1.Checked = Convert.ToBoolean(int.Parse(ch.ToString()));
                                }
                                else if (i == 5)
                                {
                                    this.chksubDesc2.Checked = Convert.ToBoolean(int.Parse(ch.ToString()));
                                }
                                else if (i == 6)
                                {
                                    this.chksubDesc3.Checked = Convert.ToBoolean(int.Parse(ch.ToString()));
                                }
                                else if (i == 7)
                                {
                                    this.chkWeight.Checked = Convert.ToBoolean(int.Parse(ch.ToString()));
                                }
                                else if (i == 8)
                                {
                                    this.chkBinLocation.Checked = Convert.ToBoolean(int.Parse(ch.ToString()));
                                }
                                i = i + 1;
                            }
                            break;

                        case "1040":
                            this.txtCalcOrder.Text = Convert.ToString(pvalue);
                            break;

                        case "1041":
                            this.txtCost.Text = Convert.ToString(pvalue);
                            break;

                        case "1042":
                            this.txtRCost.Text = Convert.ToString(pvalue);
                            break;

                        case "1043":
                            this.txtPrice.Text = Convert.ToString(pvalue);
                            break;

                        case "1044":
                            this.txtPriceA.Text = Convert.ToString(pvalue);
                            break;

                        case "1045":
                            this.txtPriceB.Text = Convert.ToString(pvalue);
                            break;

                        case "1046":
                            this.txtPriceC.Text = Convert.ToString(pvalue);
                            break;

                        case "1001":
                            // An empty stored value for the standard lookup code falls back to a
                            // built-in default mask text; the matrix lookup code below does the
                            // same with its own default.
                            if (!String.IsNullOrEmpty(pvalue))
                                this.ctLItemLookupCode.SetText = Convert.ToString(pvalue);
                            else
                                this.ctLItemLookupCode.SetText = "%N{5}";
                            break;

                        case "1006":
                            this.ctlDescription.SetText = Convert.ToString(pvalue);
                            break;

                        case "1011":
                            this.ctlExtDiscription.SetText = Convert.ToString(pvalue);
                            break;

                        case "1016":
                            this.ctlBinLocation.SetText = Convert.ToString(pvalue);
                            break;

                        case "1021":
                            this.ctlSDesc1.SetText = Convert.ToString(pvalue);
                            break;

                        case "1026":
                            this.ctlSDesc2.SetText = Convert.ToString(pvalue);
                            break;

                        case "1027":
                            this.ctlSDesc3.SetText = Convert.ToString(pvalue);
                            break;

                        case "1031":
                            this.ctlChildLCode.SetText = Convert.ToString(pvalue);
                            break;

                        case "1036":
                            this.ctlChildDiscription.SetText = Convert.ToString(pvalue);
                            break;

                        case "1002":
                            if (!String.IsNullOrEmpty(pvalue))
                                this.ctlILCodeMatrix.SetText = Convert.ToString(pvalue);
                            else
                                this.ctlILCodeMatrix.SetText = "%P%K{2}";
                            break;

                        case "1007":
                            this.ctlDescriptionMatrix.SetText = Convert.ToString(pvalue);
                            break;

                        case "1012":
                            this.ctlExtDescriptionMatrix.SetText = Convert.ToString(pvalue);
                            break;

                        case "1017":
                            this.ctlBinLocationMatrix.SetText = Convert.ToString(pvalue);
                            break;

                        case "1022":
                            this.ctlSDescMatrix1.SetText = Convert.ToString(pvalue);
                            break;

                        case "1025":
                            this.ctlSDescMatrix2.SetText = Convert.ToString(pvalue);
                            break;

                        case "1028":
                            this.ctlSDescMatrix3.SetText = Convert.ToString(pvalue);
                            break;

                        case "1032":
                            this.ctlMatrixLookupCode.SetText = Convert.ToString(pvalue);
                            break;

                        case "1037":
                            this.ctlMatrixDesc.SetText = Convert.ToString(pvalue);
                            break;

                        case "1039":
                            this.ctlAttLookupCode.SetText = Convert.ToString(pvalue);
                            break;

                        case "1080":
                            // Assigned as Value, so the combo selects the row whose ID column
                            // matches the stored tax ID.
                            this.cmbTax.Value = Convert.ToInt16(pvalue);
                            break;

                        case "1081":
                            this.cmbBarCode.Value = Convert.ToInt16(pvalue);
                            break;

                        case "1082":
                            this.txtSuppTaxRate.Value = Convert.ToString(pvalue);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region ItemCreate Profile
        /// <summary>
        /// Wired to the form's Load event in Initialize. It awaits the controller's InitializeAsync
        /// with this instance before running Load, so the controls are filled only after the
        /// controller is ready. Being async void, an exception here is not returned to any caller.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            await _controller.InitializeAsync(this);
            Load();
        }

        /// <summary>
        /// Stores the collaborators only; no controls exist until Initialize is called with the
        /// form.
        /// </summary>
        public ItemCreationSettingDetailViewManager(BaseCardViewManager cardViewManager, ItemCreationSettingDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        /// <summary>
        /// Builds a sample value from a mask made of two-character tokens. The separator is removed
        /// first, then each token is expanded and the separator is put back between parts. For
        /// example Mask "C1-SN" with Seperator "-" and Constant1 "AB" gives "AB-00000000".
        /// Unrecognized tokens add nothing but are still consumed, and an odd-length remainder
        /// makes Substring(0, 2) throw.
        /// </summary>
        public string GetNewMaskOrder(MaskViewModel mask)
        {
            var newMask = new StringBuilder();
            var m = mask.Mask;

            if (mask.Seperator.Trim().Length > 0)
            {
                m = m.Replace(mask.Seperator, "");
            }

            while (m.Length > 0)
            {
                // The single & evaluates both sides; the separator goes in only between parts,
                // never before the first.
                if (mask.Seperator.Trim().Length > 0 & newMask.Length > 0) newMask.Append(mask.Seperator);

                switch (m.Substring(0, 2))
                {
                    case "C1":
                        newMask.Append(mask.Constant1);
                        break;
                    case "C2":
                        newMask.Append(mask.Constant2);
                        break;
                    case "C3":
                        newMask.Append(mask.Constant3);
                        break;
                    case "SN":
                        // Placeholder tokens expand to zeros: eight for SN and three for SI, while
                        // DA and TI insert the current date as ddMMyy and the current time as
                        // HHmmss.
                        newMask.Append(new string(Convert.ToChar("0"), 8));
                        break;
                    case "SI":
                        newMask.Append(new string(Convert.ToChar("0"), 3));
                        break;
                    case "DA":
                        newMask.Append(DateTime.Now.ToString("ddMMyy"));
                        break;
                    case "TI":
                        newMask.Append(DateTime.Now.ToString("HHmmss"));
                        break;
                }

                m = m.Remove(0, 2);
            }
            return newMask.ToString();
        }

        /// <summary>
        /// Creates and lays out every control of the form in code, then wires the toolbar click,
        /// tab click and form Load events. The card view manager is initialized first so its
        /// ToolBar exists before it is configured below. It must be called once, before the form is
        /// shown, because Load and every handler use the fields created here.
        /// </summary>
        public void Initialize(ItemCreationSettingForm form, System.ComponentModel.IContainer container)
        {
            _form = form;
            _cardViewManager.Initialize(form, container);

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
            // The eight tabs are added later in one AddRange; that order fixes the indexes used
            // elsewhere.
            UltraTab ultraTab1 = new UltraTab();
            UltraTab ultraTab2 = new UltraTab();
            UltraTab ultraTab3 = new UltraTab();
            UltraTab ultraTab4 = new UltraTab();
            UltraTab ultraTab5 = new UltraTab();
            UltraTab ultraTab6 = new UltraTab();
            UltraTab ultraTab7 = new UltraTab();
            UltraTab ultraTab8 = new UltraTab();
            this.panel9 = new Panel();
            this.chkCheckMPQ = new UltraCheckEditor();
            this.chkKitReorder = new UltraCheckEditor();
            this.chkChildReorder = new UltraCheckEditor();
            this.panel10 = new Panel();
            this.panel11 = new Panel();
            this.panel6 = new Panel();
            this.numMtxColumns = new UltraNumericEditor();
            this.cmbMatrixDim3 = new UltraComboEditor();
            this.ultraLabel13 = new UltraLabel();
            this.ultraLabel12 = new UltraLabel();
            this.ultraLabel11 = new UltraLabel();
            this.chkHideMatrixHeader = new UltraCheckEditor();
            this.cmbMatrixDim2 = new UltraComboEditor();
            this.ultraLabel7 = new UltraLabel();
            this.ultraTabPageControl12 = new UltraTabPageControl();
            this.panel3 = new Panel();
            this.lblLookUpLength = new UltraLabel();
            this.chkSupplierCurr = new UltraCheckEditor();
            this.ultraLabel2 = new UltraLabel();
            this.chkItemAlise = new UltraCheckEditor();
            this.chkMatrixSeq = new UltraCheckEditor();
            this.chkMatrixAtt = new UltraCheckEditor();
            this.cmbLookupCodeCheck = new UltraComboEditor();
            this.txtLookupCodeLength = new UltraNumericEditor();
            this.ultraTabPageControl13 = new UltraTabPageControl();
            this.panel4 = new Panel();
            this.chkDepartment = new UltraCheckEditor();
            this.chkBinLocation = new UltraCheckEditor();
            this.chkDescription = new UltraCheckEditor();
            this.chkWeight = new UltraCheckEditor();
            this.chkExtDescription = new UltraCheckEditor();
            this.chksubDesc3 = new UltraCheckEditor();
            this.chkCategory = new UltraCheckEditor();
            this.chksubDesc2 = new UltraCheckEditor();
            this.chksubDesc1 = new UltraCheckEditor();
            this.ultraTabPageControl14 = new UltraTabPageControl();
            this.panel5 = new Panel();
            this.txtCost = new UltraTextEditor();
            this.txtCalcOrder = new UltraTextEditor();
            this.lblCost = new UltraLabel();
            this.txtPriceC = new UltraTextEditor();
            this.lblRCost = new UltraLabel();
            this.txtPriceB = new UltraTextEditor();
            this.lblPrice = new UltraLabel();
            this.txtPriceA = new UltraTextEditor();
            this.lblPriceA = new UltraLabel();
            this.txtPrice = new UltraTextEditor();
            this.lblPriceB = new UltraLabel();
            this.txtRCost = new UltraTextEditor();
            this.lblPriceC = new UltraLabel();
            this.lblCalcOrder = new UltraLabel();
            this.ultraTabPageControl15 = new UltraTabPageControl();
            this.pnlAutoMode = new Panel();
            this.ctLItemLookupCode = new MaskButton1(false);
            this.ctlChildDiscription = new MaskButton1(false);
            this.ctlDescription = new MaskButton1(false);
            this.ctlChildLCode = new MaskButton1(false);
            this.ctlExtDiscription = new MaskButton1(false);
            this.ctlSDesc3 = new MaskButton1(false);
            this.ctlBinLocation = new MaskButton1(false);
            this.ctlSDesc2 = new MaskButton1(false);
            this.ctlSDesc1 = new MaskButton1(false);
            this.ultraTabPageControl16 = new UltraTabPageControl();
            this.pnlMatrix = new Panel();
            this.ctlILCodeMatrix = new MaskButton1(false);
            this.ctlAttLookupCode = new MaskButton1(false);
            this.lblLookupCodeAtt = new UltraLabel();
            this.ctlMatrixDesc = new MaskButton1(false);
            this.ctlDescriptionMatrix = new MaskButton1(false);
            this.ctlMatrixLookupCode = new MaskButton1(false);
            this.ctlExtDescriptionMatrix = new MaskButton1(false);
            this.ctlSDescMatrix3 = new MaskButton1(false);
            this.ctlBinLocationMatrix = new MaskButton1(false);
            this.ctlSDescMatrix2 = new MaskButton1(false);
            this.ctlSDescMatrix1 = new MaskButton1(false);
            this.ultraTabPageControl17 = new UltraTabPageControl();
            this.panel8 = new Panel();
            this.lblTax = new UltraLabel();
            this.txtSuppTaxRate = new UltraNumericEditor();
            this.lblBarcode = new UltraLabel();
            this.cmbBarCode = new UltraComboEditor();
            this.lblSuppTaxRate = new UltraLabel();
            this.cmbTax = new UltraComboEditor();
            this.ultraTabPageControl20 = new UltraTabPageControl();
            this.ctlUserFields1 = new UserFields();
            this.ultraTabPageControl18 = new UltraTabPageControl();
            this.ctlItemProfile1 = new ItemProfileUC();
            this.panel2 = new Panel();
            this.panel1 = new Panel();
            this.panel12 = new Panel();
            this.txtStoreID = new UltraTextEditor();
            this.grpAccInformation = new UltraGroupBox();
            this.cmbAccInfo = new UltraComboEditor();
            // SuspendLayout and BeginInit batch layout and initialization while properties are
            // set; each is matched by ResumeLayout or EndInit at the end of this method.
            this.panel9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkCheckMPQ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkKitReorder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkChildReorder)).BeginInit();
            this.panel10.SuspendLayout();
            this.panel11.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMtxColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbMatrixDim3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideMatrixHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbMatrixDim2)).BeginInit();
            this.ultraTabPageControl12.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSupplierCurr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkItemAlise)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMatrixSeq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMatrixAtt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLookupCodeCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLookupCodeLength)).BeginInit();
            this.ultraTabPageControl13.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDepartment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBinLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExtDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chksubDesc3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCategory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chksubDesc2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chksubDesc1)).BeginInit();
            this.ultraTabPageControl14.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCalcOrder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPriceC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPriceB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPriceA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRCost)).BeginInit();
            this.ultraTabPageControl15.SuspendLayout();
            this.pnlAutoMode.SuspendLayout();
            this.ultraTabPageControl16.SuspendLayout();
            this.pnlMatrix.SuspendLayout();
            this.ultraTabPageControl17.SuspendLayout();
            this.panel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSuppTaxRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbBarCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTax)).BeginInit();
            this.ultraTabPageControl20.SuspendLayout();
            this.ultraTabPageControl18.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtStoreID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpAccInformation)).BeginInit();
            this.grpAccInformation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAccInfo)).BeginInit();
            // 
            // chkCheckMPQ
            // 
            this.chkCheckMPQ.BackColor = System.Drawing.Color.Transparent;
            this.chkCheckMPQ.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkCheckMPQ.Location = new System.Drawing.Point(25, 251);
            this.chkCheckMPQ.Name = "chkCheckMPQ";
            this.chkCheckMPQ.Size = new System.Drawing.Size(134, 20);
            this.chkCheckMPQ.TabIndex = 16;
            this.chkCheckMPQ.Text = APP.Resources.AppResource.CHK_CHECK_MPQ;
            // 
            // chkKitReorder
            // 
            this.chkKitReorder.BackColor = System.Drawing.Color.Transparent;
            this.chkKitReorder.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkKitReorder.Location = new System.Drawing.Point(25, 225);
            this.chkKitReorder.Name = "chkKitReorder";
            this.chkKitReorder.Size = new System.Drawing.Size(134, 20);
            this.chkKitReorder.TabIndex = 15;
            this.chkKitReorder.Text = APP.Resources.AppResource.CHK_KIT_REORDER;
            // 
            // chkChildReorder
            // 
            this.chkChildReorder.BackColor = System.Drawing.Color.Transparent;
            this.chkChildReorder.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkChildReorder.Location = new System.Drawing.Point(25, 199);
            this.chkChildReorder.Name = "chkChildReorder";
            this.chkChildReorder.Size = new System.Drawing.Size(134, 20);
            this.chkChildReorder.TabIndex = 14;
            this.chkChildReorder.Text = APP.Resources.AppResource.CHK_CHILD_REORDER;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.numMtxColumns);
            this.panel6.Controls.Add(this.cmbMatrixDim3);
            this.panel6.Controls.Add(this.ultraLabel13);
            this.panel6.Controls.Add(this.ultraLabel12);
            this.panel6.Controls.Add(this.ultraLabel11);
            this.panel6.Controls.Add(this.chkHideMatrixHeader);
            this.panel6.Controls.Add(this.cmbMatrixDim2);
            this.panel6.Controls.Add(this.ultraLabel7);
            this.panel6.Dock = DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(846, 461);
            this.panel6.TabIndex = 2;
            // 
            // numMtxColumns
            // 
            this.numMtxColumns.Location = new System.Drawing.Point(131, 11);
            // The column count is limited to 2 to 16, and SpinWrap makes spinning past either end
            // jump to the other.
            this.numMtxColumns.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numMtxColumns.MaxValue = 16;
            this.numMtxColumns.MinValue = 2;
            this.numMtxColumns.Name = "numMtxColumns";
            this.numMtxColumns.Size = new System.Drawing.Size(103, 21);
            this.numMtxColumns.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.numMtxColumns.SpinIncrement = 1;
            this.numMtxColumns.SpinWrap = true;
            this.numMtxColumns.TabIndex = 38;
            // 
            // cmbMatrixDim3
            // 
            this.cmbMatrixDim3.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbMatrixDim3.Location = new System.Drawing.Point(131, 109);
            this.cmbMatrixDim3.Name = "cmbMatrixDim3";
            this.cmbMatrixDim3.Size = new System.Drawing.Size(225, 21);
            this.cmbMatrixDim3.TabIndex = 10;
            // 
            // ultraLabel13
            // 
            appearance3.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel13.Appearance = appearance3;
            this.ultraLabel13.Location = new System.Drawing.Point(25, 113);
            this.ultraLabel13.Name = "ultraLabel13";
            this.ultraLabel13.Size = new System.Drawing.Size(100, 24);
            this.ultraLabel13.TabIndex = 9;
            this.ultraLabel13.Text = APP.Resources.AppResource.LBL_3_DIAMENSIONS;
            // 
            // ultraLabel12
            // 
            appearance4.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel12.Appearance = appearance4;
            this.ultraLabel12.Location = new System.Drawing.Point(25, 79);
            this.ultraLabel12.Name = "ultraLabel12";
            this.ultraLabel12.Size = new System.Drawing.Size(100, 21);
            this.ultraLabel12.TabIndex = 8;
            this.ultraLabel12.Text = APP.Resources.AppResource.LBL_2_DIAMENSIONS;
            // 
            // ultraLabel11
            // 
            appearance5.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel11.Appearance = appearance5;
            this.ultraLabel11.Location = new System.Drawing.Point(25, 44);
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Size = new System.Drawing.Size(100, 23);
            this.ultraLabel11.TabIndex = 7;
            this.ultraLabel11.Text = APP.Resources.AppResource.FRM_LISTVIEW;
            // 
            // chkHideMatrixHeader
            // 
            this.chkHideMatrixHeader.BackColor = System.Drawing.Color.Transparent;
            this.chkHideMatrixHeader.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkHideMatrixHeader.Location = new System.Drawing.Point(25, 166);
            this.chkHideMatrixHeader.Name = "chkHideMatrixHeader";
            this.chkHideMatrixHeader.Size = new System.Drawing.Size(130, 20);
            this.chkHideMatrixHeader.TabIndex = 1;
            this.chkHideMatrixHeader.Text = APP.Resources.AppResource.CHK_HIDE_MATRIX_HEADER;
            // 
            // cmbMatrixDim2
            // 
            this.cmbMatrixDim2.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbMatrixDim2.Location = new System.Drawing.Point(131, 75);
            this.cmbMatrixDim2.Name = "cmbMatrixDim2";
            this.cmbMatrixDim2.Size = new System.Drawing.Size(225, 21);
            this.cmbMatrixDim2.TabIndex = 6;
            // 
            // ultraLabel7
            // 
            appearance6.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel7.Appearance = appearance6;
            this.ultraLabel7.Location = new System.Drawing.Point(25, 15);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(100, 23);
            this.ultraLabel7.TabIndex = 4;
            this.ultraLabel7.Text = APP.Resources.AppResource.LBL_NO_OF_COLUMNS;
            // 
            // ultraTabPageControl12
            // 
            this.ultraTabPageControl12.Controls.Add(this.panel3);
            this.ultraTabPageControl12.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl12.Name = "ultraTabPageControl12";
            this.ultraTabPageControl12.Size = new System.Drawing.Size(878, 484);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lblLookUpLength);
            this.panel3.Controls.Add(this.chkSupplierCurr);
            this.panel3.Controls.Add(this.ultraLabel2);
            this.panel3.Controls.Add(this.chkItemAlise);
            this.panel3.Controls.Add(this.chkMatrixSeq);
            this.panel3.Controls.Add(this.chkMatrixAtt);
            this.panel3.Controls.Add(this.cmbLookupCodeCheck);
            this.panel3.Controls.Add(this.txtLookupCodeLength);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(878, 484);
            this.panel3.TabIndex = 41;
            // 
            // lblLookUpLength
            // 
            appearance7.BackColor = System.Drawing.Color.Transparent;
            this.lblLookUpLength.Appearance = appearance7;
            this.lblLookUpLength.Location = new System.Drawing.Point(30, 18);
            this.lblLookUpLength.Name = "lblLookUpLength";
            this.lblLookUpLength.Size = new System.Drawing.Size(195, 23);
            this.lblLookUpLength.TabIndex = 32;
            this.lblLookUpLength.Text = APP.Resources.AppResource.LBL_LOOKUP_CODE_LENGTH;
            // 
            // chkSupplierCurr
            // 
            this.chkSupplierCurr.BackColor = System.Drawing.Color.Transparent;
            this.chkSupplierCurr.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkSupplierCurr.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkSupplierCurr.Location = new System.Drawing.Point(30, 156);
            this.chkSupplierCurr.Name = "chkSupplierCurr";
            this.chkSupplierCurr.Size = new System.Drawing.Size(394, 20);
            this.chkSupplierCurr.TabIndex = 40;
            this.chkSupplierCurr.Text = APP.Resources.AppResource.CHK_SUPP_CURRENCY;
            // 
            // ultraLabel2
            // 
            appearance8.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel2.Appearance = appearance8;
            this.ultraLabel2.Location = new System.Drawing.Point(30, 47);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(195, 25);
            this.ultraLabel2.TabIndex = 33;
            this.ultraLabel2.Text = APP.Resources.AppResource.LBL_LC_CHECKLENGTH;
            // 
            // chkItemAlise
            // 
            appearance9.BackColor = System.Drawing.Color.Transparent;
            appearance9.BackColor2 = System.Drawing.Color.Transparent;
            this.chkItemAlise.Appearance = appearance9;
            this.chkItemAlise.BackColor = System.Drawing.Color.Transparent;
            this.chkItemAlise.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkItemAlise.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkItemAlise.Location = new System.Drawing.Point(30, 130);
            this.chkItemAlise.Name = "chkItemAlise";
            this.chkItemAlise.Size = new System.Drawing.Size(394, 20);
            this.chkItemAlise.TabIndex = 39;
            this.chkItemAlise.Text = APP.Resources.AppResource.CHK_CR_ITEM_ALIASES;
            // 
            // chkMatrixSeq
            // 
            this.chkMatrixSeq.BackColor = System.Drawing.Color.Transparent;
            this.chkMatrixSeq.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkMatrixSeq.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkMatrixSeq.Location = new System.Drawing.Point(30, 78);
            this.chkMatrixSeq.Name = "chkMatrixSeq";
            this.chkMatrixSeq.RightToLeft = RightToLeft.No;
            this.chkMatrixSeq.Size = new System.Drawing.Size(394, 20);
            this.chkMatrixSeq.TabIndex = 34;
            this.chkMatrixSeq.Text = APP.Resources.AppResource.CHK_MATRIX_SEQ;
            // Wired here, before ItemCreateTab and LoadItemCreateTab run, so their later Checked
            // assignments go through the exclusivity handler.
            this.chkMatrixSeq.CheckedChanged += new EventHandler(this.chkMatrixSeq_CheckedChanged);
            // 
            // chkMatrixAtt
            // 
            appearance10.BackColor = System.Drawing.Color.Transparent;
            this.chkMatrixAtt.Appearance = appearance10;
            this.chkMatrixAtt.BackColor = System.Drawing.Color.Transparent;
            this.chkMatrixAtt.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkMatrixAtt.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkMatrixAtt.Location = new System.Drawing.Point(30, 104);
            this.chkMatrixAtt.Name = "chkMatrixAtt";
            this.chkMatrixAtt.Size = new System.Drawing.Size(394, 20);
            this.chkMatrixAtt.TabIndex = 38;
            this.chkMatrixAtt.Text = APP.Resources.AppResource.WIZ_MATRIX_ATTR;
            this.chkMatrixAtt.CheckedChanged += new EventHandler(this.chkMatrixAtt_CheckedChanged);
            // 
            // cmbLookupCodeCheck
            // 
            this.cmbLookupCodeCheck.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbLookupCodeCheck.Location = new System.Drawing.Point(231, 49);
            this.cmbLookupCodeCheck.Name = "cmbLookupCodeCheck";
            this.cmbLookupCodeCheck.Size = new System.Drawing.Size(193, 21);
            this.cmbLookupCodeCheck.TabIndex = 36;
            // 
            // txtLookupCodeLength
            // 
            this.txtLookupCodeLength.Location = new System.Drawing.Point(231, 18);
            // The 0 to 25 range here bounds the length value that SaveItemCreate writes; 0 writes
            // no length row.
            this.txtLookupCodeLength.MaxValue = 25;
            this.txtLookupCodeLength.MinValue = 0;
            this.txtLookupCodeLength.Name = "txtLookupCodeLength";
            this.txtLookupCodeLength.PromptChar = ' ';
            this.txtLookupCodeLength.Size = new System.Drawing.Size(193, 21);
            this.txtLookupCodeLength.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.txtLookupCodeLength.SpinIncrement = 1;
            this.txtLookupCodeLength.TabIndex = 37;
            // 
            // ultraTabPageControl13
            // 
            this.ultraTabPageControl13.Controls.Add(this.panel4);
            this.ultraTabPageControl13.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl13.Name = "ultraTabPageControl13";
            this.ultraTabPageControl13.Size = new System.Drawing.Size(846, 461);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.chkDepartment);
            this.panel4.Controls.Add(this.chkBinLocation);
            this.panel4.Controls.Add(this.chkDescription);
            this.panel4.Controls.Add(this.chkWeight);
            this.panel4.Controls.Add(this.chkExtDescription);
            this.panel4.Controls.Add(this.chksubDesc3);
            this.panel4.Controls.Add(this.chkCategory);
            this.panel4.Controls.Add(this.chksubDesc2);
            this.panel4.Controls.Add(this.chksubDesc1);
            this.panel4.Dock = DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(846, 461);
            this.panel4.TabIndex = 9;
            // 
            // chkDepartment
            // 
            this.chkDepartment.BackColor = System.Drawing.Color.Transparent;
            this.chkDepartment.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkDepartment.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkDepartment.Location = new System.Drawing.Point(22, 61);
            this.chkDepartment.Name = "chkDepartment";
            this.chkDepartment.Size = new System.Drawing.Size(256, 20);
            this.chkDepartment.TabIndex = 2;
            this.chkDepartment.Text = APP.Resources.AppResource.COL_CAP_DEPT;
            // 
            // chkBinLocation
            // 
            this.chkBinLocation.BackColor = System.Drawing.Color.Transparent;
            this.chkBinLocation.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkBinLocation.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkBinLocation.Location = new System.Drawing.Point(22, 217);
            this.chkBinLocation.Name = "chkBinLocation";
            this.chkBinLocation.Size = new System.Drawing.Size(256, 20);
            this.chkBinLocation.TabIndex = 8;
            this.chkBinLocation.Text = APP.Resources.AppResource.COL_CAPTION_BINLOCATION;
            // 
            // chkDescription
            // 
            this.chkDescription.BackColor = System.Drawing.Color.Transparent;
            this.chkDescription.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkDescription.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkDescription.Location = new System.Drawing.Point(22, 9);
            this.chkDescription.Name = "chkDescription";
            this.chkDescription.Size = new System.Drawing.Size(256, 20);
            this.chkDescription.TabIndex = 0;
            this.chkDescription.Text = APP.Resources.AppResource.FLD_ITEM_DESC;
            // 
            // chkWeight
            // 
            this.chkWeight.BackColor = System.Drawing.Color.Transparent;
            this.chkWeight.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkWeight.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkWeight.Location = new System.Drawing.Point(22, 191);
            this.chkWeight.Name = "chkWeight";
            this.chkWeight.Size = new System.Drawing.Size(256, 20);
            this.chkWeight.TabIndex = 7;
            this.chkWeight.Text = APP.Resources.AppResource.LBL_WEIGHT;
            // 
            // chkExtDescription
            // 
            this.chkExtDescription.BackColor = System.Drawing.Color.Transparent;
            this.chkExtDescription.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkExtDescription.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkExtDescription.Location = new System.Drawing.Point(22, 35);
            this.chkExtDescription.Name = "chkExtDescription";
            this.chkExtDescription.Size = new System.Drawing.Size(256, 20);
            this.chkExtDescription.TabIndex = 1;
            this.chkExtDescription.Text = APP.Resources.AppResource.LBL_EXT_DESC;
            // 
            // chksubDesc3
            // 
            this.chksubDesc3.BackColor = System.Drawing.Color.Transparent;
            this.chksubDesc3.BackColorInternal = System.Drawing.Color.Transparent;
            this.chksubDesc3.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chksubDesc3.Location = new System.Drawing.Point(22, 165);
            this.chksubDesc3.Name = "chksubDesc3";
            this.chksubDesc3.Size = new System.Drawing.Size(256, 20);
            this.chksubDesc3.TabIndex = 6;
            this.chksubDesc3.Text = APP.Resources.AppResource.COL_CAP_SUB_DESC3;
            // 
            // chkCategory
            // 
            this.chkCategory.BackColor = System.Drawing.Color.Transparent;
            this.chkCategory.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkCategory.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkCategory.Location = new System.Drawing.Point(22, 87);
            this.chkCategory.Name = "chkCategory";
            this.chkCategory.Size = new System.Drawing.Size(256, 20);
            this.chkCategory.TabIndex = 3;
            this.chkCategory.Text = APP.Resources.AppResource.FLD_ITEM_CAT;
            // 
            // chksubDesc2
            // 
            this.chksubDesc2.BackColor = System.Drawing.Color.Transparent;
            this.chksubDesc2.BackColorInternal = System.Drawing.Color.Transparent;
            this.chksubDesc2.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chksubDesc2.Location = new System.Drawing.Point(22, 139);
            this.chksubDesc2.Name = "chksubDesc2";
            this.chksubDesc2.Size = new System.Drawing.Size(256, 20);
            this.chksubDesc2.TabIndex = 5;
            this.chksubDesc2.Text = APP.Resources.AppResource.COL_CAP_SUB_DESC2;
            // 
            // chksubDesc1
            // 
            this.chksubDesc1.BackColor = System.Drawing.Color.Transparent;
            this.chksubDesc1.BackColorInternal = System.Drawing.Color.Transparent;
            this.chksubDesc1.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chksubDesc1.Location = new System.Drawing.Point(22, 113);
            this.chksubDesc1.Name = "chksubDesc1";
            this.chksubDesc1.Size = new System.Drawing.Size(256, 20);
            this.chksubDesc1.TabIndex = 4;
            this.chksubDesc1.Text = APP.Resources.AppResource.COL_CAP_SUB_DESC1;
            // 
            // ultraTabPageControl14
            // 
            this.ultraTabPageControl14.Controls.Add(this.panel5);
            this.ultraTabPageControl14.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl14.Name = "ultraTabPageControl14";
            this.ultraTabPageControl14.Size = new System.Drawing.Size(846, 461);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.txtCost);
            this.panel5.Controls.Add(this.txtCalcOrder);
            this.panel5.Controls.Add(this.lblCost);
            this.panel5.Controls.Add(this.txtPriceC);
            this.panel5.Controls.Add(this.lblRCost);
            this.panel5.Controls.Add(this.txtPriceB);
            this.panel5.Controls.Add(this.lblPrice);
            this.panel5.Controls.Add(this.txtPriceA);
            this.panel5.Controls.Add(this.lblPriceA);
            this.panel5.Controls.Add(this.txtPrice);
            this.panel5.Controls.Add(this.lblPriceB);
            this.panel5.Controls.Add(this.txtRCost);
            this.panel5.Controls.Add(this.lblPriceC);
            this.panel5.Controls.Add(this.lblCalcOrder);
            this.panel5.Dock = DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(846, 461);
            this.panel5.TabIndex = 14;
            // 
            // txtCost
            // 
            this.txtCost.Location = new System.Drawing.Point(167, 18);
            this.txtCost.Name = "txtCost";
            this.txtCost.Size = new System.Drawing.Size(304, 21);
            this.txtCost.TabIndex = 7;
            // 
            // txtCalcOrder
            // 
            this.txtCalcOrder.Location = new System.Drawing.Point(167, 179);
            this.txtCalcOrder.Name = "txtCalcOrder";
            this.txtCalcOrder.Size = new System.Drawing.Size(304, 21);
            this.txtCalcOrder.TabIndex = 13;
            // Default calculation order, kept when no stored row for the calculation order exists.
            this.txtCalcOrder.Text = "C;RC;P;PA;PB;PC";
            // 
            // lblCost
            // 
            appearance11.BackColor = System.Drawing.Color.Transparent;
            this.lblCost.Appearance = appearance11;
            this.lblCost.Location = new System.Drawing.Point(24, 22);
            this.lblCost.Name = "lblCost";
            this.lblCost.Size = new System.Drawing.Size(137, 23);
            this.lblCost.TabIndex = 0;
            this.lblCost.Text = APP.Resources.AppResource.COL_CAPTION_COST + ":";
            // 
            // txtPriceC
            // 
            this.txtPriceC.Location = new System.Drawing.Point(167, 152);
            this.txtPriceC.Name = "txtPriceC";
            this.txtPriceC.Size = new System.Drawing.Size(304, 21);
            this.txtPriceC.TabIndex = 12;
            // 
            // lblRCost
            // 
            appearance12.BackColor = System.Drawing.Color.Transparent;
            this.lblRCost.Appearance = appearance12;
            this.lblRCost.Location = new System.Drawing.Point(24, 47);
            this.lblRCost.Name = "lblRCost";
            this.lblRCost.Size = new System.Drawing.Size(139, 23);
            this.lblRCost.TabIndex = 1;
            this.lblRCost.Text = APP.Resources.AppResource.COL_CAP_REPLACEMENT_COST + ":";
            // 
            // txtPriceB
            // 
            this.txtPriceB.Location = new System.Drawing.Point(167, 124);
            this.txtPriceB.Name = "txtPriceB";
            this.txtPriceB.Size = new System.Drawing.Size(304, 21);
            this.txtPriceB.TabIndex = 11;
            // 
            // lblPrice
            // 
            appearance13.BackColor = System.Drawing.Color.Transparent;
            this.lblPrice.Appearance = appearance13;
            this.lblPrice.Location = new System.Drawing.Point(24, 76);
            this.lblPrice.Name = "lblPrice";
            this.lblPrice.Size = new System.Drawing.Size(137, 23);
            this.lblPrice.TabIndex = 2;
            this.lblPrice.Text = APP.Resources.AppResource.COL_CAP_PRICE + ":";
            // 
            // txtPriceA
            // 
            this.txtPriceA.Location = new System.Drawing.Point(167, 97);
            this.txtPriceA.Name = "txtPriceA";
            this.txtPriceA.Size = new System.Drawing.Size(304, 21);
            this.txtPriceA.TabIndex = 10;
            // 
            // lblPriceA
            // 
            appearance14.BackColor = System.Drawing.Color.Transparent;
            this.lblPriceA.Appearance = appearance14;
            this.lblPriceA.Location = new System.Drawing.Point(24, 98);
            this.lblPriceA.Name = "lblPriceA";
            this.lblPriceA.Size = new System.Drawing.Size(137, 23);
            this.lblPriceA.TabIndex = 3;
            this.lblPriceA.Text = APP.Resources.AppResource.COL_CAP_PRICEA + ":";
            // 
            // txtPrice
            // 
            this.txtPrice.Location = new System.Drawing.Point(167, 71);
            this.txtPrice.Name = "txtPrice";
            this.txtPrice.Size = new System.Drawing.Size(304, 21);
            this.txtPrice.TabIndex = 9;
            // 
            // lblPriceB
            // 
            appearance15.BackColor = System.Drawing.Color.Transparent;
            this.lblPriceB.Appearance = appearance15;
            this.lblPriceB.Location = new System.Drawing.Point(24, 127);
            this.lblPriceB.Name = "lblPriceB";
            this.lblPriceB.Size = new System.Drawing.Size(137, 23);
            this.lblPriceB.TabIndex = 4;
            this.lblPriceB.Text = APP.Resources.AppResource.COL_CAP_PRICEB + ":";
            // 
            // txtRCost
            // 
            this.txtRCost.Location = new System.Drawing.Point(167, 44);
            this.txtRCost.Name = "txtRCost";
            this.txtRCost.Size = new System.Drawing.Size(304, 21);
            this.txtRCost.TabIndex = 8;
            // 
            // lblPriceC
            // 
            appearance16.BackColor = System.Drawing.Color.Transparent;
            this.lblPriceC.Appearance = appearance16;
            this.lblPriceC.Location = new System.Drawing.Point(24, 155);
            this.lblPriceC.Name = "lblPriceC";
            this.lblPriceC.Size = new System.Drawing.Size(139, 23);
            this.lblPriceC.TabIndex = 5;
            this.lblPriceC.Text = APP.Resources.AppResource.ITEM_COLCAP_PRICEC + ":";
            // 
            // lblCalcOrder
            // 
            appearance17.BackColor = System.Drawing.Color.Transparent;
            this.lblCalcOrder.Appearance = appearance17;
            this.lblCalcOrder.Location = new System.Drawing.Point(24, 183);
            this.lblCalcOrder.Name = "lblCalcOrder";
            this.lblCalcOrder.Size = new System.Drawing.Size(160, 23);
            this.lblCalcOrder.TabIndex = 6;
            this.lblCalcOrder.Text = APP.Resources.AppResource.LBL_CALC_ORDER + ":";
            // 
            // ultraTabPageControl15
            // 
            this.ultraTabPageControl15.Controls.Add(this.pnlAutoMode);
            this.ultraTabPageControl15.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl15.Name = "ultraTabPageControl15";
            this.ultraTabPageControl15.Size = new System.Drawing.Size(846, 461);
            // 
            // pnlAutoMode
            // 
            this.pnlAutoMode.Controls.Add(this.ctLItemLookupCode);
            this.pnlAutoMode.Controls.Add(this.ctlChildDiscription);
            this.pnlAutoMode.Controls.Add(this.ctlDescription);
            this.pnlAutoMode.Controls.Add(this.ctlChildLCode);
            this.pnlAutoMode.Controls.Add(this.ctlExtDiscription);
            this.pnlAutoMode.Controls.Add(this.ctlSDesc3);
            this.pnlAutoMode.Controls.Add(this.ctlBinLocation);
            this.pnlAutoMode.Controls.Add(this.ctlSDesc2);
            this.pnlAutoMode.Controls.Add(this.ctlSDesc1);
            this.pnlAutoMode.Dock = DockStyle.Fill;
            this.pnlAutoMode.Location = new System.Drawing.Point(0, 0);
            this.pnlAutoMode.Name = "pnlAutoMode";
            this.pnlAutoMode.Size = new System.Drawing.Size(846, 461);
            this.pnlAutoMode.TabIndex = 27;
            // 
            // ctLItemLookupCode
            // 
            this.ctLItemLookupCode.BackColor = System.Drawing.Color.Transparent;
            this.ctLItemLookupCode.ButtonRight = false;
            this.ctLItemLookupCode.Caption = APP.Resources.AppResource.ITEM_COLCAP_ITEMLC;
            this.ctLItemLookupCode.Code = true;
            this.ctLItemLookupCode.Location = new System.Drawing.Point(25, 20);
            this.ctLItemLookupCode.Mask = "";
            this.ctLItemLookupCode.MinimumSize = new System.Drawing.Size(194, 33);
            this.ctLItemLookupCode.Name = "ctLItemLookupCode";
            this.ctLItemLookupCode.Size = new System.Drawing.Size(468, 27);
            this.ctLItemLookupCode.TabIndex = 18;
            this.ctLItemLookupCode.type = 0;
            // 
            // ctlChildDiscription
            // 
            this.ctlChildDiscription.BackColor = System.Drawing.Color.Transparent;
            this.ctlChildDiscription.ButtonRight = false;
            this.ctlChildDiscription.Caption = APP.Resources.AppResource.LBL_CHIELD_DESC;
            this.ctlChildDiscription.Code = false;
            this.ctlChildDiscription.Location = new System.Drawing.Point(25, 251);
            this.ctlChildDiscription.Mask = null;
            this.ctlChildDiscription.MinimumSize = new System.Drawing.Size(194, 33);
            this.ctlChildDiscription.Name = "ctlChildDiscription";
            this.ctlChildDiscription.Size = new System.Drawing.Size(468, 27);
            this.ctlChildDiscription.TabIndex = 26;
            this.ctlChildDiscription.type = 1;
            // 
            // ctlDescription
            // 
            this.ctlDescription.BackColor = System.Drawing.Color.Transparent;
            this.ctlDescription.ButtonRight = false;
            this.ctlDescription.Caption = APP.Resources.AppResource.FLD_ITEM_DESC;
            this.ctlDescription.Code = false;
            this.ctlDescription.Location = new System.Drawing.Point(25, 50);
            this.ctlDescription.Mask = null;
            this.ctlDescription.MinimumSize = new System.Drawing.Size(194, 33);
            this.ctlDescription.Name = "ctlDescription";
            this.ctlDescription.Size = new System.Drawing.Size(468, 27);
            this.ctlDescription.TabIndex = 19;
            this.ctlDescription.type = 1;
            // 
            // ctlChildLCode
            // 
            this.ctlChildLCode.BackColor = System.Drawing.Color.Transparent;
            this.ctlChildLCode.ButtonRight = false;
            this.ctlChildLCode.Caption = APP.Resources.AppResource.CMD_CHILD_LOOKUP_CODE;
            this.ctlChildLCode.Code = true;
            this.ctlChildLCode.Location = new System.Drawing.Point(25, 223);
            this.ctlChildLCode.Mask = null;
            this.ctlChildLCode.MinimumSize = new System.Drawing.Size(194, 33);
            this.ctlChildLCode.Name = "ctlChildLCode";
            this.ctlChildLCode.Size = new System.Drawing.Size(468, 27);
            this.ctlChildLCode.TabIndex = 25;
            this.ctlChildLCode.type = 2;
            // 
            // ctlExtDiscription
            // 
            this.ctlExtDiscription.BackColor = System.Drawing.Color.Transparent;
            this.ctlExtDiscription.ButtonRight = false;
            this.ctlExtDiscription.Caption = APP.Resources.AppResource.LBL_EXT_DESC;
            this.ctlExtDiscription.Code = false;
            this.ctlExtDiscription.Location = new System.Drawing.Point(25, 78);
            this.ctlExtDiscription.Mask = null;
            this.ctlExtDiscription.MinimumSize = new System.Drawing.Size(194, 33);
            this.ctlExtDiscription.Name = "ctlExtDiscription";
            this.ctlExtDiscription.Size = new System.Drawing.Size(468, 27);
            this.ctlExtDiscription.TabIndex = 20;
            this.ctlExtDiscription.type = 1;
            // 
            // ctlSDesc3
            // 
            this.ctlSDesc3.BackColor = System.Drawing.Color.Transparent;
            this.ctlSDesc3.ButtonRight = false;
            this.ctlSDesc3.Caption = APP.Resources.AppResource.COL_CAP_SUB_DESC3;
            this.ctlSDesc3.Code = false;
            this.ctlSDesc3.Location = new System.Drawing.Point(25, 194);
            this.ctlSDesc3.Mask = null;
            this.ctlSDesc3.MinimumSize = new System.Drawing.Size(194, 33);
            this.ctlSDesc3.Name = "ctlSDesc3";
            this.ctlSDesc3.Size = new System.Drawing.Size(468, 27);
            this.ctlSDesc3.TabIndex = 24;
            this.ctlSDesc3.type = 0;
            // 
            // ctlBinLocation
            // 
            this.ctlBinLocation.BackColor = System.Drawing.Color.Transparent;
            this.ctlBinLocation.ButtonRight = false;
            this.ctlBinLocation.Caption = APP.Resources.AppResource.COL_CAPTION_BINLOCATION;
            this.ctlBinLocation.Code = false;
            this.ctlBinLocation.Location = new System.Drawing.Point(25, 109);
            this.ctlBinLocation.Mask = null;
            this.ctlBinLocation.MinimumSize = new System.Drawing.Size(194, 33);
            this.ctlBinLocation.Name = "ctlBinLocation";
            this.ctlBinLocation.Size = new System.Drawing.Size(468, 27);
            this.ctlBinLocation.TabIndex = 21;
            this.ctlBinLocation.type = 1;
            // 
            // ctlSDesc2
            // 
            this.ctlSDesc2.BackColor = System.Drawing.Color.Transparent;
            this.ctlSDesc2.ButtonRight = false;
            this.ctlSDesc2.Caption = APP.Resources.AppResource.COL_CAP_SUB_DESC2;
            this.ctlSDesc2.Code = false;
            this.ctlSDesc2.Location = new System.Drawing.Point(25, 166);
            this.ctlSDesc2.Mask = null;
            this.ctlSDesc2.MinimumSize = new System.Drawing.Size(194, 33);
            this.ctlSDesc2.Name = "ctlSDesc2";
            this.ctlSDesc2.Size = new System.Drawing.Size(468, 27);
            this.ctlSDesc2.TabIndex = 23;
            this.ctlSDesc2.type = 0;
            // 
            // ctlSDesc1
            // 
            this.ctlSDesc1.BackColor = System.Drawing.Color.Transparent;
            this.ctlSDesc1.ButtonRight = false;
            this.ctlSDesc1.Caption = APP.Resources.AppResource.COL_CAP_SUB_DESC1;
            this.ctlSDesc1.Code = false;
            this.ctlSDesc1.Location = new System.Drawing.Point(25, 138);
            this.ctlSDesc1.Mask = null;
            this.ctlSDesc1.MinimumSize = new System.Drawing.Size(194, 33);
            this.ctlSDesc1.Name = "ctlSDesc1";
            this.ctlSDesc1.Size = new System.Drawing.Size(468, 27);
            this.ctlSDesc1.TabIndex = 22;
            this.ctlSDesc1.type = 0;
            // 
            // ultraTabPageControl16
            // 
            this.ultraTabPageControl16.Controls.Add(this.pnlMatrix);
            this.ultraTabPageControl16.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl16.Name = "ultraTabPageControl16";
            this.ultraTabPageControl16.Size = new System.Drawing.Size(846, 461);
            // 
            // pnlMatrix
            // 
            this.pnlMatrix.Controls.Add(this.ctlILCodeMatrix);
            this.pnlMatrix.Controls.Add(this.ctlAttLookupCode);
            this.pnlMatrix.Controls.Add(this.lblLookupCodeAtt);
            this.pnlMatrix.Controls.Add(this.ctlMatrixDesc);
            this.pnlMatrix.Controls.Add(this.ctlDescriptionMatrix);
            this.pnlMatrix.Controls.Add(this.ctlMatrixLookupCode);
            this.pnlMatrix.Controls.Add(this.ctlExtDescriptionMatrix);
            this.pnlMatrix.Controls.Add(this.ctlSDescMatrix3);
            this.pnlMatrix.Controls.Add(this.ctlBinLocationMatrix);
            this.pnlMatrix.Controls.Add(this.ctlSDescMatrix2);
            this.pnlMatrix.Controls.Add(this.ctlSDescMatrix1);
            this.pnlMatrix.Dock = DockStyle.Fill;
            this.pnlMatrix.Location = new System.Drawing.Point(0, 0);
            this.pnlMatrix.Name = "pnlMatrix";
            this.pnlMatrix.Size = new System.Drawing.Size(846, 461);
            this.pnlMatrix.TabIndex = 31;
            // 
            // ctlILCodeMatrix
            // 
            this.ctlILCodeMatrix.BackColor = System.Drawing.Color.Transparent;
            this.ctlILCodeMatrix.ButtonRight = false;
            this.ctlILCodeMatrix.Caption = APP.Resources.AppResource.LBL_LOOKUP_CODE;
            this.ctlILCodeMatrix.Code = true;
            this.ctlILCodeMatrix.Location = new System.Drawing.Point(26, 14);
            this.ctlILCodeMatrix.Mask = null;
            this.ctlILCodeMatrix.MinimumSize = new System.Drawing.Size(194, 33);
            this.ctlILCodeMatrix.Name = "ctlILCodeMatrix";
            this.ctlILCodeMatrix.Size = new System.Drawing.Size(466, 27);
            this.ctlILCodeMatrix.TabIndex = 21;
            this.ctlILCodeMatrix.type = 0;
            // 
            // ctlAttLookupCode
            // 
            this.ctlAttLookupCode.BackColor = System.Drawing.Color.Transparent;
            this.ctlAttLookupCode.ButtonRight = false;
            this.ctlAttLookupCode.Caption = APP.Resources.AppResource.BTN_ATTR_LOOKUP_CODE;
            this.ctlAttLookupCode.Code = true;
            this.ctlAttLookupCode.Location = new System.Drawing.Point(26, 263);
            this.ctlAttLookupCode.Mask = null;
            this.ctlAttLookupCode.MinimumSize = new System.Drawing.Size(194, 33);
            this.ctlAttLookupCode.Name = "ctlAttLookupCode";
            this.ctlAttLookupCode.Size = new System.Drawing.Size(347, 27);
            this.ctlAttLookupCode.TabIndex = 30;
            this.ctlAttLookupCode.type = 3;
            // 
            // lblLookupCodeAtt
            // 
            this.lblLookupCodeAtt.Location = new System.Drawing.Point(381, 270);
            this.lblLookupCodeAtt.Name = "lblLookupCodeAtt";
            this.lblLookupCodeAtt.Size = new System.Drawing.Size(111, 18);
            this.lblLookupCodeAtt.TabIndex = 20;
            this.lblLookupCodeAtt.Text = "(%P/A%T)";
            // 
            // ctlMatrixDesc
            // 
            this.ctlMatrixDesc.BackColor = System.Drawing.Color.Transparent;
            this.ctlMatrixDesc.ButtonRight = false;
            this.ctlMatrixDesc.Caption = APP.Resources.AppResource.MASK_MATRIX_DESC;
            this.ctlMatrixDesc.Code = false;
            this.ctlMatrixDesc.Location = new System.Drawing.Point(26, 236);
            this.ctlMatrixDesc.Mask = null;
            this.ctlMatrixDesc.MinimumSize = new System.Drawing.Size(194, 33);
            this.ctlMatrixDesc.Name = "ctlMatrixDesc";
            this.ctlMatrixDesc.Size = new System.Drawing.Size(466, 27);
            this.ctlMatrixDesc.TabIndex = 29;
            this.ctlMatrixDesc.type = 2;
            // 
            // ctlDescriptionMatrix
            // 
            this.ctlDescriptionMatrix.BackColor = System.Drawing.Color.Transparent;
            this.ctlDescriptionMatrix.ButtonRight = false;
            this.ctlDescriptionMatrix.Caption = APP.Resources.AppResource.FLD_ITEM_DESC;
            this.ctlDescriptionMatrix.Code = false;
            this.ctlDescriptionMatrix.Location = new System.Drawing.Point(26, 41);
            this.ctlDescriptionMatrix.Mask = null;
            this.ctlDescriptionMatrix.MinimumSize = new System.Drawing.Size(194, 33);
            this.ctlDescriptionMatrix.Name = "ctlDescriptionMatrix";
            this.ctlDescriptionMatrix.Size = new System.Drawing.Size(466, 27);
            this.ctlDescriptionMatrix.TabIndex = 22;
            this.ctlDescriptionMatrix.type = 1;
            // 
            // ctlMatrixLookupCode
            // 
            this.ctlMatrixLookupCode.BackColor = System.Drawing.Color.Transparent;
            this.ctlMatrixLookupCode.ButtonRight = false;
            this.ctlMatrixLookupCode.Caption = APP.Resources.AppResource.BTN_MAT_LOOKUP_CODE;
            this.ctlMatrixLookupCode.Code = true;
            this.ctlMatrixLookupCode.Location = new System.Drawing.Point(26, 208);
            this.ctlMatrixLookupCode.Mask = null;
            this.ctlMatrixLookupCode.MinimumSize = new System.Drawing.Size(194, 33);
            this.ctlMatrixLookupCode.Name = "ctlMatrixLookupCode";
            this.ctlMatrixLookupCode.Size = new System.Drawing.Size(466, 27);
            this.ctlMatrixLookupCode.TabIndex = 28;
            this.ctlMatrixLookupCode.type = 2;
            // 
            // ctlExtDescriptionMatrix
            // 
            this.ctlExtDescriptionMatrix.BackColor = System.Drawing.Color.Transparent;
            this.ctlExtDescriptionMatrix.ButtonRight = false;
            this.ctlExtDescriptionMatrix.Caption = APP.Resources.AppResource.LBL_EXT_DESC;
            this.ctlExtDescriptionMatrix.Code = false;
            this.ctlExtDescriptionMatrix.Location = new System.Drawing.Point(26, 69);
            this.ctlExtDescriptionMatrix.Mask = null;
            this.ctlExtDescriptionMatrix.MinimumSize = new System.Drawing.Size(194, 33);
            this.ctlExtDescriptionMatrix.Name = "ctlExtDescriptionMatrix";
            this.ctlExtDescriptionMatrix.Size = new System.Drawing.Size(466, 27);
            this.ctlExtDescriptionMatrix.TabIndex = 23;
            this.ctlExtDescriptionMatrix.type = 1;
            // 
            // ctlSDescMatrix3
            // 
            this.ctlSDescMatrix3.BackColor = System.Drawing.Color.Transparent;
            this.ctlSDescMatrix3.ButtonRight = false;
            this.ctlSDescMatrix3.Caption = APP.Resources.AppResource.COL_CAP_SUB_DESC3;
            this.ctlSDescMatrix3.Code = false;
            this.ctlSDescMatrix3.Location = new System.Drawing.Point(26, 180);
            this.ctlSDescMatrix3.Mask = null;
            this.ctlSDescMatrix3.MinimumSize = new System.Drawing.Size(194, 33);
            this.ctlSDescMatrix3.Name = "ctlSDescMatrix3";
            this.ctlSDescMatrix3.Size = new System.Drawing.Size(466, 27);
            this.ctlSDescMatrix3.TabIndex = 27;
            this.ctlSDescMatrix3.type = 0;
            // 
            // ctlBinLocationMatrix
            // 
            this.ctlBinLocationMatrix.BackColor = System.Drawing.Color.Transparent;
            this.ctlBinLocationMatrix.ButtonRight = false;
            this.ctlBinLocationMatrix.Caption = APP.Resources.AppResource.COL_CAPTION_BINLOCATION;
            this.ctlBinLocationMatrix.Code = false;
            this.ctlBinLocationMatrix.Location = new System.Drawing.Point(26, 96);
            this.ctlBinLocationMatrix.Mask = null;
            this.ctlBinLocationMatrix.MinimumSize = new System.Drawing.Size(194, 33);
            this.ctlBinLocationMatrix.Name = "ctlBinLocationMatrix";
            this.ctlBinLocationMatrix.Size = new System.Drawing.Size(466, 27);
            this.ctlBinLocationMatrix.TabIndex = 24;
            this.ctlBinLocationMatrix.type = 1;
            // 
            // ctlSDescMatrix2
            // 
            this.ctlSDescMatrix2.BackColor = System.Drawing.Color.Transparent;
            this.ctlSDescMatrix2.ButtonRight = false;
            this.ctlSDescMatrix2.Caption = APP.Resources.AppResource.COL_CAP_SUB_DESC2;
            this.ctlSDescMatrix2.Code = false;
            this.ctlSDescMatrix2.Location = new System.Drawing.Point(26, 152);
            this.ctlSDescMatrix2.Mask = null;
            this.ctlSDescMatrix2.MinimumSize = new System.Drawing.Size(194, 33);
            this.ctlSDescMatrix2.Name = "ctlSDescMatrix2";
            this.ctlSDescMatrix2.Size = new System.Drawing.Size(466, 27);
            this.ctlSDescMatrix2.TabIndex = 26;
            this.ctlSDescMatrix2.type = 0;
            // 
            // ctlSDescMatrix1
            // 
            this.ctlSDescMatrix1.BackColor = System.Drawing.Color.Transparent;
            this.ctlSDescMatrix1.ButtonRight = false;
            this.ctlSDescMatrix1.Caption = APP.Resources.AppResource.COL_CAP_SUB_DESC1;
            this.ctlSDescMatrix1.Code = false;
            this.ctlSDescMatrix1.Location = new System.Drawing.Point(26, 124);
            this.ctlSDescMatrix1.Mask = null;
            this.ctlSDescMatrix1.MinimumSize = new System.Drawing.Size(194, 33);
            this.ctlSDescMatrix1.Name = "ctlSDescMatrix1";
            this.ctlSDescMatrix1.Size = new System.Drawing.Size(466, 27);
            this.ctlSDescMatrix1.TabIndex = 25;
            this.ctlSDescMatrix1.type = 0;
            // 
            // ultraTabPageControl17
            // 
            this.ultraTabPageControl17.Controls.Add(this.panel8);
            this.ultraTabPageControl17.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl17.Name = "ultraTabPageControl17";
            this.ultraTabPageControl17.Size = new System.Drawing.Size(846, 461);
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.lblTax);
            this.panel8.Controls.Add(this.txtSuppTaxRate);
            this.panel8.Controls.Add(this.lblBarcode);
            this.panel8.Controls.Add(this.cmbBarCode);
            this.panel8.Controls.Add(this.lblSuppTaxRate);
            this.panel8.Controls.Add(this.cmbTax);
            this.panel8.Dock = DockStyle.Fill;
            this.panel8.Location = new System.Drawing.Point(0, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(846, 461);
            this.panel8.TabIndex = 6;
            // 
            // lblTax
            // 
            appearance18.BackColor = System.Drawing.Color.Transparent;
            this.lblTax.Appearance = appearance18;
            this.lblTax.Location = new System.Drawing.Point(15, 18);
            this.lblTax.Name = "lblTax";
            this.lblTax.Size = new System.Drawing.Size(170, 23);
            this.lblTax.TabIndex = 0;
            this.lblTax.Text = APP.Resources.AppResource.LBL_TAX;
            // 
            // txtSuppTaxRate
            // 
            this.txtSuppTaxRate.FormatString = "";
            this.txtSuppTaxRate.Location = new System.Drawing.Point(191, 75);
            this.txtSuppTaxRate.Name = "txtSuppTaxRate";
            this.txtSuppTaxRate.PromptChar = ' ';
            this.txtSuppTaxRate.Size = new System.Drawing.Size(202, 21);
            this.txtSuppTaxRate.TabIndex = 5;
            // 
            // lblBarcode
            // 
            appearance19.BackColor = System.Drawing.Color.Transparent;
            this.lblBarcode.Appearance = appearance19;
            this.lblBarcode.Location = new System.Drawing.Point(15, 47);
            this.lblBarcode.Name = "lblBarcode";
            this.lblBarcode.Size = new System.Drawing.Size(170, 23);
            this.lblBarcode.TabIndex = 1;
            this.lblBarcode.Text = APP.Resources.AppResource.FRM_CONF_OPT_BARC + ":";
            // 
            // cmbBarCode
            // 
            this.cmbBarCode.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbBarCode.Location = new System.Drawing.Point(191, 47);
            this.cmbBarCode.Name = "cmbBarCode";
            this.cmbBarCode.Size = new System.Drawing.Size(202, 21);
            this.cmbBarCode.TabIndex = 4;
            // 
            // lblSuppTaxRate
            // 
            appearance20.BackColor = System.Drawing.Color.Transparent;
            this.lblSuppTaxRate.Appearance = appearance20;
            this.lblSuppTaxRate.Location = new System.Drawing.Point(15, 74);
            this.lblSuppTaxRate.Name = "lblSuppTaxRate";
            this.lblSuppTaxRate.Size = new System.Drawing.Size(170, 23);
            this.lblSuppTaxRate.TabIndex = 2;
            this.lblSuppTaxRate.Text = APP.Resources.AppResource.LBL_SUPP_TAXRATE + ":";
            // 
            // cmbTax
            // 
            this.cmbTax.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cmbTax.Location = new System.Drawing.Point(191, 19);
            this.cmbTax.Name = "cmbTax";
            this.cmbTax.Size = new System.Drawing.Size(202, 21);
            this.cmbTax.TabIndex = 3;
            // 
            // ultraTabPageControl20
            // 
            this.ultraTabPageControl20.Controls.Add(this.ctlUserFields1);
            this.ultraTabPageControl20.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl20.Name = "ultraTabPageControl20";
            this.ultraTabPageControl20.Size = new System.Drawing.Size(846, 461);
            // 
            // ctlUserFields1
            // 
            this.ctlUserFields1.Dock = DockStyle.Fill;
            this.ctlUserFields1.Location = new System.Drawing.Point(0, 0);
            this.ctlUserFields1.Name = "ctlUserFields1";
            this.ctlUserFields1.Size = new System.Drawing.Size(846, 461);
            this.ctlUserFields1.TabIndex = 0;
            // 
            // ultraTabPageControl18
            // 
            this.ultraTabPageControl18.Controls.Add(this.ctlItemProfile1);
            this.ultraTabPageControl18.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl18.Name = "ultraTabPageControl18";
            this.ultraTabPageControl18.Size = new System.Drawing.Size(846, 461);
            // 
            // ctlItemProfile1
            // 
            this.ctlItemProfile1.Dock = DockStyle.Fill;
            this.ctlItemProfile1.Location = new System.Drawing.Point(0, 0);
            this.ctlItemProfile1.Name = "ctlItemProfile1";
            this.ctlItemProfile1.Size = new System.Drawing.Size(846, 461);
            this.ctlItemProfile1.TabIndex = 0;

            // The tab control is created after its pages, and then all eight pages are added to it
            // below.
            this.ultraTab = new UltraTabControl();
            this.ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
            ((System.ComponentModel.ISupportInitialize)(_cardViewManager.ToolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTab)).BeginInit();
            this.ultraTab.SuspendLayout();
            _form.SuspendLayout();
            // 
            // ToolBar
            // 
            _cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            appearance1.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance1;
            appearance2.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance2;
            _cardViewManager.ToolBar.Ribbon.Visible = true;
            _cardViewManager.ToolBar.ToolbarSettings.ForceSerialization = true;
            // Hides extra save tools and routes every tool click on the shared toolbar to
            // OnToolBarToolClick.
            _cardViewManager.ToolBar.Tools["SAVE2"].SharedProps.Visible = false;
            _cardViewManager.ToolBar.Tools["SAVE3"].SharedProps.Visible = false;
            _cardViewManager.ToolBar.Tools["Refresh"].SharedProps.Visible = false;
            _cardViewManager.ToolBar.ToolClick += new ToolClickEventHandler(OnToolBarToolClick);
            // 
            // ultraTab
            // 
            this.ultraTab.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTab.Controls.Add(this.ultraTabPageControl12);
            this.ultraTab.Controls.Add(this.ultraTabPageControl13);
            this.ultraTab.Controls.Add(this.ultraTabPageControl14);
            this.ultraTab.Controls.Add(this.ultraTabPageControl15);
            this.ultraTab.Controls.Add(this.ultraTabPageControl16);
            this.ultraTab.Controls.Add(this.ultraTabPageControl17);
            this.ultraTab.Controls.Add(this.ultraTabPageControl20);
            this.ultraTab.Controls.Add(this.ultraTabPageControl18);
            this.ultraTab.Dock = DockStyle.Fill;
            this.ultraTab.Location = new System.Drawing.Point(0, 0);
            this.ultraTab.Name = "ultraTab";
            this.ultraTab.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTab.Size = new System.Drawing.Size(882, 510);
            this.ultraTab.TabIndex = 0;
            this.ultraTab.TabLayoutStyle = Infragistics.Win.UltraWinTabs.TabLayoutStyle.MultiRowSizeToFit;
            // The first six tabs get keys "0" to "5" and the last two get none; code elsewhere
            // selects tabs by index, so those keys are not relied on.
            ultraTab1.Key = "0";
            ultraTab1.TabPage = this.ultraTabPageControl12;
            ultraTab1.Text = APP.Resources.AppResource.LBL_GENERAL;
            ultraTab2.Key = "1";
            ultraTab2.TabPage = this.ultraTabPageControl13;
            ultraTab2.Text = APP.Resources.AppResource.TAB_MANDATORY;
            ultraTab3.Key = "2";
            ultraTab3.TabPage = this.ultraTabPageControl14;
            ultraTab3.Text = APP.Resources.AppResource.TAB_CALCULATION;
            ultraTab4.Key = "3";
            ultraTab4.TabPage = this.ultraTabPageControl15;
            ultraTab4.Text = APP.Resources.AppResource.LBL_STANDARD;
            ultraTab5.Key = "4";
            ultraTab5.TabPage = this.ultraTabPageControl16;
            ultraTab5.Text = APP.Resources.AppResource.LBL_MATRIX;
            ultraTab6.Key = "5";
            ultraTab6.TabPage = this.ultraTabPageControl17;
            ultraTab6.Text = APP.Resources.AppResource.TAB_DEFAULTS;
            ultraTab7.TabPage = this.ultraTabPageControl20;
            ultraTab7.Text = APP.Resources.AppResource.TAB_USER_FIELDS;
            ultraTab8.TabPage = this.ultraTabPageControl18;
            ultraTab8.Text = APP.Resources.AppResource.FORM_CAPTION_PROFILE;
            // This array order sets the tab indexes: 3 is the standard masks, 4 the matrix masks,
            // 6 the user fields and 7 the item profiles.
            this.ultraTab.Tabs.AddRange(new UltraTab[] { ultraTab1, ultraTab2, ultraTab3, ultraTab4, ultraTab5, ultraTab6, ultraTab7, ultraTab8 });
            // Ribbon visibility follows Click on the tab control, so it is updated when the user
            // clicks, not on every change of the selected tab.
            this.ultraTab.Click += new EventHandler(this.utbItemCreate_Click);
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(548, 247);
            // 
            // form
            // 
            _form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            _form.AutoScaleMode = AutoScaleMode.Font;
            _form.ClientSize = new System.Drawing.Size(918, 500);
            _form.Controls.Add(this.ultraTab);
            _form.Name = "Form1";
            _form.Text = CentralResource.LBL_ITEMCREATION_WIZARDSETTING;
            _form.StartPosition = FormStartPosition.CenterScreen;
            _form.FormBorderStyle = FormBorderStyle.FixedSingle;
            _form.Icon = Central.Manager.WinUI.Properties.Resources.SETTING_Icon;
            // Setup continues in OnFormLoadAsync when the form loads, after this method has built
            // the control tree.
            _form.Load += new EventHandler(OnFormLoadAsync);
            // Moves the tab control to the front of the form's child order.
            _form.Controls.SetChildIndex(this.ultraTab, 0);
            ((System.ComponentModel.ISupportInitialize)(_cardViewManager.ToolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTab)).EndInit();
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkCheckMPQ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkKitReorder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkChildReorder)).EndInit();
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMtxColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbMatrixDim3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHideMatrixHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbMatrixDim2)).EndInit();
            this.ultraTabPageControl12.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSupplierCurr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkItemAlise)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMatrixSeq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMatrixAtt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLookupCodeCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLookupCodeLength)).EndInit();
            this.ultraTabPageControl13.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkDepartment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBinLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExtDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chksubDesc3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCategory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chksubDesc2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chksubDesc1)).EndInit();
            this.ultraTabPageControl14.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCalcOrder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPriceC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPriceB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPriceA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRCost)).EndInit();
            this.ultraTabPageControl15.ResumeLayout(false);
            this.pnlAutoMode.ResumeLayout(false);
            this.ultraTabPageControl16.ResumeLayout(false);
            this.pnlMatrix.ResumeLayout(false);
            this.ultraTabPageControl17.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSuppTaxRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbBarCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTax)).EndInit();
            this.ultraTabPageControl20.ResumeLayout(false);
            this.ultraTabPageControl18.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel12.ResumeLayout(false);
            this.panel12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtStoreID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpAccInformation)).EndInit();
            this.grpAccInformation.ResumeLayout(false);
            this.grpAccInformation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAccInfo)).EndInit();
            this.ultraTab.ResumeLayout(false);
            _form.ResumeLayout(false);
        }

        /// <summary>
        /// Opens the mask order dialog modally with this form as owner, so it stays above the
        /// settings window until closed.
        /// </summary>
        private void OpenMaskForm(MaskViewModel mask, Central.Models.Enums.MaskOrderType orderType)
        {
            
            var form = new MaskOrderForm(mask, orderType)
            {
                Owner = _form
            };
            form.ShowDialog();
        }

        
        
        #endregion

        /// <summary>
        /// Single dispatcher for the shared toolbar. Saving closes the form only when
        /// SaveStoreConfig has set DialogResult to OK; the profile commands and REFRESH act only
        /// while tab index 7 is selected; the navigation keys are forwarded to the controller.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "SAVE1":
                    this.SaveStoreConfig();
                    
                    if (_form.DialogResult == DialogResult.OK)
                        _form.Close();
                    break;

                // These tools are hidden by InitForm, but if they are clicked the controller's
                // navigation is awaited.
                case "PREV":
                    await this._controller.PrevAsync();
                    break;
                case "NEXT":
                    await this._controller.NextAsync();
                    break;
                case "FIRST":
                    await this._controller.FirstAsync();
                    break;
                case "LAST":
                    await this._controller.LastAsync();
                    break;
                // Creates a profile through a modal dialog. The dialog's update callback reloads
                // the grid while it is open; afterwards the grid is reloaded again, and EDIT,
                // DELETE and COPY are enabled only if rows exist.
                case "NEW":
                    if (ultraTab.Tabs[7].Selected == true)
                    {
                        frmItemProfile Profile = new frmItemProfile();
                        Profile.onUpdateItemProfile += () => { this.LoadItemProfile(); };
                        // When InitRecord returns false the dialog is skipped, but the grid is
                        // still reloaded below.
                        if (Profile.InitRecord(CardFormAction.Add, 0))
                        {
                            Profile.ShowDialog();
                        }

                        ctlItemProfile1.LoadItemProfile();
                        _cardViewManager.ToolBar.Tools["EDIT"].SharedProps.Enabled = ((UltraGrid)ctlItemProfile1.UltraGrid).Rows.Count > 0;
                        _cardViewManager.ToolBar.Tools["DELETE"].SharedProps.Enabled = ((UltraGrid)ctlItemProfile1.UltraGrid).Rows.Count > 0;
                        _cardViewManager.ToolBar.Tools["COPY"].SharedProps.Enabled = ((UltraGrid)ctlItemProfile1.UltraGrid).Rows.Count > 0;
                    }
                    break;

                case "EDIT":
                    if (ultraTab.Tabs[7].Selected == true)
                    {
                        // Reads the ID from the active grid row; EDIT is enabled only when the
                        // grid has rows, so there is a row to read.
                        int Profile_ID = Convert.ToInt32(this.ctlItemProfile1.UltraGrid.ActiveRow.Cells["ID"].Value);
                        frmItemProfile Profile = new frmItemProfile();
                        Profile.onUpdateItemProfile += () => { this.LoadItemProfile(); };
                        Profile.EditRow(CardFormAction.Edit, Profile_ID);
                        if (Profile.ShowDialog() == DialogResult.OK) ctlItemProfile1.LoadItemProfile();
                    }
                    break;

                case "DELETE":
                    if (ultraTab.Tabs[7].Selected == true)
                    {
                        ItemProfile Delete = new ItemProfile();

                        // A row whose ID is 0 is not deleted; the grid is reloaded either way and
                        // the tool states are set again from the new row count.
                        if (Convert.ToInt32(this.ctlItemProfile1.UltraGrid.ActiveRow.Cells["ID"].Value) != 0)
                            Delete.Delete(Convert.ToInt32(this.ctlItemProfile1.UltraGrid.ActiveRow.Cells["ID"].Value));
                        ctlItemProfile1.LoadItemProfile();
                        this._cardViewManager.ToolBar.Tools["EDIT"].SharedProps.Enabled = ((UltraGrid)ctlItemProfile1.UltraGrid).Rows.Count > 0;
                        this._cardViewManager.ToolBar.Tools["DELETE"].SharedProps.Enabled = ((UltraGrid)ctlItemProfile1.UltraGrid).Rows.Count > 0;
                        this._cardViewManager.ToolBar.Tools["COPY"].SharedProps.Enabled = ((UltraGrid)ctlItemProfile1.UltraGrid).Rows.Count > 0;
                    }
                    break;
                case "REFRESH":
                    if (ultraTab.Tabs[7].Selected == true)
                    {
                        ctlItemProfile1.LoadItemProfile();
                    }
                    break;

                case "FN_MASK":
                    // Opens the mask list dialog modally; it returns nothing that this handler
                    // uses.
                    Central.Manager.WinUI.Forms.frmShowMask maskFrom = new Central.Manager.WinUI.Forms.frmShowMask();
                    maskFrom.ShowDialog();
                    break;

                case "CLOSE":
                    this._form.Close();
                    break;
            }
        }

       

        /// <summary>
        /// The interface's visibility, enabling and closing members have empty bodies here, so
        /// calling them changes nothing on this view.
        /// </summary>
        public void SetGroupVisibility(string groupKey, bool isVisible)
        {
        }

        public void SetIconVisibility(string iconKey, bool isVisible)
        {
        }

        public void SetIconEnable(string iconKey, bool isEnable)
        {
        }

        public void CloseView()
        {
        }
        #endregion
    }
}
