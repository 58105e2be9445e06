/*
 * Loads, validates and manages the software licenses of one product for a licensing detail view.
 * InitializeAsync binds the view and fills its ProductDetailsList through GetLicenses, which maps
 * the product number to a software key and display name, reads the stored serials with KeyManager
 * and validates each one. The register, deactivate, refresh, re-license and table-preparation
 * methods each open their own SQL connection from the connection string factory.
 * GetAllSeatsOfProduct and PerformReLicense read _view.ProductDetailsList, so InitializeAsync must
 * run before them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Dapper;
using Newtonsoft.Json;
using CYVANO.MultiLicensingManager.Common;
using CYVANO.MultiLicensingManager.Helper;
using CYVANO.MultiLicensingManager.Interfaces;
using CYVANO.MultiLicensingManager.Interfaces.License;
using CYVANO.MultiLicensingManager.Models.License;
using MELDADEX.ProdLicense.Rules;
using CYVANO.MultiLicensingManager.ViewModels;
using System.Windows.Forms;

namespace CYVANO.MultiLicensingManager.UiControllers
{
	public class LicensingDetailController
	{
		// Productnumbers as used in the CYVANO License Tables
		public const int MELDADEXStoreManagerProduct = 30425;
		public const int RMHPOSProduct = 30426;
		public const int RMHiPOSProduct = 30427;
		public const int MELDADEXPerDeviceProduct = 30431;
		public const int MELDADEXPaymentProduct = 30430;
		public const int MELDADEXArchiveProduct = 30432;
        public const int MELDADEXPaymentProductGiftCard = 30433;
        public const int MELDADEXPaymentProductWallet = 30434;
        public const int MELDADEXPaymentProductACH = 30435;
        public const int MELDADEXPaymentProductFinancing = 30436;
        public const int MELDADEXPaymentProductCrypto = 30437;
        public const int MELDADEXTaxBridgeStoreProduct = 30438;
        /// <summary>
        /// Set only by InitializeAsync; until then it is null and any method that reads the product
        /// list will throw.
        /// </summary>
        private ILicensingDetailViewModel _view;
		private readonly ILicensingQueries _queries;
		/// <summary>
		/// Each method asks this factory for the connection string again rather than caching it.
		/// </summary>
		public readonly IConnectionStringFactory _csf;
        private bool IsLicenseAdded;
        private RRLicenseManager rr = new RRLicenseManager();
        private LicenseManagement lic = new LicenseManagement();

		public LicensingDetailController(
			ILicensingQueries queries, IConnectionStringFactory csf)
		{
			_queries = queries;
			_csf = csf;
		}

		/// <summary>
		/// The toolbar is refreshed after the list is replaced so that the buttons reflect the
		/// licenses just loaded.
		/// </summary>
		public async Task InitializeAsync(ILicensingDetailViewModel view)
		{
			_view = view;
			_view.ProductDetailsList = new List<RRAppKeyModel>(await GetLicenses(_view.ProductNumber));
			_view.RefreshToolBarButtons();
		}

		/// <summary>
		/// Returns one row per stored serial of the product, or a single inactive placeholder row
		/// when it has none; a product number that matches no branch leaves the dictionary empty,
		/// so the result is an empty list.
		/// </summary>
		private async Task<IEnumerable<RRAppKeyModel>> GetLicenses(int ProdNo)
		{
            var prodKeyTrim = new List<RRAppKeyModel>();
            var licenseProducts = new Dictionary<int, Tuple<string, string>>();
            // Each branch adds one entry keyed by the product number, where Item1 is the software
            // key used for validation and stored as ProdCode, and Item2 is the display name.
            if (ProdNo == MELDADEXPerDeviceProduct)
            {
                licenseProducts.Add(MELDADEXPerDeviceProduct, Tuple.Create("<MOBILE_SOFTWARE_KEY>", "MELDADEX Mobile HandHeld Suite"));
            }
            else if (ProdNo == MELDADEXPaymentProduct)
            {
                licenseProducts.Add(MELDADEXPaymentProduct, Tuple.Create("<PAYMENT_CARDS_SOFTWARE_KEY>", "Payment Bridge - Cards"));
            }
            else if (ProdNo == MELDADEXPaymentProductGiftCard)
            {
                licenseProducts.Add(MELDADEXPaymentProductGiftCard, Tuple.Create("<PAYMENT_GIFTCARDS_SOFTWARE_KEY>", "Payment Bridge - GiftCards"));
            }
            else if (ProdNo == MELDADEXPaymentProductWallet)
            {
                licenseProducts.Add(MELDADEXPaymentProductWallet, Tuple.Create("<PAYMENT_WALLETS_SOFTWARE_KEY>", "Payment Bridge - Wallets"));
            }
            else if (ProdNo == MELDADEXPaymentProductACH)
            {
                licenseProducts.Add(MELDADEXPaymentProductACH, Tuple.Create("<PAYMENT_ACH_SOFTWARE_KEY>", "Payment Bridge - ACH"));
            }
            else if (ProdNo == MELDADEXPaymentProductFinancing)
            {
                licenseProducts.Add(MELDADEXPaymentProductFinancing, Tuple.Create("<PAYMENT_FINANCING_SOFTWARE_KEY>", "Payment Bridge - Financing"));
            }
            else if (ProdNo == MELDADEXPaymentProductCrypto)
            {
                licenseProducts.Add(MELDADEXPaymentProductCrypto, Tuple.Create("<PAYMENT_CRYPTO_SOFTWARE_KEY>", "Payment Bridge - Crypto"));
            }
            else if (ProdNo == MELDADEXArchiveProduct)
            {
                licenseProducts.Add(MELDADEXArchiveProduct, Tuple.Create("<ARCHIVE_BRIDGE_SOFTWARE_KEY>", "MELDADEX Archive Bridge"));
            }
            else if (ProdNo == MELDADEXStoreManagerProduct)
            {
                licenseProducts.Add(MELDADEXStoreManagerProduct, Tuple.Create("<STORE_MANAGER_SOFTWARE_KEY>", "MELDADEX Store Manager"));
            }
            else if (ProdNo == RMHPOSProduct)
            {
                licenseProducts.Add(RMHPOSProduct, Tuple.Create("<POS_SOFTWARE_KEY>", "MELDADEX POS"));
            }
            else if (ProdNo == RMHiPOSProduct)
            {
                licenseProducts.Add(RMHiPOSProduct, Tuple.Create("<IPOS_SOFTWARE_KEY>", "MELDADEX iPOS"));
            }
            else if (ProdNo == MELDADEXArchiveProduct)
            {
                licenseProducts.Add(MELDADEXArchiveProduct, Tuple.Create("<ARCHIVE_BRIDGE_SOFTWARE_KEY>", "MELDADEX Archive Bridge"));
            }
            else if (ProdNo == MELDADEXTaxBridgeStoreProduct)
            {
                licenseProducts.Add(MELDADEXTaxBridgeStoreProduct, Tuple.Create("<TAX_BRIDGE_STORE_SOFTWARE_KEY>", "MELDADEX Tax Bridge - Store"));
            }
            using (var con = new SqlConnection(_csf.GetConnectionString()))
            {
                await con.OpenAsync();
                var rr = new RRLicenseManager(_csf.GetConnectionString());
                // The global session database connection is pointed at this open connection, which
                // the using block disposes on exit.
                Global.ApplicationSession.Database.m_objConnection = con;
                var keyManager = new KeyManager();
                // The result is indexed by product number, and each entry pairs a license type
                // with the serials stored under it.
                var activationDetail = keyManager.GetLicenses(con, licenseProducts.Keys.ToArray());

                foreach (var prod in licenseProducts)
                {
                    foreach (var license in activationDetail[prod.Key])
                    {
                        foreach (var item in license.Value)
                        {
                            // These ref outputs are fresh for each serial, so one serial's expiry,
                            // seats, version or fail reason is never carried into the next row.
                            DateTime? expDate = null;
                            byte extData = 0;
                            int failReason = 0;
                            byte ver = 0;

                            // The shared KeyManager is given the product's ID and key before every
                            // validation call.
                            keyManager.SoftwareID = prod.Key;
                            keyManager.SoftwareKey = prod.Value.Item1;


                            // A valid serial becomes ActiveState and any other becomes
                            // InActiveState; for example, two stored serials with only one valid
                            // give two rows, one active and one inactive.
                            var valid = keyManager.ValidateSerialKey(item, ref expDate, ref extData, ref ver, ref failReason);
                            var prodKey = new RRAppKeyModel
                            {
                                ID = prod.Key,
                                Name = prod.Value.Item2,
                                ProdCode = prod.Value.Item1,
                                LicenseMode = valid == true ? EnumLicenseMode.ActiveState : EnumLicenseMode.InActiveState,
                                ExpDate = expDate,
                                Version = ver.ToString(),
                                ExtData = extData,
                                LicProductType = license.Key,
                                FailReason = failReason,
                                Code = item
                            };
                            prodKeyTrim.Add(prodKey);
                        }
                    }
                    // The placeholder keeps the product visible in the view even with no stored
                    // serial; its Code is null and its type is Standard.
                    if (!prodKeyTrim.Any(p => p.ID == prod.Key))
                    {
                        prodKeyTrim.Add(new RRAppKeyModel()
                        {
                            ID = prod.Key,
                            Name = prod.Value.Item2,
                            ProdCode = prod.Value.Item1,
                            LicenseMode = MELDADEX.ProdLicense.Rules.EnumLicenseMode.InActiveState,
                            ExpDate = null,
                            Version = null,
                            ExtData = 0,
                            LicProductType = EnumLicenseType.Standard,
                            FailReason = 0,
                            Code = null
                        });
                    }
                }
            }
            return prodKeyTrim;
		}

		/// <summary>
		/// Builds the license manager for this product with the SetOfNumbers key kind and the entry
		/// assembly's major version, then runs the registration synchronously; Task.FromResult only
		/// wraps the result that is already computed.
		/// </summary>
		public async Task<bool> OpenRegisterLicenseAsync(RRAppKeyModel product, int CustomerNumber, string Token, int numberOfSeats = 0)
		{
			var rOBJ = new RRLicenseManager();
			var assVer = Assembly.GetEntryAssembly().GetName().Version.Major;

            rOBJ.Build(_csf.GetConnectionString(), product.ID, product.ProdCode, product.Name, KeySpecific.SetOfNumbers, assVer);
            
            return await Task.FromResult(Global.OpenRegisterLicense(numberOfSeats, CustomerNumber, Token));
		}

        /// <summary>
        /// Its body is the same as PerformDeactivateLicenseAsync: it calls the same deactivation
        /// with the same arguments.
        /// </summary>
        public async Task<DeactivateReturn> PerformDeactivateMLMLicenseAsync(bool deactivateSelectedOnly, params string[] licenseSerials)
        {
            DeactivateReturn returnObj = null;
            using (var con = new SqlConnection(_csf.GetConnectionString()))
            {
                await con.OpenAsync();
                returnObj = LicenseManager.PerformDeactivateLicense(con, deactivateSelectedOnly, licenseSerials);
                con.Close();
            }
            return await Task.FromResult(returnObj);
        }

        /// <summary>
        /// Deactivates the given serials, passing deactivateSelectedOnly through unchanged; only
        /// opening the connection is awaited, and the deactivation itself runs synchronously.
        /// </summary>
        public async Task<DeactivateReturn> PerformDeactivateLicenseAsync(bool deactivateSelectedOnly, params string[] licenseSerials)
		{
            DeactivateReturn returnObj = null;
            using (var con = new SqlConnection(_csf.GetConnectionString()))
			{
				await con.OpenAsync();
                returnObj = LicenseManager.PerformDeactivateLicense(con, deactivateSelectedOnly, licenseSerials);
                con.Close();
			}
			return await Task.FromResult(returnObj);
		}

        /// <summary>
        /// Same flow as PerformDeactivateLicenseAsync, but it calls the seat-based deactivation
        /// routine.
        /// </summary>
        public async Task<DeactivateReturn> PerformDeactivateLicenseAsyncbySeats(bool deactivateSelectedOnly, params string[] licenseSerials)
        {
            DeactivateReturn returnObj = null;
            using (var con = new SqlConnection(_csf.GetConnectionString()))
            {
                await con.OpenAsync();
                returnObj = LicenseManager.PerformDeactivateLicenseByseats(con, deactivateSelectedOnly, licenseSerials);
                con.Close();
            }
            return await Task.FromResult(returnObj);
        }

        /// <summary>
        /// The per-device product returns at once; any other product refreshes its terminals with
        /// the seat total from GetAllSeatsOfProduct.
        /// </summary>
        public async Task RefreshTerminalsAsync(RRAppKeyModel product)
		{
			if(product.ID == MELDADEXPerDeviceProduct)
			{
				return;
			}
			using (var con = new SqlConnection(_csf.GetConnectionString()))
			{
				await con.OpenAsync();
                LicenseManager.RefreshTerminals(con, GetAllSeatsOfProduct(product),true);
				con.Close();
			}
		}

		/// <summary>
		/// Adds up ExtData over the loaded rows of the same product whose Status is Activated; for
		/// example, activated rows with 5 and 3 give 8. If that sum is 0, the product's own ExtData
		/// is used instead.
		/// </summary>
		public int GetAllSeatsOfProduct(RRAppKeyModel product)
		{
			int allSeats = 0;
            allSeats = _view.ProductDetailsList.Where(l => l.ID == product.ID && l.Status == EnumLicenseCaption.Activated).ToList().Sum(s => s.ExtData);
            if (allSeats == 0)
			{
				allSeats = product.ExtData;
			}
			return allSeats;
		}

		/// <summary>
		/// Validation runs first and throws a ValidationException, so nothing is deactivated or
		/// cleared while other instances are running. Every row that is not InActiveState is then
		/// deactivated. The result can be null if the deactivation call returns null.
		/// </summary>
		public async Task<DeactivateReturn> PerformReLicense()
		{
			DeactivateReturn returnObj = null;
			using (var con = new SqlConnection(_csf.GetConnectionString()))
			{
				await con.OpenAsync();
				await ValidateBeforeReLicenseAsync(con);
				List<string> licSerial = new List<string>();
				// Placeholder rows and rows that failed validation are InActiveState, so their
				// codes are not sent for deactivation.
				_view.ProductDetailsList.Where(l=>l.LicenseMode !=EnumLicenseMode.InActiveState).ToList().ForEach(ld =>
				{
					licSerial.Add(ld.Code);
				});
				if(licSerial.Count > 0)
				{
                    returnObj = LicenseManager.PerformDeactivateLicense(con, false, licSerial.ToArray());
					// ClearLicense runs only when deactivation reports Success; otherwise the
					// failed result is returned without clearing.
					if(returnObj != null && returnObj.status == StatusCode.Success)
					{
						LicenseManager.ClearLicense(con, true);
					}
				}
				else
				{
					// With no active serials there is nothing to deactivate, so a success result
					// is made here and the license is cleared directly.
					returnObj = new DeactivateReturn
					{
						message = "Re-License successful.",
						status = StatusCode.Success
					};
					LicenseManager.ClearLicense(con, true);
				}
            }
			return returnObj;
		}

		/// <summary>
		/// Throws when the SQL Server process list shows running programs whose names start with
		/// the store prefix; it returns quietly when there are none.
		/// </summary>
		private async Task ValidateBeforeReLicenseAsync(SqlConnection con)
		{
			SqlDataAdapter sda = new SqlDataAdapter(new SqlCommand(@"SELECT count(PROGRAM_NAME),program_Name FROM 
                                MASTER.DBO.SYSPROCESSES WHERE PROGRAM_NAME LIKE 'MELDADEXSto%' 
                                group by program_name", con));
			
			DataSet ds = new DataSet();
			sda.Fill(ds);

			int countProcesses = 0;
			string msg = string.Empty;

			if (ds.Tables[0].Rows.Count > 0)
			{
				// The query groups by program name, so this counts distinct program names rather
				// than connections; three connections from one program count as 1.
				countProcesses = ds.Tables[0].AsEnumerable().Count(dr => dr.Field<string>("Program_name").Contains("MELDADEXSto"));
			}
			else
			{
				return;
			}

			// A caller whose entry assembly name contains "Manager" is allowed one matching
			// program name, which is taken to be itself; it fails only when there are two or more.
			// Any other caller fails on the first match.
			bool isManager = Assembly.GetEntryAssembly().FullName.Contains("Manager");
			if(countProcesses == 0)
			{
				return;
			}
			if(isManager)
			{
                if (countProcesses > 1)
                {
                    msg = "Re-License, needs to close all other running MELDADEX MultiLicensing(s).";
                }
			}
			else if(countProcesses > 0)
			{
				msg = "Re-License, needs to close all running MELDADEX MultiLicensing(s).";
			}

			if(!string.IsNullOrEmpty(msg))
			{
				throw new ValidationException(msg);
			}

			// Everything above runs synchronously; this await only completes the async method.
			await Task.FromResult(0);
		}

		/// <summary>
		/// Creates the MELDADEX_LicenseHolder table only when no user table of that name exists, so
		/// repeated calls change nothing.
		/// </summary>
		public async Task PrepareLicenseAsync()
		{
			using (var con = new SqlConnection(_csf.GetConnectionString()))
			{
				await con.OpenAsync();
				var sqlCmd = new SqlCommand(@"IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE [id]=object_id(N'[MELDADEX_LicenseHolder]') AND objectproperty([id],N'IsUserTable') = 1 )
                CREATE TABLE [dbo].[MELDADEX_LicenseHolder](
                    [ID] [int] Identity(1,1),
	                [LicenseType] [smallint] DEFAULT(0),
	                [RecID] [int] DEFAULT(0)
                );", con);
				sqlCmd.ExecuteNonQuery();
				con.Close();
			}
		}
	}
}
