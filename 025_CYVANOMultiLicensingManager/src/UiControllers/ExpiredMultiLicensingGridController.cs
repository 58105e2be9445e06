/*
 * Builds the grid of expired store licences. GetDataAsync chooses how to fetch a MultiLicenseModel
 * from the stored licence key and Global login state, keeps group tokens of store type "Store"
 * ordered by product name, and turns them into a DataSet. It then keeps only rows whose Expiry is
 * a date before today and whose licence type is not Diagnostic-NFR. The base class sorts and
 * searches that single table. The OTP methods read a JSON response, decrypt its Data field, and
 * strip listed control characters. Row ids from the grid are matched against the LicID column to
 * build the detail screen's context.
 */
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using Newtonsoft.Json;
using MELDADEX.Central.Manager.Services.Extensions;
using CYVANO.MultiLicensingManager.Common;
using CYVANO.MultiLicensingManager.Interfaces;
using CYVANO.MultiLicensingManager.Interfaces.MultiLicense;
using CYVANO.MultiLicensingManager.Models;
using CYVANO.MultiLicensingManager.Models.Item;
using CYVANO.MultiLicensingManager.ViewModels;
using MELDADEX.ProdLicense.Rules;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MELDADEX.APP.DB;

namespace CYVANO.MultiLicensingManager.UiControllers
{
    public class ExpiredMultiLicensingGridController : BaseGridController
    {
        private readonly IMultiLicenseQueries _MultiLicenseQueries;
        public MultiLicenseModel _stkMain;
        public AllStoreLicenseModel _AllStoreLicenseModel;
        public OTPSendMailsModel _optMails;

        private readonly IMultiLicenseCommands _MultiLicenseCommands;
        private readonly IDataProvider _data;
        private IConnectionStringFactory _csf;

        public ExpiredMultiLicensingGridController(IMultiLicenseQueries MultiLicenseQueries, IMultiLicenseCommands MultiLicenseCommands, IDataProvider data, IConnectionStringFactory csf)
        {
            _MultiLicenseQueries = MultiLicenseQueries;
            _MultiLicenseCommands = MultiLicenseCommands;
            _data = data;
            _csf = csf;
            Init();
        }
        protected override string DefaultSelectedColumnKey => "ProductNumber";
        protected override bool DefaultSelectedIsDesc => false;
        public override string Title => "Expired License(s) Summary";
        public override string RowIdKey => "LicID";
        /// <summary>
        /// Static, so the value is shared by every instance.
        /// </summary>
        public static int intBatchID { get; set; }
        public bool IsStoreLicensed { get; set; }
        /// <summary>
        /// This public property is separate from the base class's private field and from its
        /// IGridController.BaseBasicFilter, so setting it here does not change the filters the base
        /// class builds.
        /// </summary>
        public string BaseBasicFilter { get; set; }
        public override async Task<DataSet> GetDataAsync()
        {
            _stkMain = new MultiLicenseModel();
            // Only the first returned key is used below.
            var v = await _MultiLicenseQueries.GetLicenseKeyAsync(0);
            if (v.Count() > 0)//lic
            {
                // When the first key has a Code, the licence is fetched by that code; otherwise it
                // falls back to the customer number and OTP.
                if (!String.IsNullOrEmpty(v.FirstOrDefault().Code)) //if activated already
                {
                    _stkMain = await _MultiLicenseQueries.GetMultiicenseLicenseAsync(v.FirstOrDefault().Code.ToString(), Global.CustomerNo, Global.DistributorNo);
                }
                else if (!String.IsNullOrEmpty(Global.CustomerNo) && !String.IsNullOrEmpty(Global.OTP))
                {
                    _stkMain = await _MultiLicenseQueries.GetMultiicenseLicenseBycustomerNoAsync(Global.CustomerNo, Global.OTP, Global.RegisteredEmail);
                }
            }
            else if (Global.IsLicenceNotFound)
            {
                _stkMain = await _MultiLicenseQueries.GetMultiicenseLicenseBycustomerNoAsync(Global.CustomerNo, Global.OTP, Global.RegisteredEmail);
            }
            else if (!String.IsNullOrEmpty(Global.CustomerNo) && !String.IsNullOrEmpty(Global.OTP))
            {
                _stkMain = await _MultiLicenseQueries.GetMultiicenseLicenseBycustomerNoAsync(Global.CustomerNo, Global.OTP, Global.RegisteredEmail);
            }
            else
            {
                // With no key, no not-found flag and no customer number or OTP, there is nothing
                // to fetch, so the grid gets null.
                return null;
            }

            if (_stkMain.GroupTokens == null) return null;
            else
                _dataSet = _stkMain.GroupTokens.Where(x => x.Storetype == "Store").OrderBy(x => x.Productname).ToDataSet();

            DataTable Result = new DataTable();
            // Copy then Clear keeps the schema with no rows, so qualifying rows can be added by
            // ItemArray.
            if (_dataSet.Tables[0].Rows.Count > 0)
            {
                Result = _dataSet.Tables[0].Copy();
                Result.Rows.Clear();
            }
            else
            {
                // When no store tokens remain, the method returns null rather than an empty table.
                return null;
            }

            foreach (DataRow datarow in _dataSet.Tables[0].Rows)
            {
                // "Lifetime" rows never expire and are skipped before the date parse.
                if (Convert.ToString(datarow["Expiry"]) != "Lifetime")
                {
                    // The comparison is strict: an expiry of yesterday is kept, while one of today
                    // is not. A non-date value makes Convert.ToDateTime throw.
                    if (Convert.ToDateTime(datarow["Expiry"]) < DateTime.Now.Date)
                    {
                        // Whichever login branch applies, rows of type Diagnostic-NFR are left
                        // out.
                        if ((Global.IsDistributorLogin && !Global.IsDiagnosticsPerform) || (Global.IsResellerLogin && !Global.IsDiagnosticsPerform))  //(this is for distributors who is not having the access of diagnostics),(this is for resellers who is not having the access of diagnostics),
                        {
                            if (Convert.ToString(datarow["Licensetype"]) != "Diagnostic-NFR") Result.Rows.Add(datarow.ItemArray);
                        }
                        else
                        {
                            if (Convert.ToString(datarow["Licensetype"]) != "Diagnostic-NFR") Result.Rows.Add(datarow.ItemArray);
                        }
                    }
                }
            }
            // _dataSet is replaced by a set holding only the filtered table, which the base
            // class's views then use.
            _dataSet = new DataSet();
            _dataSet.Tables.Add(Result);
            return _dataSet;
        }

        private static String ReplaceBadWords(String input)
        {
            // Each listed character is removed from the decrypted text.
            String[] replaceChar = { "\x07", "\x10", "\x03", "\x06" };
            System.Text.StringBuilder sb = new System.Text.StringBuilder(input);
            replaceChar.ToList().ForEach(
                delegate (string Char)
                {
                    if (Char != "") sb = sb.Replace(Char, string.Empty);
                });
            return sb.ToString();
        }
        public override string GetOTPEmails()
        {
            _optMails = new OTPSendMailsModel();
            // Convert.ToInt32 throws if the customer number is not numeric. The JSON carries an
            // encrypted Data field and a Date that is parsed and passed to the decryption along
            // with it.
            var data = _MultiLicenseQueries.GetOTPEmailsAsync(Convert.ToInt32(Global.CustomerNo), "");
            var result = JsonConvert.DeserializeObject<Commanresponse>(data);
            return ReplaceBadWords(AesCrypto.Decrypt(result.Data, DateTime.Parse(result.Date))).ToString();
        }
        public  override string GetOTPResetStoreEmails()
        {
            _optMails = new OTPSendMailsModel();
            // Same source and decoding as GetOTPEmails.
            var data = _MultiLicenseQueries.GetOTPEmailsAsync(Convert.ToInt32(Global.CustomerNo), "");
            var result = JsonConvert.DeserializeObject<Commanresponse>(data);
            return ReplaceBadWords(AesCrypto.Decrypt(result.Data, DateTime.Parse(result.Date))).ToString();
        }
        public override string VerifyOTP(string OTP)
        {
            _optMails = new OTPSendMailsModel();
            // The reply is decoded in the same way as the OTP email lists.
            var data = _MultiLicenseQueries.VerifyOTPAsync(OTP);
            var result = JsonConvert.DeserializeObject<Commanresponse>(data);
            return ReplaceBadWords(AesCrypto.Decrypt(result.Data, DateTime.Parse(result.Date))).ToString();
        }
        private void Init()
        {
        }
        public rrTable Build(DataSourceKind DataSource, String ReportKey)
        {
            // Both arguments are ignored, and the table is always built from fixed values.
            var Default = new rrTable("License", "License", "LicenseID", true);
            return Default;
        }
        public override DetailContext GenerateDataContextForRowWithId(int rowId)
        {
            // The rows come from the underlying table in table order, not from the view's sorted
            // or filtered order.
            var gridRows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            // A rowId of 0 means no current row (index -1). Other ids are matched against the
            // RowIdKey column.
            var currentRowIndex = rowId == 0 ? -1 : gridRows.GetIndexOf(r => Convert.ToString(r[RowIdKey]) == rowId.ToString());
            return new DetailContext() { GridRows = gridRows, CurrentRowIndex = currentRowIndex, GridController = this, ID = rowId };
        }
        public bool ValuefromEnumToBoolean(IEnumerable<IdAndName> ConfigCollect, int Key)
        {
            // SingleOrDefault throws if more than one entry has the key. Name "1" gives true and
            // "0" gives false, while a non-numeric Name throws.
            var t = ConfigCollect.Where(a => a.Id == Key).Select(a => a.Name).SingleOrDefault();
            return t == null ? false : Convert.ToBoolean(Convert.ToInt32(t));
        }
        public int ValuefromEnumToInteger(IEnumerable<IdAndName> ConfigCollect, int Key)
        {
            var t = ConfigCollect.Where(a => a.Id == Key).Select(a => a.Name).SingleOrDefault();
            // A missing key gives 0.
            return t == null ? 0 : Convert.ToInt32(t);
        }
        public string ValuefromEnumToString(IEnumerable<IdAndName> ConfigCollect, int Key)
        {
            var t = ConfigCollect.Where(a => a.Id == Key).Select(a => a.Name).SingleOrDefault();
            // A missing key gives null.
            return t == null ? null : Convert.ToString(t);
        }
        public async override Task<DataTable> GetALLStoreDataAsync()
        {
            _AllStoreLicenseModel = new AllStoreLicenseModel();
            // Rows come from a new AllStoreLicenseModel's Items, ordered by product name.
            return _AllStoreLicenseModel.Items.OrderBy(x => x.Productname).ToDataSet().Tables[0];
        }
    }
}
