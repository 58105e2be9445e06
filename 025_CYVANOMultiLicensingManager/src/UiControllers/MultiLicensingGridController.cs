/*
 * Supplies the grid of active store licenses. GetDataAsync picks a lookup, either by license key
 * code or by customer number and OTP, and keeps the result in _stkMain. It then filters the store
 * group tokens down to lifetime or unexpired rows, dropping Diagnostic-NFR rows unless a
 * distributor or reseller login has diagnostics performed. The OTP and session methods each take a
 * JSON reply, decrypt its Data using its parsed Date, and strip bell characters. The remaining
 * members build detail contexts for a row id and read typed values from id/name lists.
 */
#region

using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;
using MELDADEX.Central.Manager.Services.Extensions;
using CYVANO.MultiLicensingManager;
using CYVANO.MultiLicensingManager.Common;
using CYVANO.MultiLicensingManager.Extensions;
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
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MELDADEX.APP.DB;
#endregion

namespace CYVANO.MultiLicensingManager.UiControllers
{
    public class MultiLicensingGridController : BaseGridController
    {
        #region Constructor, Init

        /// <summary>
        /// Controller for grid of active licenses.
        /// </summary>
        /// <param name="MultiLicenseQueries">License queries.</param>
        /// <param name="MultiLicenseCommands">License commands.</param>
        /// <param name="data">Provider.</param>
        /// <param name="csf">Connection string factory.</param>
        public MultiLicensingGridController(IMultiLicenseQueries MultiLicenseQueries
            , IMultiLicenseCommands MultiLicenseCommands, IDataProvider data, IConnectionStringFactory csf)
        {
            _MultiLicenseQueries = MultiLicenseQueries;
            _MultiLicenseCommands = MultiLicenseCommands;
            _data = data;
            _csf = csf;
            // Init attaches nothing, so construction only stores the four dependencies.
            Init();
        }



        private readonly IMultiLicenseQueries _MultiLicenseQueries;
        /// <summary>
        /// GetDataAsync replaces this on every call, so it always holds the model from the most
        /// recent fetch.
        /// </summary>
        public MultiLicenseModel _stkMain;
        public AllStoreLicenseModel _AllStoreLicenseModel;
        public OTPSendMailsModel _optMails;
        private readonly IMultiLicenseCommands _MultiLicenseCommands;
        private readonly IDataProvider _data;
        private IConnectionStringFactory _csf;
        /// <summary>
        /// The grid starts sorted ascending on ProductNumber.
        /// </summary>
        protected override string DefaultSelectedColumnKey { get { return "ProductNumber"; } }
        protected override bool DefaultSelectedIsDesc { get { return false; } }
        #endregion

        #region Public Properties

        public override string Title
        {
            get
            {
                return "Active License(s) Summary";
            }
        }

        /// <summary>
        /// GenerateDataContextForRowWithId matches rows on the value of this column.
        /// </summary>
        public override string RowIdKey
        {
            get
            {
                return "LicID";
            }
        }
        public bool IsStoreLicensed { get; set; } = false;


        /// <summary>
        /// Being static, this single value is shared by every instance.
        /// </summary>
        public static int intBatchID { get; set; } = 0;
        #endregion
        public string BaseBasicFilter { get; set; }

        #region Public Functions

        public override async Task<DataSet> GetDataAsync()
        {
            // The reset comes first, so the early null returns leave an empty model here rather
            // than the previous result.
            _stkMain = new MultiLicenseModel();

            // Only the Code of the first returned entry decides which lookup runs.
            var _lstSerial = await _MultiLicenseQueries.GetLicenseKeyAsync(0);
            if (_lstSerial.Count() > 0)
            {
                // A non-empty key code selects the key lookup. Otherwise customer number and OTP
                // must both be non-empty, or _stkMain stays empty.
                if (!string.IsNullOrEmpty(_lstSerial.FirstOrDefault().Code))
                {
                    _stkMain = await _MultiLicenseQueries.GetMultiicenseLicenseAsync(_lstSerial.FirstOrDefault().Code, Global.CustomerNo, Global.DistributorNo);
                }
                else if (!string.IsNullOrEmpty(Global.CustomerNo) && !string.IsNullOrEmpty(Global.OTP))
                {
                    _stkMain = await _MultiLicenseQueries.GetMultiicenseLicenseBycustomerNoAsync(Global.CustomerNo, Global.OTP, Global.RegisteredEmail);
                }
            }
            else
            {
                // When no keys come back, IsLicenceNotFound forces the customer-number lookup even
                // if customer number or OTP is empty. Without that flag and without both values,
                // there is nothing to fetch and null is returned.
                if (Global.IsLicenceNotFound)
                {
                    _stkMain = await _MultiLicenseQueries.GetMultiicenseLicenseBycustomerNoAsync(Global.CustomerNo, Global.OTP, Global.RegisteredEmail);
                }
                else if (!string.IsNullOrEmpty(Global.CustomerNo) && !string.IsNullOrEmpty(Global.OTP))
                {
                    _stkMain = await _MultiLicenseQueries.GetMultiicenseLicenseBycustomerNoAsync(Global.CustomerNo, Global.OTP, Global.RegisteredEmail);
                }
                else
                {
                    return null;
                }
            }
            // Global._dataset receives the individual tokens of Storetype "Store", separately from
            // the group tokens the grid shows.
            if (_stkMain.Tokens != null)
            {
                Global._dataset = _stkMain.Tokens.Where(x => x.Storetype == "Store").ToDataSet();
            }
            if (_stkMain.GroupTokens == null)
                return null;
            DataTable dt = new DataTable();
            // ToDataSet places the selected group tokens in table 0, which the filter below reads.
            _dataSet = _stkMain.GroupTokens.Where(x => x.Storetype == "Store").ToDataSet();
            DataTable dtSelectedRows = new DataTable();
            if (_dataSet.Tables[0].Rows.Count > 0)
            {
                // Copy followed by Clear keeps the schema with no rows, so accepted rows can be
                // added back by their ItemArray values.
                dtSelectedRows = _dataSet.Tables[0].Copy();
                dtSelectedRows.Rows.Clear();
                foreach (DataRow row in _dataSet.Tables[0].Rows)
                {
                    // "Lifetime" always passes. Any other Expiry must parse as a date, or
                    // Convert.ToDateTime throws. The comparison is against midnight today, so an
                    // expiry of today passes and one of yesterday is dropped.
                    if (Convert.ToString(row["Expiry"]) == "Lifetime")
                    {
                        dtSelectedRows.Rows.Add(row.ItemArray);
                    }
                    else
                    {
                        if (Convert.ToDateTime(row["Expiry"]) >= DateTime.Now.Date)
                        {
                            // A distributor or reseller login without diagnostics, and any other
                            // login, both drop Diagnostic-NFR rows. Only a distributor or reseller
                            // login with diagnostics performed keeps them.
                            if ((Global.IsDistributorLogin && !Global.IsDiagnosticsPerform) || (Global.IsResellerLogin && !Global.IsDiagnosticsPerform))
                            {
                                if (Convert.ToString(row["Licensetype"]) != "Diagnostic-NFR")
                                {
                                    dtSelectedRows.Rows.Add(row.ItemArray);
                                }
                            }
                            else if ((Global.IsDistributorLogin && Global.IsDiagnosticsPerform) || (Global.IsResellerLogin && Global.IsDiagnosticsPerform))
                            {
                                dtSelectedRows.Rows.Add(row.ItemArray);
                            }
                            else if (Convert.ToString(row["Licensetype"]) != "Diagnostic-NFR")
                            {
                                dtSelectedRows.Rows.Add(row.ItemArray);
                            }
                        }
                    }
                }
                // The filtered table replaces the stored data set. An empty source table returns
                // null instead.
                _dataSet = new DataSet();
                _dataSet.Tables.Add(dtSelectedRows);
            }
            else
            {
                return null;
            }
            return _dataSet;
        }
        /// <summary>
        /// CustomerNo must parse as an int, or Convert.ToInt32 throws. The reply's Date is parsed
        /// and passed to Decrypt together with Data, so a malformed Date makes DateTime.Parse
        /// throw.
        /// </summary>
        public override string GetOTPEmails()
        {
            _optMails = new OTPSendMailsModel();
            var Responses = Newtonsoft.Json.JsonConvert.DeserializeObject<Commanresponse>(_MultiLicenseQueries.GetOTPEmailsAsync(Convert.ToInt32(Global.CustomerNo),""));
            string decreptData = AesCrypto.Decrypt(Responses.Data,DateTime.Parse(Responses.Date));
            // "\a" is the bell character, and every occurrence is removed from the decrypted text.
            return Regex.Replace(decreptData, "\a", "").ToString();
        }

        /// <summary>
        /// This makes the same query with the same arguments as GetOTPEmails, so both return the
        /// same text for a given customer.
        /// </summary>
        public override string GetOTPResetStoreEmails()
        {
            _optMails = new OTPSendMailsModel();
            var Responses = Newtonsoft.Json.JsonConvert.DeserializeObject<Commanresponse>(_MultiLicenseQueries.GetOTPEmailsAsync(Convert.ToInt32(Global.CustomerNo),""));
            string decreptData = AesCrypto.Decrypt(Responses.Data, DateTime.Parse(Responses.Date));
            return Regex.Replace(decreptData, "\a", "").ToString();
        }

        /// <summary>
        /// The OTP is passed as given. The reply is decoded the same way as in the email methods.
        /// </summary>
        public override string VerifyOTP(string OTP)
        {
            _optMails = new OTPSendMailsModel();
            var Responses = Newtonsoft.Json.JsonConvert.DeserializeObject<Commanresponse>(_MultiLicenseQueries.VerifyOTPAsync(OTP));
            string decreptData = AesCrypto.Decrypt(Responses.Data, DateTime.Parse(Responses.Date));
            return Regex.Replace(decreptData, "\a", "").ToString();
        }
        /// <summary>
        /// Here CustomerNo is sent as a string, so it is not parsed as in the email methods. The
        /// decode steps are the same.
        /// </summary>
        public override string SessionValidate()
        {
            var Responses = Newtonsoft.Json.JsonConvert.DeserializeObject<Commanresponse>(_MultiLicenseQueries.SessionValidate(Global.CustomerNo));
            string decreptData = AesCrypto.Decrypt(Responses.Data, DateTime.Parse(Responses.Date));
            return Regex.Replace(decreptData, "\a", "").ToString();
        }
        #endregion

        #region Private Implementation

        /// <summary>
        /// Handles the handlers attachment.
        /// </summary>
        private void Init()
        {
            // attach handlers as necessary.
        }

        #endregion

        #region Private Build Functions

        /// <summary>
        /// Returns a new table definition named License that is keyed on the LicenseID column.
        /// </summary>
        public rrTable Build(DataSourceKind DataSource, string ReportKey)
        {
            // set up the structure of all tables.
            rrTable StockDetail = new rrTable("License", "License", "LicenseID", true);

            return StockDetail;
        }


        #endregion


        #region Detail open/close implementations
        public override DetailContext GenerateDataContextForRowWithId(int rowId)
        {
            // Rows come from the table behind the current view, so the index follows that table's
            // row order. Each LicID cell must hold a boxed int, or the cast throws.
            var gridRows = GetCurrentDataView().Table.Rows.Cast<DataRow>().ToArray();
            //rowId obtained in parameters is not an index of row in grid!
            //it is value of some column (in that case with name rowIdKey)
            //so we need to found index for that value
            int gridRowIndex = rowId == 0 ? -1 : gridRows.GetIndexOf(r => (int)r[RowIdKey] == rowId);
            // A rowId of 0 yields CurrentRowIndex -1, and for that value PrevAsync, NextAsync,
            // FirstAsync and LastAsync in BaseDetailController do nothing.
            return new DetailContext
            {
                GridRows = gridRows,
                CurrentRowIndex = gridRowIndex,
                GridController = this,
                ID = rowId
            };
        }


        #endregion

        /// <summary>
        /// Takes the Name of the entry whose Id equals Key, and SingleOrDefault throws if several
        /// entries share that Id. A missing key gives false. Otherwise Name must be an integer
        /// string, where any non-zero value is true: "2" gives true and "0" gives false.
        /// </summary>
        public bool ValuefromEnumToBoolean(IEnumerable<IdAndName> ConfigCollect, int Key)
        {
            string strValue = ConfigCollect.Where(a => a.Id == Key)
                .Select(a => a.Name)
                .SingleOrDefault();
            if (strValue == null)
                return false;
            return Convert.ToBoolean(Convert.ToInt32(strValue));
        }

        /// <summary>
        /// Uses the same lookup as above. A missing key gives 0, and a non-numeric Name makes
        /// Convert.ToInt32 throw.
        /// </summary>
        public int ValuefromEnumToInteger(IEnumerable<IdAndName> ConfigCollect, int Key)
        {
            string strValue = ConfigCollect.Where(a => a.Id == Key)
              .Select(a => a.Name)
              .SingleOrDefault();
            if (strValue == null)
                return 0;
            return Convert.ToInt32(strValue);
        }

        /// <summary>
        /// Uses the same lookup as above. A missing key gives null, and otherwise the Name text is
        /// returned as it is.
        /// </summary>
        public string ValuefromEnumToString(IEnumerable<IdAndName> ConfigCollect, int Key)
        {
            string strValue = ConfigCollect.Where(a => a.Id == Key)
              .Select(a => a.Name)
              .SingleOrDefault();
            if (strValue == null)
                return null;
            return Convert.ToString(strValue);
        }
        /// <summary>
        /// Sorts the Items of a newly constructed model by Productname and returns table 0 of the
        /// resulting data set. Nothing is awaited, so the task completes synchronously.
        /// </summary>
        public override async Task<DataTable> GetALLStoreDataAsync()
        {
            _AllStoreLicenseModel = new AllStoreLicenseModel();
            return _AllStoreLicenseModel.Items.OrderBy(x => x.Productname).ToDataSet().Tables[0];
        }

    }
}
