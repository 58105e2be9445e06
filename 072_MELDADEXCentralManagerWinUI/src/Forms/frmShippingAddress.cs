/*
 * A card form for adding or editing one customer shipping address held in an in-memory DataSet,
 * not a single record loaded by the form itself. The caller supplies dsShippingAddress, and for
 * edits DataRow and GridRowIndex, before InitRecord and SaveRecord read them. InitRecord either
 * blanks the editors or fills them from DataRow. SaveRecord checks that Name and Address are
 * filled, then ReadProperties writes the editors into table 0, either appending a row or updating
 * the row whose ID equals GridRowIndex. Saving a primary address clears IsPrimary on the table's
 * rows first, and the changed row is left in DataRow for the caller.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.APP.Common;
using MELDADEX.Central.Manager.WinUI.Helper;
using MELDADEX.Central.Manager.WinUI.ViewManagers;
using MELDADEX.Central.Models.Customer;
using MELDADEX.RMSPOP.Common;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CommonHelper = MELDADEX.Central.Manager.WinUI.Helper.CommonHelper;
using Dialog = MELDADEX.APP.Forms.Dialog;
using ValidationException = MELDADEX.APP.Core.ValidationException;
using CancellException = MELDADEX.APP.Core.CancelException;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    public class frmShippingAddress : frmBaseCard
    {
        #region Declaration & Properties
        /// <summary>
        /// Data entry properties
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Exposes BO, the ShippingAddressModel created in the constructor; no method in this class
        /// reads or fills it.
        /// </summary>
        public ShippingAddressModel CBO { get { return this.BO; } }
        private ShippingAddressModel BO;

        /// <summary>
        /// Only Tables[0] is used; ReadProperties adds rows to it or finds rows in it by their ID
        /// column.
        /// </summary>
        private DataSet _dsShippingAddress;
        public DataSet dsShippingAddress
        {
            get { return this._dsShippingAddress; }
            set { this._dsShippingAddress = value; }
        }

        /// <summary>
        /// Reset to 0 after an add, set to GridRowIndex when an edited row is saved as primary,
        /// otherwise left as it was.
        /// </summary>
        private int _PrimaryShipToID = 0;
        public int PrimaryShipToID
        {
            get { return this._PrimaryShipToID; }
            set { this._PrimaryShipToID = value; }
        }

        /// <summary>
        /// Serves both as the counter for new row IDs and as the ID looked up when editing. For
        /// example, with 3 here an add creates a row with ID 4 and leaves this at 4.
        /// </summary>
        private int _GridRowIndex = 0;
        public int GridRowIndex
        {
            get { return this._GridRowIndex; }
            set { this._GridRowIndex = value; }
        }

        /// <summary>
        /// Source of the editor values in edit mode; after a save it refers to the row that was
        /// added or updated.
        /// </summary>
        private DataRow _DataRow = null;
        public DataRow DataRow
        {
            get { return this._DataRow; }
            set { this._DataRow = value; }
        }

        /// <summary>
        /// The ID given to InitRecord; ReadProperties takes the add branch only when it is 0.
        /// </summary>
        private int ShippingAddID = 0;
        private string _CustTax = "";
        public string CustTax
        {
            get { return _CustTax; }
            set { this._CustTax = value; }
        }

        /// <summary>
        /// Target of Navigate; when null, navigation does nothing.
        /// </summary>
        private CustomerDetailFormViewManager _owner;

        private UltraLabel lblName;
        private UltraLabel lblCompany;
        private UltraLabel lblAddr1;
        private UltraTextEditor txtName;
        private UltraTextEditor txtCompany;
        private UltraTextEditor txtAddress;
        private UltraTextEditor txtAddress1;
        private UltraTextEditor txtCity;
        private UltraLabel lblCity;
        private UltraLabel lblZip;
        private UltraLabel lblState;
        private UltraLabel lblCountry;
        private UltraTextEditor txtState;
        private UltraTextEditor txtZip;
        private UltraTextEditor txtCountry;
        private UltraLabel lblPhone;
        private UltraLabel lblFax;
        private UltraTextEditor txtFax;
        private UltraLabel lblEmail;
        private UltraTextEditor txtPhone;
        private UltraTextEditor txtEmail;
        private UltraCheckEditor chkPrimary;
        private Panel panel1;
        #endregion Declaration & Properties

        #region Constructor
        /// <summary>
        /// InitializeComponent must run first because AssignLabel writes to the labels it creates.
        /// </summary>
        public frmShippingAddress(CustomerDetailFormViewManager owner)
        {
            InitializeComponent();
            BO = new ShippingAddressModel();
            AssignLabel();
            _owner = owner;
        }
        #endregion Constructor

        #region Methods
        public override int RecordID
        {
            // Reports the grid index rather than a database key as the record ID.
            get { return this.GridRowIndex; }
        }
        #region ADD InitForm
        /// <summary>
        /// Shows the form in the taskbar only when it is editable, and hides the REFRESH tool;
        /// always returns true.
        /// </summary>
        protected override bool InitForm(bool readOnly)
        {
            base.InitForm(readOnly);
            this.ShowInTaskbar = !readOnly;
            _toolBar.Tools["REFRESH"].SharedProps.Visible = false;
            return true;
        }
        #endregion
        /// <summary>
        /// This function is used to assign labels.
        /// </summary>
        public void AssignLabel()
        {
            // Replaces the designer captions with resource strings followed by a colon; the
            // checkbox caption gets no colon.
            this.lblName.Text = APP.Resources.AppResource.FRM_SELECT_NAME + ":";
            this.lblCompany.Text = APP.Resources.AppResource.COL_COMPANY + ":";
            this.lblAddr1.Text = APP.Resources.AppResource.COL_ADDR + ":";
            this.lblCity.Text = APP.Resources.AppResource.COL_CITY + ":";
            this.lblState.Text = APP.Resources.AppResource.COL_STATE + ":";
            this.lblZip.Text = APP.Resources.AppResource.COL_ZIP + ":";
            this.lblCountry.Text = APP.Resources.AppResource.COL_COUNTRY + ":";
            this.lblFax.Text = APP.Resources.AppResource.SUPPLIER_COLUMN_FAXNO + ":";
            this.lblPhone.Text = APP.Resources.AppResource.SALESREP_COLUMN_TELEPHONE + ":";
            this.lblEmail.Text = APP.Resources.AppResource.COL_EMAIL_ADDRESS + ":";
            this.chkPrimary.Text = APP.Resources.AppResource.CHK_PRIMARY_SHIPPING_ADDRESS;
        }

        /// <summary>
        /// This function is used to Initialize the data record before its binded to forms elements for edit.
        /// </summary>
        /// <param name="action"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        protected override bool InitRecord(CardFormAction action, int ID)
        {
            // Kept so that ReadProperties can later choose between adding and updating.
            ShippingAddID = ID;
            bool ret;
            if (action == CardFormAction.Add)
            {
                this.Text = APP.Resources.AppResource.FORM_SHIPPING_ADDRESS;
                SetShipAddrDetails();
                ret = true;
            }
            else
            {
                // Editing needs DataRow to have been set; without it InitRecord returns false and
                // focus is not moved.
                if (_DataRow != null)
                {
                    ShowNewRowData(_DataRow);
                    ret = true;
                }
                else
                {
                    ret = false;
                }
                this.Text = APP.Resources.AppResource.FORM_SHIPPING_ADDRESS;

            }
            if (!ret)
                return false;

            // Puts the cursor in the Name field once the record has been shown.
            this.ActiveControl = this.txtName;
            return ret;
        }

        /// <summary>
        /// This function is used to assign the row data to edit.
        /// </summary>
        /// <param name="drData"></param>
        private void ShowNewRowData(DataRow drData)
        {
            // Convert.ToString turns DBNull into an empty string, so missing columns show as blank
            // fields.
            this.txtName.Text = Convert.ToString(drData["Name"]);
            this.txtCompany.Text = Convert.ToString(drData["Company"]);
            this.txtAddress.Text = Convert.ToString(drData["Address"]);
            this.txtAddress1.Text = Convert.ToString(drData["Address2"]);
            this.txtCity.Text = Convert.ToString(drData["City"]);
            this.txtState.Text = Convert.ToString(drData["State"]);
            this.txtCountry.Text = Convert.ToString(drData["Country"]);
            this.txtPhone.Text = Convert.ToString(drData["PhoneNumber"]);
            this.txtFax.Text = Convert.ToString(drData["FaxNumber"]);
            this.txtEmail.Text = Convert.ToString(drData["EmailAddress"]);
            this.txtZip.Text = Convert.ToString(drData["Zip"]);

            // Only the value 1 checks the box, and any other number unchecks it; a DBNull here
            // makes Convert.ToInt16 throw.
            if (Convert.ToInt16(drData["IsPrimary"]) == 1)
            {
                chkPrimary.CheckState = CheckState.Checked;
            }
            else
            {
                chkPrimary.CheckState = CheckState.Unchecked;
            }
        }

        /// <summary>
        /// This function is used to Return True if the Primary checkbox is checked.
        /// </summary>
        public bool IsPrimaryChecked
        {
            get
            {
                // Only Checked counts; Indeterminate returns false.
                if (this.chkPrimary.CheckState == CheckState.Checked)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// This function is used to read the data record binded to form elements after editing by user to save it in DB..
        /// </summary>
        private void ReadProperties()
        {
            DataRow drNewData;
            if (this.ShippingAddID == 0)//Add new record
            {
                drNewData = this.dsShippingAddress.Tables[0].NewRow();

                // Incremented before use, so each new row takes the next ID after the current
                // index.
                GridRowIndex += 1;
                drNewData["ID"] = this.GridRowIndex;
                // Joins six parts with single spaces without trimming, so an empty part leaves a
                // double space, e.g. "12 Main St  Springfield IL 62701 USA" when Address2 is
                // blank.
                drNewData["FullAddress"] = Convert.ToString(this.txtAddress.Value) + " " + Convert.ToString(this.txtAddress1.Value) + " " + Convert.ToString(this.txtCity.Value) + " " + Convert.ToString(this.txtState.Value) + " " + Convert.ToString(this.txtZip.Value) + " " + Convert.ToString(this.txtCountry.Value);
                drNewData["Name"] = this.txtName.Text.Trim();
                drNewData["Address"] = this.txtAddress.Text.Trim();
                drNewData["Address2"] = this.txtAddress1.Text.Trim();
                drNewData["City"] = this.txtCity.Text.Trim();
                drNewData["Company"] = this.txtCompany.Text.Trim();
                drNewData["Country"] = this.txtCountry.Text.Trim();
                drNewData["EmailAddress"] = this.txtEmail.Text.Trim();
                drNewData["FaxNumber"] = this.txtFax.Text.Trim();
                drNewData["PhoneNumber"] = this.txtPhone.Text.Trim();
                drNewData["State"] = this.txtState.Text.Trim();
                drNewData["Zip"] = this.txtZip.Text.Trim();

                // The customer ID is copied from the first existing row; an empty table gives 0.
                if (dsShippingAddress.Tables[0].Rows.Count > 0)
                    drNewData["CustomerID"] = dsShippingAddress.Tables[0].Rows[0]["CustomerID"];
                else
                    drNewData["CustomerID"] = 0;

                // IsPrimary is stored as a CheckState: Checked is 1 and Unchecked is 0, which
                // ShowNewRowData compares against. A new primary row clears every other row's flag.
                if (this.chkPrimary.CheckState == CheckState.Checked)
                {
                    foreach (DataRow dr in this.dsShippingAddress.Tables[0].Rows)
                    {
                        dr.SetField<int>("IsPrimary", 0);
                    }
                }
                drNewData["IsPrimary"] = this.chkPrimary.CheckState;
                drNewData["IsDeleted"] = 0;
                // Reset for new rows even when the new row is marked primary.
                PrimaryShipToID = 0;

                // Added only after the clearing loop, so that loop never resets the new row's own
                // flag.
                dsShippingAddress.Tables[0].Rows.Add(drNewData);
                // Lets the caller read back the row just added.
                DataRow = drNewData;
            }
            else//existing record
            {
                // The loop also clears the row being edited; it is flagged again when the values
                // are written below.
                if (this.chkPrimary.CheckState == CheckState.Checked)
                {
                    foreach (DataRow dr in this.dsShippingAddress.Tables[0].Rows)
                    {
                        dr.SetField<int>("IsPrimary", 0);
                    }
                }

                // Looks the row up by GridRowIndex, not by the ID passed to InitRecord. If no row
                // matches, nothing is changed and SaveRecord still returns true.
                drNewData = dsShippingAddress.Tables[0].AsEnumerable().FirstOrDefault(r => r.Field<int>("ID") == GridRowIndex);
                if (drNewData != null)
                {

                    drNewData.SetField<string>("FullAddress", Convert.ToString(this.txtAddress.Value) + " " + Convert.ToString(this.txtAddress1.Value) + " " + Convert.ToString(this.txtCity.Value) + " " + Convert.ToString(this.txtState.Value) + " " + Convert.ToString(this.txtZip.Value) + " " + Convert.ToString(this.txtCountry.Value));

                    drNewData.SetField<string>("Name", this.txtName.Text.Trim());
                    drNewData.SetField<string>("Company", this.txtCompany.Text.Trim());
                    drNewData.SetField<string>("Address", this.txtAddress.Text.Trim());
                    drNewData.SetField<string>("Address2", this.txtAddress1.Text.Trim());
                    drNewData.SetField<string>("City", this.txtCity.Text.Trim());
                    drNewData.SetField<string>("State", this.txtState.Text.Trim());
                    drNewData.SetField<string>("Zip", this.txtZip.Text.Trim());
                    drNewData.SetField<string>("Country", this.txtCountry.Text.Trim());
                    drNewData.SetField<string>("PhoneNumber", this.txtPhone.Text.Trim());
                    drNewData.SetField<string>("FaxNumber", this.txtFax.Text.Trim());
                    drNewData.SetField<string>("EmailAddress", this.txtEmail.Text.Trim());
                    // The table cannot be empty here, since the matching row was found in it.
                    drNewData.SetField<object>("CustomerID", dsShippingAddress.Tables[0].Rows[0]["CustomerID"]);
                    drNewData.SetField<CheckState>("IsPrimary", this.chkPrimary.CheckState);
                    // IsUpdating is set to 1 only on this update path; new rows never set it.
                    drNewData.SetField<int>("IsUpdating", 1);
                    drNewData.SetField<int>("IsDeleted", 0);


                    // An unchecked box leaves PrimaryShipToID at its earlier value.
                    if (chkPrimary.CheckState == CheckState.Checked)
                        PrimaryShipToID = GridRowIndex;


                    DataRow = drNewData;
                }
            }
        }

        /// <summary>
        /// This function is used to reset all the text boxes with there default values.
        /// </summary>
        private void SetShipAddrDetails()
        {
            // Gives the add mode blank fields and an unchecked primary box.
            this.txtName.Text = "";
            this.txtCompany.Text = "";
            this.txtAddress.Text = "";
            this.txtAddress1.Text = "";
            this.txtCity.Text = "";
            this.txtState.Text = "";
            this.txtCountry.Text = "";
            this.txtPhone.Text = "";
            this.txtFax.Text = "";
            this.txtEmail.Text = "";
            this.txtZip.Text = "";
            chkPrimary.CheckState = CheckState.Unchecked;
        }

        /// <summary>
        /// This function is used to confirms save operation
        /// </summary>
        /// <returns></returns>
        /// <param name="action"></param>
        protected override bool SaveRecord(int action)
        {
            bool flgSave = false;

            try
            {
                // IsNullOrEmpty lets a name or address made only of spaces pass, and
                // ReadProperties then trims it to an empty string. A failed check shows a warning
                // and writes nothing.
                if (string.IsNullOrEmpty(this.txtName.Text.ToString()) || string.IsNullOrEmpty(this.txtAddress.Text.ToString()))
                {
                    MessageBox.Show(APP.Resources.AppResource.SHIPPINGADD_VALIDATION_MSG, APP.Resources.AppResource.DLG_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    flgSave = false;
                    return flgSave;
                }

                // Reached only after validation passes; success is reported only if ReadProperties
                // returns without throwing.
                ReadProperties();
                flgSave = true;
            }
            catch (CancellException)
            {

            }
            catch (ValidationException ve)
            {
                // On a validation error, focus moves back to Name and the message is shown, and
                // the save still returns false.
                this.ActiveControl = txtName;
                Dialog.HandleError(ve.Message);
            }
            return flgSave;
        }

        /// <summary>
        /// Maintaining formate of the given email
        /// </summary>
        private void txtEmail_Leave(object sender, EventArgs e)
        {
            try
            {
                // An empty email is not checked. An invalid one only moves focus back to the
                // field, with no message shown here.
                if (Convert.ToString(this.txtEmail.Value) != "")
                {
                    if (CommonHelper.isValidEmail(txtEmail.Text) == false)
                        this.ActiveControl = txtEmail;
                }
            }
            catch (Exception ex)
            {
                // Rethrows whatever the check raised to the caller.
                throw ex;
            }
        }

        protected override void Navigate(int action)
        {
            if (_owner == null) return;
            // Passes the same action code on to the owning view manager's sub-list navigation.
            _owner.SubListNavigate(action);
        }
        #endregion Methods

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // Frees designer components only on an explicit dispose, then lets the base form
            // release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();

            }
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout. Captions set here are overwritten by AssignLabel. The MaxLength values
        /// cap input at 20 for State and Country, 15 for Zip, 30 for phone and fax, 255 for email
        /// and 50 for the others. The email Leave handler is also attached here.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmShippingAddress));
            this.lblName = new Infragistics.Win.Misc.UltraLabel();
            this.lblCompany = new Infragistics.Win.Misc.UltraLabel();
            this.lblAddr1 = new Infragistics.Win.Misc.UltraLabel();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtCompany = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtAddress = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtAddress1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtCity = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblCity = new Infragistics.Win.Misc.UltraLabel();
            this.lblZip = new Infragistics.Win.Misc.UltraLabel();
            this.lblState = new Infragistics.Win.Misc.UltraLabel();
            this.lblCountry = new Infragistics.Win.Misc.UltraLabel();
            this.txtState = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtZip = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtCountry = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblPhone = new Infragistics.Win.Misc.UltraLabel();
            this.lblFax = new Infragistics.Win.Misc.UltraLabel();
            this.txtFax = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblEmail = new Infragistics.Win.Misc.UltraLabel();
            this.txtPhone = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtEmail = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.chkPrimary = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCompany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPhone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrimary)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTB
            // 
            this.ultraTB.MenuSettings.ForceSerialization = true;
            appearance1.Image = "SelneRia_Large 32.ico";
            this.ultraTB.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance1;
            appearance2.Image = "SelneRia_Large 32.ico";
            this.ultraTB.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance2;
            this.ultraTB.Ribbon.Visible = true;
            this.ultraTB.ToolbarSettings.ForceSerialization = true;
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(13, 7);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(84, 23);
            this.lblName.TabIndex = 9;
            this.lblName.Text = "Name:";
            // 
            // lblCompany
            // 
            this.lblCompany.Location = new System.Drawing.Point(13, 29);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Size = new System.Drawing.Size(82, 23);
            this.lblCompany.TabIndex = 10;
            this.lblCompany.Text = "Company:";
            // 
            // lblAddr1
            // 
            this.lblAddr1.Location = new System.Drawing.Point(13, 53);
            this.lblAddr1.Name = "lblAddr1";
            this.lblAddr1.Size = new System.Drawing.Size(84, 23);
            this.lblAddr1.TabIndex = 11;
            this.lblAddr1.Text = "Address:";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(109, 9);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(398, 21);
            this.txtName.TabIndex = 1;
            // 
            // txtCompany
            // 
            this.txtCompany.Location = new System.Drawing.Point(109, 33);
            this.txtCompany.MaxLength = 50;
            this.txtCompany.Name = "txtCompany";
            this.txtCompany.Size = new System.Drawing.Size(398, 21);
            this.txtCompany.TabIndex = 2;
            // 
            // txtAddress
            // 
            this.txtAddress.Location = new System.Drawing.Point(109, 57);
            this.txtAddress.MaxLength = 50;
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(398, 21);
            this.txtAddress.TabIndex = 3;
            // 
            // txtAddress1
            // 
            this.txtAddress1.Location = new System.Drawing.Point(109, 82);
            this.txtAddress1.MaxLength = 50;
            this.txtAddress1.Name = "txtAddress1";
            this.txtAddress1.Size = new System.Drawing.Size(398, 21);
            this.txtAddress1.TabIndex = 4;
            // 
            // txtCity
            // 
            this.txtCity.Location = new System.Drawing.Point(109, 107);
            this.txtCity.MaxLength = 50;
            this.txtCity.Name = "txtCity";
            this.txtCity.Size = new System.Drawing.Size(163, 21);
            this.txtCity.TabIndex = 5;
            // 
            // lblCity
            // 
            this.lblCity.Location = new System.Drawing.Point(13, 103);
            this.lblCity.Name = "lblCity";
            this.lblCity.Size = new System.Drawing.Size(63, 23);
            this.lblCity.TabIndex = 17;
            this.lblCity.Text = "City:";
            // 
            // lblZip
            // 
            this.lblZip.Location = new System.Drawing.Point(282, 133);
            this.lblZip.Name = "lblZip";
            this.lblZip.Size = new System.Drawing.Size(67, 23);
            this.lblZip.TabIndex = 18;
            this.lblZip.Text = "Zip:";
            // 
            // lblState
            // 
            this.lblState.Location = new System.Drawing.Point(13, 132);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(72, 23);
            this.lblState.TabIndex = 19;
            this.lblState.Text = "State:";
            // 
            // lblCountry
            // 
            this.lblCountry.Location = new System.Drawing.Point(13, 155);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Size = new System.Drawing.Size(72, 23);
            this.lblCountry.TabIndex = 20;
            this.lblCountry.Text = "Country:";
            // 
            // txtState
            // 
            this.txtState.Location = new System.Drawing.Point(109, 132);
            this.txtState.MaxLength = 20;
            this.txtState.Name = "txtState";
            this.txtState.Size = new System.Drawing.Size(163, 21);
            this.txtState.TabIndex = 6;
            // 
            // txtZip
            // 
            this.txtZip.Location = new System.Drawing.Point(368, 131);
            this.txtZip.MaxLength = 15;
            this.txtZip.Name = "txtZip";
            this.txtZip.Size = new System.Drawing.Size(139, 21);
            this.txtZip.TabIndex = 7;
            // 
            // txtCountry
            // 
            this.txtCountry.Location = new System.Drawing.Point(109, 156);
            this.txtCountry.MaxLength = 20;
            this.txtCountry.Name = "txtCountry";
            this.txtCountry.Size = new System.Drawing.Size(163, 21);
            this.txtCountry.TabIndex = 8;
            // 
            // lblPhone
            // 
            this.lblPhone.Location = new System.Drawing.Point(13, 180);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Size = new System.Drawing.Size(72, 23);
            this.lblPhone.TabIndex = 24;
            this.lblPhone.Text = "Telephone:";
            // 
            // lblFax
            // 
            this.lblFax.Location = new System.Drawing.Point(280, 182);
            this.lblFax.Name = "lblFax";
            this.lblFax.Size = new System.Drawing.Size(77, 22);
            this.lblFax.TabIndex = 25;
            this.lblFax.Text = "Fax number:";
            // 
            // txtFax
            // 
            this.txtFax.Location = new System.Drawing.Point(368, 179);
            this.txtFax.MaxLength = 30;
            this.txtFax.Name = "txtFax";
            this.txtFax.Size = new System.Drawing.Size(139, 21);
            this.txtFax.TabIndex = 10;
            // 
            // lblEmail
            // 
            this.lblEmail.Location = new System.Drawing.Point(13, 206);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(98, 23);
            this.lblEmail.TabIndex = 27;
            this.lblEmail.Text = "Email address";
            // 
            // txtPhone
            // 
            this.txtPhone.Location = new System.Drawing.Point(109, 181);
            this.txtPhone.MaxLength = 30;
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new System.Drawing.Size(163, 21);
            this.txtPhone.TabIndex = 9;
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(109, 206);
            this.txtEmail.MaxLength = 255;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(398, 21);
            this.txtEmail.TabIndex = 11;
            this.txtEmail.Leave += new System.EventHandler(this.txtEmail_Leave);
            // 
            // chkPrimary
            // 
            this.chkPrimary.Location = new System.Drawing.Point(8, 232);
            this.chkPrimary.Name = "chkPrimary";
            this.chkPrimary.Size = new System.Drawing.Size(403, 29);
            this.chkPrimary.TabIndex = 12;
            this.chkPrimary.Text = "This is the primary shipping address for this customer.";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblName);
            this.panel1.Controls.Add(this.lblCompany);
            this.panel1.Controls.Add(this.chkPrimary);
            this.panel1.Controls.Add(this.lblAddr1);
            this.panel1.Controls.Add(this.txtEmail);
            this.panel1.Controls.Add(this.txtName);
            this.panel1.Controls.Add(this.txtPhone);
            this.panel1.Controls.Add(this.txtCompany);
            this.panel1.Controls.Add(this.lblEmail);
            this.panel1.Controls.Add(this.txtAddress);
            this.panel1.Controls.Add(this.txtFax);
            this.panel1.Controls.Add(this.txtAddress1);
            this.panel1.Controls.Add(this.lblFax);
            this.panel1.Controls.Add(this.txtCity);
            this.panel1.Controls.Add(this.lblPhone);
            this.panel1.Controls.Add(this.lblCity);
            this.panel1.Controls.Add(this.txtCountry);
            this.panel1.Controls.Add(this.lblZip);
            this.panel1.Controls.Add(this.txtZip);
            this.panel1.Controls.Add(this.lblState);
            this.panel1.Controls.Add(this.txtState);
            this.panel1.Controls.Add(this.lblCountry);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(8, 151);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(544, 300);
            this.panel1.TabIndex = 31;
            // 
            // frmShippingAddress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 459);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmShippingAddress";
            this.Text = "Shipping Address";
            this.Controls.SetChildIndex(this.panel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCompany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddress1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPhone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrimary)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
