/*
 * Loads the license keys of two products from SQL Server, validates each one, and hands the
 * resulting rows to a licensing detail view model. The view's list then drives the other
 * operations: seat counting, terminal refresh and re-licensing. Re-licensing deactivates the
 * non-trial serials and clears the license only after a pass. InitializeAsync has to run first,
 * because those methods read _view.ProductDetailsList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELDADEX.APP.Common;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.APP.Resources;
using MELDADEX.ProdLicense.Rules;
using LicenseManager = MELDADEX.Central.Manager.Services.LicenseManager;

namespace MELDADEX.Central.Manager.UiControllers
{
    public class LicensingDetailController
    {
        /// <summary>
        /// Product IDs serve as the keys for the key lookup and tell per-user rows from per-store
        /// rows; RefreshTerminalsAsync skips the per-user one.
        /// </summary>
        public const int MELDEZOPerUserProduct = 30428;
        public const int MELDEZOPerStoreProduct = 30429;

        /// <summary>
        /// Assigned only in InitializeAsync; GetAllSeatsOfProduct and PerformReLicense dereference
        /// it.
        /// </summary>
        private ILicensingDetailViewModel _view;
        private readonly ILicensingQueries _queries;
        private readonly IConnectionStringFactory _csf;
        private bool IsLicenseAdded = false;
        private RRLicenseManager rr = new RRLicenseManager();
        private LicenseManagement lic = new LicenseManagement();

        public LicensingDetailController(ILicensingQueries queries, IConnectionStringFactory csf)
        {
            _queries = queries;
            _csf = csf;
        }

        /// <summary>
        /// The list is replaced with a new one rather than merged, so rows from an earlier load do
        /// not survive a re-initialize.
        /// </summary>
        public async Task InitializeAsync(ILicensingDetailViewModel view)
        {
            _view = view;
            _view.ProductDetailsList = new List<RRAppKeyModel>(await GetLicenses());
            _view.RefreshToolBarButtons();
        }

        async Task<IEnumerable<RRAppKeyModel>> GetLicenses()
        {
            var licenses = new List<RRAppKeyModel>();
            // Maps each product ID to a pair: Item1 is set as km.SoftwareKey and copied to
            // ProdCode, and Item2 becomes the row's Name.
            var products = new Dictionary<int, Tuple<string, string>>
            {
                { MELDEZOPerUserProduct, new Tuple<string, string>("<PER_USER_SOFTWARE_KEY>", "MELDADEX Central Users") },
                { MELDEZOPerStoreProduct, new Tuple<string, string>("<PER_STORE_SOFTWARE_KEY>", "MELDADEX Central Stores") },
            };

            using (var con = new SqlConnection(_csf.GetConnectionString()))
            {
                await con.OpenAsync();
                new RRLicenseManager(_csf.GetConnectionString());
                // The global session shares this connection, which is disposed when the using
                // block ends.
                Global.ApplicationSession.Database.m_objConnection = con;

                var km = new KeyManager();
                // The result is indexed by product ID; each entry yields pairs whose Key is stored
                // as LicProductType and whose Value holds the serial keys.
                var keys = km.GetLicenses(con, products.Keys.ToArray());
                foreach (var prod in products)
                {
                    foreach (var pk in keys[prod.Key])
                    {
                        foreach (var key in pk.Value)
                        {
                            // The ref outputs are reset for each key, so one key's expiry, seat
                            // data or failure code never carries over to the next.
                            DateTime? expDate = null;
                            byte extData = 0;
                            int fail = 0;
                            byte ver = 0;
                            km.SoftwareID = prod.Key;
                            km.SoftwareKey = prod.Value.Item1;
                            // A valid key gives a Normal row and an invalid one a Trial row;
                            // either way the key is kept, with its failure code in FailReason.
                            bool valid = km.ValidateSerialKey(key, ref expDate, ref extData, ref ver, ref fail);

                            licenses.Add(new RRAppKeyModel
                            {
                                ID = prod.Key, Name = prod.Value.Item2, ProdCode = prod.Value.Item1, 
                                LicenseMode = valid ? EnumLicenseMode.Normal : EnumLicenseMode.Trial, ExpDate = expDate, 
                                Version = ver.ToString(), ExtData = extData, LicProductType = pk.Key, FailReason = fail,
                                Code = key,
                            });
                        }
                    }

                    // Each product appears at least once. For example, if no per-store keys exist,
                    // one Trial row with null Code and ExtData 0 is added.
                    if (!licenses.Any(p => p.ID == prod.Key))
                    {
                        licenses.Add(new RRAppKeyModel
                        {
                            ID = prod.Key, Name = prod.Value.Item2, ProdCode = prod.Value.Item1,
                            LicenseMode = EnumLicenseMode.Trial, ExpDate = null,
                            Version = null, ExtData = 0, LicProductType = 0, FailReason = 0,
                            Code = null,
                        });
                    }
                }
            }

            return licenses;
        }

        public async Task<DeactivateReturn> PerformDeactivateLicenseAsync(bool deactivateSelectedOnly, params string[] licenseSerials)
        {
            return null;
        }

        public async Task RefreshTerminalsAsync(RRAppKeyModel product)
        {
            // Per-user licensing has no terminals to refresh.
            if (product.ID == MELDEZOPerUserProduct) return;

            using (var con = new SqlConnection(_csf.GetConnectionString()))
            {
                await con.OpenAsync();
                LicenseManager.RefreshTerminals(con, GetAllSeatsOfProduct(product), true);
                con.Close();
            }
        }

        /// <summary>
        /// Sums ExtData over rows of the same product whose Status is Valid, and falls back to the
        /// product's own ExtData when that sum is 0. For example, valid rows with 5 and 10 give 15,
        /// while no valid rows give product.ExtData.
        /// </summary>
        public Int32 GetAllSeatsOfProduct(RRAppKeyModel product)
        {
            Int32 valNum = 0;

            valNum = _view.ProductDetailsList.Where(l => l.ID == product.ID && l.Status == EnumLicenseCaption.Valid).ToList().Sum(s => s.ExtData);

            if (valNum == 0)
            {
                valNum = product.ExtData;
            }

            return valNum;

        }

        /// <summary>
        /// The connection is opened before the prompt; answering anything but Yes returns false and
        /// leaves the license untouched.
        /// </summary>
        public async Task<bool> RelicenseAsync()
        {
            using (var con = new SqlConnection(_csf.GetConnectionString()))
            {
                await con.OpenAsync();


                if (System.Windows.Forms.MessageBox.Show(CentralResource.MSG_RELICENSE_ENSURE_CLOSE_ALL_MANAGER_SERVICE, "Re-license", MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
                {
                    return false;
                }

                 await _queries.ClearLicenseAsync(con);

                return true;
            }
        }

        /// <summary>
        /// Returns Fail when validation is declined. Otherwise it returns the deactivation result,
        /// or a synthetic Pass when there was nothing to deactivate.
        /// </summary>
        public async Task<DeactivateReturn> PerformReLicense()
        {
            var dr = default(DeactivateReturn);
            using (var con = new SqlConnection(_csf.GetConnectionString()))
            {
                await con.OpenAsync();

                if (await ValidateBeforeReLicenseAsync(con) == false)
                {
                    return new DeactivateReturn { status = StatusCode.Fail};
                }

                List<string> licSerial = new List<string>();
                // Only non-trial rows are collected, so the placeholder rows and their null Code
                // are never sent for deactivation.
                _view.ProductDetailsList.Where(l => l.LicenseMode != EnumLicenseMode.Trial).ToList().ForEach(ld =>
                {
                    licSerial.Add(ld.Code);
                });

                //deactivate
                if (licSerial.Count > 0)
                {
                    // ClearLicense runs only on a Pass; on a null or failed result, dr is returned
                    // as is and the stored license is kept.
                    dr = LicenseManager.PerformDeactivateLicense(con, false, licSerial.ToArray());

                    if (dr != null && dr.status == StatusCode.Pass)
                    {
                        LicenseManager.ClearLicense(con, true);
                    }
                }
                else
                {
                    // With no licensed serials, nothing is deactivated, so the license is cleared
                    // directly.
                    dr = new DeactivateReturn { message = "Re-License successful.", status = StatusCode.Pass };
                    LicenseManager.ClearLicense(con, true);
                }
            }

            return dr;
        }

        /// <summary>
        /// Looks for server processes whose program name begins with RMHCM or RMHCS. With none
        /// found it returns true at once; otherwise the outcome depends on the user's Yes/No
        /// answer.
        /// </summary>
        async Task<bool> ValidateBeforeReLicenseAsync(SqlConnection con)
        {
            SqlDataAdapter sda = new SqlDataAdapter(new SqlCommand(@"SELECT count(PROGRAM_NAME),program_Name FROM 
                                MASTER.DBO.SYSPROCESSES WHERE PROGRAM_NAME LIKE 'RMHCM%' OR PROGRAM_NAME LIKE 'RMHCS%'
                                group by program_name", con));

            var dt = new DataSet();
            sda.Fill(dt);

            if (dt.Tables[0].Rows.Count > 0)
            {
                var mgrCount = dt.Tables[0].AsEnumerable().Count(dr => dr.Field<string>("Program_name").Contains("RMHCM"));
                var servCount = dt.Tables[0].AsEnumerable().Count(dr => dr.Field<string>("Program_name").Contains("RMHCS"));
            }
            else
            {
                return true;
            }

            var isManager = Assembly.GetEntryAssembly().FullName.Contains("Manager");

            if (System.Windows.Forms.MessageBox.Show(CentralResource.MSG_RELICENSE_ENSURE_CLOSE_ALL_MANAGER_SERVICE, "Re-license", MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
            {
                return false;
            }

            return await Task.FromResult(true);
        }

        public async Task PrepareLicenseAsync()
        {
            using (var con = new SqlConnection(_csf.GetConnectionString()))
            {
                await con.OpenAsync();

                // The table is created only when it is absent, so repeated calls do nothing
                // further.
                new SqlCommand(@"IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE [id]=object_id(N'[MELDADEX_LicenseHolder]') AND objectproperty([id],N'IsUserTable') = 1 )
                CREATE TABLE [dbo].[MELDADEX_LicenseHolder](
                    [ID] [int] Identity(1,1),
	                [LicenseType] [smallint] DEFAULT(0),
	                [RecID] [int] DEFAULT(0));", con).ExecuteNonQuery();

                con.Close();
            }
        }
    }
}
