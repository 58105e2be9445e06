/*
 * Edits one item-profile record in a tabbed card form. The constructor wires the mask buttons,
 * fills the create-mode, barcode and tax lists, relabels controls from resources and adds a Mask
 * ribbon button, so a caller must construct the form before calling InitRecord or EditRow.
 * InitRecord loads or starts a record in _itemProfile and copies it into the General, Calculation,
 * Mask and Defaults tabs through SetItemProfile. SaveRecord copies the controls back through
 * ReadProperties, validates the record and saves it. The three matrix-title boxes share the
 * intTitleId array, which holds the chosen title IDs between dialog picks and the save;
 * checkDuplication rejects a pick that another slot already holds.
 */
#region USES

using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Common;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.RMSPOP.Forms;
using MELDADEX.SR.Rules;
using System;
using System.Data;
using System.Windows.Forms;

#endregion USES

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    #region Class

    public partial class frmItemProfile : FormBaseCard
    {
        #region Properties

        /// <summary>
        /// Gets the item profile.
        /// </summary>
        /// <value>
        /// The item profile.
        /// </value>
        public ItemProfile ItemProfile
        {
            // Returns the wrapper whose current record the form reads and writes. It is created in
            // the constructor, so it is set once construction finishes.
            get { return _itemProfile; }
        }

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public override int RecordID
        {
            // Holds the ID last copied in by SetItemProfile. ReadProperties writes it back into
            // the record, so a save keeps the ID the form was filled with, or 0 if no record was
            // set.
            get
            {
                // ID of the Item to edit
                return _RecordID;
            }
        }

        #endregion Properties

        #region Variables / Arrays

        ItemProfile _itemProfile;
        /// <summary>
        /// Set only in SetItemProfile; it stays 0 until a record has been shown.
        /// </summary>
        int _RecordID = 0;

        /// <summary>
        /// SAVE2 and SAVE3 raise this before validating, so subscribers run even when the save then
        /// fails.
        /// </summary>
        public event Action onUpdateItemProfile;
        /// <summary>
        /// Slot i holds the title ID behind txtMatrixTitle(i+1). SetItemProfile fills the slots
        /// from the record, the editor-button handlers change them, and ReadProperties copies them
        /// to MatrixTitleID1..3. All three slots start at 0.
        /// </summary>
        private int[] intTitleId = new int[3];
        /// <summary>
        /// This instance is used only to load the tax table in BindDefaultsTax. InitRecordControl
        /// later reassigns it. ReadProperties and SetItemProfile work on _itemProfile.current, not
        /// on this field.
        /// </summary>
        private borItemProfile _borItemProfile = new borItemProfile();
       
        #endregion Variables / Arrays

        #region Constructors

        public frmItemProfile()
        {

            // Must run first, because every following statement touches controls it creates.
            InitializeComponent();

            //double items click event 
            btnChieldQty.Click += new EventHandler(CtlItemLookupCode_btnMaskClickEvent);
            // All nine mask buttons share one handler. MaskButtonKey tells them apart by
            // reference, so the new captions AssignLabel sets do not change which mask box a
            // button edits.
            btnChieldLookupcode.Click += new EventHandler(CtlItemLookupCode_btnMaskClickEvent);
            btnSubDesc3.Click += new EventHandler(CtlItemLookupCode_btnMaskClickEvent);
            btnSubDesc2.Click += new EventHandler(CtlItemLookupCode_btnMaskClickEvent);
            btnSubDesc1.Click += new EventHandler(CtlItemLookupCode_btnMaskClickEvent);
            btnBin.Click += new EventHandler(CtlItemLookupCode_btnMaskClickEvent);
            btnExtDesc.Click += new EventHandler(CtlItemLookupCode_btnMaskClickEvent);
            btnDesc.Click += new EventHandler(CtlItemLookupCode_btnMaskClickEvent);
            btnItemLookupCode.Click += new EventHandler(CtlItemLookupCode_btnMaskClickEvent);

            //Initialize Classes
            _itemProfile = new ItemProfile();

            //Bind drop down list
            BindModeList();
            // Both binders select index 0, so a new record starts on the first barcode type and
            // the first tax row until SetItemProfile overrides them.
            BindBarCode();
            BindDefaultsTax();
            // Replaces the designer captions with resource text, so it has to follow
            // InitializeComponent.
            AssignLabel();
            FillMatrixTitle();

            //Hiding toolbar buttons
            _toolBar.Tools["FIRST"].SharedProps.Visible = false;
            // Hides the record-navigation and refresh tools. The save and close keys stay in use,
            // and ultraTB_ToolClick handles them.
            _toolBar.Tools["PREV"].SharedProps.Visible = false;
            _toolBar.Tools["NEXT"].SharedProps.Visible = false;
            _toolBar.Tools["LAST"].SharedProps.Visible = false;
            _toolBar.Tools["REFRESH"].SharedProps.Visible = false;

            // Sets the default formula order. The tokens match the abbreviations on the
            // Calculation tab labels (C, RC, P, PA, PB, PC). SetItemProfile overwrites this with
            // the record's FormulaOrder.
            txtCalc.Text = "C;RC;P;PA;PB;PC";

            RibbonGroup grpGeneral = new RibbonGroup("MASK", "Mask");
            // Index 1 places the new Mask group second on the HOME ribbon tab.
            _toolBar.Ribbon.Tabs["HOME"].Groups.Insert(1, grpGeneral);

            ButtonTool btnMask = new ButtonTool("FN_MASK");
            btnMask.SharedProps.Caption = AppResource.LBL_MASK;
            btnMask.SharedProps.AppearancesLarge.Appearance.Image = Resources.legend_2_48a;
            btnMask.SharedProps.AppearancesSmall.Appearance.Image = Resources.legend_2_24a;

            // The tool is added to the toolbar's root Tools collection before the group refers to
            // it by key. AddTool("FN_MASK") needs that tool to exist, and the same key is the case
            // handled in ultraTB_ToolClick.
            _toolBar.Tools.Add(btnMask);
            grpGeneral.Tools.AddTool("FN_MASK");

            grpGeneral.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Fill protfile Matrix Title dropdown.
        /// </summary>
        private void FillMatrixTitle()
        {
           
        }
        /// <summary>
        /// Fill assign label.
        /// </summary>
        private void AssignLabel()
        {
            //Tab
            ultraTabControl1.Tabs[0].Text = AppResource.LBL_GENERAL;
            // Indexes 0 to 3 follow the designer's AddRange order: General, Calculation, Mask,
            // Defaults.
            ultraTabControl1.Tabs[1].Text = AppResource.TAB_CALCULATION;
            ultraTabControl1.Tabs[2].Text = AppResource.LBL_MASK;
            ultraTabControl1.Tabs[3].Text = AppResource.TAB_DEFAULTS;

            //General Tab

            lblCode.Text = AppResource.FRM_SELECT_CODE + ":";
            // Each label gets a colon appended to its resource text. The Child Description button
            // below is the one caption left without a colon.
            lblDesc.Text = AppResource.LBL_GENERAL_DESCRIPTION + ":";
            lblSeq.Text = AppResource.LBL_PROFILE_MATRIX_SEQ + ":";
            lblMatrixAttr.Text = AppResource.CHK_MATRIX_ATTR + ":";
            lblPrivateUserF.Text = AppResource.CHK_USER_FIELD + ":";
            lblCreateMode.Text = AppResource.LBL_CREATE_MODE + ":";
            lblChieldQty.Text = AppResource.LBL_DIMENTIONS + ":";
            lblTitle1.Text = AppResource.LBL_TITLE1 + ":";
            lblTitle2.Text = AppResource.LBL_TITLE2 + ":";
            lblTitle3.Text = AppResource.LBL_TITLE3 + ":";
        

            //Calculation Tab

            ultraLabel1.Text = AppResource.LBL_COST + ":";
            ultraLabel3.Text = AppResource.LBL_REPLACEMENT_COST + ":";
            ultraLabel4.Text = AppResource.LBL_PRICEP + ":";
            ultraLabel5.Text = AppResource.LBL_PRICEA + ":";
            ultraLabel6.Text = AppResource.LBL_PRICEB + ":";
            ultraLabel7.Text = AppResource.LBL_PRICEC + ":";
            ultraLabel8.Text = AppResource.LBL_CALC_ORDER + ":";
            
            //Mask Tab

            btnItemLookupCode.Text = AppResource.LBL_LOOKUP_CODE + ":";
            // These button captions are only display text. The mask handler maps the buttons by
            // reference, not by this text.
            btnDesc.Text = AppResource.LBL_DESCRIPTION + ":";
            btnExtDesc.Text = AppResource.LBL_EXT_DESC + ":";
            btnBin.Text = AppResource.LBL_BINLOCATION + ":";
            btnSubDesc1.Text = AppResource.ITEM_COLCAP_SUBDESC1 + ":";
            btnSubDesc2.Text = AppResource.ITEM_COLCAP_SUBDESC2 + ":";
            btnSubDesc3.Text = AppResource.ITEM_COLCAP_SUBDESC3 + ":";

            //Defaults Tab

            ultraLabel9.Text = AppResource.LBL_TAX + ":";
            lblDefaultBarCode.Text = AppResource.LBL_BARCODE + ":";
            lblDefaultsTaxRate.Text = AppResource.LBL_SUPP_TAXRATE + ":";

            // Matrix

            btnChieldLookupcode.Text = AppResource.CMD_CHILD_LOOKUP_CODE + ":";
            btnChieldQty.Text = AppResource.CMD_CHILD_DESC;
            
            
            


        }

        /// <summary>
        /// Binds the defaults tax.
        /// </summary>
        private void BindDefaultsTax()
        {
            // ValueMember "ID" makes cmbDefaultItemTax.Value the tax ID, which ReadProperties
            // reads and SetItemProfile sets. The table therefore needs ID and Description columns.
            DataTable dtItemTax = _borItemProfile.LoadItemTax();
            cmbDefaultItemTax.ValueMember = "ID";
            cmbDefaultItemTax.DisplayMember = "Description";
            cmbDefaultItemTax.DataSource = dtItemTax.DefaultView;
            cmbDefaultItemTax.SelectedIndex = 0;
        }

        /// <summary>
        /// Binds the bar code.
        /// </summary>
        private void BindBarCode()
        {
            // The barcode list binds the table itself. Only the selected position is stored, since
            // ReadProperties saves SelectedIndex, not Value.
            DataTable dt = PreviewData.BarcodeType;
            cmbBarCodeDeafults.ValueMember = "ID";
            cmbBarCodeDeafults.DisplayMember = "Description";
            cmbBarCodeDeafults.DataSource = dt;
            cmbBarCodeDeafults.SelectedIndex = 0;
        }

        /// <summary>
        /// Binds the mode list.
        /// </summary>
        private void BindModeList()
        {
            // Standard is added first and Matrix second, so index 0 means Standard and index 1
            // means Matrix. Every SelectedIndex == 1 test in this file, and the CreateMode that
            // ReadProperties stores, depend on this order.
            cmbCreateMode.ValueList.ValueListItems.Add(Convert.ToInt16(enumMode.Standard), Convert.ToString(enumMode.Standard));
            cmbCreateMode.ValueList.ValueListItems.Add(Convert.ToInt16(enumMode.Matrix), Convert.ToString(enumMode.Matrix));
        }

        /// <summary>
        /// Edits the row.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="ID">The identifier.</param>
        public void EditRow(CardFormAction action, int ID)
        {
            // The bool from InitRecord is dropped, so the caller cannot tell whether the load
            // succeeded.
            InitRecord(action, ID);

        }

        /// <summary>
        /// Initialize the record
        /// Called after the form is loaded in modal or non modal mode
        /// Initializes all member variables and objects
        /// </summary>
        /// <returns></returns>
        public bool InitRecord(CardFormAction action, int ID)
        {
            // There are three paths. A New action with ID 0 starts a blank record with InitRec. A
            // New action with a non-zero ID loads that record. Any other action loads the ID and
            // fills the controls at once.
            this.Text = AppResource.FORM_CAPTION_PROFILE;
            bool loaded;

            // Check if the caller is requesting add new
            if (action == CardFormAction.New)
            {
                // If the caller is requesting add new and the passed
                // in ID is set to 0 then create a new record (Addmode)
                if (ID == 0)
                {
                    // init as new record
                    loaded = _itemProfile.InitRec();
                    this.Text = AppResource.FORM_CAPTION_PROFILE;
                }
                else
                {
                    // If the caller is requesting add new and the passed
                    // in ID is not set to 0 then load the record (EDIT MODE)
                    loaded = _itemProfile.Load(ID);
                }
            }
            else
            {
                // If the caller is not requesting add new then
                // load the record whether the passed in ID is 0 or not
                loaded = _itemProfile.Load(ID);
                // On this path the controls are filled before the loaded check. When the load
                // succeeds they are filled again at 2256.
                SetItemProfile(_itemProfile.current);
                this.Text = AppResource.FORM_CAPTION_PROFILE;
            }

            // On a failed load the method returns before base.InitRecord and InitRecordControl
            // run.
            if (!loaded)
                return false;

            // Call the base class init record
            base.InitRecord(action, ID);
            InitRecordControl();
            // Fills the controls from _itemProfile.current, not from _borItemProfile, and sets
            // _RecordID from the ID found there.
            SetItemProfile(_itemProfile.current);
            // Leaves the cursor in the code box, the first field on the General tab.
            this.ActiveControl = this.txtCode;

            return true;
        }

        /// <summary>
        /// Initializes from from screen.
        /// </summary>
        public void InitRecordControl()
        {
            _borItemProfile = _itemProfile.current;
            if (Action == CardFormAction.New)
            {
                // Only a New action on a record with a non-zero ID, that is one loaded by ID,
                // enters here. The ID is zeroed on the object the field points to at that moment.
                // The field is then pointed at a fresh object with CreateQty 1.
                if (_borItemProfile.ID != 0)
                {
                    _borItemProfile.ID = 0;
                    _borItemProfile = new borItemProfile() { CreateQty = 1, };
                }
            }

        }
        /// <summary>
        /// Gets the details.
        /// </summary>
        /// <returns></returns>
        borItemProfile GetDetails()
        {
            // Copies the controls into _itemProfile.current and returns that same record, so
            // SaveRecord validates the object it then saves.
            ReadProperties();
            return _itemProfile.current;
        }

        /// <summary>
        /// Handles the ValidationResult event of the borItemProfile control.
        /// </summary>
        /// <param name="e">The <see cref="MELDADEX.RMSPOP.Forms.RREventArgs"/> instance containing the event data.</param>
        private void borItemProfile_ValidationResult(MELDADEX.RMSPOP.Forms.RREventArgs e)
        {
            // The message goes to GlobalRMS for display. A CustomStatus of 0 also moves focus back
            // to the code box.
            GlobalRMS.HandleValidation(e.CustomMessage);

            if (e.CustomStatus == 0)
            {
                this.txtCode.Focus();
            }
        }

        #endregion Methods

        /// <summary>
        /// Save record from screen,
        /// </summary>
        /// <returns></returns>
        public bool SaveRecord()
        {
            // Returns true only when Validate passes and Save returns without throwing. A
            // CancelException returns false silently. Any other exception, such as float.Parse
            // failing in ReadProperties, shows its message and returns false.
            bool retVal = false;
            try
            {
                borItemProfile p = GetDetails();
                // Uses plain assignment, not +=, so repeated saves do not stack handlers. It is
                // attached before Validate so validation messages reach
                // borItemProfile_ValidationResult.
                p.ValidationResult = new MELDADEX.RMSPOP.Forms.CommonEvents.ValidatonResultHandler(borItemProfile_ValidationResult);
                if (p.Validate() == true)
                {
                    // Only an exception makes the save count as failed here. Save's own outcome is
                    // not examined.
                    _itemProfile.Save(_itemProfile.current);
                    retVal = true;
                }
            }
            catch (MELDADEX.APP.Core.CancelException)
            {
                //The default control validation failed
            }
            catch (Exception eX)
            {
                this.ActiveControl = this.txtCode;
                MessageBox.Show(eX.Message, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return retVal;
        }

        /// <summary>
        /// Reads the properties.
        /// </summary>
        private void ReadProperties()
        {
            // The ID comes from _RecordID, the value SetItemProfile copied from the shown record.
            _itemProfile.current.ID = _RecordID;
            _itemProfile.current.Code = txtCode.Text;
            _itemProfile.current.Description = txtDesc.Text;

            // Each check box is stored as a plain bool.
            if (chkUserFields.Checked == true)
            {
                _itemProfile.current.UserFields = true;
            }
            else
            {
                _itemProfile.current.UserFields = false;
            }

            if (chkMatrixAttr.Checked == true)
            {
                _itemProfile.current.UseAttributes = true;
            }
            else
            {
                _itemProfile.current.UseAttributes = false;
            }

            // Stores the list position: 0 for Standard, 1 for Matrix, or -1 with nothing selected.
            // SetItemProfile restores it by casting it back to an index.
            _itemProfile.current.CreateMode = Convert.ToInt16(cmbCreateMode.SelectedIndex);

            if (chkSeqMatrix.Checked == true)
            {
                _itemProfile.current.SeqNoInMatrix = true;
            }
            else
            {
                _itemProfile.current.SeqNoInMatrix = false;
            }
            // The value's range depends on the mode: 1 to 3 in Matrix, 1 to 999 otherwise, as set
            // by cmbCreateMode_ValueChanged.
            _itemProfile.current.CreateQty = Convert.ToInt32(numChieldQty.Value);

            // Title IDs come from intTitleId, not from the title boxes, so text typed into a box
            // is never saved.
            _itemProfile.current.MatrixTitleID1 = intTitleId[0];
            _itemProfile.current.MatrixTitleID2 = intTitleId[1];
            _itemProfile.current.MatrixTitleID3 = intTitleId[2];

            // Mask Tab

            _itemProfile.current.ItemLookupCodeMask = txtLookupCodeMask.Text;
            _itemProfile.current.DescriptionMask = txtDescMask.Text;
            _itemProfile.current.ExtendedDescriptionMask = txtExtDescMask.Text;
            _itemProfile.current.BinLocationMask = txtBinLocationMask.Text;
            _itemProfile.current.SubDescription1Mask = txtSubDesc1.Text;
            _itemProfile.current.SubDescription2Mask = txtSubDesc2.Text;
            _itemProfile.current.SubDescription3Mask = txtSubDesc3.Text;

            // The child masks are stored as the linked lookup-code and linked description masks.
            _itemProfile.current.LinkedLookupCodeMask = txtChieldLookupCodeMask.Text;
            _itemProfile.current.LinkedDescriptionMask = txtChieldDescMask.Text;

            // Calculations Tab

            _itemProfile.current.CostFormula = txtC.Text;
            _itemProfile.current.ReplacementCostFormula = txtReplacmentCost.Text;
            _itemProfile.current.PriceFormula = txtPr.Text;
            _itemProfile.current.PriceAFormula = txtPrA.Text;
            _itemProfile.current.PriceBFormula = txtPrB.Text;
            _itemProfile.current.PriceCFormula = txtPrC.Text;

            // The order string is saved as typed. Nothing here checks its tokens.
            _itemProfile.current.FormulaOrder = txtCalc.Text;

            // Default Tab

            _itemProfile.current.ItemTaxID = Convert.ToInt32(cmbDefaultItemTax.Value);
            // A position, here within PreviewData.BarcodeType, restored the same way in
            // SetItemProfile.
            _itemProfile.current.ItemBarcodeFormat = Convert.ToInt16(cmbBarCodeDeafults.SelectedIndex);
            // float.Parse uses the current culture, so a blank or non-numeric box throws.
            // SaveRecord's general catch reports that error. SetItemProfile writes the box with
            // the same culture's ToString.
            _itemProfile.current.SupplierTaxRate = float.Parse(txtSuppTaxRateDefaults.Text);
        }

        /// <summary>
        /// Sets the item profile.
        /// </summary>
        /// <param name="borItemProfile">The bor item profile.</param>
        private void SetItemProfile(borItemProfile borItemProfile)
        {
            // Set first, so a later save writes back the ID of the record being shown.
            _RecordID = borItemProfile.ID;

            txtCode.Text = borItemProfile.Code;
            txtDesc.Text = borItemProfile.Description;

            // Each flag is mapped one-to-one onto its check box.
            if (borItemProfile.UserFields == true)
            {
                chkUserFields.Checked = true;
            }
            else
            {
                chkUserFields.Checked = false;
            }
            if (borItemProfile.UseAttributes == true)
            {
                chkMatrixAttr.Checked = true;
            }
            else
            {
                chkMatrixAttr.Checked = false;
            }
            if (borItemProfile.SeqNoInMatrix == true)
            {
                chkSeqMatrix.Checked = true;
            }
            else
            {
                chkSeqMatrix.Checked = false;
            }

            // Sets the mode before the quantity. A change of selection runs
            // cmbCreateMode_ValueChanged, which sets the quantity range and title visibility
            // before the next line assigns numChieldQty.
            cmbCreateMode.SelectedIndex = (int)borItemProfile.CreateMode;
            // A stored 0 is shown as 1 to match the minimum of 1. For example, 0 shows 1 and 3
            // shows 3.
            numChieldQty.Value = borItemProfile.CreateQty == 0 ? 1 : borItemProfile.CreateQty;

            // Mask Title //

            txtLookupCodeMask.Text = borItemProfile.ItemLookupCodeMask;
            txtDescMask.Text = borItemProfile.DescriptionMask;
            txtExtDescMask.Text = borItemProfile.ExtendedDescriptionMask;
            txtBinLocationMask.Text = borItemProfile.BinLocationMask;
            txtSubDesc1.Text = borItemProfile.SubDescription1Mask;
            txtSubDesc2.Text = borItemProfile.SubDescription2Mask;
            txtSubDesc3.Text = borItemProfile.SubDescription3Mask;
            txtChieldLookupCodeMask.Text = borItemProfile.LinkedLookupCodeMask;
            txtChieldDescMask.Text = borItemProfile.LinkedDescriptionMask;

            // Calculation //
            txtC.Text = borItemProfile.CostFormula;
            txtReplacmentCost.Text = borItemProfile.ReplacementCostFormula;
            txtPr.Text = borItemProfile.PriceFormula;
            txtPrA.Text = borItemProfile.PriceAFormula;
            txtPrB.Text = borItemProfile.PriceBFormula;
            txtPrC.Text = borItemProfile.PriceCFormula;
            txtCalc.Text = borItemProfile.FormulaOrder;

            // Default //
            cmbDefaultItemTax.Value = borItemProfile.ItemTaxID;
            // Restores the barcode by list position, the same way ReadProperties stores it.
            cmbBarCodeDeafults.SelectedIndex = (int)borItemProfile.ItemBarcodeFormat;
            txtSuppTaxRateDefaults.Text = borItemProfile.SupplierTaxRate.ToString();
            // The slots are loaded from the record so that fillTitle can look up their titles, and
            // so an unchanged profile saves the same IDs.
            intTitleId[0] = borItemProfile.MatrixTitleID1;
            intTitleId[1] = borItemProfile.MatrixTitleID2;
            intTitleId[2] = borItemProfile.MatrixTitleID3;

            fillTitle(intTitleId);


        }
        /// <summary>
        /// Fill the title  
        /// </summary>
        /// <param name="TitleID"> TitleId is an array 
        /// </param>
        /// 
        private void fillTitle(int[] TitleID)
        {
            DataSet ds= new DataSet();
            // Looks up all three slot IDs at once. Table 0 of the result must have ID and Title
            // columns.
            ds=  _itemProfile.current.Title(TitleID);
            // Cleared first, so titles from a previously shown record do not stay when the new
            // lookup returns fewer rows.
            txtMatrixTitle1.Value = string.Empty;
            txtMatrixTitle2.Value = string.Empty;
            txtMatrixTitle3.Value = string.Empty;

            // An empty first table leaves all three boxes blank.
            if (ds.Tables[0].Rows.Count>0) 
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // Because of the else-if chain, a row fills at most one box. If two slots held
                    // the same ID, only the first box would be filled. Rows matching no slot are
                    // ignored, and a box with no matching row stays empty.
                    if (TitleID[0]  == Convert.ToInt32(row["ID"]))
                    {
                        txtMatrixTitle1.Value = row["Title"];
                    }
                    else if (TitleID[1] == Convert.ToInt32(row["ID"]))
                    {
                        txtMatrixTitle2.Value = row["Title"];
                    }
                    else if (TitleID[2] == Convert.ToInt32(row["ID"]))
                    {
                        txtMatrixTitle3.Value = row["Title"];
                    }
                }
            }
        }


        private void chkMatrixAtt_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void chkMatrixSeq_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void btnILCode_Click(object sender, EventArgs e)
        {

        }

        private void numChieldQty_ValueChanged(object sender, EventArgs e)
        {
            // Acts only in Matrix mode (index 1). A value of "1" shows title 1, "2" shows titles 1
            // and 2, and anything else (3 under the Matrix maximum) shows all three. In Standard
            // mode nothing changes here.
            if (cmbCreateMode.SelectedIndex == 1)
            {
                // Compares the value as text. For example, Value 2 gives "2" and takes the second
                // branch.
                if (numChieldQty.Value.ToString() == "1")
                {
                    lblTitle1.Visible = true;
                    txtMatrixTitle1.Visible = true;
                    lblTitle2.Visible = false;
                    txtMatrixTitle2.Visible = false;
                    lblTitle3.Visible = false;
                    txtMatrixTitle3.Visible = false;
                }
                else if (numChieldQty.Value.ToString() == "2")
                {
                    lblTitle1.Visible = true;
                    txtMatrixTitle1.Visible = true;
                    lblTitle2.Visible = true;
                    txtMatrixTitle2.Visible = true;
                    lblTitle3.Visible = false;
                    txtMatrixTitle3.Visible = false;
                }
                else
                {
                    lblTitle1.Visible = true;
                    txtMatrixTitle1.Visible = true;
                    lblTitle2.Visible = true;
                    txtMatrixTitle2.Visible = true;
                    lblTitle3.Visible = true;
                    txtMatrixTitle3.Visible = true;
                }
            }
        }

        private void cmbCreateMode_ValueChanged(object sender, EventArgs e)
        {
            // Matrix mode limits the quantity to 1–3 and shows title 1; numChieldQty_ValueChanged
            // reveals titles 2 and 3 as the quantity rises. Any other mode allows 1–999 and hides
            // all three titles.
            if (cmbCreateMode.SelectedIndex == 1)
            {
                numChieldQty.MinValue = 1;
                numChieldQty.MaxValue = 3;
                lblTitle1.Visible = true;
                txtMatrixTitle1.Visible = true;
            }
            else
            {
                numChieldQty.MinValue = 1;
                numChieldQty.MaxValue = 999;
                lblTitle1.Visible = false;
                txtMatrixTitle1.Visible = false;
                lblTitle2.Visible = false;
                txtMatrixTitle2.Visible = false;
                lblTitle3.Visible = false;
                txtMatrixTitle3.Visible = false;
            }
        }

        /// <summary>
        /// ComboNo is the slot being edited (1 to 3) and index is the picked title ID. The ID is
        /// compared with the other two slots. On a match it shows a warning and returns true. Any
        /// other ComboNo returns false.
        /// </summary>
        private bool checkDuplication(int ComboNo, int index)
        {
            try
            {
                switch (ComboNo)
                {
                    case 1:
                        if (intTitleId[1] == index || intTitleId[2] == index)
                        {
                            // The message is built from the box's current text, that is the title
                            // still shown before the rejected pick.
                            MessageBox.Show(string.Format(AppResource.ITEMPROFILE_CHECKTITLE, txtMatrixTitle1.Text), CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                            return true;
                            
                        }
                        break;
                    case 2:
                        if (intTitleId[0] == index || intTitleId[2] == index)
                        {
                            MessageBox.Show(string.Format(AppResource.ITEMPROFILE_CHECKTITLE, txtMatrixTitle2.Text), CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                            return true;
                            
                        }
                        break;
                    case 3:
                        if (intTitleId[0] == index || intTitleId[1] == index)
                        {
                            MessageBox.Show(string.Format(AppResource.ITEMPROFILE_CHECKTITLE, txtMatrixTitle3.Text), CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                            return true;
                           
                        }
                        break;
                }
                return false;
            }
            catch (Exception eX)
            { throw eX; }

        }

        private void txtMatrixTitle1_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            // Opens the dimension picker for a new record with ID 0. After OK, strTitle[0] is
            // taken as the display text and strTitle[1] as the ID. Convert.ToInt16 throws for an
            // ID outside -32768 to 32767.
            frmMatrixDimension f = new frmMatrixDimension();
            
            if (f.OpenRecord(CardFormAction.New, 0))
            {
                if (f.ShowDialog() == DialogResult.OK)
                {
                    if (checkDuplication(1, Convert.ToInt16(f.strTitle[1])))
                    {
                        // A duplicate leaves both the box and its slot unchanged.
                        return ;
                    }
                    txtMatrixTitle1.Value = Convert.ToString(f.strTitle[0]);
                    // The slot is what ReadProperties saves, so the ID matters, not the text
                    // shown.
                    intTitleId[0] = Convert.ToInt16(f.strTitle[1]);

                }
            }
        }


        private void txtMatrixTitle2_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            // Same flow as the title 1 handler, checked against slots 1 and 3 and written to slot
            // 2.
            frmMatrixDimension f = new frmMatrixDimension();
            if (f.OpenRecord(CardFormAction.New, 0))
            {
                
                if (f.ShowDialog() == DialogResult.OK)
                {
                    if (checkDuplication(2, Convert.ToInt16(f.strTitle[1])))
                    {
                        return ;
                    }
                    txtMatrixTitle2.Value = Convert.ToString(f.strTitle[0]);
                    intTitleId[1] = Convert.ToInt16(f.strTitle[1]);
                    
                }
            }
        }

        private void txtMatrixTitle3_EditorButtonClick(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
        {
            // Same flow as the title 1 handler, checked against slots 1 and 2 and written to slot
            // 3.
            frmMatrixDimension f = new frmMatrixDimension();
            if (f.OpenRecord(CardFormAction.New, 0))
            {
                
                if (f.ShowDialog() == DialogResult.OK)
                {
                    if (checkDuplication(3, Convert.ToInt16(f.strTitle[1])))
                    {
                        return ;
                    }
                    txtMatrixTitle3.Value = Convert.ToString(f.strTitle[0]);
                    intTitleId[2] = Convert.ToInt16(f.strTitle[1]);

                }
            }
        }

        private void chkSeqMatrix_CheckedChanged(object sender, EventArgs e)
        {
            // Sequential numbering and matrix attributes exclude each other. Checking sequence
            // clears and disables the attribute box. Unchecking it re-enables the box but does not
            // restore its earlier check.
            if (chkSeqMatrix.CheckState == CheckState.Checked)
            {
                chkMatrixAttr.CheckState = CheckState.Unchecked;
                chkMatrixAttr.Enabled = false;
            }
            else
            {
                chkMatrixAttr.Enabled = true;
            }
        }

        //Toolbar Events
        private void ultraTB_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            // Switches on the tool key. FN_MASK is the ribbon button added in the constructor.
            switch (e.Tool.Key)
            {
                case "FN_MASK":

                    // Shows the mask help dialog modally. Nothing from it is read back.
                    frmShowMask showMask = new frmShowMask();
                    showMask.ShowDialog();
                    break;

                case "SAVE1":
                    // Runs the form's control validation before SaveRecord. A successful save
                    // closes the form with OK.
                    if (this.Validate())
                    {
                        if (SaveRecord())
                            this.DialogResult = DialogResult.OK;
                    }
                    break;

                case "SAVE3":
                    // After a save, SAVE3 reloads the same record in Edit mode. RecordID is
                    // _RecordID, which SaveRecord never changes, so the reload uses the ID the
                    // form was last filled with.
                    if (onUpdateItemProfile != null)
                        onUpdateItemProfile();
                    if (this.Validate())
                    {
                        if (SaveRecord())
                        {
                            // A failed reload closes the form with Abort.
                            if (InitRecord(CardFormAction.Edit, RecordID) == false)
                                this.DialogResult = DialogResult.Abort;
                        }
                    }
                    break;

                case "SAVE2":
                    if (onUpdateItemProfile != null)
                        onUpdateItemProfile();
                    // Sets the global new-form flag before saving. After a successful save the
                    // form is reset to a blank New record.
                    GlobalRMS.blnFormStatusNew = true;
                    if (this.Validate())
                    {
                        if (SaveRecord())
                        {
                            if (InitRecord(CardFormAction.New, 0) == false)
                                this.DialogResult = DialogResult.Abort;
                        }
                    }
                    break;

                case "CLOSE":
                    // With _noCommit set, the form closes only if its controls validate. Otherwise
                    // it closes at once. Either way the result is Cancel.
                    if (_noCommit == true)
                    {
                        if (this.Validate() == true)
                        {
                            this.DialogResult = DialogResult.Cancel;
                        }
                    }
                    else
                    {
                        this.DialogResult = DialogResult.Cancel;
                    }
                    break;

            }
        }

        #region Mask

        private void CtlItemLookupCode_btnMaskClickEvent(object sender, EventArgs e)
        {
            // The handler is chosen by the clicked button, which MaskButtonKey maps to the case
            // text below whatever the caption language. A sender that matches no case makes the
            // click do nothing.
            switch (MaskButtonKey(sender))
            {
                case "Item Lookup Code:":
                    // Arguments are the current mask, a code flag and a type. Lookup code and bin
                    // location pass true; descriptions pass false. Type 0 is for the lookup code
                    // and sub-descriptions, 1 for description, extended description and bin
                    // location, and 2 for the child masks.
                    txtLookupCodeMask.Text = EditMask(txtLookupCodeMask.Text, true, 0);
                    break;

                case "&Description:":
                    txtDescMask.Text = EditMask(txtDescMask.Text, false, 1);
                    break;

                case "Ext. Description:":
                    txtExtDescMask.Text = EditMask(txtExtDescMask.Text, false, 1);
                    break;

                case "BinLocation:":
                    txtBinLocationMask.Text = EditMask(txtBinLocationMask.Text, true, 1);
                    break;

                case "Sub Description 1:":
                    txtSubDesc1.Text = EditMask(txtSubDesc1.Text, false, 0);
                    break;

                case "Sub Description 2:":
                    txtSubDesc2.Text = EditMask(txtSubDesc2.Text, false, 0);
                    break;

                case "Sub Description 3:":
                    txtSubDesc3.Text = EditMask(txtSubDesc3.Text, false, 0);
                    break;

                // Reached only through MaskButtonKey's fallback, when a control outside the nine
                // mapped buttons has this exact text. It then edits the child lookup-code mask.
                case "Matrix Lookup Code":
                case "Child Lookup Code:":
                    txtChieldLookupCodeMask.Text = EditMask(txtChieldLookupCodeMask.Text, true, 2);
                    break;
                case "Matrix Description":
                case "Child Description:":
                    txtChieldDescMask.Text = EditMask(txtChieldDescMask.Text, false, 2);
                    break;
            }
        }

        private string MaskButtonKey(object sender)
        {
            // Matches by reference, so caption changes cannot break the mapping. Note that btnDesc
            // maps to a key that begins with an ampersand.
            if (sender == btnItemLookupCode) return "Item Lookup Code:";
            if (sender == btnDesc) return "&Description:";
            if (sender == btnExtDesc) return "Ext. Description:";
            if (sender == btnBin) return "BinLocation:";
            if (sender == btnSubDesc1) return "Sub Description 1:";
            if (sender == btnSubDesc2) return "Sub Description 2:";
            if (sender == btnSubDesc3) return "Sub Description 3:";
            if (sender == btnChieldLookupcode) return "Child Lookup Code:";
            if (sender == btnChieldQty) return "Child Description:";
            // The fallback casts sender to Control. A sender that is not a Control throws
            // InvalidCastException.
            return ((Control)sender).Text;
        }

        private string EditMask(string sMask, bool iCode, byte nType)
        {
            // DimCount stays 0 and is passed to the editor unchanged.
            byte nMatrix = 0;
            byte DimCount = 0;
            string newMask = sMask;

            // nMatrix tells the editor the mode: 0 for standard, 1 for matrix with sequential
            // numbers, 3 when chkMatrixAttr is checked, and 2 for any other matrix. Sequential
            // numbering wins when both are checked.
            if (cmbCreateMode.SelectedIndex == 1)
            {
                if (chkSeqMatrix.Checked == true)
                {
                    nMatrix = 1;
                }
                else if (chkMatrixAttr.Checked == true)
                {
                    nMatrix = 3;
                }
                else
                {
                    nMatrix = 2;
                }
            }
            else
            {
                nMatrix = 0;
            }

            // The context carries the current mask and the mode worked out above. For example,
            // Matrix mode with only matrix attributes checked passes Matrix 3.
            frmMaskEditor maskEditor = new frmMaskEditor( new MaskDetailContex() { mask = sMask, code = iCode, Type = nType, Matrix = nMatrix, dimcount = DimCount });
            // Setting Owner ties the modal editor to this form.
            maskEditor.Owner = this;
            DialogResult result = maskEditor.ShowDialog();
            // On any result other than OK the original mask is returned, so the box keeps its
            // text.
            if (result == DialogResult.OK)
            {
                newMask = maskEditor.Mask;
            }
            return newMask;
        }

        #endregion Mask

       
       

    }

    #endregion Class
}
