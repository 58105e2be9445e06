/*
 * Two modal dialogs let the user edit a contact's name parts or a phone number, and a static
 * helper opens one and reports whether the user accepted. Each dialog is filled by Open, which
 * also stores the callback, and OK stays disabled until a callback is set. On OK the dialog passes
 * the edited values to the callback, clears it and closes with DialogResult.OK. If the callback
 * throws, the dialog stays open and the exception goes to Dialog.HandleError. The phone dialog
 * keeps a recContactPhone record in step with its editors and sends back the composed number it
 * displays.
 */
namespace MELDADEX.APP.Forms
{
	using System;
	using System.Windows.Forms;

	using MELDADEX.APP.Common;

	#region frmContactName

	/// <summary>A helper class to alow the user to edit contact names</summary>
	public class frmContactName : Form
	{
		#region Fields

		/// <summary>
		/// Callback supplied by Open; while it is null the OK click does nothing.
		/// </summary>
		SetContactName _update;

		private System.ComponentModel.IContainer components;
		private Infragistics.Win.Misc.UltraGroupBox ugbMain;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblMiddle;
		private System.Windows.Forms.Label lblFirst;
		private System.Windows.Forms.Label lblLast;
		private System.Windows.Forms.Label lblSuffix;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbTitle;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbSuffix;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFirst;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtLast;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtMiddle;
		private Infragistics.Win.Misc.UltraButton btnCancel;
		private Infragistics.Win.Misc.UltraButton btnOK;

		#endregion

		#region Constructor

		/// <summary>Create a new instance</summary>
		public frmContactName()
		{
			InitializeComponent();

			// Fills the title choices from the resource text TXT_CONTACT_TITLE; the suffix list
			// below is built the same way.
			FormOptionText.StringToValueListCollection(
				cmbTitle.Items, ResAppText.Text("TXT_CONTACT_TITLE"));

			FormOptionText.StringToValueListCollection(
				this.cmbSuffix.Items, ResAppText.Text("TXT_CONTACT_SUFFIX"));

			// Keeps OK disabled until Open supplies a callback.
			SetUpdate(null);

            // Runs after InitializeComponent so the resource texts replace the designer's
            // captions.
            AssignLabel();
		}

        private void AssignLabel()
        {
            ugbMain.Text = Resources.AppResource.GRP_CONTACT_DETAILS;
            lblTitle.Text    = Resources.AppResource.RECEIPTFORMAT_LBL_TITLE + ":";
            lblFirst.Text    = Resources.AppResource.LBL_FIRST + ":";
            lblMiddle.Text   = Resources.AppResource.LBL_MIDDLE + ":";
            lblLast.Text     = Resources.AppResource.LBL_LAST + ":";
            lblSuffix.Text   = Resources.AppResource.LBL_SUFFIX + ":";
            btnOK.Text       = Resources.AppResource.CMD_OK;
            btnCancel.Text   = Resources.AppResource.CMD_CANCEL;
            this.Text        = Resources.AppResource.FRM_CHECK_FULL_NAME;
        }
		/// <summary>Open the editor</summary>
		/// <param name="name">The contact name</param>
		/// <param name="update">The function to call if the change is accepted</param>
		public void Open(IContactName name, SetContactName update)
		{
			// Reads each name part straight from name, so name must not be null.
			cmbTitle.Text  = name.Title;
			txtFirst.Text  = name.First;
			txtLast.Text   = name.Last;
			txtMiddle.Text = name.Middle;
			cmbSuffix.Text = name.Suffix;

			// Done last, so OK is enabled only after the editors hold the current values.
			SetUpdate(update);
		}

		#endregion

		#region Event handlers

        /// <summary>Accept the updated values</summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (_update == null)
            {
                return;
            }

            try
            {
                // Values go in the order title, first, middle, last, suffix, untrimmed; if the
                // callback throws, the steps below are skipped and the dialog stays open with the
                // user's edits.
                _update(cmbTitle.Text, txtFirst.Text, txtMiddle.Text, txtLast.Text, cmbSuffix.Text);

                // Clearing the callback disables OK, so the change cannot be applied twice before
                // the form closes.
                SetUpdate(null);

                // Setting DialogResult closes the modal form, and ShowDialog in OutlookEditor.Name
                // returns OK.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                Dialog.HandleError(ex);
            }
        }

		#endregion

		#region Private methods

		/// <summary>
		/// The only place the callback changes, so btnOK.Enabled always mirrors whether one is set.
		/// </summary>
		private void SetUpdate(SetContactName update)
		{
			_update       = update;
			btnOK.Enabled = (_update != null);
		}

		#endregion // Private methods

		#region Designer

		/// <summary>Clean up any resources being used</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.ugbMain = new Infragistics.Win.Misc.UltraGroupBox();
			this.txtLast = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtMiddle = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtFirst = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.cmbSuffix = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.cmbTitle = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.lblSuffix = new System.Windows.Forms.Label();
			this.lblLast = new System.Windows.Forms.Label();
			this.lblMiddle = new System.Windows.Forms.Label();
			this.lblFirst = new System.Windows.Forms.Label();
			this.lblTitle = new System.Windows.Forms.Label();
			this.btnCancel = new Infragistics.Win.Misc.UltraButton();
			this.btnOK = new Infragistics.Win.Misc.UltraButton();
			((System.ComponentModel.ISupportInitialize)(this.ugbMain)).BeginInit();
			this.ugbMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtLast)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMiddle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFirst)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbSuffix)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbTitle)).BeginInit();
			this.SuspendLayout();
			//
			// ugbMain
			//
			this.ugbMain.Controls.Add(this.txtLast);
			this.ugbMain.Controls.Add(this.txtMiddle);
			this.ugbMain.Controls.Add(this.txtFirst);
			this.ugbMain.Controls.Add(this.cmbSuffix);
			this.ugbMain.Controls.Add(this.cmbTitle);
			this.ugbMain.Controls.Add(this.lblSuffix);
			this.ugbMain.Controls.Add(this.lblLast);
			this.ugbMain.Controls.Add(this.lblMiddle);
			this.ugbMain.Controls.Add(this.lblFirst);
			this.ugbMain.Controls.Add(this.lblTitle);
			this.ugbMain.Location = new System.Drawing.Point(8, 4);
			this.ugbMain.Name = "ugbMain";
			this.ugbMain.Size = new System.Drawing.Size(279, 159);
			this.ugbMain.TabIndex = 0;
			this.ugbMain.Text = "Name details";
			//
			// txtLast
			//
			this.txtLast.Location = new System.Drawing.Point(58, 100);
			this.txtLast.MaxLength = 50;
			this.txtLast.Name = "txtLast";
			this.txtLast.Size = new System.Drawing.Size(213, 21);
			this.txtLast.TabIndex = 7;
			//
			// txtMiddle
			//
			this.txtMiddle.Location = new System.Drawing.Point(58, 74);
			this.txtMiddle.MaxLength = 30;
			this.txtMiddle.Name = "txtMiddle";
			this.txtMiddle.Size = new System.Drawing.Size(213, 21);
			this.txtMiddle.TabIndex = 5;
			//
			// txtFirst
			//
			this.txtFirst.Location = new System.Drawing.Point(58, 48);
			this.txtFirst.MaxLength = 30;
			this.txtFirst.Name = "txtFirst";
			this.txtFirst.Size = new System.Drawing.Size(213, 21);
			this.txtFirst.TabIndex = 3;
			//
			// cmbSuffix
			//
			this.cmbSuffix.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.SuggestAppend;
			this.cmbSuffix.Location = new System.Drawing.Point(58, 127);
			this.cmbSuffix.MaxLength = 20;
			this.cmbSuffix.Name = "cmbSuffix";
			this.cmbSuffix.Size = new System.Drawing.Size(111, 21);
			this.cmbSuffix.SortStyle = Infragistics.Win.ValueListSortStyle.Ascending;
			this.cmbSuffix.TabIndex = 9;
			//
			// cmbTitle
			//
			this.cmbTitle.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.SuggestAppend;
			this.cmbTitle.Location = new System.Drawing.Point(58, 22);
			this.cmbTitle.MaxLength = 20;
			this.cmbTitle.Name = "cmbTitle";
			this.cmbTitle.Size = new System.Drawing.Size(111, 21);
			this.cmbTitle.SortStyle = Infragistics.Win.ValueListSortStyle.Ascending;
			this.cmbTitle.TabIndex = 1;
			//
			// lblSuffix
			//
			this.lblSuffix.AutoSize = true;
			this.lblSuffix.Location = new System.Drawing.Point(6, 130);
			this.lblSuffix.Name = "lblSuffix";
			this.lblSuffix.Size = new System.Drawing.Size(36, 13);
			this.lblSuffix.TabIndex = 8;
			this.lblSuffix.Text = "Suffix:";
			//
			// lblLast
			//
			this.lblLast.AutoSize = true;
			this.lblLast.Location = new System.Drawing.Point(6, 104);
			this.lblLast.Name = "lblLast";
			this.lblLast.Size = new System.Drawing.Size(30, 13);
			this.lblLast.TabIndex = 6;
			this.lblLast.Text = "Last:";
			//
			// lblMiddle
			//
			this.lblMiddle.AutoSize = true;
			this.lblMiddle.Location = new System.Drawing.Point(6, 78);
			this.lblMiddle.Name = "lblMiddle";
			this.lblMiddle.Size = new System.Drawing.Size(41, 13);
			this.lblMiddle.TabIndex = 4;
			this.lblMiddle.Text = "Middle:";
			//
			// lblFirst
			//
			this.lblFirst.AutoSize = true;
			this.lblFirst.Location = new System.Drawing.Point(6, 52);
			this.lblFirst.Name = "lblFirst";
			this.lblFirst.Size = new System.Drawing.Size(29, 13);
			this.lblFirst.TabIndex = 2;
			this.lblFirst.Text = "First:";
			//
			// lblTitle
			//
			this.lblTitle.AutoSize = true;
			this.lblTitle.Location = new System.Drawing.Point(6, 25);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(30, 13);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "Title:";
			//
			// btnCancel
			//
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(293, 41);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "Cancel";
			//
			// btnOK
			//
			this.btnOK.Location = new System.Drawing.Point(293, 12);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 10;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			// frmContactName
			//
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(376, 170);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.ugbMain);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmContactName";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Check Full Name";
			((System.ComponentModel.ISupportInitialize)(this.ugbMain)).EndInit();
			this.ugbMain.ResumeLayout(false);
			this.ugbMain.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtLast)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMiddle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFirst)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbSuffix)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbTitle)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion // Designer
	}

	#endregion // frmContactName

	#region frmContactPhone

	/// <summary>A helper class to allow the user to edit phone numbers</summary>
	public class frmContactPhone : Form
	{
		#region Fields

		/// <summary>
		/// Working record: Open loads it through Text, SetPhoneDetail rebuilds it from the editors
		/// and reads Text back as the composed number.
		/// </summary>
		MELDADEX.APP.Common.recContactPhone REC;
		SetContactPhone _update;
		/// <summary>
		/// Code of the list entry whose name matches SystemHelper.CountryName, or null if none
		/// matches; used as the country for numbers that carry none.
		/// </summary>
		string _sysnumber;
		/// <summary>
		/// False while Open fills the editors, so their change events do not rebuild REC from
		/// half-filled fields.
		/// </summary>
		bool _formLoaded;

        /// <summary>
        /// Group box caption copied in by Open; it must be set before Open, and if left unset it is
        /// null when copied.
        /// </summary>
        public string strCaption;

		private System.ComponentModel.IContainer components;
		private Infragistics.Win.Misc.UltraGroupBox ugbMain;
		private System.Windows.Forms.Label lblExt;
		private System.Windows.Forms.Label lblLocalNo;
		private System.Windows.Forms.Label lblAreaCode;
		private System.Windows.Forms.Label lblCountry;
		private System.Windows.Forms.Label lblPhoneNumber;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbCountry;
		private Infragistics.Win.Misc.UltraLabel txtPhoneNumber;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtExt;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtLocalNo;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtAreaCode;
		private Infragistics.Win.Misc.UltraButton btnOK;
		private Infragistics.Win.Misc.UltraButton btnCancel;

		#endregion

		#region Constructor

		/// <summary>Create a new instance</summary>
		public frmContactPhone()
		{
			InitializeComponent();
			REC = new MELDADEX.APP.Common.recContactPhone();

			System.Collections.Generic.List<MELDADEX.APP.Common.datCountryPhone> list =
				MELDADEX.APP.Common.SystemHelper.GetCountryList();
			string sysname = MELDADEX.APP.Common.SystemHelper.CountryName;

			_sysnumber = null;

			// Case-insensitive name match; the loop condition stops at the first match.
			for(int i = 0 ; i < list.Count && _sysnumber == null ; i++)
			{
				if (String.Compare(list[i].Name, sysname, true) == 0)
				{
					_sysnumber = list[i].Code;
				}
			}

			// The combo's Value is compared with and stored into REC.Country, so it must hold the
			// same kind of value as _sysnumber.
			cmbCountry.DataSource    = list;
			cmbCountry.DisplayMember = MELDADEX.APP.Common.SystemHelper.Country.Name;
			cmbCountry.ValueMember   = MELDADEX.APP.Common.SystemHelper.Country.Code;

			SetUpdate(null);

            AssignLabel();
		}

        private void AssignLabel()
        {
            ugbMain.Text           = Resources.AppResource.GRP_PHONE_DETAILS;
            lblPhoneNumber.Text    = Resources.AppResource.LBL_NUMBER + ":";
            lblCountry.Text        = Resources.AppResource.LBL_COUNTRY_REGION + ":";
            lblAreaCode.Text       = Resources.AppResource.LBL_AREA_CODE + ":";
            lblLocalNo.Text        = Resources.AppResource.LBL_LOCAL_NUMBER + ":";
            lblExt.Text            = Resources.AppResource.LBL_EXTENSION + ":";
            btnOK.Text             = Resources.AppResource.CMD_OK;
            btnCancel.Text         = Resources.AppResource.CMD_CANCEL;
            this.Text              = Resources.AppResource.FRM_CHECK_PHONE_NUMBER;
        }
		/// <summary>Open the editor</summary>
		/// <param name="number">The number to be edited</param>
		/// <param name="update">The function to call if the change is accepted</param>
		public void Open(string number, SetContactPhone update)
		{
            // Overrides the captions set by AssignLabel with the caller's caption and the
            // check-number title.
            ugbMain.Text = strCaption;
            this.Text = Resources.AppResource.LBL_CHECKNUMBER;

			// Assigning Text lets the record split the number into the parts read below.
			REC.Text = number;

			// A number with no country gets the system country; if none matched, the country stays
			// empty.
			if (String.IsNullOrEmpty(REC.Country))
			{
				REC.Country = _sysnumber;
			}

			_formLoaded = false;

			txtAreaCode.Text        = REC.Area;
			txtLocalNo.Text         = REC.Number;
			txtExt.Text             = REC.Extension;
			cmbCountry.Value        = REC.Country;

			_formLoaded = true;

			// Events were ignored while loading, so the record and the displayed number are
			// rebuilt once here.
			SetPhoneDetail();

			SetUpdate(update);
		}

		#endregion // Constructor

		#region Private methods

		/// <summary>
		/// Shared by the area, local number and extension TextChanged events and the country
		/// ValueChanged event.
		/// </summary>
		private void PhoneData_Changed(object sender, EventArgs e)
		{
			if (!_formLoaded)
			{
				return;
			}

			try
			{
				SetPhoneDetail();
			}
			catch(Exception err)
			{
				Dialog.HandleError(err);
			}
		}

		private void SetPhoneDetail()
		{
			// Convert.ToString gives an empty string when the combo has no value.
			REC.Country   = Convert.ToString(cmbCountry.Value);
			REC.Area      = txtAreaCode.Text.Trim();
			REC.Number    = txtLocalNo.Text.Trim();
			REC.Extension = txtExt.Text.Trim();

			// This label's text, not the raw editors, is what OK sends back.
			txtPhoneNumber.Text = REC.Text;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (_update == null)
			{
				return;
			}

			try
			{
				// Sends the trimmed composed number built by SetPhoneDetail.
				_update(txtPhoneNumber.Text.Trim());

				SetUpdate(null);

				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				Dialog.HandleError(ex);
			}
		}

		private void SetUpdate(SetContactPhone update)
		{
			_update       = update;
			btnOK.Enabled = (_update != null);
		}

		#endregion // Private methods

		#region Designer

		/// <summary>Clean up any resources being used</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Wires the three text editors and the country combo to PhoneData_Changed; these can fire
		/// while Open sets values, which _formLoaded suppresses.
		/// </summary>
		private void InitializeComponent()
		{
			this.ugbMain = new Infragistics.Win.Misc.UltraGroupBox();
			this.txtExt = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtLocalNo = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtAreaCode = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtPhoneNumber = new Infragistics.Win.Misc.UltraLabel();
			this.cmbCountry = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.lblExt = new System.Windows.Forms.Label();
			this.lblLocalNo = new System.Windows.Forms.Label();
			this.lblAreaCode = new System.Windows.Forms.Label();
			this.lblPhoneNumber = new System.Windows.Forms.Label();
			this.lblCountry = new System.Windows.Forms.Label();
			this.btnOK = new Infragistics.Win.Misc.UltraButton();
			this.btnCancel = new Infragistics.Win.Misc.UltraButton();
			((System.ComponentModel.ISupportInitialize)(this.ugbMain)).BeginInit();
			this.ugbMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtExt)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtLocalNo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtAreaCode)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbCountry)).BeginInit();
			this.SuspendLayout();
			//
			// ugbMain
			//
			this.ugbMain.Controls.Add(this.txtExt);
			this.ugbMain.Controls.Add(this.txtLocalNo);
			this.ugbMain.Controls.Add(this.txtAreaCode);
			this.ugbMain.Controls.Add(this.txtPhoneNumber);
			this.ugbMain.Controls.Add(this.cmbCountry);
			this.ugbMain.Controls.Add(this.lblExt);
			this.ugbMain.Controls.Add(this.lblLocalNo);
			this.ugbMain.Controls.Add(this.lblAreaCode);
			this.ugbMain.Controls.Add(this.lblPhoneNumber);
			this.ugbMain.Controls.Add(this.lblCountry);
			this.ugbMain.Location = new System.Drawing.Point(8, 4);
			this.ugbMain.Name = "ugbMain";
			this.ugbMain.Size = new System.Drawing.Size(364, 158);
			this.ugbMain.TabIndex = 0;
			this.ugbMain.Text = "Phone details";
			//
			// txtExt
			//
			this.txtExt.Location = new System.Drawing.Point(129, 127);
			this.txtExt.Name = "txtExt";
			this.txtExt.Size = new System.Drawing.Size(225, 21);
			this.txtExt.TabIndex = 10;
			this.txtExt.TextChanged += new System.EventHandler(this.PhoneData_Changed);
			//
			// txtLocalNo
			//
			this.txtLocalNo.Location = new System.Drawing.Point(129, 101);
			this.txtLocalNo.Name = "txtLocalNo";
			this.txtLocalNo.Size = new System.Drawing.Size(225, 21);
			this.txtLocalNo.TabIndex = 8;
			this.txtLocalNo.TextChanged += new System.EventHandler(this.PhoneData_Changed);
			//
			// txtAreaCode
			//
			this.txtAreaCode.Location = new System.Drawing.Point(129, 74);
			this.txtAreaCode.Name = "txtAreaCode";
			this.txtAreaCode.Size = new System.Drawing.Size(225, 21);
			this.txtAreaCode.TabIndex = 6;
			this.txtAreaCode.TextChanged += new System.EventHandler(this.PhoneData_Changed);
			//
			// txtPhoneNumber
			//
			this.txtPhoneNumber.Location = new System.Drawing.Point(129, 24);
			this.txtPhoneNumber.Name = "txtPhoneNumber";
			this.txtPhoneNumber.Size = new System.Drawing.Size(222, 18);
			this.txtPhoneNumber.TabIndex = 2;
			this.txtPhoneNumber.Text = "1";
			//
			// cmbCountry
			//
			this.cmbCountry.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.SuggestAppend;
			this.cmbCountry.Location = new System.Drawing.Point(129, 47);
			this.cmbCountry.Name = "cmbCountry";
			this.cmbCountry.Size = new System.Drawing.Size(225, 21);
			this.cmbCountry.TabIndex = 4;
			this.cmbCountry.ValueChanged += new System.EventHandler(this.PhoneData_Changed);
			//
			// lblExt
			//
			this.lblExt.Location = new System.Drawing.Point(6, 131);
			this.lblExt.Name = "lblExt";
			this.lblExt.Size = new System.Drawing.Size(117, 13);
			this.lblExt.TabIndex = 9;
			this.lblExt.Text = "Extension:";
			this.lblExt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// lblLocalNo
			//
			this.lblLocalNo.Location = new System.Drawing.Point(6, 105);
			this.lblLocalNo.Name = "lblLocalNo";
			this.lblLocalNo.Size = new System.Drawing.Size(117, 13);
			this.lblLocalNo.TabIndex = 7;
			this.lblLocalNo.Text = "Local number:";
			this.lblLocalNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// lblAreaCode
			//
			this.lblAreaCode.Location = new System.Drawing.Point(6, 78);
			this.lblAreaCode.Name = "lblAreaCode";
			this.lblAreaCode.Size = new System.Drawing.Size(117, 13);
			this.lblAreaCode.TabIndex = 5;
			this.lblAreaCode.Text = "City/Area code:";
			//
			// lblPhoneNumber
			//
			this.lblPhoneNumber.AutoSize = true;
			this.lblPhoneNumber.Location = new System.Drawing.Point(6, 24);
			this.lblPhoneNumber.Name = "lblPhoneNumber";
			this.lblPhoneNumber.Size = new System.Drawing.Size(47, 13);
			this.lblPhoneNumber.TabIndex = 1;
			this.lblPhoneNumber.Text = "Number:";
			this.lblPhoneNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// lblCountry
			//
			this.lblCountry.Location = new System.Drawing.Point(6, 51);
			this.lblCountry.Name = "lblCountry";
			this.lblCountry.Size = new System.Drawing.Size(117, 13);
			this.lblCountry.TabIndex = 3;
			this.lblCountry.Text = "Country/Region:";
			this.lblCountry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// btnOK
			//
			this.btnOK.Location = new System.Drawing.Point(378, 12);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 11;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			// btnCancel
			//
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(378, 41);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 12;
			this.btnCancel.Text = "Cancel";
			//
			// frmContactPhone
			//
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(459, 168);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.ugbMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmContactPhone";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Check Number";
			((System.ComponentModel.ISupportInitialize)(this.ugbMain)).EndInit();
			this.ugbMain.ResumeLayout(false);
			this.ugbMain.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtExt)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtLocalNo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtAreaCode)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbCountry)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion // Designer
	}

	#endregion // frmContactPhone

	/// <summary>Methods to support editing contact details</summary>
	public static class OutlookEditor
	{
		#region Methods

		/// <summary>Edit a name</summary>
		/// <param name="name">the name object</param>
		/// <param name="update">A method to update the value</param>
		/// <returns>Flag to indicate edit success</returns>
		public static bool Name(IContactName name, SetContactName update)
		{
			// Any exception while creating, opening or showing the form is reported and yields
			// false.
			try
			{
				// using disposes the form after ShowDialog returns, because closing a modal form
				// does not dispose it.
				using (frmContactName frmName = new frmContactName())
				{
					frmName.Open(name, update);
					// True only after a successful OK; Cancel, Escape or closing the window give
					// false.
					return (frmName.ShowDialog() == DialogResult.OK);
				}
			}
			catch (Exception ex)
			{
				Dialog.HandleError(ex);
			}

			return false;
		}

		/// <summary>Edit a number</summary>
		/// <param name="number">the number</param>
		/// <param name="update">A method to update the value</param>
		/// <returns>Flag to indicate edit success</returns>
		public static bool PhoneDetails(string number, SetContactPhone update,string strCaption)
		{
			try
			{
				using (frmContactPhone frmPhone = new frmContactPhone())
				{
                    // Set before Open because Open copies the caption into the group box.
                    frmPhone.strCaption = strCaption;
					frmPhone.Open(number, update);
					return (frmPhone.ShowDialog() == DialogResult.OK);
				}
			}
			catch (Exception ex)
			{
				Dialog.HandleError(ex);
			}

			return false;
		}

        /// <summary>Edit a number</summary>
        /// <param name="number">the number</param>
        /// <param name="update">A method to update the value</param>
        /// <returns>Flag to indicate edit success</returns>
        public static bool Pnone(string number, SetContactPhone update)
        {
            // Same as PhoneDetails but sets no caption, so the group box caption is null when Open
            // copies it.
            try
            {
                using (frmContactPhone frmPhone = new frmContactPhone())
                {
                    frmPhone.Open(number, update);
                    return (frmPhone.ShowDialog() == DialogResult.OK);
                }
            }
            catch (Exception ex)
            {
                Dialog.HandleError(ex);
            }

            return false;
        }
		#endregion // Methods
	}
}
