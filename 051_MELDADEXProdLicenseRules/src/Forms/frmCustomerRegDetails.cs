/*
 * Runs a three-step licensing wizard. Step 0 shows the customer from a LicenseResponse and needs
 * Confirm ticked. Step 1 shows or collects store details read from the database. Step 2, reached
 * only when the response allows seats, picks how many seats to redeem. ShowStep decides which
 * panel shows and resets the navigation buttons, with currentStep moved by Next and Back. Finish
 * validates input, prepares the key tables, saves the store details in a transaction, asks the
 * server for a key through Global.GenerateKey, and on success stores the key and expiry through
 * Global.ApplicationSession; licenseResponse and storeData carry state between steps.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MELDADEX.ProdLicense.Rules.Forms
{
	public class frmCustomerRegDetails : System.Windows.Forms.Form
	{
		private const string AppKeyTableName = "RR_AppKey";
		private const string SubscriptionTableName = "MELDADEX_SUBSCRIPTION";
		private LicenseResponse licenseResponse;
		/// <summary>
		/// Wizard position (0 customer, 1 store, 2 seats); only cmdNext_Click and cmdBack_Click
		/// change it, and each change is followed by ShowStep.
		/// </summary>
		private int currentStep;
		private Button btnCancel;
		private Label lblTitle;
		private Label lblIntro;
		private Label lblCustName;
		private Label lblCustAddr;
		private Label lblCustCity;
		private Label lblCustCountry;
		private Label lblCustPostal;
		private Label lblCustState;
		private Label lblEmailAddr;
		private Label lblPhoneFax;
		private Label lblZipCountry;
		private Label lblCityState;
		private Label lblStoreAddress;
		private Label lblStoreName;
		private TextBox txtStoreAddr2;
		private TextBox txtStoreAddr1;
		private TextBox txtStoreName;
		private TextBox txtCountry;
		private TextBox txtZip;
		private TextBox txtState;
		private TextBox txtCity;
		private TextBox txtFax;
		private TextBox txtPhone;
		private TextBox txtEmail;
		private Label lblSeats;
		private NumericUpDown txtSeats;
		private TextBox txtAvaiSeats;
		private Panel pnlStoreDetails;
		private Panel pnlCustDetails;
		private CheckBox chkConfirmCust;
		private Panel pnlRedeemSeats;
		private Label lblQtyToRedeem;
		private Button cmdFinish;
		private Button cmdNext;
		private Button cmdBack;
		private Label lblStoreDetails;
		private Label lblProduct;
		private Label lblSelectTerminals;
		private TextBox txtProduct;
		private Label lblRequiredCity;
		private Label lblRequiredAddress;
		private Label lblRequiredName;
		private CheckBox chkSetMax;
		private Label lblSetMax;
		private string storeKey = string.Empty;
		private string databaseKey = string.Empty;
		private string productKey = string.Empty;
		/// <summary>
		/// Filled by LoadStoreDetails in the constructor and read again in cmdFinish_Click, where
		/// isExtData decides whether store details are checked and whether the stored data is
		/// written back.
		/// </summary>
		private DatStore storeData = null;
		private int seatsToRedeem = 0;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// The caller's response is kept and drives every step; the designer lays the form out at
		/// 1079 by 588, and the smaller size set here clips it to the area where ShowStep places
		/// the active panel.
		/// </summary>
		public frmCustomerRegDetails(LicenseResponse response)
		{
			InitializeComponent();
			Size = new Size(489, 344);
			Text = AppResources.FrmCustRegProduct;
			// product_number is overwritten with the session's product number, and only the listed
			// numbers pick a display name; any other number leaves txtProduct empty.
			response.product_number = Global.ApplicationSession.ProductNumber.ToString();
			if (response.product_number == "30425")
			{
				txtProduct.Text = AppResources.LblProductManager;
			}
			else if (response.product_number == "30426")
			{
				txtProduct.Text = AppResources.LblProductPos;
			}
			else if (response.product_number == "30428")
			{
				txtProduct.Text = AppResources.LblProductCentralUser;
			}
			else if (response.product_number == "30429")
			{
				txtProduct.Text = AppResources.LblProductCentralStore;
			}
			else if (response.product_number == "30431")
			{
				txtProduct.Text = "MELDADEX Mobile HandHeld Suite";
			}
			// Each customer field hides its label when empty, so blank lines do not appear on the
			// confirmation panel; only country is tested with IsNullOrEmpty, so a null country
			// also hides its label.
			if (response.name != "")
			{
				lblCustName.Visible = true;
				lblCustName.Text = response.name;
			}
			else
			{
				lblCustName.Visible = false;
			}
			if (response.address != "")
			{
				lblCustAddr.Visible = true;
				lblCustAddr.Text = response.address;
			}
			else
			{
				lblCustAddr.Visible = false;
			}
			if (response.city != "")
			{
				lblCustCity.Visible = true;
				lblCustCity.Text = response.city;
			}
			else
			{
				lblCustCity.Visible = false;
			}
			if (response.state != "")
			{
				lblCustState.Visible = true;
				lblCustState.Text = response.state;
			}
			else
			{
				lblCustState.Visible = false;
			}
			if (!string.IsNullOrEmpty(response.country))
			{
				lblCustCountry.Visible = true;
				lblCustCountry.Text = response.country;
			}
			else
			{
				lblCustCountry.Visible = false;
			}
			if (response.postal_code != "")
			{
				lblCustPostal.Visible = true;
				lblCustPostal.Text = response.postal_code;
			}
			else
			{
				lblCustPostal.Visible = false;
			}
			// Stored before ShowStep and the handlers are attached, because the handlers read
			// is_allow_seats, seats and token from it.
			licenseResponse = response;
			ApplyResourceText();
			LoadStoreDetails(response);
			ShowStep(0);
			cmdNext.Click += new System.EventHandler(cmdNext_Click);
			cmdBack.Click += new System.EventHandler(cmdBack_Click);
			cmdFinish.Click += new System.EventHandler(cmdFinish_Click);
			chkConfirmCust.CheckedChanged += new System.EventHandler(chkConfirmCust_CheckedChanged);
		}
		/// <summary>
		/// Opens its own connection, fetches the store record and copies it into the store text
		/// boxes, locking them when the record comes from external data and leaving them editable
		/// otherwise; it also sets the available and preselected seat counts.
		/// </summary>
		private void LoadStoreDetails(LicenseResponse response)
		{
			bool tableExists;
			using (SqlConnection connection = new SqlConnection(Global.ApplicationSession.Database.ConnectionString))
			{
				connection.Open();
				tableExists = Global.ApplicationSession.Database.CheckSingleTable(connection, "RR_AppKey");
				if (!tableExists)
				{
					tableExists = Global.ApplicationSession.Database.CheckSingleTable(connection, "MELDADEX_SUBSCRIPTION");
				}
				// The flag passed is true only when neither RR_AppKey nor MELDADEX_SUBSCRIPTION
				// exists in the database.
				storeData = docDataKey.GetDetailsForStoreKey(connection, !tableExists);
				// isExtData true means the store details already exist, so every field is shown
				// read-only under a different heading; otherwise the user must type them.
				if (storeData.isExtData)
				{
					lblStoreDetails.Text = AppResources.LblStoreDetails;
					txtCountry.Enabled = false;
					txtZip.Enabled = false;
					txtPhone.Enabled = false;
					txtEmail.Enabled = false;
					txtFax.Enabled = false;
					txtState.Enabled = false;
					txtStoreAddr1.Enabled = false;
					txtCity.Enabled = false;
					txtStoreAddr2.Enabled = false;
					txtStoreName.Enabled = false;
				}
				else
				{
					lblStoreDetails.Text = AppResources.LblEnterStoreDetails;
					txtCountry.Enabled = true;
					txtZip.Enabled = true;
					txtPhone.Enabled = true;
					txtEmail.Enabled = true;
					txtFax.Enabled = true;
					txtState.Enabled = true;
					txtStoreAddr1.Enabled = true;
					txtCity.Enabled = true;
					txtStoreAddr2.Enabled = true;
					txtStoreName.Enabled = true;
				}
				txtStoreName.Text = storeData.Name;
				txtStoreAddr1.Text = storeData.Street;
				txtStoreAddr2.Text = storeData.Address;
				txtCity.Text = storeData.City;
				txtState.Text = storeData.State;
				txtZip.Text = storeData.Zip;
				txtPhone.Text = storeData.Phone;
				txtFax.Text = storeData.Fax;
				txtEmail.Text = storeData.Email;
				txtCountry.Text = storeData.Country;
				// txtAvaiSeats is read-only and only shows the server's seat count; the limit
				// itself is checked against licenseResponse.seats in cmdFinish_Click.
				txtAvaiSeats.Text = response.seats.ToString();
				// txtSeats.Maximum is 1000 and NumericUpDown rejects a Value outside its range, so
				// this relies on selectedTerminals staying within 0 to 1000.
				if (Global.selectedTerminals > 0)
				{
					txtSeats.Value = Global.selectedTerminals;
				}
				else
				{
					txtSeats.Value = decimal.Zero;
				}
				connection.Close();
			}
		}
		/// <summary>
		/// Keeps Next on the customer step tied to the Confirm box; ShowStep reads the same box
		/// when the user returns to step 0.
		/// </summary>
		private void chkConfirmCust_CheckedChanged(object sender, System.EventArgs e)
		{
			cmdNext.Enabled = chkConfirmCust.Checked;
		}
		private void cmdBack_Click(object sender, System.EventArgs e)
		{
			currentStep--;
			ShowStep(currentStep);
		}
		public static bool isValidEmail(string inputEmail)
		{
			string pattern = "^([a-zA-Z0-9_\\-\\.\\+\\']+)@((\\[[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.)|(([a-zA-Z0-9\\-]+\\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\\]?)$";
			System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(pattern);
			bool isMatch = regex.IsMatch(inputEmail);
			if (isMatch)
			{
				return true;
			}
			else
			{
				System.Windows.Forms.MessageBox.Show(AppResources.ValInvalidEmail, AppResources.LblMeldadexLicensing, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
				return false;
			}
		}
		/// <summary>
		/// Leaving the store step requires name, first address line and city after trimming; on
		/// failure focus goes to the name box and the step does not change.
		/// </summary>
		private void cmdNext_Click(object sender, System.EventArgs e)
		{
			if (currentStep == 1)
			{
				bool detailsMissing = string.IsNullOrEmpty(txtStoreName.Text.Trim()) || string.IsNullOrEmpty(txtStoreAddr1.Text.Trim()) || string.IsNullOrEmpty(txtCity.Text.Trim());
				if (detailsMissing)
				{
					System.Windows.Forms.MessageBox.Show(AppResources.ValEnterStoreDetails, AppResources.LblMeldadexLicensing);
					txtStoreName.Focus();
					return;
				}
			}
			currentStep++;
			ShowStep(currentStep);
		}
		/// <summary>
		/// Every call first disables Next, Back and Finish and hides all three panels, then enables
		/// only what the chosen step needs, so no button state leaks from a previous step. Panels
		/// sit off-screen in the designer and are moved to (11, 7) when shown.
		/// </summary>
		private void ShowStep(int step)
		{
			btnCancel.Enabled = true;
			cmdFinish.Enabled = false;
			cmdNext.Enabled = false;
			cmdBack.Enabled = false;
			pnlCustDetails.Visible = false;
			pnlRedeemSeats.Visible = false;
			pnlStoreDetails.Visible = false;
			switch (step)
			{
				case 0:
					cmdNext.Enabled = chkConfirmCust.Checked;
					pnlCustDetails.Location = new Point(11, 7);
					pnlCustDetails.Visible = true;
					cmdBack.Enabled = false;
					return;
				case 1:
					pnlStoreDetails.Location = new Point(11, 7);
					pnlStoreDetails.Visible = true;
					cmdBack.Enabled = true;
					// Without seat redemption the store step is the last one, so Finish replaces
					// Next there.
					if (!licenseResponse.is_allow_seats)
					{
						cmdFinish.Enabled = true;
					}
					else
					{
						cmdNext.Enabled = true;
					}
					return;
				case 2:
					pnlRedeemSeats.Location = new Point(11, 7);
					pnlRedeemSeats.Visible = true;
					cmdBack.Enabled = true;
					cmdFinish.Enabled = true;
					return;
				// Any step outside 0 to 2 leaves only Cancel usable and no panel visible.
				default:
					break;
			}
		}
		/// <summary>
		/// Replaces the designer's English label text with resource strings; the colon is appended
		/// here, not in the resources.
		/// </summary>
		private void ApplyResourceText()
		{
			lblStoreDetails.Text = AppResources.LblEnterStoreDetails;
			lblStoreName.Text = AppResources.LblStoreName + ":";
			lblStoreAddress.Text = AppResources.LblAddress + ":";
			lblCityState.Text = AppResources.LblCityState + ":";
			lblZipCountry.Text = AppResources.LblZipCountry + ":";
			lblPhoneFax.Text = AppResources.LblPhoneFax + ":";
			lblEmailAddr.Text = AppResources.LblEmailAddress + ":";
			lblSelectTerminals.Text = AppResources.LblSelectTerminals;
			lblProduct.Text = AppResources.LblProduct + ":";
			lblSeats.Text = AppResources.LblAvailableToRedeem + ":";
			lblQtyToRedeem.Text = AppResources.LblQtyToRedeem + ":";
			lblSetMax.Text = AppResources.LblSetMax + ":";
		}
		/// <summary>
		/// Finish runs in order: seat checks, store detail checks and confirmation, database key
		/// setup, store detail save, server key request, then storing the returned key. Any early
		/// return leaves the form open for correction.
		/// </summary>
		private void cmdFinish_Click(object sender, System.EventArgs e)
		{
			bool databaseInitialized;
			StoreDetails storeDetails = new StoreDetails();
			// Read before validation so the comparison with licenseResponse.seats uses the box's
			// value; with 5 seats available, entering 7 shows ValSeats followed by 5 and stops.
			seatsToRedeem = System.Convert.ToInt32(txtSeats.Value);
			if (licenseResponse.is_allow_seats)
			{
				// NumericUpDown's Text can be empty when the user clears it even though Value
				// still holds a number, so both Text and Value are checked.
				if (string.IsNullOrEmpty(txtSeats.Text))
				{
					System.Windows.Forms.MessageBox.Show(AppResources.ValEnterSeats, AppResources.LblMeldadexLicensing);
					txtSeats.Focus();
					return;
				}
				if (txtSeats.Value <= decimal.Zero)
				{
					System.Windows.Forms.MessageBox.Show(AppResources.ValEnterSeats, AppResources.LblMeldadexLicensing);
					txtSeats.Focus();
					return;
				}
				if (seatsToRedeem > licenseResponse.seats)
				{
					System.Windows.Forms.MessageBox.Show(AppResources.ValSeats + " " + licenseResponse.seats.ToString(), AppResources.LblMeldadexLicensing);
					txtSeats.Focus();
					return;
				}
				bool isNumeric = System.Linq.Enumerable.All<char>(txtSeats.Text.Trim(), char.IsDigit);
				txtSeats.Value = System.Convert.ToInt32(txtSeats.Text);
				if (!isNumeric)
				{
					System.Windows.Forms.MessageBox.Show(AppResources.ValNumericTerminals, AppResources.LblMeldadexLicensing, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
					txtSeats.Focus();
					return;
				}
				DialogResult confirmSeats = System.Windows.Forms.MessageBox.Show(string.Format(AppResources.ValConfirmSeats, txtSeats.Value, txtAvaiSeats.Text), AppResources.LblMeldadexLicensing, System.Windows.Forms.MessageBoxButtons.YesNo);
				if (confirmSeats == System.Windows.Forms.DialogResult.No)
				{
					txtSeats.Focus();
					return;
				}
			}
			// Externally supplied store data is locked and needs no check; typed details must have
			// name, address and city and need an explicit Yes because they cannot be changed after
			// licensing.
			if (!storeData.isExtData)
			{
				bool detailsEntered = !string.IsNullOrEmpty(txtStoreName.Text.Trim()) && !string.IsNullOrEmpty(txtStoreAddr1.Text.Trim()) && !string.IsNullOrEmpty(txtCity.Text.Trim());
				if (!detailsEntered)
				{
					System.Windows.Forms.MessageBox.Show(AppResources.ValEnterStoreDetails, AppResources.LblMeldadexLicensing, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
					txtStoreName.Focus();
					return;
				}
				// The wording says Central in HQ mode and Store otherwise.
				string location = Global.ApplicationMode() == EnumApplicationMode.ApplicationModeHQ ? "Central" : "Store";
				string confirmMessage = "Please ensure the " + location + " details are correct.This can not be corrected after the " + location + " is licensed.\r\n Continue ?";
				if (System.Windows.Forms.MessageBox.Show(confirmMessage, AppResources.LblMeldadexLicensing, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) != System.Windows.Forms.DialogResult.Yes)
				{
					return;
				}
			}
			Cursor = System.Windows.Forms.Cursors.WaitCursor;
			databaseInitialized = false;
			using (SqlConnection connection = new SqlConnection(Global.ApplicationSession.Database.ConnectionString))
			{
				connection.Open();
				// An empty database key means the key tables are not set up yet; they are
				// initialised, the key is read again, and the flag later forces the external data
				// to be written.
				databaseKey = GenerateKey.DatabaseKey(connection);
				if (string.IsNullOrEmpty(databaseKey))
				{
					docDataKey.InitAppKeyDatabase();
					databaseKey = GenerateKey.DatabaseKey(connection);
					databaseInitialized = true;
				}
				// For subscription licences the query returns 1 when the user table exists; any
				// failure of the check is treated as a missing table so it gets created.
				if (Global.LicenseType == EnumLicenseType.Subscription)
				{
					string query = "";
					SqlCommand command = null;
					bool subscriptionTableExists = true;
					try
					{
						query = "select case when exists((select* from dbo.sysobjects where id = object_id('[dbo].[MELDADEX_Subscription]') AND type in (N'U'))) then 1 else 0 end";
						command = new SqlCommand(query, connection);
						int result = (int)command.ExecuteScalar();
						subscriptionTableExists = result == 1;
					}
					catch (System.Exception)
					{
						subscriptionTableExists = false;
					}
					if (!subscriptionTableExists)
					{
						docDataKey.InitSubScriptionDatabase();
					}
				}
				try
				{
					// Store details are written inside a transaction and committed before the
					// store key is generated from the same connection.
					SqlTransaction transaction = null;
					transaction = connection.BeginTransaction();
					storeDetails.name = txtStoreName.Text.Trim();
					storeDetails.address = txtStoreAddr1.Text.Trim();
					storeDetails.address2 = txtStoreAddr2.Text.Trim();
					storeDetails.city = txtCity.Text.Trim();
					storeDetails.state = txtState.Text.Trim();
					storeDetails.postal_code = txtZip.Text.Trim();
					storeDetails.phone = txtPhone.Text.Trim();
					storeDetails.fax = txtFax.Text.Trim();
					storeDetails.email = txtEmail.Text.Trim();
					storeDetails.country = txtCountry.Text.Trim();
					EnumApplicationMode? appMode = Global.AppMode;
					if (appMode == EnumApplicationMode.ApplicationModeStore)
					{
						Global.ApplicationSession.Command.InsertStoreDetails(transaction, storeDetails);
					}
					else
					{
						Global.ApplicationSession.Command.InsertHQStoreDetails(transaction, storeDetails);
					}
					if (Global.ApplicationMode() == EnumApplicationMode.ApplicationModeHQ)
					{
						Global.ApplicationSession.Command.InsertHQStoreDetails(transaction, storeDetails);
					}
					else
					{
						Global.ApplicationSession.Command.InsertStoreDetails(transaction, storeDetails);
					}
					transaction.Commit();
					storeKey = GenerateKey.StoreKey(connection);
					// A fresh request object replaces the saved details; only the keys, token and
					// seat count are set on it here.
					storeDetails = BuildRequest.StoreDetails();
					storeDetails.account_key = databaseKey;
					storeDetails.store_key = storeKey;
					storeDetails.token = licenseResponse.token;
					storeDetails.seats = System.Convert.ToInt32(txtSeats.Text.Trim());
					// A null reply closes the form with no message; a reply with a non-success
					// status shows the server's message and keeps the token in Global.Token.
					LicenseResponse keyResponse = Global.GenerateKey(storeDetails);
					if (keyResponse != null)
					{
						if (keyResponse.status == StatusCode.Success)
						{
							if (databaseInitialized || !storeData.isExtData)
							{
								GenerateKey.StoreExtData(connection);
							}
							if (Global.LicenseType == EnumLicenseType.Perpetual)
							{
								// Update returns the number of rows changed; 0 means no row exists
								// yet for this product, so a new row is inserted instead. The
								// subscription branch follows the same pattern.
								if (Global.ApplicationSession.Command.UpdateProductKey(connection, Global.ApplicationSession.ProductNumber, keyResponse.license_key, Global.ApplicationSession.ProductName, 1d, keyResponse.expiry_date) == 0)
								{
									Global.ApplicationSession.Command.InsertProductKey(connection, Global.ApplicationSession.ProductNumber, keyResponse.license_key, Global.ApplicationSession.ProductName, 1d, keyResponse.expiry_date, "NULL");
								}
							}
							else if (Global.LicenseType == EnumLicenseType.Subscription)
							{
								if (Global.ApplicationSession.Command.UpdateSubscriptionProductKey(connection, Global.ApplicationSession.ProductNumber, keyResponse.license_key, Global.ApplicationSession.ProductName, 1d, keyResponse.expiry_date) == 0)
								{
									Global.ApplicationSession.Command.InsertSubscriptionProductKey(connection, Global.ApplicationSession.ProductNumber, keyResponse.license_key, Global.ApplicationSession.ProductName, 1d, keyResponse.expiry_date, "NULL");
								}
							}
							Cursor = System.Windows.Forms.Cursors.Default;
							Global.ApplicationSession.ExpiryDate = System.Convert.ToDateTime(keyResponse.expiry_date);
							System.Windows.Forms.MessageBox.Show(AppResources.MsgRegisteredSuccessfully, AppResources.LblMeldadexLicensing, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
							Global.status = keyResponse.status;
							Global.LicenseType = EnumLicenseType.Perpetual;
							// Setting DialogResult on a form shown with ShowDialog closes it and
							// reports OK to the caller.
							DialogResult = System.Windows.Forms.DialogResult.OK;
						}
						else
						{
							Global.Token = licenseResponse.token;
							System.Windows.Forms.MessageBox.Show(keyResponse.message, AppResources.LblMeldadexLicensingServer, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
							Close();
						}
					}
					else
					{
						Close();
					}
				}
				catch (System.Net.WebException)
				{
					System.Windows.Forms.MessageBox.Show(AppResources.LblNotReachServer, AppResources.LblMeldadexLicensing, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
					Close();
				}
				catch (System.Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(ex.Message, AppResources.LblMeldadexLicensingServer, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				}
				finally
				{
					Cursor = System.Windows.Forms.Cursors.Default;
				}
			}
		}
		/// <summary>
		/// btnCancel has CausesValidation off, so an invalid email does not block closing.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		/// <summary>
		/// KeyPreview is on, so Escape closes the form whichever control has focus.
		/// </summary>
		private void frmCustomerRegDetails_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Escape)
			{
				Close();
			}
		}
		/// <summary>
		/// Ticking sets the quantity to every available seat and locks the box; unticking resets it
		/// to 0, which Finish then rejects until a positive number is chosen.
		/// </summary>
		private void chkSetMax_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkSetMax.Checked)
			{
				txtSeats.Enabled = false;
				txtSeats.Value = licenseResponse.seats;
			}
			else
			{
				txtSeats.Enabled = true;
				txtSeats.Value = decimal.Zero;
			}
		}
		/// <summary>
		/// Blocks typed decimal points and minus signs so the quantity stays a non-negative whole
		/// number.
		/// </summary>
		private void txtSeats_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == '.' || e.KeyChar == '-')
			{
				e.Handled = true;
			}
		}
		private void txtSeats_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Decimal)
			{
				e.Handled = true;
			}
		}
		/// <summary>
		/// An empty email is allowed; a non-matching one shows the warning from isValidEmail and
		/// returns focus to the box.
		/// </summary>
		private void txtEmail_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!string.IsNullOrEmpty(txtEmail.Text.Trim()))
			{
				if (!isValidEmail(txtEmail.Text.Trim()))
				{
					txtEmail.Focus();
				}
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Designer layout: the three panels start at different positions and are moved into view
		/// by ShowStep; Next, Back, Finish and Confirm get their click handlers in the constructor,
		/// not here.
		/// </summary>
		private void InitializeComponent()
		{
			btnCancel = new System.Windows.Forms.Button();
			lblTitle = new System.Windows.Forms.Label();
			lblIntro = new System.Windows.Forms.Label();
			lblCustName = new System.Windows.Forms.Label();
			lblCustAddr = new System.Windows.Forms.Label();
			lblCustCity = new System.Windows.Forms.Label();
			lblCustCountry = new System.Windows.Forms.Label();
			lblCustPostal = new System.Windows.Forms.Label();
			lblCustState = new System.Windows.Forms.Label();
			txtAvaiSeats = new System.Windows.Forms.TextBox();
			txtSeats = new System.Windows.Forms.NumericUpDown();
			lblSeats = new System.Windows.Forms.Label();
			txtEmail = new System.Windows.Forms.TextBox();
			txtFax = new System.Windows.Forms.TextBox();
			txtPhone = new System.Windows.Forms.TextBox();
			txtStoreAddr2 = new System.Windows.Forms.TextBox();
			txtStoreAddr1 = new System.Windows.Forms.TextBox();
			txtStoreName = new System.Windows.Forms.TextBox();
			txtCountry = new System.Windows.Forms.TextBox();
			txtZip = new System.Windows.Forms.TextBox();
			txtState = new System.Windows.Forms.TextBox();
			txtCity = new System.Windows.Forms.TextBox();
			lblEmailAddr = new System.Windows.Forms.Label();
			lblPhoneFax = new System.Windows.Forms.Label();
			lblZipCountry = new System.Windows.Forms.Label();
			lblCityState = new System.Windows.Forms.Label();
			lblStoreAddress = new System.Windows.Forms.Label();
			lblStoreName = new System.Windows.Forms.Label();
			pnlStoreDetails = new System.Windows.Forms.Panel();
			lblRequiredCity = new System.Windows.Forms.Label();
			lblRequiredAddress = new System.Windows.Forms.Label();
			lblRequiredName = new System.Windows.Forms.Label();
			lblStoreDetails = new System.Windows.Forms.Label();
			pnlCustDetails = new System.Windows.Forms.Panel();
			chkConfirmCust = new System.Windows.Forms.CheckBox();
			pnlRedeemSeats = new System.Windows.Forms.Panel();
			chkSetMax = new System.Windows.Forms.CheckBox();
			lblSetMax = new System.Windows.Forms.Label();
			txtProduct = new System.Windows.Forms.TextBox();
			lblProduct = new System.Windows.Forms.Label();
			lblSelectTerminals = new System.Windows.Forms.Label();
			lblQtyToRedeem = new System.Windows.Forms.Label();
			cmdFinish = new System.Windows.Forms.Button();
			cmdNext = new System.Windows.Forms.Button();
			cmdBack = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)txtSeats).BeginInit();
			pnlStoreDetails.SuspendLayout();
			pnlCustDetails.SuspendLayout();
			pnlRedeemSeats.SuspendLayout();
			SuspendLayout();
			btnCancel.CausesValidation = false;
			btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			btnCancel.Location = new System.Drawing.Point(390, 273);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(78, 30);
			btnCancel.TabIndex = 19;
			btnCancel.Text = "Cancel";
			btnCancel.Click += new System.EventHandler(btnCancel_Click);
			lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			lblTitle.Location = new System.Drawing.Point(3, 22);
			lblTitle.Name = "ultraLabel1";
			lblTitle.Size = new System.Drawing.Size(449, 23);
			lblTitle.TabIndex = 0;
			lblTitle.Text = "Customer Registration Details";
			lblTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			lblIntro.Location = new System.Drawing.Point(24, 65);
			lblIntro.Name = "ultraLabel2";
			lblIntro.Size = new System.Drawing.Size(428, 23);
			lblIntro.TabIndex = 1;
			lblIntro.Text = "This product will be registered to the following customer:";
			lblCustName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			lblCustName.Location = new System.Drawing.Point(64, 90);
			lblCustName.Name = "lblCustName";
			lblCustName.Size = new System.Drawing.Size(208, 23);
			lblCustName.TabIndex = 2;
			lblCustName.Text = "ultraLabel3";
			lblCustAddr.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			lblCustAddr.Location = new System.Drawing.Point(64, 109);
			lblCustAddr.Name = "lblCustAddr";
			lblCustAddr.Size = new System.Drawing.Size(208, 23);
			lblCustAddr.TabIndex = 5;
			lblCustAddr.Text = "ultraLabel3";
			lblCustCity.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			lblCustCity.Location = new System.Drawing.Point(64, 128);
			lblCustCity.Name = "lblCustCity";
			lblCustCity.Size = new System.Drawing.Size(208, 23);
			lblCustCity.TabIndex = 6;
			lblCustCity.Text = "ultraLabel3";
			lblCustCountry.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			lblCustCountry.Location = new System.Drawing.Point(64, 166);
			lblCustCountry.Name = "lblCustCountry";
			lblCustCountry.Size = new System.Drawing.Size(208, 23);
			lblCustCountry.TabIndex = 7;
			lblCustCountry.Text = "ultraLabel3";
			lblCustPostal.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			lblCustPostal.Location = new System.Drawing.Point(64, 184);
			lblCustPostal.Name = "lblCustPostal";
			lblCustPostal.Size = new System.Drawing.Size(208, 23);
			lblCustPostal.TabIndex = 8;
			lblCustPostal.Text = "ultraLabel3";
			lblCustState.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			lblCustState.Location = new System.Drawing.Point(64, 146);
			lblCustState.Name = "lblCustState";
			lblCustState.Size = new System.Drawing.Size(208, 23);
			lblCustState.TabIndex = 9;
			lblCustState.Text = "ultraLabel3";
			txtAvaiSeats.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			txtAvaiSeats.Location = new System.Drawing.Point(115, 106);
			txtAvaiSeats.Name = "txtAvaiSeats";
			txtAvaiSeats.ReadOnly = true;
			txtAvaiSeats.Size = new System.Drawing.Size(138, 22);
			txtAvaiSeats.TabIndex = 19;
			txtAvaiSeats.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			txtSeats.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			txtSeats.Location = new System.Drawing.Point(115, 141);
			txtSeats.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			txtSeats.Name = "txtSeats";
			txtSeats.Size = new System.Drawing.Size(135, 29);
			txtSeats.TabIndex = 18;
			txtSeats.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			txtSeats.KeyPress += new System.Windows.Forms.KeyPressEventHandler(txtSeats_KeyPress);
			lblSeats.AutoSize = true;
			lblSeats.Location = new System.Drawing.Point(6, 111);
			lblSeats.Name = "lblSeats";
			lblSeats.Size = new System.Drawing.Size(103, 13);
			lblSeats.TabIndex = 17;
			lblSeats.Text = "Available to redeem:";
			txtEmail.Location = new System.Drawing.Point(149, 219);
			txtEmail.MaxLength = 255;
			txtEmail.Name = "txtEmail";
			txtEmail.Size = new System.Drawing.Size(279, 20);
			txtEmail.TabIndex = 15;
			txtEmail.Validating += new System.ComponentModel.CancelEventHandler(txtEmail_Validating);
			txtFax.Location = new System.Drawing.Point(293, 195);
			txtFax.MaxLength = 14;
			txtFax.Name = "txtFax";
			txtFax.Size = new System.Drawing.Size(135, 20);
			txtFax.TabIndex = 13;
			txtPhone.Location = new System.Drawing.Point(149, 194);
			txtPhone.MaxLength = 14;
			txtPhone.Name = "txtPhone";
			txtPhone.Size = new System.Drawing.Size(138, 20);
			txtPhone.TabIndex = 12;
			txtStoreAddr2.Location = new System.Drawing.Point(149, 119);
			txtStoreAddr2.MaxLength = 30;
			txtStoreAddr2.Name = "txtStoreAddr2";
			txtStoreAddr2.Size = new System.Drawing.Size(279, 20);
			txtStoreAddr2.TabIndex = 4;
			txtStoreAddr1.Location = new System.Drawing.Point(149, 93);
			txtStoreAddr1.MaxLength = 30;
			txtStoreAddr1.Name = "txtStoreAddr1";
			txtStoreAddr1.Size = new System.Drawing.Size(279, 20);
			txtStoreAddr1.TabIndex = 3;
			txtStoreName.Location = new System.Drawing.Point(149, 67);
			txtStoreName.MaxLength = 30;
			txtStoreName.Name = "txtStoreName";
			txtStoreName.Size = new System.Drawing.Size(279, 20);
			txtStoreName.TabIndex = 1;
			txtCountry.Location = new System.Drawing.Point(293, 170);
			txtCountry.MaxLength = 15;
			txtCountry.Name = "txtCountry";
			txtCountry.Size = new System.Drawing.Size(135, 20);
			txtCountry.TabIndex = 10;
			txtZip.Location = new System.Drawing.Point(149, 169);
			txtZip.MaxLength = 14;
			txtZip.Name = "txtZip";
			txtZip.Size = new System.Drawing.Size(138, 20);
			txtZip.TabIndex = 9;
			txtState.Location = new System.Drawing.Point(293, 144);
			txtState.MaxLength = 25;
			txtState.Name = "txtState";
			txtState.Size = new System.Drawing.Size(135, 20);
			txtState.TabIndex = 7;
			txtCity.Location = new System.Drawing.Point(149, 144);
			txtCity.MaxLength = 25;
			txtCity.Name = "txtCity";
			txtCity.Size = new System.Drawing.Size(138, 20);
			txtCity.TabIndex = 6;
			lblEmailAddr.Location = new System.Drawing.Point(9, 217);
			lblEmailAddr.Name = "lblEmailAddr";
			lblEmailAddr.Size = new System.Drawing.Size(100, 23);
			lblEmailAddr.TabIndex = 14;
			lblEmailAddr.Text = "Email Address:";
			lblPhoneFax.Location = new System.Drawing.Point(9, 192);
			lblPhoneFax.Name = "lblPhoneFax";
			lblPhoneFax.Size = new System.Drawing.Size(100, 23);
			lblPhoneFax.TabIndex = 11;
			lblPhoneFax.Text = "Phone, Fax:";
			lblZipCountry.Location = new System.Drawing.Point(9, 167);
			lblZipCountry.Name = "lblZipCountry";
			lblZipCountry.Size = new System.Drawing.Size(100, 23);
			lblZipCountry.TabIndex = 8;
			lblZipCountry.Text = "Zip, Country:";
			lblCityState.Location = new System.Drawing.Point(9, 146);
			lblCityState.Name = "lblCityState";
			lblCityState.Size = new System.Drawing.Size(100, 23);
			lblCityState.TabIndex = 5;
			lblCityState.Text = "City, State:";
			lblStoreAddress.Location = new System.Drawing.Point(9, 91);
			lblStoreAddress.Name = "lblStoreAddress";
			lblStoreAddress.Size = new System.Drawing.Size(100, 23);
			lblStoreAddress.TabIndex = 2;
			lblStoreAddress.Text = "Address:";
			lblStoreName.Location = new System.Drawing.Point(9, 65);
			lblStoreName.Name = "lblStoreName";
			lblStoreName.Size = new System.Drawing.Size(100, 23);
			lblStoreName.TabIndex = 0;
			lblStoreName.Text = "Name:";
			pnlStoreDetails.BackColor = System.Drawing.SystemColors.Control;
			pnlStoreDetails.Controls.Add(lblRequiredCity);
			pnlStoreDetails.Controls.Add(lblRequiredAddress);
			pnlStoreDetails.Controls.Add(lblRequiredName);
			pnlStoreDetails.Controls.Add(lblStoreDetails);
			pnlStoreDetails.Controls.Add(txtStoreName);
			pnlStoreDetails.Controls.Add(lblStoreName);
			pnlStoreDetails.Controls.Add(lblStoreAddress);
			pnlStoreDetails.Controls.Add(txtEmail);
			pnlStoreDetails.Controls.Add(lblCityState);
			pnlStoreDetails.Controls.Add(txtFax);
			pnlStoreDetails.Controls.Add(lblZipCountry);
			pnlStoreDetails.Controls.Add(txtPhone);
			pnlStoreDetails.Controls.Add(lblPhoneFax);
			pnlStoreDetails.Controls.Add(txtStoreAddr2);
			pnlStoreDetails.Controls.Add(lblEmailAddr);
			pnlStoreDetails.Controls.Add(txtStoreAddr1);
			pnlStoreDetails.Controls.Add(txtCity);
			pnlStoreDetails.Controls.Add(txtState);
			pnlStoreDetails.Controls.Add(txtCountry);
			pnlStoreDetails.Controls.Add(txtZip);
			pnlStoreDetails.Location = new System.Drawing.Point(514, 8);
			pnlStoreDetails.Name = "pnlStoreDetails";
			pnlStoreDetails.Size = new System.Drawing.Size(455, 256);
			pnlStoreDetails.TabIndex = 20;
			lblRequiredCity.AutoSize = true;
			lblRequiredCity.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			lblRequiredCity.Location = new System.Drawing.Point(133, 146);
			lblRequiredCity.Name = "label7";
			lblRequiredCity.Size = new System.Drawing.Size(12, 15);
			lblRequiredCity.TabIndex = 19;
			lblRequiredCity.Text = "*";
			lblRequiredAddress.AutoSize = true;
			lblRequiredAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			lblRequiredAddress.Location = new System.Drawing.Point(133, 94);
			lblRequiredAddress.Name = "label6";
			lblRequiredAddress.Size = new System.Drawing.Size(12, 15);
			lblRequiredAddress.TabIndex = 18;
			lblRequiredAddress.Text = "*";
			lblRequiredName.AutoSize = true;
			lblRequiredName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			lblRequiredName.Location = new System.Drawing.Point(133, 70);
			lblRequiredName.Name = "label5";
			lblRequiredName.Size = new System.Drawing.Size(12, 15);
			lblRequiredName.TabIndex = 17;
			lblRequiredName.Text = "*";
			lblStoreDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			lblStoreDetails.Location = new System.Drawing.Point(9, 11);
			lblStoreDetails.Name = "lblStoreDetails";
			lblStoreDetails.Size = new System.Drawing.Size(419, 43);
			lblStoreDetails.TabIndex = 16;
			lblStoreDetails.Text = "Please enter/check the store details.  This can not be corrected after the store is licensed.";
			pnlCustDetails.Controls.Add(chkConfirmCust);
			pnlCustDetails.Controls.Add(lblTitle);
			pnlCustDetails.Controls.Add(lblCustState);
			pnlCustDetails.Controls.Add(lblCustCity);
			pnlCustDetails.Controls.Add(lblIntro);
			pnlCustDetails.Controls.Add(lblCustAddr);
			pnlCustDetails.Controls.Add(lblCustPostal);
			pnlCustDetails.Controls.Add(lblCustCountry);
			pnlCustDetails.Controls.Add(lblCustName);
			pnlCustDetails.Location = new System.Drawing.Point(11, 7);
			pnlCustDetails.Name = "pnlCustDetails";
			pnlCustDetails.Size = new System.Drawing.Size(455, 257);
			pnlCustDetails.TabIndex = 21;
			chkConfirmCust.AutoSize = true;
			chkConfirmCust.Location = new System.Drawing.Point(27, 228);
			chkConfirmCust.Name = "chkConfirmCust";
			chkConfirmCust.Size = new System.Drawing.Size(61, 17);
			chkConfirmCust.TabIndex = 10;
			chkConfirmCust.Text = "Confirm";
			chkConfirmCust.UseVisualStyleBackColor = true;
			pnlRedeemSeats.Controls.Add(chkSetMax);
			pnlRedeemSeats.Controls.Add(lblSetMax);
			pnlRedeemSeats.Controls.Add(txtProduct);
			pnlRedeemSeats.Controls.Add(lblProduct);
			pnlRedeemSeats.Controls.Add(lblSelectTerminals);
			pnlRedeemSeats.Controls.Add(lblQtyToRedeem);
			pnlRedeemSeats.Controls.Add(txtAvaiSeats);
			pnlRedeemSeats.Controls.Add(txtSeats);
			pnlRedeemSeats.Controls.Add(lblSeats);
			pnlRedeemSeats.Location = new System.Drawing.Point(13, 318);
			pnlRedeemSeats.Name = "pnlRedeemSeats";
			pnlRedeemSeats.Size = new System.Drawing.Size(455, 257);
			pnlRedeemSeats.TabIndex = 22;
			chkSetMax.AutoSize = true;
			chkSetMax.Location = new System.Drawing.Point(118, 190);
			chkSetMax.Name = "chkSetMax";
			chkSetMax.Size = new System.Drawing.Size(15, 14);
			chkSetMax.TabIndex = 26;
			chkSetMax.UseVisualStyleBackColor = true;
			chkSetMax.CheckedChanged += new System.EventHandler(chkSetMax_CheckedChanged);
			lblSetMax.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			lblSetMax.Location = new System.Drawing.Point(6, 190);
			lblSetMax.Name = "lblSetMax";
			lblSetMax.Size = new System.Drawing.Size(115, 28);
			lblSetMax.TabIndex = 25;
			lblSetMax.Text = "Set Maximum:";
			txtProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			txtProduct.Location = new System.Drawing.Point(115, 51);
			txtProduct.Multiline = true;
			txtProduct.Name = "txtProduct";
			txtProduct.ReadOnly = true;
			txtProduct.Size = new System.Drawing.Size(322, 41);
			txtProduct.TabIndex = 24;
			lblProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			lblProduct.Location = new System.Drawing.Point(6, 51);
			lblProduct.Name = "lblProduct";
			lblProduct.Size = new System.Drawing.Size(99, 28);
			lblProduct.TabIndex = 22;
			lblProduct.Text = "Product";
			lblSelectTerminals.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			lblSelectTerminals.Location = new System.Drawing.Point(49, 16);
			lblSelectTerminals.Name = "lblSelectTerminals";
			lblSelectTerminals.Size = new System.Drawing.Size(364, 40);
			lblSelectTerminals.TabIndex = 21;
			lblSelectTerminals.Text = "Please select how many Seats to redeem.";
			lblQtyToRedeem.AutoSize = true;
			lblQtyToRedeem.Location = new System.Drawing.Point(6, 151);
			lblQtyToRedeem.Name = "lblQtyToRedeem";
			lblQtyToRedeem.Size = new System.Drawing.Size(99, 13);
			lblQtyToRedeem.TabIndex = 20;
			lblQtyToRedeem.Text = "Quantity to redeem:";
			cmdFinish.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			cmdFinish.Location = new System.Drawing.Point(303, 273);
			cmdFinish.Name = "cmdFinish";
			cmdFinish.Size = new System.Drawing.Size(81, 30);
			cmdFinish.TabIndex = 23;
			cmdFinish.Text = "Finish";
			cmdNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			cmdNext.Location = new System.Drawing.Point(216, 273);
			cmdNext.Name = "cmdNext";
			cmdNext.Size = new System.Drawing.Size(81, 30);
			cmdNext.TabIndex = 24;
			cmdNext.Text = "Next";
			cmdBack.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			cmdBack.Location = new System.Drawing.Point(129, 273);
			cmdBack.Name = "cmdBack";
			cmdBack.Size = new System.Drawing.Size(81, 30);
			cmdBack.TabIndex = 25;
			cmdBack.Text = "Back";
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(1079, 588);
			Controls.Add(cmdBack);
			Controls.Add(cmdNext);
			Controls.Add(cmdFinish);
			Controls.Add(pnlRedeemSeats);
			Controls.Add(pnlCustDetails);
			Controls.Add(pnlStoreDetails);
			Controls.Add(btnCancel);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			KeyPreview = true;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmCustomerRegDetails";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			Text = "frmCustomerRegDetails";
			KeyDown += new System.Windows.Forms.KeyEventHandler(frmCustomerRegDetails_KeyDown);
			((System.ComponentModel.ISupportInitialize)txtSeats).EndInit();
			pnlStoreDetails.ResumeLayout(false);
			pnlStoreDetails.PerformLayout();
			pnlCustDetails.ResumeLayout(false);
			pnlCustDetails.PerformLayout();
			pnlRedeemSeats.ResumeLayout(false);
			pnlRedeemSeats.PerformLayout();
			ResumeLayout(false);
		}
	}
}
