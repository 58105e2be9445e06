/*
 * Builds the main MDI window of a license management tool and runs its startup checks. Initialize
 * creates the ribbon, the dock areas and the status bar. The form's Shown event then starts
 * PopulateUi, which checks the configured database, internet access, the stored keys, an OTP login
 * and the customer's tokens, and then opens two grid views. Menu, tree and ribbon clicks all go
 * through OpenView, which turns a key string into a DataSourceKind and opens a GridForm child or
 * selects the one already open. Static helpers validate stored keys per product number, request
 * licenses again from the server, store them, and unlink terminals of expired licenses, sharing
 * state through Global.
 */
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.ViewModels.Config;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Dapper;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Newtonsoft.Json;
using CYVANO.MultiLicensingManager.Common;
using CYVANO.MultiLicensingManager.Forms;
using CYVANO.MultiLicensingManager.Interfaces;
using CYVANO.MultiLicensingManager.Properties;
using CYVANO.MultiLicensingManager.UiControllers;
using CYVANO.MultiLicensingManager.ViewModels;
using CYVANO.MultiLicensingManager.WinBase;
using MELDADEX.ProdLicense.Rules;
using Infragistics.Win.UltraWinTree;
using CYVANO.MultiLicensingManager.Interfaces.MultiLicense;
using CYVANO.MultiLicensingManager.Models.License;
using Global = MELDADEX.ProdLicense.Rules.Global;
using CYVANO.MultiLicensingManager.Models.Item;
using Infragistics.Shared;
using ColumnStyle = System.Windows.Forms.ColumnStyle;
using Newtonsoft.Json.Linq;
using System.Text;
using System.Web.Script.Serialization;
using System.Configuration.Install;

namespace CYVANO.MultiLicensingManager.ViewManagers
{
    /// <summary>
    /// Call Initialize once with the form before the form is shown. Nothing else attaches the Shown
    /// handler that starts PopulateUi, so without Initialize the window comes up empty and none of
    /// the startup checks run.
    /// </summary>
    public class MainFormViewManager : IViewManager<MainForm>
    {
        #region ConstantValues
        //ConstValue =  '30425'
        public const int MELDADEXStoreManagerProduct = 30425;
        //ConstValue =  '30426'
        public const int RMHPOSProduct = 30426;
        //ConstValue =  '30427'
        public const int RMHiPOSProduct = 30427;

        //ConstValue =  '30431'
        public const int MELDADEXPerDeviceProduct = 30431;

        //ConstValue =  '30430'
        public const int MELDADEXPaymentProduct = 30430;

        //ConstValue =  '30432'
        public const int MELDADEXArchiveProduct = 30432;

        //ConstValue =  '30433'
        public const int MELDADEXPaymentProductGiftCard = 30433;

        //ConstValue =  '30434'
        public const int MELDADEXPaymentProductWallet = 30434;

        //ConstValue =  '30435'
        public const int MELDADEXPaymentProductACH = 30435;

        //ConstValue =  '30436'
        public const int MELDADEXPaymentProductFinancing = 30436;

        //ConstValue =  '30437'
        public const int MELDADEXPaymentProductCrypto = 30437;

        //ConstValue =  '30438'
        public const int MELDADEXTaxBridgeStoreProduct = 30438;

        #endregion


        /// <summary>
        /// Used only at the start of PopulateUi, to run the asynchronous database upgrade before
        /// any table in the database is probed.
        /// </summary>
        private readonly MainFormUiController _controller;

        /// <summary>
        /// Configured by InitializeLeftMenu, which only sets properties on it, so an instance must
        /// be assigned to this field before that method runs.
        /// </summary>
        private UltraExplorerBar _leftMenuExplorerBar;
        /// <summary>
        /// Owns every ribbon and application-menu tool. All four dock areas point at it, and its
        /// ToolClick event feeds OnToolBarToolClick, which dispatches on the tool key.
        /// </summary>
        private UltraToolbarsManager _toolbarsManager;
        /// <summary>
        /// CreateComponents creates the four dock areas and DefineFormParameters adds them to the
        /// form. CreateComponents must therefore run first, or null controls would be added to
        /// form.Controls.
        /// </summary>
        public UltraToolbarsDockArea _toolbarsDockLeft;
        public UltraToolbarsDockArea _toolbarsDockRight;
        public UltraToolbarsDockArea _toolbarsDockTop;
        public UltraToolbarsDockArea _toolbarsDockBottom;
        /// <summary>
        /// InitializeLeftMenu sets this splitter's RestoreExtent to 218, the same as the explorer
        /// bar width, so the two widths should be changed together.
        /// </summary>
        private UltraSplitter _verticalSplitter;
        /// <summary>
        /// Initialize sets this field and DefineFormParameters sets it again. It is the MDI parent
        /// for GridForm children and the owner of the help window. PopulateUi also uses it to set
        /// the title after login.
        /// </summary>
        private MainForm _form;
        /// <summary>
        /// Shows the MDI children as tabs. InitializeComponents turns off horizontal and vertical
        /// tab groups, so every child stays in one tab strip.
        /// </summary>
        private UltraTabbedMdiManager _ultraTMdM;
        /// <summary>
        /// Code reads the panels by key: RW, PG, FL, VER, DB and DT, as set in InitializeStatusBar.
        /// Renaming a key there breaks the lookups in PopulateUi and F_NotifyParentEvent, which
        /// index Panels by these strings.
        /// </summary>
        public UltraStatusBar _ultraSB;
        /// <summary>
        /// Built in InitializeComponents with the caption "&amp;To:"; the ampersand makes T its
        /// keyboard mnemonic.
        /// </summary>
        private UltraLabel ultraLabel15;

        #region License
        /// <summary>
        /// IntializeTabControl builds this control with two tabs keyed AllLic and ExpiredLic, plus
        /// the shared page and two page controls below.
        /// </summary>
        private UltraTabControl ultraTabControl1;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl1;
        private UltraTabPageControl ultraTabPageControl2;
        /// <summary>
        /// Query service used to fetch the license model in CheckAllTokens, passed to the OTP login
        /// form, and asked for session state in IsSessionvalidate.
        /// </summary>
        private readonly IMultiLicenseQueries _MultiLicenseQueries;



        #endregion
        /// <summary>
        /// Supplies the connection string that PopulateUi shows in the status bar and checks
        /// against the configured database. The static helpers use
        /// Global.ApplicationSession.Database.ConnectionString instead.
        /// </summary>
        private IConnectionStringFactory _csf;
        /// <summary>
        /// Holds the result of the store details dialog, which PopulateUi shows only when no
        /// license key was found in the database.
        /// </summary>
        private DialogResult _dialogResult;

        /// <summary>
        /// Signature of GridForm.NotifyParentEvent. OpenGrid subscribes F_NotifyParentEvent through
        /// it, so a grid can make the status bar store text refresh.
        /// </summary>
        public delegate void NotifyParentDelegate();
        public delegate void NotifyParentCustDelegate();
        #region MultiLicense
        //RES Application Title
        private const String strAppTitle = "Multi License Module";

        #endregion

        /// <summary>
        /// Only stores the three dependencies. No control exists until Initialize runs, so nothing
        /// here touches the UI.
        /// </summary>
        public MainFormViewManager(MainFormUiController controller, IConnectionStringFactory csf, IMultiLicenseQueries _IMultiLicenseQueries)
        {
            _controller = controller;

            _MultiLicenseQueries = _IMultiLicenseQueries;
            _csf = csf;
        }
        /// <summary>
        /// The order matters. Components are created first, then added to the form together with
        /// the Shown handler, then configured between the managers' BeginInit and EndInit.
        /// </summary>
        public void Initialize(MainForm form, System.ComponentModel.IContainer container)
        {

            _form = form;
            CreateComponents(form, container);
            DefineFormParameters(form);
            InitializeComponents(form);

        }


        /// <summary>
        /// Runs from the form's first Shown event, so the window is already visible while the
        /// checks and dialogs run. Each failed check calls Application.Exit and returns. Later
        /// steps read flags in Global set by earlier ones (IsLicenceNotFound, OTP, CustomerNo), so
        /// keep the steps in this order.
        /// </summary>
        private async void PopulateUi()
        {
            await _controller.ExecuteUpgradeDatabaseAsync();
            _toolbarsDockBottom.Name = "DB";

            _toolbarsDockBottom.Text = "Database";
            // Parsed only for the DB panel text. For example, Data Source SRV1 and Initial Catalog
            // Central give "DB: (SRV1)Central".
            var csb = new SqlConnectionStringBuilder(_csf.GetConnectionString());
            // GetStoreDetails opens its own connection with the session connection string. The
            // text is read again after the login dialogs, because they can change store data.
            _ultraSB.Panels["RW"].Text = GetStoreDetails();
            _ultraSB.Panels["RW"].Width = 700;
            _ultraSB.Panels["RW"].Appearance.FontData.Bold = DefaultableBoolean.True;
            _ultraSB.Panels["PG"].Text = string.Format("");
            _ultraSB.Panels["FL"].Text = string.Format("");
            // Shows "V : ", then the four-part version of the executing assembly, then the suffix
            // GA.
            _ultraSB.Panels["VER"].Text = "V : " + Assembly.GetExecutingAssembly().GetName().Version + " " + "GA";
            _ultraSB.Panels["VER"].Width = 130;
            _ultraSB.Panels["DB"].Text = string.Format("DB: ({0}){1}", csb.DataSource, csb.InitialCatalog);
            _ultraSB.Panels["DB"].Width = 400;
            _ultraSB.Panels["DT"].Text = string.Format("");
            // Reset here; the key table probe below sets it back to true when no table or no
            // product key is found.
            MELDADEX.ProdLicense.Rules.Global.IsLicenceNotFound = false;
            string errMsg = string.Empty;
            // Returns "0", "1" or "2". For "1" the method has already shown its own warning, so
            // only the follow-up happens here.
            errMsg = CheckIfRMSMPSSameDatabase(_csf.GetConnectionString());
            // The database does not match: the database configuration editor opens, then the
            // application exits, because the new settings only take effect after a restart.
            if (errMsg == "1")
            {
                ConfigurationManagement.configParam = rrConnectConfigureParam.Configure;
                ConfigurationManagement.EditMLM(null, rrappConfigurationType.Database);
                MessageBox.Show(string.Format("The application is closing to take effect.Please start the application to continue."), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
                return;
            }
            else if (errMsg == "2")
            {
                // An empty configured database name gives "2": the user is warned and the
                // application exits, since nothing after this point can run without that database.
                MessageBox.Show(string.Format("The MELDADEX Central database not found.{0}Please correct this and try again", System.Environment.NewLine), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Application.Exit();
                return;
            }
            // With no internet connection the application exits; this method shows no message of
            // its own first.
            if (!MELDADEX.ProdLicense.Rules.Global.IsInternetConnected(""))
            {
                Application.Exit();
                return;
            }


            // Any one of four key tables counts as present, checked in the order below and
            // stopping at the first hit. The product key is read only when one of them exists.
            bool isAppKeyTablePresent = false;
            MELDADEX.ProdLicense.Rules.Global.IsDiagnosticsPerform = false;
            string AccountKey = "";
            using (SqlConnection mCon = new SqlConnection(_csf.GetConnectionString()))
            {

                mCon.Open();
                // License_Backup only switches on the diagnostics flag. It does not count as a key
                // table and does not change isAppKeyTablePresent.
                if (Global.ApplicationSession.Command.CheckTable(mCon, "License_Backup"))
                {
                    MELDADEX.ProdLicense.Rules.Global.IsDiagnosticsPerform = true;
                }
                if (Global.ApplicationSession.Command.CheckTable(mCon, "RR_AppKey"))
                {
                    isAppKeyTablePresent = true;
                }
                else if (Global.ApplicationSession.Command.CheckTable(mCon, "MLM_AppKey"))
                {
                    isAppKeyTablePresent = true;
                }
                else if (Global.ApplicationSession.Command.CheckTable(mCon, "MLM_Subscription"))
                {
                    isAppKeyTablePresent = true;
                }
                else if (Global.ApplicationSession.Command.CheckTable(mCon, "MELDADEX_Subscription"))
                {
                    isAppKeyTablePresent = true;
                }
                else
                {
                    isAppKeyTablePresent = false;
                }
                if (isAppKeyTablePresent)
                {
                    AccountKey = Global.GetProductKey(mCon);
                }

                // A missing key table or an empty key marks the license as not found. That skips
                // the maintenance block below and forces the store details dialog after login.
                if (!isAppKeyTablePresent || string.IsNullOrEmpty(AccountKey))
                {
                    MELDADEX.ProdLicense.Rules.Global.IsLicenceNotFound = true;
                }
                // Maintenance runs in order, synchronously on the UI thread. Stored keys are
                // cleaned up, invalid keys may be reset after a prompt, the month-end renewal
                // check runs, and terminals of expired licenses are unlinked.
                if (!MELDADEX.ProdLicense.Rules.Global.IsLicenceNotFound)
                {
                    Global.CheckRRRMSProductKeyPresentInDBAndDelete(mCon);

                    checkLicensevalid();
                    PerformTask();
                    AutoReleaseStores();
                }

                // The OTP login runs on every start, whether a license was found or not, and
                // Cancel exits. The form is given the customer number from Global and the
                // connection that is still open.
                using (CYVANO.MultiLicensingManager.Forms.FrmLoginUsingOTP frmotp = new FrmLoginUsingOTP(MELDADEX.ProdLicense.Rules.Global.CustomerNo, "", _MultiLicenseQueries, mCon))
                {
                    if (frmotp.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    {
                        Application.Exit();
                        return;
                    }
                    // The OTP goes into Global because CheckAllTokens may send it, with the
                    // customer number and email, to look up the license.
                    Global.OTP = frmotp.OTP;
                    _form.Text = "Multi License Module" + "-" + Global.CustomerNo.ToString() + "-" + Global.CustomerName;
                }

                // When no license was found, the store details dialog must succeed. OK with
                // IsValidate false exits, Cancel exits, and any other result lets startup
                // continue.
                if (MELDADEX.ProdLicense.Rules.Global.IsLicenceNotFound)
                {
                    frmStoreDetails frmsd = new frmStoreDetails(true);
                    _dialogResult = frmsd.ShowDialog();
                    if (_dialogResult == DialogResult.OK)
                    {
                        if (!frmsd.IsValidate)
                        {
                            Application.Exit();
                            return;
                        }
                    }
                    else if (_dialogResult == DialogResult.Cancel)
                    {
                        Application.Exit();
                        return;
                    }
                }

                // Read again inside the same connection scope, after the dialogs that may have
                // registered or changed the store.
                _ultraSB.Panels["RW"].Text = GetStoreDetails();
            }

            // Set before the grid views open below, so they start with their layout restored.
            Global.IsRestoreGridLayout = true;
            // Both views open only when the customer has at least one token whose store type is
            // Store. MultiLicensing opens last, so it becomes the active MDI child.
            if (await CheckAllTokens())
            {

                OpenView("ExpiredMultiLicensing");
                OpenView("MultiLicensing");
            }
            else
            {
                Application.Exit();
            }


        }

        /// <summary>
        /// Returns false when there is no internet, no license model, or no Store token. A warning
        /// is shown only in the two token cases; the other failures return silently.
        /// </summary>
        public async Task<bool> CheckAllTokens()
        {
            if (!MELDADEX.ProdLicense.Rules.Global.IsInternetConnected(""))
            {

                return false;
            }
            DataSet objds = new DataSet();
            MultiLicenseModel _MultiLicenseModel = new MultiLicenseModel();
            // Only the first stored key is used, even when the query returns several.
            var RR_AppKeysList = await _MultiLicenseQueries.GetLicenseKeyAsync(0);
            if (RR_AppKeysList.Count() > 0)
            {
                // With a stored code, the license is looked up by code, customer and distributor.
                // Without one, the lookup by customer, OTP and registered email runs only when no
                // license was found locally. Otherwise the newly built model is kept and goes on
                // to the token checks.
                if (!string.IsNullOrEmpty(RR_AppKeysList.FirstOrDefault().Code))
                {
                    _MultiLicenseModel = await _MultiLicenseQueries.GetMultiicenseLicenseAsync(RR_AppKeysList.FirstOrDefault().Code, MELDADEX.ProdLicense.Rules.Global.CustomerNo, MELDADEX.ProdLicense.Rules.Global.DistributorNo);
                }
                else if (Global.IsLicenceNotFound)
                {
                    _MultiLicenseModel = await _MultiLicenseQueries.GetMultiicenseLicenseBycustomerNoAsync(MELDADEX.ProdLicense.Rules.Global.CustomerNo, MELDADEX.ProdLicense.Rules.Global.OTP, Global.RegisteredEmail);
                }
            }
            else
            {
                // No stored keys: the license is looked up by customer and OTP when no license was
                // found locally, or when both customer number and OTP are set. Otherwise the newly
                // built model is kept.
                if (Global.IsLicenceNotFound || (!string.IsNullOrEmpty(Global.CustomerNo) && !string.IsNullOrEmpty(Global.OTP)))
                {
                    _MultiLicenseModel = await _MultiLicenseQueries.GetMultiicenseLicenseBycustomerNoAsync(MELDADEX.ProdLicense.Rules.Global.CustomerNo, MELDADEX.ProdLicense.Rules.Global.OTP, MELDADEX.ProdLicense.Rules.Global.RegisteredEmail);
                }

            }
            // A null model from either query returns false with no message.
            if (_MultiLicenseModel != null)
            {
                if (_MultiLicenseModel.GroupTokens != null)
                {
                    // Only entries whose Storetype is exactly "Store" count. A customer with
                    // tokens of other store types only still gets the warning and false.
                    if (_MultiLicenseModel.GroupTokens.Where(x => x.Storetype == "Store").Count() == 0)
                    {

                        MessageBox.Show(string.Format("None of MELDADEX tokens are present against this customer.{0}Please contact reseller or place of purchased.", Environment.NewLine), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }
                else
                {
                    MessageBox.Show(string.Format("None of MELDADEX tokens are present against this customer.{0}Please contact reseller or place of purchased.", Environment.NewLine), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                return true;
            }
            return false;

        }
        /// <summary>
        /// To validate the database in MSM and Offline should be same.
        /// </summary>
        /// <param name="rmsOffline"></param>
        /// <returns>0 - if correct database
        ///          1 - if wrong database
        ///          2 - if the configured database name is missing </returns>
        public static string CheckIfRMSMPSSameDatabase(string rmsOffline)
        {

            // The configured database entry comes from the application configuration. An empty
            // name returns "2" before the connection string is looked at.
            rrappConfiguration cfg = (rrappConfiguration)ConfigurationManagement.Read(null, rrappConfigurationType.Database);

            if (String.IsNullOrEmpty(cfg.Database.Name))
            {
                return "2";
            }

            // Splits on ';' and then on '=' and keeps only the values of the keys spelled exactly
            // "Initial Catalog" and "Data Source". A key that is absent leaves its value empty, so
            // the comparison below fails. Example: "Data Source=SRV1;Initial Catalog=Central"
            // gives server SRV1 and catalog Central.
            string[] myData = rmsOffline.Split(';');
            string myServer = "";
            string myData1 = "";
            foreach (var s in myData)
            {
                string[] mydb = s.Split('=');
                if (mydb[0] == "Initial Catalog")
                {
                    myData1 = mydb[1];
                }
                if (mydb[0] == "Data Source")
                {
                    myServer = mydb[1];
                }

            }
            // When the catalog value holds either quote character, double quotes are removed
            // before the comparison.
            if (myData1.Contains("'") || myData1.Contains("\""))
            {
                myData1 = Regex.Replace(myData1, "\"", "");
            }
            // Server and catalog are both compared after ToUpper, so SRV1/Central matches a
            // configuration of srv1/CENTRAL and the method returns "0".
            if ((cfg.Database.Server.ToUpper() == myServer.ToUpper() && cfg.Database.Name.ToUpper() == myData1.ToUpper()))
            {
                return "0";//same
            }
            else
            {
                MessageBox.Show(string.Format("MLM and MELDADEX are not pointing to the same database{0}Please correct this and try again", System.Environment.NewLine), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return "1";//not same
            }

        }
        /// <summary>
        /// Loops on the license for MELDADEXStoreManagerProduct until it counts as valid or the
        /// loop is told to stop. An invalid license sets breakLoop and returns false. A valid
        /// license with no expiry, or with 30 days or more left, returns true. With fewer than 30
        /// days left the register dialog is shown: at 10 days left true is still returned. When
        /// already expired, a dialog result of true reads the license again and false returns
        /// false. TimeSpan.Days truncates, so half a day past expiry gives 0 and still counts as
        /// valid.
        /// </summary>
        private static bool CheckLicense(string ConnectionString)
        {

            if (string.IsNullOrEmpty(ConnectionString))
            {
                // A blank connection string shows the resource message and returns false, without
                // reading any license.
                MessageBox.Show(global::CYVANO.MultiLicensingManager.Properties.Resource1.MSG_BLANK_DATABASE_ERROR, Application.ProductName);
                return false;
            }
            bool isLicenseValid = false;
            bool breakLoop = true;
            LicenseDescriptor license;
            do
            {
                bool breakAll = false;
                license = LicenseManager.GetLicense(ConnectionString, MELDADEXStoreManagerProduct);
                if (!license.Valid)
                {
                    breakAll = false;
                    breakLoop = !breakAll;
                }
                else
                {
                    isLicenseValid = true;
                    breakLoop = false;
                    if (license.ExpireDate.HasValue)
                    {
                        TimeSpan timeDiff = license.ExpireDate.Value - DateTime.Now;
                        if (timeDiff.Days < 30)
                        {
                            isLicenseValid = timeDiff.Days >= 0;
                            breakAll = Global.OpenRegisterLicense(0, 0, "", true);
                            breakLoop = !isLicenseValid && !breakAll; // not isLicenseValid and not breakAll
                        }
                    }
                }
            } while (!isLicenseValid && !breakLoop);
            if (breakLoop)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Passes the connection string and two zero arguments directly to Global.AutoMigration;
        /// this method adds no logic of its own.
        /// </summary>
        private static void AutoMigrateTerminalLinking(string ConnectionString)
        {
            MELDADEX.ProdLicense.Rules.Global.AutoMigration(ConnectionString, 0, 0);
        }
        /// <summary>
        /// Builds the status text "Store-" plus the store id, followed by name, street, address,
        /// city, code, state and country, each separated by two spaces. A null store record from
        /// GetDetailsForStoreKey throws NullReferenceException to the caller.
        /// </summary>
        private string GetStoreDetails()
        {
            DatStore objDatStore = null;
            string storedetail = string.Empty;
            using (var mCon = new SqlConnection(Global.ApplicationSession.Database.ConnectionString))
            {
                mCon.Open();
                objDatStore = docDataKey.GetDetailsForStoreKey(mCon, true);
                int storeid = 0;
                storeid = Global.ApplicationSession.Command.GetstoreID(mCon);
                storedetail = "Store" + "-" + storeid.ToString() + "  " + objDatStore.Name + "  " + objDatStore.Street + "  " + objDatStore.Address + "  " + objDatStore.City + "  " + objDatStore.Code + "  " + objDatStore.State + "  " + objDatStore.Country;
            }
            return storedetail;
        }


        #region nonStaticFunctions
        /// <summary>
        /// Creates a new GridForm as an MDI child. OpenView has already checked that no child with
        /// the same kind and subtype is open, so this always adds a new window.
        /// </summary>
        private void OpenGrid(DataSourceKind dsk, string dataSourceKindSubType = null)
        {
            var grid = new GridForm(dsk, dataSourceKindSubType) { MdiParent = _form };
            // Subscribed before Show, so a grid can ask the main form to refresh the store text in
            // the status bar from its first moment.
            grid.NotifyParentEvent += new NotifyParentDelegate(F_NotifyParentEvent);
            // Show on a disposed form would throw ObjectDisposedException, so a form that is
            // already disposed is simply not shown.
            if (!grid.IsDisposed)
                grid.Show();
        }


        /// <summary>
        /// Sets the store text again and reasserts the width of 700 used in PopulateUi, because the
        /// panel width is set by code and not by the text.
        /// </summary>
        public void F_NotifyParentEvent()
        {
            _ultraSB.Panels["RW"].Text = GetStoreDetails();
            _ultraSB.Panels["RW"].Width = 700;
        }



        /// <summary>
        /// Only options whose UiType is List fill the group. Any other type returns without
        /// changing the group.
        /// </summary>
        private void PopulateList(ConfigOption opt, UltraExplorerBarGroup parent)
        {
            if (opt.UiType != UiType.List)
            {
                return;
            }

            parent.Settings.Style = GroupStyle.SmallImagesWithText;

            if (opt.Items != null)
            {
                foreach (var item in opt.Items)
                {
                    // The item key is the group text, a colon and the item name, so two items with
                    // the same name in one group get the same key.
                    var newItem = new UltraExplorerBarItem(parent.Text + ":" + item.Name);
                    // A name such as "Sales::Report" shows only "Sales". The full name, or Key
                    // when set, stays in Tag, and OpenView later splits it into subtype Sales and
                    // kind Report.
                    string[] tokens = item.Name.Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries);
                    if (tokens.Length > 1)
                    {
                        newItem.Text = tokens[0];
                    }
                    else
                    {
                        newItem.Text = item.Name;
                    }
                    if (!string.IsNullOrEmpty(item.Key))
                        newItem.Tag = item.Key;
                    else
                        newItem.Tag = item.Name;
                    newItem.Settings.HotTrackStyle = ItemHotTrackStyle.Underline;
                    newItem.Settings.Enabled = DefaultableBoolean.True;
                    if (item.Icon != null)
                    {
                        // Icons are looked up by name in Resource1 for its culture.
                        // ResourceManager.GetObject returns null for an unknown name, which leaves
                        // the item without an image.
                        object icon = Resource1.ResourceManager.GetObject(item.Icon, Resource1.Culture);
                        newItem.Settings.AppearancesSmall.Appearance.Image = icon;
                    }
                    // A separator wins over a label: the label is added only when there is no
                    // separator. Either one goes into the group just before the item.
                    if (item.PrefixSeparator)
                    {
                        var separator = new UltraExplorerBarItem();
                        separator.Settings.Style = ItemStyle.Separator;
                        parent.Items.Add(separator);
                    }
                    else if (!string.IsNullOrWhiteSpace(item.PrefixLabel))
                    {
                        var prefix = new UltraExplorerBarItem();
                        prefix.Settings.Style = ItemStyle.Group;
                        prefix.Text = item.PrefixLabel;
                        parent.Items.Add(prefix);
                    }
                    parent.Items.Add(newItem);
                }
            }
        }



        /// <summary>
        /// Hosts an UltraTree inside the explorer bar group. The tree's Tag holds the option's
        /// UiType, which OnTreeClick reads to send report trees to OpenActiveReports and all other
        /// trees to OpenView.
        /// </summary>
        private void PopulateTree(ConfigOption opt, UltraExplorerBarGroup parent)
        {
            parent.Settings.Style = GroupStyle.ControlContainer;
            var tree = new UltraTree() { Tag = opt.UiType, ShowRootLines = false, ShowLines = false, FullRowSelect = true, Override = { NodeSpacingBefore = 4 }, BorderStyle = UIElementBorderStyle.None, Dock = DockStyle.Fill, Cursor = Cursors.Hand };
            var treeOverride = tree.Override;

            treeOverride.HotTracking = DefaultableBoolean.True;
            treeOverride.BorderStyleNode = UIElementBorderStyle.Solid;

            treeOverride.NodeAppearance.BorderColor = Color.Transparent;

            treeOverride.HotTrackingNodeAppearance.BorderColor = Color.Black;
            treeOverride.HotTrackingNodeAppearance.BackColor = Color.PeachPuff;
            treeOverride.HotTrackingNodeAppearance.ForeColor = Color.Black;
            // MouseDown does the expanding and collapsing, and Click opens a view, so a single
            // click on a row can do both.
            tree.MouseDown += OnUltraTreeMouseDown;
            tree.Click += OnTreeClick;
            PopulateTreeNodes(tree.Nodes, opt);

            // Only top-level nodes get the 10x10 marker image. Nodes with children get the
            // collapsed arrow; leaves get a blank spacer so their captions line up.
            foreach (var node in tree.Nodes)
            {
                if (node.Nodes != null && node.Nodes.Count > 0)
                {
                    node.Override.ImageSize = new Size(10, 10);
                    node.Override.NodeAppearance.Image = Resource1.treeCollapsed2;
                }
                else
                {
                    node.Override.ImageSize = new Size(10, 10);
                    node.Override.NodeAppearance.Image = Resource1.treeSpace2;
                }
            }

            // A group with no items is hidden instead of being shown empty, and no container is
            // created for it.
            if (opt.Items != null && opt.Items.Length > 0)
            {
                var container = new UltraExplorerBarContainerControl();

                container.Controls.Add(tree);
                parent.Container = container;
            }
            else
            {
                parent.Visible = false;
            }
        }
        /// <summary>
        /// Parent nodes are ignored here; only leaves resolve to a report file path.
        /// </summary>
        private void OpenActiveReports(UltraTreeNode node)
        {
            //disable clicking to the parent menu
            if (node.Nodes != null && node.Nodes.Count > 0)
                return;

            string reportName = string.Empty;

            // GetReportPath joins the node's key path up to the root, for example
            // "Reports:Sales:Monthly".
            reportName = GetReportPath(node, "");

            // Strips the leading "Reports:" segment when present and turns the remaining colons
            // into folder separators, so "Reports:Sales:Monthly" becomes "Sales\Monthly".
            if (reportName.StartsWith("Reports"))
                reportName = reportName.Substring("Reports:".Length).Replace(':', '\\');
            else
                reportName = reportName.Replace(':', '\\');

            // The file is looked up under the ActiveReports folder next to the executable, with
            // the extension forced to .qrp, for example ActiveReports\Sales\Monthly.qrp.
            bool reportExists = File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ActiveReports", Path.ChangeExtension(reportName, ".qrp")));

        }

        /// <summary>
        /// Climbs to the root, putting in front the part of each ancestor's key before its first
        /// colon. With root key "Reports:Sales" and child key "Sales:Monthly", the child gives
        /// "Sales:Monthly", then the root adds "Reports", giving "Reports:Sales:Monthly". An
        /// ancestor key without a colon makes IndexOf return -1, and Substring then throws.
        /// </summary>
        private string GetReportPath(UltraTreeNode node, string value)
        {
            if (value.Length > 0)
            {
                value = node.Key.Substring(0, node.Key.IndexOf(':')) + ":" + value;
            }
            else
            {
                value = node.Key;
            }

            if (node.Parent != null)
            {
                value = GetReportPath(node.Parent, value);
            }
            else
            {
                return value;
            }


            return value;
        }

        /// <summary>
        /// Marks the group as ActiveReports. Only when the ActiveReports folder exists next to the
        /// executable does it add that folder's reports and subfolders to opt and build the tree.
        /// Otherwise it returns without building a tree for the group.
        /// </summary>
        private void PopulateActiveReports(ConfigOption opt, UltraExplorerBarGroup parent)
        {
            string _reportPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ActiveReports");
            parent.Tag = UiType.ActiveReports;

            if (!Directory.Exists(_reportPath))
            {
                return;
            }

            LoadReportSubFolder(_reportPath, opt);

            PopulateTree(opt, parent);
        }

        /// <summary>
        /// Adds to the option's existing items. First comes each .qrp file in this folder as a leaf
        /// named without its extension, then each subfolder as a folder option that is filled by
        /// the recursive call. Items is reassigned after every subfolder; the array holds the same
        /// subFolder objects, so items the recursion adds still appear in the tree.
        /// </summary>
        private void LoadReportSubFolder(string path, ConfigOption parentNode)
        {
            string[] fileNames = Directory.GetFiles(path, "*.qrp");
            string svaedFileName = path.Substring(path.LastIndexOf('\\') + 1);

            List<ConfigOption> _lstItems = new List<ConfigOption>();

            if (parentNode.Items != null)
                _lstItems.AddRange(parentNode.Items);

            foreach (string name in fileNames)
            {

                ConfigOption subNode = new ConfigOption();
                subNode.Name = Path.GetFileNameWithoutExtension(name);
                subNode.Icon = "reportFile";
                _lstItems.Add(subNode);
            }

            parentNode.Items = _lstItems.ToArray();

            var subdirectoryEntries = Directory.GetDirectories(path);

            foreach (string subdir in subdirectoryEntries)
            {
                // GetFileNameWithoutExtension also cuts a folder name at its last dot, so a folder
                // named "Archive.Old" is listed as "Archive".
                var subFolder = new ConfigOption() { Name = Path.GetFileNameWithoutExtension(subdir), Icon = "folder" };

                _lstItems.Add(subFolder);

                parentNode.Items = _lstItems.ToArray();

                LoadReportSubFolder(subdir, subFolder);
            }
        }

        /// <summary>
        /// Works out from a hit test which node was pressed, and whether the press landed on its
        /// expansion indicator.
        /// </summary>
        private void OnUltraTreeMouseDown(object sender, MouseEventArgs e)
        {
            var element = (sender as UltraTree).UIElement;
            var uiElement = element?.ElementFromPoint(e.Location);
            bool isExpand = false;
            var eachClickedNode = uiElement?.GetContext(typeof(UltraTreeNode)) as UltraTreeNode;
            if (eachClickedNode != null)
            {
                // Walks up from the hit element to its ancestors. Inside the expansion indicator
                // the tree toggles the node itself, so toggling here as well would undo that.
                while (uiElement != null)
                {
                    if (uiElement is Infragistics.Win.UltraWinTree.ExpansionIndicatorUIElement)
                    {
                        isExpand = true;
                        break;
                    }
                    uiElement = uiElement.Parent;
                }

                if (!isExpand)
                {
                    // A press anywhere else on the node row toggles it, so the whole row works as
                    // an expander.
                    eachClickedNode.Expanded = !eachClickedNode.Expanded;
                }

                // Only root nodes with children swap between the expanded and collapsed marker
                // images set in PopulateTree. Deeper nodes keep the tree's own look.
                if (eachClickedNode.Parent == null && eachClickedNode.Nodes != null && eachClickedNode.Nodes.Count > 0)
                {
                    eachClickedNode.Override.NodeAppearance.Image = eachClickedNode.Expanded ? Resource1.treeExpanded2 : Resource1.treeCollapsed2;
                }
            }
        }

        /// <summary>
        /// Copies the option tree into tree nodes, recursively. Each node key is the parent
        /// option's name, a colon and the item's name, and Tag holds the item's name, which
        /// OnTreeClick passes to OpenView.
        /// </summary>
        private static void PopulateTreeNodes(TreeNodesCollection treeNodes, ConfigOption opt)
        {

            if (opt.Items == null || opt.Items.Length == 0)
            {
                return;
            }

            foreach (ConfigOption item in opt.Items)
            {
                UltraTreeNode newNode = null;


                // Resource icon names use underscores, so an icon name such as "tree-open item" is
                // looked up as "tree_open_item".
                var resourceIconName = item?.Icon?.Replace(" ", "_")?.Replace("-", "_");
                var toolTip = item?.Name;
                // Looks up a resource named MNU_ plus the name's letters and digits, all in upper
                // case: "Sales Summary-2" becomes MNU_SALESSUMMARY2. When no such resource exists,
                // the raw name is used as the caption.
                var resourceCaptionName = global::CYVANO.MultiLicensingManager.Properties.Resource1.ResourceManager.GetString(string.Format("MNU_{0}", Regex.Replace(item.Name, "[^A-Za-z0-9]", "")).ToUpper());
                if (string.IsNullOrEmpty(resourceCaptionName))
                {
                    resourceCaptionName = item.Name;
                }

                // Group
                if (item?.Items != null && item.Items.Length > 0)
                {
                    // Group nodes are built first and added afterwards, and they get no
                    // hot-tracking override; leaves turn hot tracking on below.
                    newNode = new UltraTreeNode(opt.Name + ":" + item.Name, resourceCaptionName) { Tag = toolTip };

                    if (!string.IsNullOrWhiteSpace(resourceIconName))
                    {
                        object icon = Resource1.ResourceManager.GetObject(resourceIconName, Resource1.Culture);
                        newNode.LeftImages.Add(icon);
                    }
                    treeNodes.Add(newNode);
                }
                else
                {
                    newNode = treeNodes.Add(opt.Name + ":" + item.Name, resourceCaptionName);
                    newNode.Tag = toolTip;
                    if (!string.IsNullOrWhiteSpace(resourceIconName))
                    {
                        object icon = Resource1.ResourceManager.GetObject(resourceIconName, Resource1.Culture);
                        newNode.LeftImages.Add(icon);
                    }
                    newNode.Override.HotTracking = DefaultableBoolean.True;
                }

                // Disabled nodes stay visible, but OnTreeClick ignores clicks on them.
                if (item.Disabled)
                {
                    newNode.Enabled = false;
                }

                // Recurses even for leaves; their null or empty Items makes the call return at
                // once.
                PopulateTreeNodes(newNode.Nodes, item);
            }
        }
        #endregion


        /// <summary>
        /// Defines the form parameters.
        /// </summary>
        /// <param name="form">The form.</param>
        private void DefineFormParameters(MainForm form)
        {
            // IsMdiContainer lets GridForm children use this form as their parent. ClientSize 788
            // by 640 matches the layout: top dock 151 high, side docks 466 high, and the status
            // bar 23 high starting at 617 (151 + 466 = 617, 617 + 23 = 640).
            form.IsMdiContainer = true;
            form.MinimumSize = new Size(640, 400);
            form.StartPosition = FormStartPosition.CenterScreen;
            form.ClientSize = new Size(788, 640);
            form.AutoScaleDimensions = new SizeF(6F, 13F);
            form.AutoScaleMode = AutoScaleMode.Font;
            form.BackgroundImageLayout = ImageLayout.Stretch;
            // The form starts maximized, so the sizes above apply when the window is restored.
            form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            form.Text = Resource1.Title;
            form.Icon = Resource1.Multi_License_Module_1_64;
            // PopulateUi starts when the form is first shown. Being async void, it returns to the
            // handler at its first await, and the message loop keeps running while the upgrade is
            // awaited.
            form.Shown += (o, e) =>
            {
                PopulateUi();
            };

            // These controls must already exist, which is why CreateComponents runs before this
            // method in Initialize.
            form.Controls.Add(_toolbarsDockLeft);
            form.Controls.Add(_toolbarsDockRight);
            form.Controls.Add(_toolbarsDockTop);
            form.Controls.Add(_toolbarsDockBottom);
            form.Controls.Add(_ultraSB);
            _form = form;
        }

        /// <summary>
        /// Creates the components for the main form.
        /// </summary>
        /// <param name="form">The form.</param>
        /// <param name="container">The container.</param>
        private void CreateComponents(MainForm form, System.ComponentModel.IContainer container)
        {
            // The tabbed MDI manager and the toolbars manager are created with the container, so
            // they are disposed with it. The dock areas and the status bar are controls, added to
            // the form in DefineFormParameters.
            _ultraTMdM = new UltraTabbedMdiManager(container);
            _ultraSB = new UltraStatusBar();
            _toolbarsManager = new UltraToolbarsManager(container);
            _toolbarsDockLeft = new UltraToolbarsDockArea(DockedPosition.Left);
            _toolbarsDockRight = new UltraToolbarsDockArea(DockedPosition.Right);
            _toolbarsDockTop = new UltraToolbarsDockArea(DockedPosition.Top);
            _toolbarsDockBottom = new UltraToolbarsDockArea(DockedPosition.Bottom);
        }

        /// <summary>
        /// Initializes the components for the main list form.
        /// </summary>
        /// <param name="form">The form.</param>
        private void InitializeComponents(MainForm form)
        {
            ((System.ComponentModel.ISupportInitialize)(this._ultraTMdM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._toolbarsManager)).BeginInit();
            // Layout stays suspended while the toolbar, tab control and status bar are configured,
            // and then resumes without forcing a layout pass.
            form.SuspendLayout();

            var ultraLabelAppearance = new Infragistics.Win.Appearance();
            this.ultraLabel15 = new Infragistics.Win.Misc.UltraLabel();
            ultraLabelAppearance.TextVAlignAsString = "Middle";
            this.ultraLabel15.Appearance = ultraLabelAppearance;
            this.ultraLabel15.Location = new System.Drawing.Point(4, 33);
            this.ultraLabel15.Name = "ultraLabel15";
            this.ultraLabel15.Size = new System.Drawing.Size(62, 20);
            this.ultraLabel15.TabIndex = 13;
            this.ultraLabel15.Text = "&To:";
            // Toolbar first, then tab control, then status bar. All of them run between BeginInit
            // and EndInit of the two managers.
            InitializeTopToolbar(form);
            IntializeTabControl(form);
            InitializeStatusBar(form);

            this._ultraTMdM.AllowHorizontalTabGroups = false;
            this._ultraTMdM.AllowVerticalTabGroups = false;
            // Setting MdiParent attaches the tabbed manager to the form, so GridForm children
            // appear as tabs.
            this._ultraTMdM.MdiParent = form;
            ((System.ComponentModel.ISupportInitialize)(this._toolbarsManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ultraTMdM)).EndInit();
            form.ResumeLayout(false);
        }

        /// <summary>
        /// Explorer bar items carry their view key in Tag, set by PopulateList as the item's Key or
        /// its full name.
        /// </summary>
        private void OnLeftMenuExplorerBarItemClick(object sender, ItemEventArgs e)
        {
            OpenView(Convert.ToString(e.Item.Tag));
        }

        /// <summary>
        /// Finds the node from the last UI element the mouse entered. A click outside every node,
        /// or on a disabled node, does nothing.
        /// </summary>
        private void OnTreeClick(object sender, EventArgs e)
        {
            var tree = sender as UltraTree;

            var element = tree?.UIElement.LastElementEntered;
            if (element == null) return;

            var node = element.GetContext(typeof(UltraTreeNode)) as UltraTreeNode;

            if (node == null || !node.Enabled)
            {
                return;
            }

            // PopulateTree tags report trees with UiType.ActiveReports. Other trees open the view
            // named by the node's Tag, which is the item name.
            if (tree.Tag != null && (UiType)tree.Tag == UiType.ActiveReports)
            {
                OpenActiveReports(node);
            }
            else
            {
                OpenView(Convert.ToString(node.Tag));
            }
        }

        /// <summary>
        /// Handles the command keys DB_CONFIG, HelpAbout, Help, EXIT and Register first. DB_CONFIG
        /// does not return, so once its editor closes, the key still goes through the parsing
        /// below. Other keys are cleaned up and parsed into DataSourceKind, and keys that do not
        /// parse do nothing.
        /// </summary>
        private void OpenView(string dataSourceKindString)
        {
            if (dataSourceKindString == "DB_CONFIG")
            {
                ConfigurationManagement.configParam = rrConnectConfigureParam.Configure;
                ConfigurationManagement.EditMLM(null, rrappConfigurationType.Database);
            }

            if (dataSourceKindString == "HelpAbout")
            {
                using (var frmabout = new frmAbout())
                {
                    // The About box gets the server and database name from the stored
                    // configuration. When the read gives null, the box opens without them.
                    rrappConfiguration rrCloudConfigurationDataBase_Database = (rrappConfiguration)ConfigurationManagement.ReadMLM(null, rrappConfigurationType.Database);
                    if (rrCloudConfigurationDataBase_Database != null)
                    {
                        frmabout.Init(rrCloudConfigurationDataBase_Database.Database.Server, rrCloudConfigurationDataBase_Database.Database.Name, strAppTitle);
                    }
                    frmabout.ShowDialog();
                }
                return;
            }

            if (dataSourceKindString == "Help")
            {
                var executablePath = Application.ExecutablePath;
                // The help file is looked for in the startup folder; when it is missing the key
                // does nothing.
                var helpPath = System.IO.Path.Combine(Application.StartupPath, "Multi License Module Store.chm");
                if (File.Exists(helpPath))
                    Help.ShowHelp(_form, helpPath);
                return;
            }

            if (dataSourceKindString == "EXIT")
            {

                _form.Close();
                return;
            }

            if (dataSourceKindString == "Register")
            {
                // The Register key, captioned Print Setup in the menu, opens the standard print
                // dialog and returns.
                PrintDialog myPrintDialog = new PrintDialog();
                myPrintDialog.ShowDialog();
                return;

            }

            string dataSourceKindSubType;
            // Splits keys of the form "Sub::Kind". The subtype becomes part of the identity used
            // to find an open child.
            dataSourceKindString = PrepareDataSourceKindForParsing(dataSourceKindString, out dataSourceKindSubType);

            DataSourceKind dsk;
            // Enum.TryParse with no ignoreCase argument matches names case-sensitively, so the
            // cleaned key must match the DataSourceKind member name exactly.
            if (Enum.TryParse<DataSourceKind>(dataSourceKindString, out dsk))
            {
                // A child matches only when both kind and subtype are equal. Subtypes from
                // PrepareDataSourceKindForParsing are never null; they are empty when absent.
                var existingForm = _form.MdiChildren.FirstOrDefault(ch => ch is GridForm && ((GridForm)ch).DataSourceKind == dsk && ((GridForm)ch).DataSourceKindSubType == dataSourceKindSubType);

                if (existingForm == null)
                {
                    // The kinds listed in this chain are recognised but open nothing here; only
                    // other kinds reach OpenGrid.
                    if (dataSourceKindString == MELDADEX.Central.Manager.ViewModels.DataSourceKind.Connection.ToString())
                    {
                    }
                    else if (dataSourceKindString == MELDADEX.Central.Manager.ViewModels.DataSourceKind.Users.ToString())
                    {
                    }
                    else if (dataSourceKindString == MELDADEX.Central.Manager.ViewModels.DataSourceKind.Setting.ToString())
                    {
                    }
                    else if (dataSourceKindString == MELDADEX.Central.Manager.ViewModels.DataSourceKind.Settings.ToString())
                    {
                    }
                    else if (dataSourceKindString == MELDADEX.Central.Manager.ViewModels.DataSourceKind.Terminals.ToString())
                    {


                    }

                    else if (dataSourceKindString == MELDADEX.Central.Manager.ViewModels.DataSourceKind.Configuration.ToString())
                    {

                    }
                    else if (dataSourceKindString == MELDADEX.Central.Manager.ViewModels.DataSourceKind.Tools.ToString())
                    {
                    }
                    else if (dataSourceKindString == MELDADEX.Central.Manager.ViewModels.DataSourceKind.Options.ToString())
                    {

                    }
                    else if (dataSourceKindString == MELDADEX.Central.Manager.ViewModels.DataSourceKind.Report.ToString())
                    {

                    }
                    else if (dataSourceKindString == MELDADEX.Central.Manager.ViewModels.DataSourceKind.StockTake.ToString())
                    {
                    }

                    else if (dataSourceKindString == MELDADEX.Central.Manager.ViewModels.DataSourceKind.Discrepancy.ToString())
                    {
                    }
                    else if (dataSourceKindString == MELDADEX.Central.Manager.ViewModels.DataSourceKind.InventoryValuation.ToString())
                    {
                    }
                    else if (dataSourceKindString == MELDADEX.Central.Manager.ViewModels.DataSourceKind.HandHeldDiscr.ToString())
                    {
                    }
                    else if (dataSourceKindString == MELDADEX.Central.Manager.ViewModels.DataSourceKind.HandHeldImport.ToString())
                    {
                    }
                    else if (dataSourceKindString == MELDADEX.Central.Manager.ViewModels.DataSourceKind.StockTakeExt.ToString())
                    {
                    }
                    else if (dataSourceKindString == MELDADEX.Central.Manager.ViewModels.DataSourceKind.StockTakeWithQuantity.ToString())
                    {
                    }
                    else if (dataSourceKindString == MELDADEX.Central.Manager.ViewModels.DataSourceKind.DiscrepancyWithoutZeroQuantity.ToString())
                    {
                    }
                    else if (dataSourceKindString == MELDADEX.Central.Manager.ViewModels.DataSourceKind.MemorisedReports.ToString())
                    {
                    }
                    else if (dataSourceKindString == MELDADEX.Central.Manager.ViewModels.DataSourceKind.Licensing.ToString())
                    {
                    }
                    else if (dataSourceKindString == MELDADEX.Central.Manager.ViewModels.DataSourceKind.HandHeld.ToString())
                    {
                    }

                    else
                    {
                        OpenGrid(dsk, dataSourceKindSubType);

                    }
                }
                else
                {
                    // A matching child that is already open is brought forward instead of opening
                    // a second copy.
                    existingForm.Select();
                }
            }
        }

        /// <summary>
        /// Returns the kind part with everything except ASCII letters and digits removed, and sets
        /// specificDataKind to the cleaned part before "::". A leading digit gets "N" put in front,
        /// so "2::3-Day Sales" gives subtype "2" and kind "N3DaySales". The prefix also stops
        /// Enum.TryParse from reading a string such as "12" as an underlying enum value. Null or
        /// empty input returns "".
        /// </summary>
        private static string PrepareDataSourceKindForParsing(string str, out string specificDataKind)
        {
            specificDataKind = string.Empty;
            if (string.IsNullOrEmpty(str ?? ""))
            {
                return "";
            }
            // With more than two parts only the first two are used. A key such as "A::" gives a
            // single token, so the whole string is cleaned to "A".
            string[] tokens = str.Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries);
            if (tokens.Length > 1)
            {
                specificDataKind = Regex.Replace(tokens[0], "[^A-Za-z0-9]", "");
                str = tokens[1];
            }
            str = Regex.Replace(str, "[^A-Za-z0-9]", "");
            if (str.Length == 0)
            {
                return str;
            }
            if (Char.IsDigit(str[0]))
            {
                return "N" + str;
            }

            return str;
        }

        /// <summary>
        /// Initializes the left menu area on the form.
        /// </summary>
        /// <param name="form">The form.</param>
        private void InitializeLeftMenu(MainForm form)
        {
            // Sets up the explorer bar as a left-docked navigation pane whose item clicks go to
            // OpenView through each item's Tag. This method only sets properties, so both the bar
            // and the splitter must already exist.
            _leftMenuExplorerBar.Dock = DockStyle.Left;
            _leftMenuExplorerBar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _leftMenuExplorerBar.Location = new Point(0, 0);
            _leftMenuExplorerBar.Name = "ExplorerBar";
            _leftMenuExplorerBar.NavigationPaneFlyoutSize = new Size(186, 0);
            _leftMenuExplorerBar.Size = new Size(218, 439);
            _leftMenuExplorerBar.Style = UltraExplorerBarStyle.OutlookNavigationPane;
            _leftMenuExplorerBar.TabIndex = 0;
            _leftMenuExplorerBar.ViewStyle = UltraExplorerBarViewStyle.Office2003;
            _leftMenuExplorerBar.ItemClick += new ItemClickEventHandler(OnLeftMenuExplorerBarItemClick);

            // RestoreExtent 218 equals the explorer bar width, so restoring the splitter gives the
            // bar its original size back.
            _verticalSplitter.Location = new Point(229, 151);
            _verticalSplitter.Name = "_verticalSplitter";
            _verticalSplitter.RestoreExtent = 218;
            _verticalSplitter.Size = new Size(6, 466);
            _verticalSplitter.TabIndex = 39;
        }

        /// <summary>
        /// Builds a tab control with a shared page and two page controls, and links tab AllLic to
        /// the first page and tab ExpiredLic to the second.
        /// </summary>
        private void IntializeTabControl(MainForm form)
        {
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            //
            // ultraTabControl1
            //
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl1.Location = new System.Drawing.Point(0, 250);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(781, 552);
            this.ultraTabControl1.TabIndex = 0;
            ultraTab1.Key = "AllLic";
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "All License(s)";
            ultraTab2.Key = "ExpiredLic";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Expired License(s)";

            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(777, 526);
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(777, 526);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(777, 526);


            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
        }

        /// <summary>
        /// Initializes the top toolbar on the form.
        /// </summary>
        /// <param name="form">The form.</param>
        private void InitializeTopToolbar(MainForm form)
        {
            // Application menu tools
            var _DB_CONFIG = new ButtonTool("DB_CONFIG");
            // Builds the ribbon, its application menu and the shared tool set. Clicks reach
            // OnToolBarToolClick with the tool key, so the key string, not the caption or Tag,
            // decides which command runs.
            var _HelpAbout = new ButtonTool("HelpAbout");
            var _HelpRT = new ButtonTool("Help");
            _HelpAbout.Tag = "HelpAbout";
            var _Register = new ButtonTool("Register");
            var _Licensing = new ButtonTool("Licensing");
            var _EXIT = new ButtonTool("EXIT");

            // A second set of tools with the same keys. These are the ones added to the manager's
            // Tools collection at the end and given captions and images.
            var _HelpAbout2 = new ButtonTool("HelpAbout");
            var _Register2 = new ButtonTool("Register");
            var _License = new ButtonTool("License");
            var _EXIT2 = new ButtonTool("EXIT");
            var _DatabaseWizard = new ButtonTool("DatabaseWizard");

            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance License = new Infragistics.Win.Appearance();
            AppearanceBase objDiagnosticAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();

            //
            // _toolbarsDockLeft
            //
            _toolbarsDockLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _toolbarsDockLeft.BackColor = Color.Pink;
            _toolbarsDockLeft.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            _toolbarsDockLeft.ForeColor = System.Drawing.SystemColors.ControlText;
            _toolbarsDockLeft.InitialResizeAreaExtent = 8;
            _toolbarsDockLeft.Location = new System.Drawing.Point(0, 151);
            _toolbarsDockLeft.Name = "ToolbarsDockLeft";
            _toolbarsDockLeft.Size = new System.Drawing.Size(8, 466);
            // Each dock area must point at the manager to host its toolbars; the same assignment
            // follows for the right, top and bottom areas.
            _toolbarsDockLeft.ToolbarsManager = _toolbarsManager;

            // 
            // _toolbarsManager
            // 
            _toolbarsManager.DesignerFlags = 1;
            _toolbarsManager.DockWithinContainer = form;
            _toolbarsManager.Office2007UICompatibility = false;
            // HideToolbars hides the ordinary toolbars; the ribbon is made visible separately
            // further down.
            _toolbarsManager.HideToolbars = true;

            _Register.InstanceProps.IsFirstInGroup = true;
            _HelpAbout.InstanceProps.IsFirstInGroup = true;
            _Licensing.InstanceProps.IsFirstInGroup = true;
            _EXIT.InstanceProps.IsFirstInGroup = true;
            // The application menu footer shows these five tools in this order. The ones marked
            // IsFirstInGroup start a new group.
            _toolbarsManager.Ribbon.ApplicationMenu.FooterToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { _HelpAbout, _Register, _License, _DatabaseWizard, _EXIT });

            _DB_CONFIG.InstanceProps.IsFirstInGroup = true;
            _DB_CONFIG.SharedPropsInternal.Caption = "Configuration";
            _DB_CONFIG.SharedPropsInternal.Visible = true;
            _DB_CONFIG.SharedPropsInternal.AppearancesLarge.Appearance.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.SETTING_2_48;
            _DB_CONFIG.SharedPropsInternal.AppearancesLarge.Appearance.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.SETTING_2_48;
            _DB_CONFIG.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            // DB_CONFIG sits alone in the left tool area of the application menu and opens the
            // database configuration through OpenView.
            _toolbarsManager.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { _DB_CONFIG });

            // Every tool click, from the ribbon or the application menu, goes through this
            // handler.
            _toolbarsManager.ToolClick += OnToolBarToolClick;


            Infragistics.Win.Appearance FileAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance ReportAppearance = new Infragistics.Win.Appearance();

            // Create the ribbon layout.
            var ribbonTabHome = new Infragistics.Win.UltraWinToolbars.RibbonTab("HOME");

            #region GROUP1

            var groupBATCHOPERATION = new Infragistics.Win.UltraWinToolbars.RibbonGroup("BATCHOPERATION");
            var _RecAdd = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecAdd");
            var _RecEdit = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecEdit");
            var _RecCopy = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecCopy");
            var _RecDel = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecDel");
            // These three ribbon buttons all use the key RecCopy. Clicking them reports RecCopy,
            // which OnToolBarToolClick ignores; the caption and Tag set on _Diagnostic do not
            // change that.
            var _BtnSaveLayout = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecCopy");
            var _BtnRestoreLayout = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecCopy");
            var _Diagnostic = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecCopy");
            var _FltSysGroupTool = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FltSys");

            var groupOptionList = new Infragistics.Win.UltraWinToolbars.RibbonGroup("listOptions");
            var _GridPrint = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridPrint");
            var _GridExport1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridExport1");
            var _GridExport2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridExport2");
            var _GridOpt = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridOpt");
            var _GridView = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridView");
            var _GridSave = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridSave");
            var _GridFilt = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridFilt");
            var _GridSort = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridSort");
            var _ListFind = new Infragistics.Win.UltraWinToolbars.ButtonTool("ListFind");

            #endregion

            #region GROUP2

            var groupOptions = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Options");
            var _OptionsTab = new Infragistics.Win.UltraWinToolbars.ButtonTool("Options");
            var groupStore = new Infragistics.Win.UltraWinToolbars.RibbonGroup("StoreDetails");
            var storeAppearance = new Infragistics.Win.Appearance();

            #endregion

            #region Shared tools

            var _FileExit = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileExit");
            AppearanceBase objCloseAppearance = new Infragistics.Win.Appearance();
            AppearanceBase objCloseAppearanceSmall = new Infragistics.Win.Appearance();
            var _Options = new Infragistics.Win.UltraWinToolbars.ButtonTool("Options");
            var _FltAdd = new Infragistics.Win.UltraWinToolbars.ButtonTool("FltAdd");
            var appearance18 = new Infragistics.Win.Appearance();
            var _FltDel = new Infragistics.Win.UltraWinToolbars.ButtonTool("FltDel");
            var appearance19 = new Infragistics.Win.Appearance();
            var _Refresh = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            var appearance20 = new Infragistics.Win.Appearance();
            var _RecAddTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecAdd");
            var appearance21 = new Infragistics.Win.Appearance();
            var appearance22 = new Infragistics.Win.Appearance();
            var _RecEditTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecEdit");
            var appearance23 = new Infragistics.Win.Appearance();
            var appearance24 = new Infragistics.Win.Appearance();
            var _RecDelTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecDel");
            var appearance25 = new Infragistics.Win.Appearance();
            var appearance26 = new Infragistics.Win.Appearance();
            var _RecCopyTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("RecCopy");
            var appearance27 = new Infragistics.Win.Appearance();
            var appearance28 = new Infragistics.Win.Appearance();
            var _GridOptTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridOpt");
            var gridOptAppearance = new Infragistics.Win.Appearance();
            var _GridViewTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridView");
            var gridViewAppearance = new Infragistics.Win.Appearance();
            var _GridSaveTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridSave");
            var appearance31 = new Infragistics.Win.Appearance();
            var _GridExport1Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridExport1");
            var appearance32 = new Infragistics.Win.Appearance();
            var appearance33 = new Infragistics.Win.Appearance();
            var _GridExport2Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridExport2");
            var appearance34 = new Infragistics.Win.Appearance();
            var appearance35 = new Infragistics.Win.Appearance();
            var _GridPrintTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridPrint");
            var appearance36 = new Infragistics.Win.Appearance();
            var appearance37 = new Infragistics.Win.Appearance();
            var _GridSortTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridSort");
            var gridSortAppearance = new Infragistics.Win.Appearance();
            var _GridFiltTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("GridFilt");
            var gridFiltAppearance = new Infragistics.Win.Appearance();
            var _FileTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("File");
            var _PoPrint = new Infragistics.Win.UltraWinToolbars.ButtonTool("PO_PRINT");
            var poPrintAppearance = new Infragistics.Win.Appearance();
            var _ListFindTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ListFind");
            var listFindAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
            var _FltSys = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("FltSys");

            #endregion

            #region HOME

            Infragistics.Win.Appearance AppButtonImageAppearance = new Infragistics.Win.Appearance();
            AppButtonImageAppearance.Image = Resource1.MELDADEX_MLM_1;
            // File Tab
            FileAppearance.Image = "Multi_License_Module_1_64.ico";
            ReportAppearance.Image = "Multi_License_Module_1_64.ico";
            ribbonTabHome.Caption = Resource1.Home;

            groupBATCHOPERATION.Caption = "";
            _RecAdd.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            _RecEdit.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            _RecCopy.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            _RecDel.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            _BtnSaveLayout.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            _BtnRestoreLayout.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            _Diagnostic.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            _BtnRestoreLayout.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            _RecDel.SharedPropsInternal.Visible = true;
            objDiagnosticAppearance.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.Diagnostic_BKP3_481;
            _Diagnostic.SharedPropsInternal.AppearancesSmall.Appearance = objDiagnosticAppearance;
            _Diagnostic.SharedPropsInternal.AppearancesLarge.Appearance = objDiagnosticAppearance;
            _Diagnostic.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            _Diagnostic.SharedPropsInternal.Caption = "DatabaseWizard";
            _Diagnostic.SharedPropsInternal.Tag = "DatabaseWizard";
            _Diagnostic.SharedPropsInternal.Visible = true;
            // Only this group is added to the HOME tab below. Its buttons ask for the large ribbon
            // size.
            groupBATCHOPERATION.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { _RecAdd, _RecEdit, _RecCopy, _RecDel, _BtnSaveLayout, _BtnRestoreLayout, _Diagnostic });

            groupOptionList.Caption = Resource1.ListOptions;
            groupOptionList.MergeOrder = 4;
            _GridExport1.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
            _GridExport2.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
            _ListFind.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
            groupOptionList.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { _GridExport1, _GridExport2, _GridSort, _ListFind });

            groupOptions.Caption = Resource1.MENU_TOOLS;
            groupOptions.MergeOrder = 4;
            _OptionsTab.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            groupOptions.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { _OptionsTab });

            ribbonTabHome.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] { groupBATCHOPERATION });

            _toolbarsManager.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] { ribbonTabHome });
            _toolbarsManager.Ribbon.Visible = true;
            _toolbarsManager.ShowFullMenusDelay = 500;
            // ScenicRibbon style, with full menus shown after a delay of 500 milliseconds.
            _toolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.ScenicRibbon;

            // _FileExit
            objCloseAppearance.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.exit_10_4811;
            _FileExit.SharedPropsInternal.AppearancesLarge.Appearance = objCloseAppearance;
            objCloseAppearanceSmall.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.exit_10_2411;
            _FileExit.SharedPropsInternal.AppearancesSmall.Appearance = objCloseAppearanceSmall;
            _FileExit.SharedPropsInternal.Caption = "Close";
            _FileExit.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;

            // _Options
            _Options.SharedPropsInternal.Caption = Resource1.Options;
            _Options.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;

            // _FltAdd
            appearance18.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.appearance18_Image;
            _FltAdd.SharedPropsInternal.AppearancesLarge.Appearance = appearance18;
            _FltAdd.SharedPropsInternal.Caption = "Add";
            _FltAdd.SharedPropsInternal.Visible = false;
            _FltAdd.SharedPropsInternal.Category = "Filter";

            // _FltDel
            appearance19.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.appearance19_Image;
            _FltDel.SharedPropsInternal.AppearancesLarge.Appearance = appearance19;
            _FltDel.SharedPropsInternal.Caption = "Remove";

            // _Refresh
            appearance20.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.appearance20_Image;
            _Refresh.SharedPropsInternal.AppearancesLarge.Appearance = appearance20;
            _Refresh.SharedPropsInternal.Caption = "Refresh";

            // Property Lists - New, Edit, Delete, Copy
            appearance21.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.appearance21_Image;
            _RecAddTool.SharedPropsInternal.AppearancesLarge.Appearance = appearance21;
            appearance22.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.Add_new_record_1_24;
            _RecAddTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance22;
            _RecAddTool.SharedPropsInternal.Caption = "New";
            // The record tools New, Edit, Delete and Copy all start disabled and hidden.
            _RecAddTool.SharedPropsInternal.Enabled = false;
            _RecAddTool.SharedPropsInternal.Visible = false;

            appearance23.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.appearance23_Image;
            _RecEditTool.SharedPropsInternal.AppearancesLarge.Appearance = appearance23;
            appearance24.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.edit_store_4;
            _RecEditTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance24;
            _RecEditTool.SharedPropsInternal.Caption = Resource1.EditLabel;
            _RecEditTool.SharedPropsInternal.Enabled = false;
            _RecEditTool.SharedPropsInternal.Visible = false;
            _FltDel.SharedPropsInternal.Visible = false;

            appearance25.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.appearance25_Image;
            _RecDelTool.SharedPropsInternal.AppearancesLarge.Appearance = appearance25;
            appearance26.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.delete__record_6_24;
            _RecDelTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance26;
            _RecDelTool.SharedPropsInternal.Caption = "Delete";
            _RecDelTool.SharedPropsInternal.Enabled = false;
            _RecDelTool.SharedPropsInternal.Visible = false;

            appearance27.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.appearance27_Image;
            _RecCopyTool.SharedPropsInternal.AppearancesLarge.Appearance = appearance27;
            appearance28.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.copy_record_2_24;
            _RecCopyTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance28;
            _RecCopyTool.SharedPropsInternal.Caption = "Copy";
            _RecCopyTool.SharedPropsInternal.Enabled = false;
            _RecCopyTool.SharedPropsInternal.Visible = false;

            // _GridSave
            _GridSaveTool.SharedPropsInternal.AppearancesSmall.Appearance = appearance31;
            _GridSaveTool.SharedPropsInternal.Caption = "Save";

            // _GridExport1
            appearance32.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.appearance32_Image;
            _GridExport1Tool.SharedPropsInternal.AppearancesLarge.Appearance = appearance32;
            appearance33.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.export_to_Excel_1_24;
            _GridExport1Tool.SharedPropsInternal.AppearancesSmall.Appearance = appearance33;
            _GridExport1Tool.SharedPropsInternal.Caption = Resource1.ExportToExcel;

            //
            // _GridExport2
            //
            appearance34.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.appearance34_Image;
            _GridExport2Tool.SharedPropsInternal.AppearancesLarge.Appearance = appearance34;
            appearance35.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.Export_To_PDF_1_24;
            _GridExport2Tool.SharedPropsInternal.AppearancesSmall.Appearance = appearance35;
            _GridExport2Tool.SharedPropsInternal.Caption = Resource1.ExportToPdf;

            appearance36.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.appearance36_Image;

            // _FileTool
            _FileTool.SharedPropsInternal.Caption = "File";
            _FileTool.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            _FileTool.SharedPropsInternal.Visible = false;

            // _HelpAbout
            appearance14.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.Accounts_3_16;
            _HelpAbout2.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
            _HelpAbout2.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            _HelpAbout2.SharedPropsInternal.Caption = "About";
            _HelpAbout2.SharedPropsInternal.Tag = "HelpAbout";
            _HelpAbout2.SharedPropsInternal.Visible = true;

            // _Register
            appearance12.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.printer_2_48;
            _Register2.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
            _Register2.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            _Register2.SharedPropsInternal.Caption = "Print Setup";
            _Register2.SharedPropsInternal.Visible = false;

            // _Licensing
            appearance29.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.licensing_4_16;
            _Licensing.SharedPropsInternal.AppearancesSmall.Appearance = appearance29;
            _Licensing.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            _Licensing.SharedPropsInternal.Caption = "Licensing";
            _Licensing.SharedPropsInternal.Visible = false;
            _Licensing.SharedProps.Visible = false;

            // _License
            License.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.register_license_2_48a;
            _License.SharedPropsInternal.AppearancesSmall.Appearance = License;
            _License.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            _License.SharedPropsInternal.Caption = "Licensing";
            _License.SharedPropsInternal.Visible = false;
            _License.SharedProps.Visible = false;

            // _DatabaseWizard
            objDiagnosticAppearance.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.Diagnostic_BKP3_481;
            // _DatabaseWizard takes the License appearance for its small image.
            // objDiagnosticAppearance, set again just above, belongs to the ribbon's diagnostic
            // button.
            _DatabaseWizard.SharedPropsInternal.AppearancesSmall.Appearance = License;
            _DatabaseWizard.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            _DatabaseWizard.SharedPropsInternal.Caption = "Database Wizard";
            _DatabaseWizard.SharedPropsInternal.Visible = false;
            _DatabaseWizard.SharedProps.Visible = false;

            // _HelpRT
            appearance39.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.Help_1_48;
            _HelpRT.SharedPropsInternal.AppearancesSmall.Appearance = appearance39;
            _HelpRT.SharedPropsInternal.AppearancesLarge.Appearance = appearance39;
            _HelpRT.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            _HelpRT.SharedPropsInternal.Caption = "Help";
            _HelpRT.SharedPropsInternal.Tag = "Help";
            _HelpRT.SharedPropsInternal.Visible = true;

            //_EXIT
            appearance40.Image = global::CYVANO.MultiLicensingManager.Properties.Resource1.exit_application_8_48;
            _EXIT2.SharedPropsInternal.AppearancesSmall.Appearance = appearance40;
            _EXIT2.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            _EXIT2.SharedPropsInternal.Caption = "Exit";
            _EXIT2.SharedPropsInternal.Visible = true;

            valueList1.ValueListItems.Add("ALL", "ALL");
            //
            // _FltSys
            //
            _FltSys.SharedPropsInternal.Caption = "FltSys";
            _FltSys.SharedPropsInternal.Visible = false;
            #endregion

            // Root tool collection. Each tool's key is the value OnToolBarToolClick receives when
            // it is clicked.
            _toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] { _FileExit, _Options, _FltAdd, _FltDel, _Refresh, _RecAddTool, _RecEditTool, _RecDelTool, _RecCopyTool, _GridOptTool, _GridViewTool, _GridSaveTool, _GridExport1Tool, _GridExport2Tool, _FileTool, _ListFindTool, _HelpAbout2, _Register2, _License, _DatabaseWizard, _HelpRT, _EXIT2, _FltSys });

            #region Docking

            //
            // _toolbarsDockRight
            //
            _toolbarsDockRight.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _toolbarsDockRight.BackColor = Color.FromArgb(191, 219, 255);
            _toolbarsDockRight.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            _toolbarsDockRight.ForeColor = System.Drawing.SystemColors.ControlText;
            _toolbarsDockRight.InitialResizeAreaExtent = 8;
            // The right dock at x 780 with width 8 reaches the 788 client width. It spans 466
            // pixels, from the bottom of the 151-high top dock down to 617.
            _toolbarsDockRight.Location = new System.Drawing.Point(780, 151);
            _toolbarsDockRight.Name = "_toolbarsDockRight";
            _toolbarsDockRight.Size = new System.Drawing.Size(8, 466);
            _toolbarsDockRight.ToolbarsManager = _toolbarsManager;
            //
            // _toolbarsDockTop
            //
            _toolbarsDockTop.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _toolbarsDockTop.BackColor = Color.FromArgb(191, 219, 255);
            _toolbarsDockTop.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            _toolbarsDockTop.ForeColor = System.Drawing.SystemColors.ControlText;
            _toolbarsDockTop.Location = new System.Drawing.Point(0, 0);
            _toolbarsDockTop.Name = "_toolbarsDockTop";
            _toolbarsDockTop.Size = new System.Drawing.Size(788, 151);
            _toolbarsDockTop.ToolbarsManager = _toolbarsManager;
            //
            // _toolbarsDockBottom
            //
            _toolbarsDockBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _toolbarsDockBottom.BackColor = Color.FromArgb(191, 219, 255);
            _toolbarsDockBottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            _toolbarsDockBottom.ForeColor = System.Drawing.SystemColors.ControlText;
            _toolbarsDockBottom.Location = new System.Drawing.Point(0, 617);
            _toolbarsDockBottom.Name = "_toolbarsDockBottom";
            _toolbarsDockBottom.Size = new System.Drawing.Size(788, 0);
            _toolbarsDockBottom.ToolbarsManager = _toolbarsManager;
            #endregion

        }

        /// <summary>
        /// Only these keys are passed to OpenView; every other tool, including the ribbon record
        /// and grid buttons, does nothing here. STORE_CONFIG becomes STORECONFIG before parsing.
        /// Licensing reaches the empty DataSourceKind.Licensing branch when no such child is open.
        /// </summary>
        private void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "EXIT":
                case "HelpAbout":
                case "Register":
                case "Licensing":
                case "DB_CONFIG":
                case "STORE_CONFIG":
                case "Help":
                    OpenView(e.Tool.Key);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Creates six panels in display order RW, PG, FL, VER, DB and DT; other methods address
        /// them by these keys.
        /// </summary>
        private void InitializeStatusBar(MainForm form)
        {
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel3 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance novusMessageAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ActiveTermPanel = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance ActiveTermPanelAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel5 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel6 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();


            // 
            // ultraSB
            // 
            this._ultraSB.Location = new System.Drawing.Point(0, 617);
            this._ultraSB.Name = "ultraSB";
            ultraStatusPanel1.Key = "RW";
            ultraStatusPanel2.Key = "PG";
            novusMessageAppearance.ForeColor = Color.DarkRed;
            ultraStatusPanel3.Appearance = novusMessageAppearance;
            ultraStatusPanel3.Key = "FL";
            // FL sizes itself to its text and does not wrap; its appearance draws the text in dark
            // red.
            ultraStatusPanel3.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            ultraStatusPanel3.WrapText = Infragistics.Win.DefaultableBoolean.False;
            ActiveTermPanel.Appearance = ActiveTermPanelAppearance;
            ActiveTermPanel.Key = "VER";
            ultraStatusPanel5.Key = "DB";
            // DB uses fixed sizing, so the width of 400 set in PopulateUi holds.
            ultraStatusPanel5.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Fixed;
            ultraStatusPanel6.Key = "DT";
            // DT uses the Date style, so the panel shows the date itself and needs no text;
            // PopulateUi sets its text to empty.
            ultraStatusPanel6.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.Date;
            this._ultraSB.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
                                                                                 ultraStatusPanel1,ultraStatusPanel2,
                                                                                 ultraStatusPanel3,ActiveTermPanel,ultraStatusPanel5,
                                                                                 ultraStatusPanel6});
            this._ultraSB.Size = new System.Drawing.Size(788, 23);

        }



        #region tag
        /// <summary>
        /// Reads login details from data.xml next to the executable into Global, asks the query
        /// service about the customer's session, and decrypts the answer with the date sent in the
        /// response. Returns true only when the decrypted text contains "Valid". An empty customer
        /// number, a missing file or any exception returns false.
        /// </summary>
        private bool IsSessionvalidate()
        {
            try
            {
                MELDADEX.ProdLicense.Rules.LoginDetails objauth = new LoginDetails();
                objauth = (MELDADEX.ProdLicense.Rules.LoginDetails)MELDADEX.APP.Common.ObjectEncoder.TryParse(System.IO.File.ReadAllText(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "data.xml")), typeof(MELDADEX.ProdLicense.Rules.LoginDetails), null);
                Global.CustomerNo = objauth.CustomerNo;
                Global.CustomerName = objauth.CustomerName;
                Global.OTP = objauth.OTP;
                if (!string.IsNullOrEmpty(Global.CustomerNo))
                {

                    string strSession = _MultiLicenseQueries.SessionValidate(Global.CustomerNo);
                    Commanresponse Resp = JsonConvert.DeserializeObject<Commanresponse>(strSession);
                    strSession = MELDADEX.ProdLicense.Rules.AesCrypto.Decrypt(Resp.Data, DateTime.Parse(Resp.Date));
                    // Removes BEL characters from the decrypted text before the check.
                    strSession = Regex.Replace(strSession, "\a", "");
                    if (strSession != null)
                    {
                        if (strSession.Contains("Valid"))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                return false;
            }

        }
        #endregion
        #region checkexpiry
        #region checkExpiry
        /// <summary>
        /// Validates the stored keys for twelve product numbers and collects the codes of entries
        /// whose Status is NotFound and that have a code. It then offers to reset them through
        /// CheckAndStoreReset. Exceptions show a message and are reported as activity instead of
        /// reaching PopulateUi.
        /// </summary>
        public static void checkLicensevalid()
        {
            try
            {

                    string[] reset = new string[0];
                    int inc = 0;

                    var meldadexStoremanger = new List<RRAppKeyModel>(GetLicenses(MELDADEXStoreManagerProduct, DateTime.Now));
                    var RMHPOS = new List<RRAppKeyModel>(GetLicenses(RMHPOSProduct, DateTime.Now));
                    var rmhiPos = new List<RRAppKeyModel>(GetLicenses(RMHiPOSProduct, DateTime.Now));
                    var meldadexPerDevice = new List<RRAppKeyModel>(GetLicenses(MELDADEXPerDeviceProduct, DateTime.Now));
                    var meldadexArchiveBridge = new List<RRAppKeyModel>(GetLicenses(MELDADEXArchiveProduct, DateTime.Now)); //CYVANO Archive Bridge

                    var meldadexPaymentBridge = new List<RRAppKeyModel>(GetLicenses(MELDADEXPaymentProduct, DateTime.Now)); //Payment Bridge - Cards

                    var meldadexGiftCard = new List<RRAppKeyModel>(GetLicenses(MELDADEXPaymentProductGiftCard, DateTime.Now)); //Payment Bridge- Gift Cards
                    var meldadexFinancing = new List<RRAppKeyModel>(GetLicenses(MELDADEXPaymentProductFinancing, DateTime.Now)); //Payment Bridge- Financing
                    var meldadexWallet = new List<RRAppKeyModel>(GetLicenses(MELDADEXPaymentProductWallet, DateTime.Now)); //Payment Bridge- Wallet
                    var meldadexACH = new List<RRAppKeyModel>(GetLicenses(MELDADEXPaymentProductACH, DateTime.Now)); //Payment Bridge- ACH
                    var meldadexCrypto = new List<RRAppKeyModel>(GetLicenses(MELDADEXPaymentProductCrypto, DateTime.Now)); //Payment Bridge- Crypto

                    var meldadexTaxBridgeStore = new List<RRAppKeyModel>(GetLicenses(MELDADEXTaxBridgeStoreProduct, DateTime.Now)); //Tax Bridge - Store

                    // The array length is the number of NotFound entries across all twelve lists.
                    // inc fills the array in list order, and entries with a null or empty Code are
                    // skipped.
                    int inval = meldadexStoremanger.Where(n => n.Status == EnumLicenseCaption.NotFound).Count() +
                                RMHPOS.Where(n => n.Status == EnumLicenseCaption.NotFound).Count() +
                                rmhiPos.Where(n => n.Status == EnumLicenseCaption.NotFound).Count() +
                                meldadexPerDevice.Where(n => n.Status == EnumLicenseCaption.NotFound).Count() +
                                meldadexArchiveBridge.Where(n => n.Status == EnumLicenseCaption.NotFound).Count() + //CYVANO Archive Bridge
                                meldadexPaymentBridge.Where(n => n.Status == EnumLicenseCaption.NotFound).Count() +
                                meldadexGiftCard.Where(n => n.Status == EnumLicenseCaption.NotFound).Count() +
                                meldadexFinancing.Where(n => n.Status == EnumLicenseCaption.NotFound).Count() +
                                meldadexWallet.Where(n => n.Status == EnumLicenseCaption.NotFound).Count() +
                                meldadexACH.Where(n => n.Status == EnumLicenseCaption.NotFound).Count() +
                                meldadexCrypto.Where(n => n.Status == EnumLicenseCaption.NotFound).Count() +
                                meldadexTaxBridgeStore.Where(n => n.Status == EnumLicenseCaption.NotFound).Count(); //Tax Bridge - Store

                    reset = new string[inval];

                    if (meldadexStoremanger.Count > 0)
                        foreach (var items in meldadexStoremanger)
                        {
                            if (items.Status == EnumLicenseCaption.NotFound && !string.IsNullOrEmpty(items.Code))
                            {
                                reset.SetValue(items.Code, inc); inc++;
                            }

                        }

                    if (RMHPOS.Count > 0)
                        foreach (var items in RMHPOS)
                        {
                            if (items.Status == EnumLicenseCaption.NotFound && !string.IsNullOrEmpty(items.Code))
                            {
                                reset.SetValue(items.Code, inc); inc++;
                            }
                        }
                    if (rmhiPos.Count > 0)
                        foreach (var items in rmhiPos)
                        {
                            if (items.Status == EnumLicenseCaption.NotFound && !string.IsNullOrEmpty(items.Code))
                            {
                                reset.SetValue(items.Code, inc); inc++;
                            }

                        }
                    if (meldadexPerDevice.Count > 0)
                        foreach (var items in meldadexPerDevice)
                        {
                            if (items.Status == EnumLicenseCaption.NotFound && !string.IsNullOrEmpty(items.Code))
                            {
                                reset.SetValue(items.Code, inc); inc++;
                            }
                        }


                    if (meldadexArchiveBridge.Count > 0)
                        foreach (var items in meldadexArchiveBridge)
                        {
                            if (items.Status == EnumLicenseCaption.NotFound && !string.IsNullOrEmpty(items.Code))
                            {
                                reset.SetValue(items.Code, inc);
                                inc++;
                            }
                        }

                    if (meldadexPaymentBridge.Count > 0)
                        foreach (var items in meldadexPaymentBridge)
                        {
                            if (items.Status == EnumLicenseCaption.NotFound && !string.IsNullOrEmpty(items.Code)) //RPPBridge
                            {
                                reset.SetValue(items.Code, inc);
                                inc++;
                            }

                        }


                    if (meldadexGiftCard.Count > 0)
                        foreach (var items in meldadexGiftCard)
                        {
                            if (items.Status == EnumLicenseCaption.NotFound && !string.IsNullOrEmpty(items.Code)) //RPPBridge GiftCard 
                            {
                                reset.SetValue(items.Code, inc);
                                inc++;
                            }

                        }
                    if (meldadexWallet.Count > 0)
                        foreach (var items in meldadexWallet)
                        {
                            if (items.Status == EnumLicenseCaption.NotFound && !string.IsNullOrEmpty(items.Code)) //RPPBridge Wallet 
                            {
                                reset.SetValue(items.Code, inc);
                                inc++;
                            }
                        }
                    if (meldadexACH.Count > 0)
                        foreach (var items in meldadexACH)
                        {
                            if (items.Status == EnumLicenseCaption.NotFound && !string.IsNullOrEmpty(items.Code)) //RPPBridge ACH 
                            {
                                reset.SetValue(items.Code, inc);
                                inc++;
                            }
                        }
                    if (meldadexCrypto.Count > 0)
                        foreach (var items in meldadexCrypto)
                        {
                            if (items.Status == EnumLicenseCaption.NotFound && !string.IsNullOrEmpty(items.Code)) //RPPBridge Crypto 
                            {
                                reset.SetValue(items.Code, inc);
                                inc++;
                            }
                        }
                    if (meldadexFinancing.Count > 0)
                        foreach (var items in meldadexFinancing)
                        {
                            if (items.Status == EnumLicenseCaption.NotFound && !string.IsNullOrEmpty(items.Code)) //RPPBridge Financing 
                            {
                                reset.SetValue(items.Code, inc);
                                inc++;
                            }
                        }
                    if (meldadexTaxBridgeStore.Count > 0)
                        foreach (var items in meldadexTaxBridgeStore)
                        {
                            if (items.Status == EnumLicenseCaption.NotFound && !string.IsNullOrEmpty(items.Code)) //MELDADEX Tax bridge 
                            {
                                reset.SetValue(items.Code, inc);
                                inc++;
                            }
                        }
                    // The user is asked first; answering No leaves the database unchanged.
                    if (reset.Length > 0)
                    {
                        if (MessageBox.Show(string.Format("The invalid licenses were found in the database. Do you want to reset it??"), Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            CheckAndStoreReset(reset);
                        }
                    }

            }
            catch (Exception ex)
            {

                MessageBox.Show("Process to check license valid exception." + ex.Message.ToString(), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Global.ReportMLMActivityToOP(EnumMLMActions.OtherActions, Storetype.Store, string.Empty, "Exception : " + global::CYVANO.MultiLicensingManager.Properties.Resource1.LBL_RR_LICENSING_SERVER + "-" + ex.Message.ToString(), false);
            }


        }
        /// <summary>
        /// Returns one model per stored key for the product, validated with that product's software
        /// ID and key. When the product has no key, a single NotFound entry with a null Code is
        /// added for it. A product number not listed below gives an empty list.
        /// </summary>
        private static IEnumerable<RRAppKeyModel> GetLicenses(int ProdNo, DateTime dtexpiry)
        {

            var list = new List<RRAppKeyModel>();
            var _dictProd = new Dictionary<int, Tuple<string, string>>();

            if (ProdNo == MELDADEXPerDeviceProduct)
            {
                _dictProd.Add(MELDADEXPerDeviceProduct, Tuple.Create<string, string>("<PER_DEVICE_SOFTWARE_KEY>", "MELDADEX Mobile HandHeld Suite"));
            }
            else if (ProdNo == MELDADEXPaymentProduct)
            {
                _dictProd.Add(MELDADEXPaymentProduct, Tuple.Create<string, string>("<PAYMENT_CARDS_SOFTWARE_KEY>", "Payment Bridge - Cards")); //RPPBridge
            }
            else if (ProdNo == MELDADEXPaymentProductGiftCard)
            {
                _dictProd.Add(MELDADEXPaymentProductGiftCard, Tuple.Create<string, string>("<PAYMENT_GIFTCARDS_SOFTWARE_KEY>", "Payment Bridge - GiftCards")); //RPPBridge GiftCard
            }
            else if (ProdNo == MELDADEXPaymentProductWallet)
            {
                _dictProd.Add(MELDADEXPaymentProductWallet, Tuple.Create<string, string>("<PAYMENT_WALLETS_SOFTWARE_KEY>", "Payment Bridge - Wallets")); //RPPBridge Wallets
            }
            else if (ProdNo == MELDADEXPaymentProductACH)
            {
                _dictProd.Add(MELDADEXPaymentProductACH, Tuple.Create<string, string>("<PAYMENT_ACH_SOFTWARE_KEY>", "Payment Bridge - ACH")); //RPPBridge ACH
            }
            else if (ProdNo == MELDADEXPaymentProductFinancing)
            {
                _dictProd.Add(MELDADEXPaymentProductFinancing, Tuple.Create<string, string>("<PAYMENT_FINANCING_SOFTWARE_KEY>", "Payment Bridge - Financing")); //RPPBridge Financing
            }
            else if (ProdNo == MELDADEXPaymentProductCrypto)
            {
                _dictProd.Add(MELDADEXPaymentProductCrypto, Tuple.Create<string, string>("<PAYMENT_CRYPTO_SOFTWARE_KEY>", "Payment Bridge - Crypto")); //RPPBridge Crypto
            }
            else if (ProdNo == MELDADEXArchiveProduct)
            {
                _dictProd.Add(MELDADEXArchiveProduct, Tuple.Create<string, string>("<ARCHIVE_BRIDGE_SOFTWARE_KEY>", "MELDADEX Archive Bridge")); //CYVANO Archive Bridge
            }
            else if (ProdNo == MELDADEXStoreManagerProduct)
            {
                _dictProd.Add(MELDADEXStoreManagerProduct, Tuple.Create<string, string>("<STORE_MANAGER_SOFTWARE_KEY>", "MELDADEX Store Manager"));
            }
            else if (ProdNo == RMHPOSProduct)
            {
                _dictProd.Add(RMHPOSProduct, Tuple.Create<string, string>("<POS_SOFTWARE_KEY>", "MELDADEX POS"));
            }
            else if (ProdNo == RMHiPOSProduct)
            {
                _dictProd.Add(RMHiPOSProduct, Tuple.Create<string, string>("<IPOS_SOFTWARE_KEY>", "MELDADEX iPOS"));
            }
            else if (ProdNo == MELDADEXTaxBridgeStoreProduct)
            {
                _dictProd.Add(MELDADEXTaxBridgeStoreProduct, Tuple.Create<string, string>("<TAX_BRIDGE_STORE_SOFTWARE_KEY>", "MELDADEX Tax Bridge - Store"));
            }

            using (var mCon = new SqlConnection(Global.ApplicationSession.Database.ConnectionString))
            {

                mCon.Open();


                RRLicenseManager lm = new RRLicenseManager(Global.ApplicationSession.Database.ConnectionString);

                // Points the shared session at this open connection; the connection is closed when
                // the using block ends.
                Global.ApplicationSession.Database.m_objConnection = mCon;
                KeyManager keyMan = new KeyManager();
                bool bresult = false;
                string sLicenseKey = string.Empty;
                // Returns codes for each product, grouped by license type; the group key becomes
                // LicProductType on each model.
                var licenses = keyMan.GetLicenses(mCon, _dictProd.Keys.ToArray());

                foreach (var prod in _dictProd)
                {
                    foreach (var lcnsType in licenses[prod.Key])
                    {
                        foreach (var s in lcnsType.Value)
                        {
                            DateTime? exp = null;
                            byte xdata = 0;
                            int failReason = 0;
                            byte ver = 0;

                            // SoftwareID and SoftwareKey are set before each validation, so every
                            // code is checked against this product's values.
                            keyMan.SoftwareID = prod.Key;
                            keyMan.SoftwareKey = prod.Value.Item1;

                            // ValidateSerialKey fills expiry, extra data, version and fail reason
                            // through ref. LicenseMode is Registered only when it returns true.
                            bool bValid = keyMan.ValidateSerialKey(s, ref exp, ref xdata, ref ver, ref failReason);

                            RRAppKeyModel k = new RRAppKeyModel()
                            {
                                ID = prod.Key,
                                Name = prod.Value.Item2,
                                ProdCode = prod.Value.Item1,
                                LicenseMode = bValid ? EnumLicenseMode.Registered : EnumLicenseMode.NotFound,
                                ExpDate = exp,
                                Version = ver.ToString(),
                                ExtData = xdata,
                                LicProductType = lcnsType.Key,
                                FailReason = failReason,
                                Code = s
                            };
                            list.Add(k);
                        }
                    }
                    // A product with no stored code still appears once, so callers always get at
                    // least one row for each known product.
                    if (!list.Any(p => p.ID == prod.Key))
                    {
                        list.Add(new RRAppKeyModel()
                        {
                            ID = prod.Key,
                            Name = prod.Value.Item2,
                            ProdCode = prod.Value.Item1,
                            LicenseMode = EnumLicenseMode.NotFound,
                            ExpDate = null,
                            Version = null,
                            ExtData = 0,
                            LicProductType = MELDADEX.ProdLicense.Rules.EnumLicenseType.None,
                            FailReason = 0,
                            Code = null
                        });
                    }

                }
                return list;
            }
        }
        /// <summary>
        /// Sends the store's account key, store key and all tokens to the licensing server, then
        /// writes each returned license into the matching table. Perpetual MELDADEX licenses go to
        /// RR_AppKey and other perpetual ones to MLM_AppKey. Subscription MELDADEX licenses go to
        /// MELDADEX_Subscription and others to MLM_Subscription. Missing tables are created first. The
        /// restart prompt appears only if at least one license was written.
        /// </summary>
        public static void CheckAndStoreReset(string[] LicenseKeys)
        {
            bool result = false;
            bool Isdatabasekeyblank = false;
            String key = string.Empty;
            String dbkey = string.Empty;
            DatStore dtstore = null;
            LicenseResponseAllKey respAll = null;
            UpdateStoreDetails details = new UpdateStoreDetails();
            using (var mCon = new SqlConnection(Global.ApplicationSession.Database.ConnectionString))
            {
                mCon.Open();
                // Either RR_AppKey or MELDADEX_SUBSCRIPTION marks the database as a store database. The
                // negated flag is what GetDetailsForStoreKey receives.
                bool bIsStore = Global.ApplicationSession.Database.CheckSingleTable(mCon, "RR_AppKey");
                if (!bIsStore)
                {
                    bIsStore = Global.ApplicationSession.Database.CheckSingleTable(mCon, "MELDADEX_SUBSCRIPTION");
                }
                dtstore = docDataKey.GetDetailsForStoreKey(mCon, !bIsStore);
                string[] tokenlist = new string[0];
                // Every token is sent with the request as license_keys, along with the account and
                // store keys.
                tokenlist = BuildRequest.GetALLTokens();
                dbkey = GenerateKey.DatabaseKey(mCon);

                // With no account key, the key database is initialised and the key read again. The
                // flag then makes store extra data be written before each license.
                if (string.IsNullOrEmpty(dbkey))
                {
                    MELDADEX.ProdLicense.Rules.docDataKey.InitAppKeyDatabase();
                    dbkey = GenerateKey.DatabaseKey(mCon);
                    Isdatabasekeyblank = true;
                }
                // For subscription licensing, MLM_Subscription is created when the existence query
                // says it is missing or when the query throws.
                if (MELDADEX.ProdLicense.Rules.Global.LicenseType == EnumLicenseType.Subscription)
                {
                    bool isMLMSubExist = true;
                    try
                    {
                        // Queries sysobjects for a user table (type U) with that name; the CASE
                        // makes ExecuteScalar return 1 or 0.
                        isMLMSubExist = (int)new SqlCommand("select case when exists((select* from dbo.sysobjects where id = object_id('[dbo].[MLM_Subscription]') AND type in (N'U'))) then 1 else 0 end", mCon).ExecuteScalar() == 1;

                    }
                    catch (Exception ex)
                    {
                        isMLMSubExist = false;
                    }
                    if (!isMLMSubExist)
                    {
                        MELDADEX.ProdLicense.Rules.docDataKey.InitMLMSubScriptionDatabase();
                    }
                }

                try
                {
                    // Extra data is written first, then the account and store keys are read again,
                    // so the request carries current values.
                    GenerateKey.StoreExtData(mCon);
                    GenerateKey.StoreUpdateMLMExtData(mCon);
                    dbkey = GenerateKey.DatabaseKey(mCon);
                    key = GenerateKey.StoreKey(mCon);
                    UpdateStoreDetails objDR = BuildRequest.GetStoreDetails();

                    objDR.account_key = dbkey;
                    objDR.store_key = key;
                    objDR.license_keys = tokenlist;

                    if (LicenseKeys.Length > 0)
                    {
                        // The first code passed in becomes Global.Token before the request. An
                        // empty array leaves Global.Token unchanged.
                        Global.Token = LicenseKeys.ElementAt(0);
                    }
                    // A null response writes nothing and leaves result false, so no restart prompt
                    // appears.
                    respAll = Global.GenerateKey(objDR);

                    if (respAll != null)
                    {
                        // Missing key tables and terminal tables are created before any license is
                        // written.
                        if (!MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Database.CheckSingleTable(mCon, "RR_AppKey")) //to check if RR_AppKey is present in database or not.
                        {
                            #region Command
                            MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Command.CreateRR_AppKey(mCon);
                            #endregion
                        }

                        if (!MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Database.CheckSingleTable(mCon, "MLM_AppKey")) //to check if MLM_AppKey is present in database or not.
                        {
                            #region Command
                            MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Command.CreateMLM_AppKey(mCon);
                            #endregion
                        }

                        if (!MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Database.CheckSingleTable(mCon, "MLM_AppTerminal")) //to check if MLM_AppTerminal is present in MLM DB or not.
                        {
                            #region Command
                            MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Command.CreateMLM_AppTerminal(mCon);
                            #endregion
                        }

                        if (!MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Database.CheckSingleTable(mCon, "RR_AppTerminal")) //to check if RR_AppTerminal is present in Central DB or not.
                        {
                            #region Command
                            MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Command.CreateRR_AppTerminal(mCon);
                            #endregion
                        }

                        foreach (LicenseResponseAllKey objlicense in respAll.Items)
                        {
                            // The NFR variants map to their base type. Any other text must exactly
                            // match an EnumLicenseType name; otherwise Enum.Parse throws and the
                            // catch below ends the whole loop.
                            if (Convert.ToString(objlicense.license_type) == "Perpetual-NFR")
                                MELDADEX.ProdLicense.Rules.Global.LicenseType = EnumLicenseType.Perpetual;
                            else if (Convert.ToString(objlicense.license_type) == "Subscription-NFR")
                                MELDADEX.ProdLicense.Rules.Global.LicenseType = EnumLicenseType.Subscription;
                            else
                                MELDADEX.ProdLicense.Rules.Global.LicenseType = (EnumLicenseType)Enum.Parse(typeof(EnumLicenseType), objlicense.license_type);

                            if (Convert.ToString(objlicense.product_type) == "MELDADEX")
                                MELDADEX.ProdLicense.Rules.Global.IsMELDADEXProduct = true;
                            else
                                MELDADEX.ProdLicense.Rules.Global.IsMELDADEXProduct = false;


                            bool isMLMSubExist = true;

                            if (Isdatabasekeyblank || !dtstore.isExtData)
                            {
                                MELDADEX.ProdLicense.Rules.GenerateKey.StoreExtData(mCon);
                            }


                            // Each target table is updated first. When the update returns 0 the
                            // key is inserted instead, and the activity log records which of the
                            // two happened.
                            if (MELDADEX.ProdLicense.Rules.Global.LicenseType == EnumLicenseType.Perpetual)
                            {
                                if (objlicense.product_type == "MELDADEX")
                                {
                                    if (MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Command.UpdateProductKeyByDate(mCon, Convert.ToInt32(objlicense.product_number), objlicense.license_key, objlicense.product_name, Convert.ToDouble(objlicense.product_version), objlicense.expiry_date, objlicense.old_license_key) == 0)
                                    {
                                        MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Command.InsertProductKey(mCon, Convert.ToInt32(objlicense.product_number), objlicense.license_key, objlicense.product_name, Convert.ToDouble(objlicense.product_version), respAll.expiry_date, "NULL");
                                        MELDADEX.ProdLicense.Rules.Global.ReportMLMActivityToOP(EnumMLMActions.OtherActions, (Storetype)Enum.Parse(typeof(Storetype), objlicense.store_type), objlicense.license_key, "Insert record in RR_AppKey.product_number: " + objlicense.product_number + " license_key:" + objlicense.license_key, false);
                                    }
                                    else
                                    {
                                        MELDADEX.ProdLicense.Rules.Global.ReportMLMActivityToOP(EnumMLMActions.OtherActions, (Storetype)Enum.Parse(typeof(Storetype), objlicense.store_type), objlicense.license_key, "Update record in RR_AppKey.product_number: " + objlicense.product_number + " license_key:" + objlicense.license_key, false);
                                    }
                                }
                                else
                                {
                                    // MLM_AppKey is checked again and initialised if missing, and
                                    // MLM extra data is written before each update of that table.
                                    if (!MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Command.CheckTable(mCon, "MLM_AppKey")) //to check if MLM_AppKey is present in database or not.
                                    {
                                        MELDADEX.ProdLicense.Rules.docDataKey.InitAppMLMKeyDatabase();
                                    }
                                    MELDADEX.ProdLicense.Rules.GenerateKey.StoreMLMExtData(mCon);
                                    if (MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Command.UpdateMLMProductKeyByDate(mCon, Convert.ToInt32(objlicense.product_number), objlicense.license_key, objlicense.product_name, Convert.ToDouble(objlicense.product_version), objlicense.expiry_date, objlicense.old_license_key) == 0)
                                    {
                                        MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Command.InsertMLMProductKey(mCon, Convert.ToInt32(objlicense.product_number), objlicense.license_key, objlicense.product_name, Convert.ToDouble(objlicense.product_version), respAll.expiry_date, "NULL");
                                        MELDADEX.ProdLicense.Rules.Global.ReportMLMActivityToOP(EnumMLMActions.OtherActions, (Storetype)Enum.Parse(typeof(Storetype), objlicense.store_type), objlicense.license_key, "Insert record in MLM_AppKey.product_number: " + objlicense.product_number + " license_key:" + objlicense.license_key, false);
                                    }
                                    else
                                    {
                                        MELDADEX.ProdLicense.Rules.Global.ReportMLMActivityToOP(EnumMLMActions.OtherActions, (Storetype)Enum.Parse(typeof(Storetype), objlicense.store_type), objlicense.license_key, "Update record in MLM_AppKey.product_number: " + objlicense.product_number + " license_key:" + objlicense.license_key, false);
                                    }
                                }
                                result = true;
                            }
                            else if (MELDADEX.ProdLicense.Rules.Global.LicenseType == EnumLicenseType.Subscription)
                            {
                                if (objlicense.product_type == "MELDADEX")
                                {
                                    try
                                    {
                                        // The same sysobjects existence test as above, here for
                                        // the subscription table of the product type matched in
                                        // this branch.
                                        isMLMSubExist = (int)new SqlCommand("select case when exists((select* from dbo.sysobjects where id = object_id('[dbo].[MELDADEX_Subscription]') AND type in (N'U'))) then 1 else 0 end", mCon).ExecuteScalar() == 1;

                                    }
                                    catch (Exception ex)
                                    {
                                        isMLMSubExist = false;
                                    }
                                    if (!isMLMSubExist)
                                    {
                                        MELDADEX.ProdLicense.Rules.docDataKey.InitSubScriptionDatabase();
                                    }
                                    if (MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Command.UpdateSubscriptionProductKeyByDate(mCon, Convert.ToInt32(objlicense.product_number), objlicense.license_key, objlicense.product_name, Convert.ToDouble(objlicense.product_version), objlicense.expiry_date, objlicense.old_license_key) == 0)
                                    {
                                        MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Command.InsertSubscriptionProductKey(mCon, Convert.ToInt32(objlicense.product_number), objlicense.license_key, objlicense.product_name, Convert.ToDouble(objlicense.product_version), objlicense.expiry_date, "NULL");
                                        MELDADEX.ProdLicense.Rules.Global.ReportMLMActivityToOP(EnumMLMActions.OtherActions, (Storetype)Enum.Parse(typeof(Storetype), objlicense.store_type), objlicense.license_key, "Insert record in MELDADEX_Subscription.product_number: " + objlicense.product_number + " license_key:" + objlicense.license_key, false);
                                    }
                                    else
                                    {
                                        MELDADEX.ProdLicense.Rules.Global.ReportMLMActivityToOP(EnumMLMActions.OtherActions, (Storetype)Enum.Parse(typeof(Storetype), objlicense.store_type), objlicense.license_key, "Update record in MELDADEX_Subscription.product_number: " + objlicense.product_number + " license_key:" + objlicense.license_key, false);
                                    }
                                    result = true;
                                }
                                else
                                {
                                    try
                                    {
                                        isMLMSubExist = (int)new SqlCommand("select case when exists((select* from dbo.sysobjects where id = object_id('[dbo].[MLM_Subscription]') AND type in (N'U'))) then 1 else 0 end", mCon).ExecuteScalar() == 1;

                                    }
                                    catch (Exception ex)
                                    {
                                        isMLMSubExist = false;
                                    }
                                    if (!isMLMSubExist)
                                    {
                                        MELDADEX.ProdLicense.Rules.docDataKey.InitMLMSubScriptionDatabase();
                                    }
                                    if (MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Command.UpdateMLMSubscriptionProductKeyByDate(mCon, Convert.ToInt32(objlicense.product_number), objlicense.license_key, objlicense.product_name, Convert.ToDouble(objlicense.product_version), objlicense.expiry_date, objlicense.old_license_key) == 0)
                                    {
                                        MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Command.InsertMLMSubscriptionProductKey(mCon, Convert.ToInt32(objlicense.product_number), objlicense.license_key, objlicense.product_name, Convert.ToDouble(objlicense.product_version), objlicense.expiry_date, "NULL");
                                        MELDADEX.ProdLicense.Rules.Global.ReportMLMActivityToOP(EnumMLMActions.OtherActions, (Storetype)Enum.Parse(typeof(Storetype), objlicense.store_type), objlicense.license_key, "Insert record in MLM_Subscription.product_number: " + objlicense.product_number + " license_key:" + objlicense.license_key, false);
                                    }
                                    else
                                    {
                                        MELDADEX.ProdLicense.Rules.Global.ReportMLMActivityToOP(EnumMLMActions.OtherActions, (Storetype)Enum.Parse(typeof(Storetype), objlicense.store_type), objlicense.license_key, "Update record in MLM_Subscription.product_number: " + objlicense.product_number + " license_key:" + objlicense.license_key, false);
                                    }
                                    result = true;
                                }
                            }


                            // After every item, the session expiry is taken from the response as a
                            // whole and LicenseType goes back to Perpetual, so the global ends as
                            // Perpetual whatever was written.
                            MELDADEX.ProdLicense.Rules.Global.ApplicationSession.ExpiryDate = Convert.ToDateTime(respAll.expiry_date);
                            MELDADEX.ProdLicense.Rules.Global.LicenseType = EnumLicenseType.Perpetual;
                        }
                        // The cache reset runs once, after all items are processed.
                        MELDADEX.ProdLicense.Rules.Global.KeyresetCache();
                    }
                    else
                    {
                        result = false;
                    }
                }
                catch (WebException e)
                {
                    // A WebException sets result to false even when some items were already
                    // written, so no restart prompt appears in that case.
                    result = false;
                    MessageBox.Show(global::CYVANO.MultiLicensingManager.Properties.Resource1.LBL_NOT_REACH_SERVER, global::CYVANO.MultiLicensingManager.Properties.Resource1.LBL_RR_LICENSING, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    MELDADEX.ProdLicense.Rules.Global.ReportMLMActivityToOP(EnumMLMActions.OtherActions, Storetype.Store, string.Empty, "Web Exception : Properties.Resource1.LBL_NOT_REACH_SERVER", false);
                }
                catch (Exception ex)
                {
                    result = false;
                    MessageBox.Show(ex.Message, global::CYVANO.MultiLicensingManager.Properties.Resource1.LBL_RR_LICENSING_SERVER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    MELDADEX.ProdLicense.Rules.Global.ReportMLMActivityToOP(EnumMLMActions.OtherActions, Storetype.Store, string.Empty, "Exception : " + global::CYVANO.MultiLicensingManager.Properties.Resource1.LBL_RR_LICENSING_SERVER + "-" + ex.Message.ToString(), false);
                }

                if (result)
                {
                    MessageBox.Show(string.Format("Please restart MELDADEX Terminal(s) for the changes to take effect."), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }


            }

        }
        #endregion
        #endregion
        #region dailytask
        /// <summary>
        /// Runs the renewal check only during the last seven days of the month. Returns false only
        /// when the enhancement plan or the auto-renewal gives status 2. Exceptions are logged and
        /// return true.
        /// </summary>
        private bool PerformTask()
        {
            MELDADEX.ProdLicense.Rules.Global.WriteLog(" In PerformTask" + " " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "\n");
            try
            {
                // In a 30-day month the window is days 24 to 30, built as the last day minus 0 to
                // 6 days; today must equal one of them.
                var lastDayOfMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));
                var monthDates = Enumerable.Range(0, 7)
                                     .Select(i => lastDayOfMonth.Date.AddDays(-i))
                                     .ToArray();
                foreach (var dtInvoiceNumber in monthDates)
                {
                    if (dtInvoiceNumber == DateTime.Today.Date)
                    {
                        MELDADEX.MLMWinService.MELDADEX_MultiModuleLicense.EPResult eResult = new MELDADEX.MLMWinService.MELDADEX_MultiModuleLicense.EPResult();
                        MELDADEX.ProdLicense.Rules.Global.WriteLog("Calling Get EP - " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
                        // AutoRenewLicense is initialised with the session connection string
                        // before GetEP is called.
                        CYVANO.MultiLicensingManager.Models.AutoRenewLicense.Init(Global.ApplicationSession.Database.ConnectionString);
                        eResult = CYVANO.MultiLicensingManager.Models.AutoRenewLicense.GetEP();
                        if (eResult != null)
                        {
                            // Status 1 and status 2 end here. Any other status goes on to the
                            // availability check and automatic relicensing.
                            if (eResult.status == 1)
                            {
                                MELDADEX.ProdLicense.Rules.Global.WriteLog("Get enhancement planing - " + eResult.ErrorMessage + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "\n");
                                return true;
                            }
                            else if (eResult.status == 2)
                            {
                                MELDADEX.ProdLicense.Rules.Global.WriteLog("Get enhancement planing - " + eResult.ErrorMessage + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "\n");
                                return false;
                            }
                            else
                            {
                                MELDADEX.ProdLicense.Rules.Global.WriteLog("Get enhancement planing - " + eResult.message + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "\n");
                                MELDADEX.MLMWinService.MELDADEX_MultiModuleLicense.VerifyAvailablityResult vAvailView = new MELDADEX.MLMWinService.MELDADEX_MultiModuleLicense.VerifyAvailablityResult();
                                vAvailView = CYVANO.MultiLicensingManager.Models.AutoRenewLicense.VerifyAvailablityAndAutoReLicense();
                                // A null result, status 1, or any status other than 2 returns
                                // true.
                                if (vAvailView != null)
                                {
                                    if (vAvailView.status == 1)
                                    {
                                        MELDADEX.ProdLicense.Rules.Global.WriteLog("Auto renewal license - " + vAvailView.ErrorMessage + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "\n");
                                        return true;
                                    }
                                    if (vAvailView.status == 2)
                                    {
                                        MELDADEX.ProdLicense.Rules.Global.WriteLog("Auto renewal license - " + vAvailView.ErrorMessage + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "\n");
                                        return false;
                                    }
                                    else
                                    {
                                        MELDADEX.ProdLicense.Rules.Global.WriteLog("Auto renewal license - " + vAvailView.message + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "\n");
                                        return true;
                                    }

                                }
                                else
                                {
                                    MELDADEX.ProdLicense.Rules.Global.WriteLog("Auto renewal license - result is null - " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "\n");
                                    return true;
                                }
                            }
                        }
                        else
                        {
                            MELDADEX.ProdLicense.Rules.Global.WriteLog("Get enhancement planing - result is null - " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "\n");
                            return true;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                MELDADEX.ProdLicense.Rules.Global.WriteLog("In PerformTask Exception" + ex.Message + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + "\n");
                // Inner exception details are logged on a separate line when present.
                if (ex.InnerException != null)
                    MELDADEX.ProdLicense.Rules.Global.WriteLog(ex.InnerException.ToString());
                return true;
            }

        }

        /// <summary>
        /// Removes terminal links whose license has expired, in two passes over the CYVANO and
        /// MLM tables. Each list is read before its delete so the log records which terminals were
        /// removed. Activity is reported only when the delete affected at least one row.
        /// </summary>
        public static void AutoReleaseStores()
        {
            using (var mCon = new SqlConnection(MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Database.ConnectionString))
            {
                mCon.Open();

                string associatedTerminalTerminals = MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Command.SelectAssociatedTerminalswithExpiredLicense(mCon);
                if (MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Command.DeleteAssociatedTerminalswithExpiredLicense(mCon) > 0)
                {
                    MELDADEX.ProdLicense.Rules.Global.ReportMLMActivityToOP(EnumMLMActions.TerminalUnlinking, Storetype.Store, associatedTerminalTerminals, "Deleted MLM terminal against the expired license." + associatedTerminalTerminals, false);
                    MELDADEX.ProdLicense.Rules.Global.WriteLog("In AutoReleaseStores - Deleted associated MLM terminal of expired license" + associatedTerminalTerminals);

                }
                // Second pass: the MLM variants of the same select and delete, logged with the
                // same message.
                associatedTerminalTerminals = MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Command.SelectAssociatedMLMTerminalswithExpiredLicense(mCon);
                if (MELDADEX.ProdLicense.Rules.Global.ApplicationSession.Command.DeleteAssociatedMLMTerminalswithExpiredLicense(mCon) > 0)
                {
                    MELDADEX.ProdLicense.Rules.Global.ReportMLMActivityToOP(EnumMLMActions.TerminalUnlinking, Storetype.Store, associatedTerminalTerminals, "Deleted MLM terminal against the expired license." + associatedTerminalTerminals, false);
                    MELDADEX.ProdLicense.Rules.Global.WriteLog("In AutoReleaseStores - Deleted associated MLM terminal of expired license" + associatedTerminalTerminals);
                }
            }



        }
        #endregion
    }

}
