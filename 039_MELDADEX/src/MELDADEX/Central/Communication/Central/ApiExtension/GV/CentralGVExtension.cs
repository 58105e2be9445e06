/*
 * Serves named HTTP GET and POST actions over the voucher tables of a SQL Server database, reached
 * through the base class's ConnectionString. OnExecuteGetAction maps each action name to a reader.
 * The reader takes its parameters from the query string and runs a parameterized SELECT. It
 * returns a compressed JSON array, a raw scalar string for the balance and seed-number lookups, or
 * "{}" when its required parameter is blank. OnExecutePostAction reads the body and passes it to
 * PostVoucher or PostVoucherRedeem. These deserialize a voucher list and, for each entry, resolve
 * or create rows in VoucherOnline, Voucher, Serial and VoucherEntry in a fixed order, because each
 * later row needs the IDs found or inserted before it. The small lookup helpers return 0 for "not
 * found", and that 0 decides every insert-versus-update branch.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Primitives;
using Newtonsoft.Json;
using SelneRia.POS.Core.Shared.Utilities;
using MELDADEX.Central.Communication.Central.ApiExtension.GV.Models;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Communication.Core.Helpers;
using MELDADEX.Communication.Flash.Components.BaseClasses;
using MELDADEX.Communication.Flash.Components.Services.Extensions;
using MELDADEX.Communication.Flash.Models.Utilities;
using System;
using System.Collections.Generic;
using System.Composition;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Threading.Tasks;
using MELDADEX.Framework.Helpers;
using SelneRia.POS.Core.Shared.Helpers;

namespace MELDADEX.Central.Communication.Central.ApiExtension.GV
{
    /// <summary>
    /// The System.Composition export registers the class under the extension interface, so a
    /// composition host can find it without a direct reference.
    /// </summary>
    [Export(typeof(IRMHFlashApiExtension))]
    public class CentralGVExtension : MELDADEXFlashApiExtensionBase
    {
        /// <summary>
        /// Returns one scalar, the Balance of the VoucherOnline row whose ID matches.
        /// </summary>
        private const string SQL_VO_SELECT_BALANCE_BY_ID = @"SELECT Balance FROM VoucherOnline WHERE ID = @ID";
        /// <summary>
        /// Both sides of the number comparison are trimmed, so stored or sent numbers with
        /// surrounding spaces still match. Only global-voucher items with a nonzero voucheronlineID
        /// that points to an existing VoucherOnline row are returned. GetGV may append one more AND
        /// condition, so this text must keep ending inside the WHERE clause.
        /// </summary>
        private const string SQL_SELECT_BY_NUMBER = @"SELECT DISTINCT
	[Voucher].AutoID as ID,
	[Voucher].Number, 
	[Voucher].StoreID, 
	[Voucher].ItemID,
	[Voucher].Balance,
	[Voucher].voucheronlineID,
	[Voucher].ExpirationDate,
	[Item].IsGlobalvoucher as IsGlobalvoucher,
	[Item].Description as [Description], [Item].SyncGuid as [ItemSyncGuid] 
FROM 
	[Voucher] 
	JOIN [Item] ON [Voucher].ItemID = [Item].ID 
	JOIN [VoucherOnline] ON [Voucher].voucheronlineID = [VoucherOnline].ID
WHERE
    LTRIM(RTRIM([Voucher].[NUMBER]))=LTRIM(RTRIM(@NUMBER))
	AND [Item].IsGlobalvoucher = 1
	AND [Voucher].voucheronlineID <> 0";
        /// <summary>
        /// There is no DISTINCT here, and the VoucherEntry join yields one row per matching entry.
        /// A voucher with two entries for the same TransactionEntryID is therefore returned twice.
        /// </summary>
        private const string SQL_SELECT_BY_TRANSENTRYID = @"SELECT v.AutoID as ID, v.Number, v.StoreID, v.ItemID,v.Balance,v.voucheronlineID, i.Description as Description, i.SyncGuid as ItemSyncGuid, v.ExpirationDate
FROM [Voucher] v 
JOIN [Item] i ON v.ItemID = i.ID 
JOIN [VoucherEntry] ve ON ve.VoucherID = v.AutoID
WHERE ve.TransactionEntryID= @TransEntryID";
        /// <summary>
        /// Selects every column of the row, unfiltered by item or voucher type, for mapping into
        /// VoucherDTO.
        /// </summary>
        private const string SQL_SELECT_BY_ID = @"SELECT * FROM Voucher WHERE AutoID= @ID";
        /// <summary>
        /// Serial is joined on the item, not on the voucher, so a serial matches whenever any
        /// voucher exists for that global-voucher item. DISTINCT removes the duplicates that
        /// several vouchers of one item would otherwise produce.
        /// </summary>
        private const string SQL_SELECTSERIAL_BY_NUMBER = @"SELECT DISTINCT s.* 
FROM [Voucher] v
JOIN [Item] i ON v.ItemID = i.ID  
JOIN [Serial] s ON s.ItemID = v.ItemID
WHERE i.IsGlobalvoucher = 1 
AND s.SerialNumber = @NUMBER 
AND i.SyncGuid = @ITEMID";
        /// <summary>
        /// Same join as the query above without the serial-number filter, so it returns every
        /// serial of the item once.
        /// </summary>
        private const string SQL_SELECTSERIAL_BY_ITEMSYNCGUID = @"SELECT DISTINCT s.* 
FROM [Voucher] v
JOIN [Item] i ON v.ItemID = i.ID  
JOIN [Serial] s ON s.ItemID = v.ItemID
WHERE i.IsGlobalvoucher = 1 
AND i.SyncGuid = @ITEMID";
        /// <summary>
        /// Unlike SQL_SELECT_BY_NUMBER, the number is not trimmed here, so only an exact match
        /// finds the entries.
        /// </summary>
        private const string SQL_VOUCHERENTRY_SELECT_BY_NUMBER = @"SELECT ve.* FROM VoucherEntry ve JOIN Voucher v ON v.AutoID = ve.VoucherID WHERE v.[NUMBER]=@NUMBER";
        /// <summary>
        /// The caller adds no wildcards, so LIKE acts as equality unless the value itself contains
        /// % or _.
        /// </summary>
        private const string SQL_VOUCHERSEEDER_SELECT_BY_NUMBER = @"SELECT vfn.SeedNumber FROM VoucherFormatNumber vfn JOIN Item i ON i.ID = vfn.ItemID WHERE i.SyncGuid LIKE @ITEMSYNCGUID";

        public CentralGVExtension() : base()
        {
        }

        public override string Name
        {
            get { return "GV"; }
        }

        public override Guid ExtensionGuid
        {
            // The GUID is parsed from a fixed literal on every access, so every call returns an
            // equal value.
            get { return new Guid("{3F5AB63A-ABEF-45CB-8B23-B3499C61CFFA}"); }
        }

        /// <summary>
        /// The result is the raw balance text, not compressed JSON. It is "{}" when no id is sent,
        /// and an empty string when no row exists or the query throws.
        /// </summary>
        private string GetVoucherOnlineBalance(HttpRequest request)
        {
            string jsonResult = string.Empty;
            string strID = string.Empty;
            foreach (var pair in base.GetQueryNameValuePairs(request))
            {
                // Keys are lowercased, so parameter names match regardless of case. If a key
                // repeats, the last pair seen wins.
                string key = pair.Key.ToLower();
                switch (key)
                {
                    case "id":
                        strID = (string)pair.Value; break;
                    default: break;
                }
            }

            // A blank or missing id skips the database entirely.
            if (string.IsNullOrWhiteSpace(strID))
            {
                jsonResult = "{}";
            }
            else
            {
                string sqlCommand = SQL_VO_SELECT_BALANCE_BY_ID;
                using (SqlConnection liveMainConnection = RHSqlConnectionHelper.CreateSqlConnection(base.ConnectionString))
                {
                    using (SqlCommand cmd = RHSqlConnectionHelper.CreateCommand(@liveMainConnection))
                    {
                        cmd.CommandText = sqlCommand;

                        // AddWithValue sends the id as text and leaves the conversion to the
                        // server. A non-numeric id makes the query fail, the catch below absorbs
                        // that, and the method returns an empty string.
                        cmd.Parameters.AddWithValue("@ID", strID);

                        liveMainConnection.Open();
                        try
                        {
                            // ExecuteScalar gives the first column of the first row, or null when
                            // there are no rows, which leaves jsonResult empty.
                            object objectResult = cmd.ExecuteScalar();
                            if (objectResult != null)
                            {
                                jsonResult = objectResult.ToString();
                            }
                        }
                        catch (Exception)
                        {
                        }
                        // Reached only on the normal path; the using blocks dispose the connection
                        // either way.
                        liveMainConnection.Close();
                    }
                }
            }
            return jsonResult;
        }

        /// <summary>
        /// Looks up serials by voucher number and item SyncGuid. Only the number is required, and
        /// itemid is passed through exactly as received.
        /// </summary>
        private string GetSerial(HttpRequest request)
        {
            string jsonResult = string.Empty;
            string voucherNumber = string.Empty;
            string itemSyncGuid = string.Empty;
            List<SerialDTO> serialList = new List<SerialDTO>();
            foreach (var pair in base.GetQueryNameValuePairs(request))
            {
                string key = pair.Key.ToLower();
                switch (key)
                {
                    case "number":
                        voucherNumber = (string)pair.Value; break;
                    case "itemid":
                        itemSyncGuid = (string)pair.Value; break;
                    default: break;
                }
            }
            // A blank number returns the uncompressed "{}", while a query with no rows returns a
            // compressed "[]" below. Callers must handle both shapes.
            if (string.IsNullOrWhiteSpace(voucherNumber))
            {
                jsonResult = "{}";
            }
            else
            {
                try
                {
                    string sqlCommand = SQL_SELECTSERIAL_BY_NUMBER;
                    using (SqlConnection rhMainConnection = RHSqlConnectionHelper.CreateSqlConnection(base.ConnectionString))
                    {
                        using (SqlCommand cmd = RHSqlConnectionHelper.CreateCommand(rhMainConnection))
                        {
                            cmd.CommandText = sqlCommand;

                            cmd.Parameters.AddWithValue("@NUMBER", voucherNumber);
                            cmd.Parameters.AddWithValue("@ITEMID", itemSyncGuid);

                            rhMainConnection.Open();
                            try
                            {
                                // Errors while reading are swallowed, so a failed query yields the
                                // same compressed empty array as no rows.
                                using (SqlDataReader reader = cmd.ExecuteReader())
                                {
                                    if (reader.HasRows)
                                    {
                                        // The mapped rows are copied into a list. When HasRows is
                                        // false, the empty list created above is kept and
                                        // serialized as "[]".
                                        serialList = new List<SerialDTO>(DataMapping.Map<SerialDTO>(reader));
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                            rhMainConnection.Close();
                        }
                    }
                    string jsonString = JsonConvert.SerializeObject(serialList);
                    // The JSON text is compressed before it is returned, so clients must
                    // decompress it. PostVoucher reverses the same scheme on incoming bodies.
                    jsonResult = DataStringHelper.Compress(jsonString);
                }
                catch (Exception)
                {
                    // Rethrowing sends connection or serialization errors up to
                    // OnExecuteGetAction, which turns them into a 500 response.
                    throw;
                }
            }
            return jsonResult;
        }

        /// <summary>
        /// Returns every serial of one global-voucher item. This method reads the key "guid", not
        /// "itemid".
        /// </summary>
        private string GetSerials(HttpRequest request)
        {
            string jsonResult = string.Empty;
            string itemSyncGuid = string.Empty;
            List<SerialDTO> serialList = new List<SerialDTO>();
            foreach (var pair in base.GetQueryNameValuePairs(request))
            {
                string key = pair.Key.ToLower();
                switch (key)
                {
                    // This action's only parameter key; "itemid" is ignored here.
                    case "guid":
                        itemSyncGuid = (string)pair.Value; break;
                    default: break;
                }
            }

            if (string.IsNullOrWhiteSpace(itemSyncGuid))
            {
                jsonResult = "{}";
            }
            else
            {
                try
                {
                    string sqlCommand = SQL_SELECTSERIAL_BY_ITEMSYNCGUID;
                    using (SqlConnection rhMainConnection = RHSqlConnectionHelper.CreateSqlConnection(base.ConnectionString))
                    {
                        using (SqlCommand cmd = RHSqlConnectionHelper.CreateCommand(rhMainConnection))
                        {
                            cmd.CommandText = sqlCommand;

                            cmd.Parameters.AddWithValue("@ITEMID", itemSyncGuid);

                            rhMainConnection.Open();
                            try
                            {
                                using (SqlDataReader reader = cmd.ExecuteReader())
                                {
                                    if (reader.HasRows)
                                    {
                                        serialList = new List<SerialDTO>(DataMapping.Map<SerialDTO>(reader));
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                            rhMainConnection.Close();
                        }
                    }
                    string jsonString = JsonConvert.SerializeObject(serialList);
                    jsonResult = DataStringHelper.Compress(jsonString);
                }
                catch (Exception)
                {
                    throw;
                }
            }
            return jsonResult;
        }

        /// <summary>
        /// Returns the vouchers matching a number, optionally narrowed to one item by its SyncGuid,
        /// as compressed JSON.
        /// </summary>
        private string GetGV(HttpRequest request)
        {
            string jsonResult = string.Empty;
            string voucherNumber = string.Empty;
            string itemSyncGuid = string.Empty;
            bool isWithItemSyncGuid = false;
            List<VoucherDTO> voucherList = new List<VoucherDTO>();
            foreach (var pair in base.GetQueryNameValuePairs(request))
            {
                string key = pair.Key.ToLower();
                switch (key)
                {
                    case "number":
                        voucherNumber = (string)pair.Value; break;
                    case "itemid":
                        itemSyncGuid = (string)pair.Value; break;
                    default: break;
                }
            }

            if (string.IsNullOrWhiteSpace(voucherNumber))
            {
                jsonResult = "{}";
            }
            else
            {
                // The item filter is added only when itemid is present, so without it the number
                // may match vouchers of several global items.
                isWithItemSyncGuid = !string.IsNullOrWhiteSpace(itemSyncGuid);
                try
                {
                    string sqlCommand = SQL_SELECT_BY_NUMBER;
                    if (isWithItemSyncGuid)
                    {
                        // Appended after the last WHERE condition of SQL_SELECT_BY_NUMBER, so it
                        // narrows the existing filter.
                        sqlCommand += " AND [Item].SyncGuid = @ITEMID";
                    }
                    using (SqlConnection rhMainConnection = RHSqlConnectionHelper.CreateSqlConnection(base.ConnectionString))
                    {
                        using (SqlCommand cmd = RHSqlConnectionHelper.CreateCommand(rhMainConnection))
                        {
                            cmd.CommandText = sqlCommand;

                            // The parameter is typed NVarChar(50) instead of inferred, so input
                            // longer than 50 characters is cut to the declared size when sent.
                            cmd.Parameters.Add("@NUMBER", SqlDbType.NVarChar,50);
                            cmd.Parameters["@NUMBER"].Value = voucherNumber;

                            if (isWithItemSyncGuid)
                            {
                                // Guid.Parse throws FormatException on a malformed itemid before
                                // the connection opens. The rethrows carry it to
                                // OnExecuteGetAction, which answers 500.
                                Guid itemSyncGuidGuid = Guid.Parse(itemSyncGuid);
                                cmd.Parameters.Add("@ITEMID", SqlDbType.UniqueIdentifier);
                                cmd.Parameters["@ITEMID"].Value = itemSyncGuidGuid;
                            }

                            rhMainConnection.Open();
                            try
                            {
                                using (SqlDataReader reader = cmd.ExecuteReader())
                                {
                                    if (reader.HasRows)
                                    {
                                        voucherList = new List<VoucherDTO>(DataMapping.Map<VoucherDTO>(reader));
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // Unlike the other readers, read errors here are rethrown, so a
                                // failing query becomes a 500 instead of an empty array.
                                throw;
                            }
                            rhMainConnection.Close();
                        }
                    }
                    string jsonString = JsonConvert.SerializeObject(voucherList);
                    jsonResult = DataStringHelper.Compress(jsonString);
                }
                catch (Exception)
                {
                    throw;
                }
            }
            return jsonResult;
        }

        /// <summary>
        /// Reads one Voucher row by its AutoID and returns it as a compressed JSON array of zero or
        /// one element.
        /// </summary>
        private string GetGVByID(HttpRequest request)
        {
            string jsonResult = string.Empty;
            string strID = string.Empty;
            List<VoucherDTO> voucherList = new List<VoucherDTO>();
            foreach (var pair in base.GetQueryNameValuePairs(request))
            {
                string key = pair.Key.ToLower();
                switch (key)
                {
                    case "id":
                        strID = (string)pair.Value; break;
                    default: break;
                }
            }

            if (string.IsNullOrWhiteSpace(strID))
            {
                jsonResult = "{}";
            }
            else
            {
                try
                {
                    string sqlCommand = SQL_SELECT_BY_ID;
                    using (SqlConnection rhMainConnection = RHSqlConnectionHelper.CreateSqlConnection(base.ConnectionString))
                    {
                        using (SqlCommand cmd = RHSqlConnectionHelper.CreateCommand(rhMainConnection))
                        {
                            cmd.CommandText = sqlCommand;

                            // The id is sent as text, so a non-numeric value fails on the server,
                            // is swallowed by the catch below, and yields a compressed "[]".
                            cmd.Parameters.AddWithValue("@ID", strID);

                            rhMainConnection.Open();
                            try
                            {
                                using (SqlDataReader reader = cmd.ExecuteReader())
                                {
                                    if (reader.HasRows)
                                    {
                                        voucherList = new List<VoucherDTO>(DataMapping.Map<VoucherDTO>(reader));
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                            rhMainConnection.Close();
                        }
                    }
                    string jsonString = JsonConvert.SerializeObject(voucherList);
                    jsonResult = DataStringHelper.Compress(jsonString);
                }
                catch (Exception)
                {
                    throw;
                }
            }
            return jsonResult;
        }

        /// <summary>
        /// Returns the vouchers linked through VoucherEntry to one transaction entry, as compressed
        /// JSON.
        /// </summary>
        private string GetGVByTransactionEntryID(HttpRequest request)
        {
            string jsonResult = string.Empty;
            string strTransEntryID = string.Empty;
            List<VoucherDTO> voucherList = new List<VoucherDTO>();
            foreach (var pair in base.GetQueryNameValuePairs(request))
            {
                string key = pair.Key.ToLower();
                switch (key)
                {
                    case "transactionentryid":
                        strTransEntryID = (string)pair.Value; break;
                    default: break;
                }
            }

            if (string.IsNullOrWhiteSpace(strTransEntryID))
            {
                jsonResult = "{}";
            }
            else
            {
                try
                {
                    string sqlCommand = SQL_SELECT_BY_TRANSENTRYID;
                    using (SqlConnection rhMainConnection = RHSqlConnectionHelper.CreateSqlConnection(base.ConnectionString))
                    {
                        using (SqlCommand cmd = RHSqlConnectionHelper.CreateCommand(rhMainConnection))
                        {
                            cmd.CommandText = sqlCommand;

                            // The value is sent as text. A conversion failure is caught below, and
                            // the result then looks like "no vouchers".
                            cmd.Parameters.AddWithValue("@TransEntryID", strTransEntryID);

                            rhMainConnection.Open();
                            try
                            {
                                using (SqlDataReader reader = cmd.ExecuteReader())
                                {
                                    if (reader.HasRows)
                                    {
                                        voucherList = new List<VoucherDTO>(DataMapping.Map<VoucherDTO>(reader));
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                            rhMainConnection.Close();
                        }
                    }
                    string jsonString = JsonConvert.SerializeObject(voucherList);
                    jsonResult = DataStringHelper.Compress(jsonString);
                }
                catch (Exception)
                {
                    throw;
                }
            }
            return jsonResult;
        }

        private string GetVoucherSeederNumber(HttpRequest request)
        {
            string jsonResult = string.Empty;
            string strItemSyncGuid = string.Empty;
            foreach (var pair in base.GetQueryNameValuePairs(request))
            {
                string key = pair.Key.ToLower();
                switch (key)
                {
                    case "itemid":
                        strItemSyncGuid = (string)pair.Value; break;
                    default: break;
                }
            }
            if (string.IsNullOrWhiteSpace(strItemSyncGuid))
            {
                jsonResult = "{}";
            }
            else
            {
                string sqlCommand = SQL_VOUCHERSEEDER_SELECT_BY_NUMBER;
                using (SqlConnection liveMainConnection = RHSqlConnectionHelper.CreateSqlConnection(base.ConnectionString))
                {
                    using (SqlCommand cmd = RHSqlConnectionHelper.CreateCommand(@liveMainConnection))
                    {
                        // sp_getapplock takes an exclusive lock named by the item SyncGuid before
                        // the SELECT runs. The lock is owned by the transaction, so a second
                        // request for the same item waits until this one commits. The read and
                        // increment of one item's seed therefore happen one request at a time.
                        cmd.CommandText = "EXEC sp_getapplock @Resource = @ITEMSYNCGUID, @LockMode = 'Exclusive', @LockOwner = 'Transaction'; " + sqlCommand;

                        cmd.Parameters.AddWithValue("@ITEMSYNCGUID", strItemSyncGuid);

                        liveMainConnection.Open();
                        // A transaction-owned applock needs an open transaction, and a command on
                        // a connection with a pending transaction must have Transaction set.
                        cmd.Transaction = liveMainConnection.BeginTransaction();
                        try
                        {
                            // sp_getapplock returns no result set, so the scalar comes from the
                            // SeedNumber SELECT.
                            object objectResult = cmd.ExecuteScalar();
                            if (objectResult != null)
                            {
                                jsonResult = objectResult.ToString();
                            }

                            // Guid.Parse throws on a malformed itemid after the SELECT has run.
                            // The transaction is then never committed, and disposing the
                            // connection releases the lock.
                            Guid itemSyncGuid = Guid.Parse(strItemSyncGuid);
                            // GetIDBySyncGuid and the increment below use their own connections
                            // through DbHelper, while this connection keeps holding the applock.
                            int itemId = GetIDBySyncGuid(itemSyncGuid, "Item");

                            ExecuteInsertOrUpdateVoucherNumberFormat(itemId);
                            // Committing ends the transaction and releases the applock, which
                            // unblocks any waiting request for the same item.
                            cmd.Transaction.Commit();
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                        liveMainConnection.Close();
                    }
                }
            }
            return jsonResult;
        }


        //DATA FOR RETURN GV
        private string GetVoucherEntry(HttpRequest request)
        {
            // Returns every VoucherEntry row of the voucher with the given number, as compressed
            // JSON, and rethrows read errors.
            string jsonResult = string.Empty;
            string voucherNumber = string.Empty;
            List<VoucherEntryDTO> voucherList = new List<VoucherEntryDTO>();
            foreach (var pair in base.GetQueryNameValuePairs(request))
            {
                string key = pair.Key.ToLower();
                switch (key)
                {
                    case "number":
                        voucherNumber = (string)pair.Value; break;
                    default: break;
                }
            }
            if (string.IsNullOrWhiteSpace(voucherNumber))
            {
                jsonResult = "{}";
            }
            else
            {
                try
                {
                    string sqlCommand = SQL_VOUCHERENTRY_SELECT_BY_NUMBER;
                    using (SqlConnection rhMainConnection = RHSqlConnectionHelper.CreateSqlConnection(base.ConnectionString))
                    {
                        using (SqlCommand cmd = RHSqlConnectionHelper.CreateCommand(rhMainConnection))
                        {
                            cmd.CommandText = sqlCommand;

                            // Sent as an inferred text parameter and compared without trimming,
                            // unlike the lookup in GetGV.
                            cmd.Parameters.AddWithValue("@NUMBER", voucherNumber);

                            rhMainConnection.Open();
                            try
                            {
                                using (SqlDataReader reader = cmd.ExecuteReader())
                                {
                                    if (reader.HasRows)
                                    {
                                        voucherList = new List<VoucherEntryDTO>(DataMapping.Map<VoucherEntryDTO>(reader));
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                throw;
                            }
                            rhMainConnection.Close();
                        }
                    }
                    string jsonString = JsonConvert.SerializeObject(voucherList);
                    jsonResult = DataStringHelper.Compress(jsonString);
                }
                catch (Exception)
                {
                    throw;
                }
            }
            return jsonResult;
        }

        //PostGlobalVoucher
        private MELDADEXHttpResponse PostVoucher(Microsoft.AspNetCore.Http.HttpRequest request, string jsonJob)
        {
            // Applies a batch of voucher postings in list order, with no surrounding transaction.
            // If one entry fails, the entries before it stay written, processing stops, and the
            // caller gets a 500 with the exception text.
            try
            {
                string jsonString = jsonJob;
                // The body may arrive compressed or as plain JSON; only a compressed body is
                // unpacked.
                if (DataStringHelper.IsCompressed(jsonJob))
                {
                    jsonString = DataStringHelper.Decompress(jsonJob);
                }
                // A body of JSON null deserializes to null, and the loop then throws into the
                // catch below.
                List<GlobalVoucherDTO> globalVouchers = JsonConvert.DeserializeObject<List<GlobalVoucherDTO>>(jsonString);
                foreach (var gv in globalVouchers)
                {
                    if (gv != null)
                    {
                        //Get Item_ID using SyncGuidfrom GlobalVoucher
                        int itemId = GetIDBySyncGuid(gv.ItemSyncGuid, "Item");
                        // 0 means the item SyncGuid is empty or unknown. The whole request stops
                        // here, while earlier entries keep their changes.
                        if (itemId == 0)
                        {
                            throw new InvalidOperationException($"Item {gv.ItemSyncGuid} not found.");
                        }
                        //if voucherOnlineID is 0, find it with given Itemid and Voucher Number
                        if (gv.voucheronlineID == 0)
                        {
                            // An ID sent by the client is trusted as is; only a 0 triggers the
                            // lookup by item and number.
                            gv.voucheronlineID = GetVoucherOnline(itemId, gv.Number);
                        }
                        //if VoucherId is 0 but voucherOnlineID is not 0,find it in Voucher table
                        if (gv.VoucherID == 0 && gv.voucheronlineID != 0)
                        {
                            // The Voucher row is searched only through a known VoucherOnline ID.
                            // When none exists, the voucher is treated as new at this store.
                            gv.VoucherID = GetVoucher(gv.voucheronlineID);
                        }

                        // check if voucherOnline is still 0, Insert VoucherOnline
                        if (gv.voucheronlineID == 0)
                        {
                            VoucherOnlineModel vo = new VoucherOnlineModel();
                            vo.Balance = gv.Amount;
                            vo.ItemId = itemId;
                            vo.VoucherNumber = gv.Number;
                            vo.LastUpdatedDate = DateTime.Now;
                            // InsertData's returned ID is stored back on the entry, and the
                            // Voucher and VoucherEntry rows below reference it.
                            gv.voucheronlineID = vo.ID = DataMapping.InsertData<VoucherOnlineModel>(base.ConnectionString, vo, "VoucherOnline");
                        }
                        else
                        {
                            //Update VoucherOnline with new amount
                            ExecuteUpdateGV(gv.voucheronlineID, gv.Amount);
                        }

                        //If Global Voucher on this store not yet existing,  insert new row on voucher and serial
                        if (gv.VoucherID == 0)
                        {
                            //insert voucher
                            VoucherDTO voucher = new VoucherDTO();
                            voucher.Number = gv.Number;
                            voucher.ItemID = itemId;
                            // The new store-level Voucher row starts from the sent Balance, while
                            // a new VoucherOnline row above starts from Amount.
                            voucher.Balance = gv.Balance;
                            voucher.ExpirationDate = gv.ExpirationDate;
                            voucher.StoreID = gv.StoreID;
                            voucher.voucheronlineID = gv.voucheronlineID;
                            voucher.ID = 0;
                            gv.VoucherID = voucher.ID = DataMapping.InsertData<VoucherDTO>(base.ConnectionString, voucher, "Voucher");

                            //Insert Serial if the Global voucher serial is Empty
                            if (gv.SerialSyncGuid == Guid.Empty)
                            {
                                int serialId = GetSerial(itemId, gv.Number);
                                if (serialId == 0)
                                {
                                    SerialDTO serial = new SerialDTO();
                                    serial.SerialNumber = gv.Number;
                                    serial.ItemID = itemId;
                                    serial.TransactionEntryID = gv.TransactionEntryID;
                                    serial.StoreID = gv.StoreID;
                                    serial.LastUpdated = DateTime.Now;
                                    // Status 1 is the value ExecuteUpdateStatusSerial restores and
                                    // ExecuteUpdateSerial clears to 0 on a return.
                                    serial.Status = 1;
                                    serial.ID = 0;
                                    serial.ID = DataMapping.InsertData<SerialDTO>(base.ConnectionString, serial, "Serial");
                                }
                            }
                        }
                        else
                        {
                            //Update voucher with new amount
                            ExecuteUpdateVoucher(gv.VoucherID, gv.Amount);
                            // For an existing voucher, the serial is either created or set back to
                            // status 1.
                            int serialId = GetSerial(itemId, gv.Number);
                            if (serialId == 0)
                            {
                                SerialDTO serial = new SerialDTO();
                                serial.SerialNumber = gv.Number;
                                serial.ItemID = itemId;
                                serial.TransactionEntryID = gv.TransactionEntryID;
                                serial.StoreID = gv.StoreID;
                                serial.LastUpdated = DateTime.Now;
                                serial.Status = 1;
                                serial.ID = 0;
                                serial.ID = DataMapping.InsertData<SerialDTO>(base.ConnectionString, serial, "Serial");
                            }
                            else
                            {
                                ExecuteUpdateStatusSerial(serialId);
                            }
                        }

                        //insert voucherEntry
                        if (gv.VoucherEntryID == 0)
                        {
                            VoucherEntryDTO voucherEntry = new VoucherEntryDTO();
                            voucherEntry.Amount = gv.Amount;
                            voucherEntry.VoucherID = gv.VoucherID;
                            voucherEntry.voucheronlineID = gv.voucheronlineID;
                            voucherEntry.TenderEntryID = gv.TenderEntryID;
                            voucherEntry.TransactionEntryID = gv.TransactionEntryID;
                            voucherEntry.TransactionNumber = gv.TransactionNumber;
                            voucherEntry.Date = DateTime.Now;
                            voucherEntry.StoreID = gv.StoreID;
                            voucherEntry.ID = 0;
                            // The new ID is written back onto the entry object, which is not
                            // returned to the caller.
                            gv.VoucherEntryID = voucherEntry.ID = DataMapping.InsertData<VoucherEntryDTO>(base.ConnectionString, voucherEntry, "VoucherEntry");
                        }

                        //Update serial after return
                        if (gv.IsReturnVoucher)
                        {
                            // For a return, every Serial row of this item and number gets status 0
                            // and this transaction entry ID.
                            ExecuteUpdateSerial(itemId, gv.Number, gv.TransactionEntryID);
                        }
                    }
                }
                // The response is OK only after every entry in the list has been processed.
                return base.CreateResponse(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return base.CreateResponse(HttpStatusCode.InternalServerError, ex.ToString());
            }
        }

        private int GetSerial(int itemId, string voucherNumber)
        {
            // Returns 0 for a zero item or blank number, for no matching row, and for a result
            // that does not parse as an integer.
            if (itemId == 0 || string.IsNullOrWhiteSpace(voucherNumber))
            {
                return 0;
            }
            // Single quotes in the number are doubled so the number stays one string literal. For
            // example, AB'1 becomes 'AB''1'.
            string query = $"SELECT AutoID FROM Serial WHERE ItemID = {itemId} AND SerialNumber ='{voucherNumber.Replace("'", "''")}'";
            int serialId = 0;
            string retVal = DbHelper.ExecuteScalar(base.ConnectionString, query);
            if (retVal != null)
            {
                int.TryParse(retVal, out serialId);
                return serialId;
            }

            return serialId;
        }

        private int GetVoucher(int voucherOnlineId)
        {
            if (voucherOnlineId == 0)
            {
                return 0;
            }
            // If several vouchers share one VoucherOnline ID, the scalar is whichever row the
            // server returns first, because the query has no ORDER BY.
            string query = $"SELECT AutoID FROM Voucher WHERE voucherOnlineId = '{voucherOnlineId}'";
            int voucherId = 0;
            string retVal = DbHelper.ExecuteScalar(base.ConnectionString, query);
            if (retVal != null)
            {
                int.TryParse(retVal, out voucherId);
                return voucherId;
            }

            return voucherId;
        }

        private int GetVoucherOnline(int hqItemId, string number)
        {
            if (hqItemId == 0 || string.IsNullOrWhiteSpace(number))
            {
                return 0;
            }
            // Looks up the shared VoucherOnline row by item and voucher number. The result is 0
            // when either input is missing or no row matches.
            string query = $"SELECT ID FROM VoucherOnline WHERE ItemID = '{hqItemId}' AND VoucherNumber ='{number.Replace("'", "''")}' ";
            int voucherOnlineId = 0;
            string retVal = DbHelper.ExecuteScalar(base.ConnectionString, query);
            if (retVal != null)
            {
                int.TryParse(retVal, out voucherOnlineId);
                return voucherOnlineId;
            }

            return voucherOnlineId;
        }

        private MELDADEXHttpResponse PostVoucherRedeem(Microsoft.AspNetCore.Http.HttpRequest request, string jsonJob)
        {
            // Follows the same resolve-or-insert order as PostVoucher. The differences are that a
            // new voucher always gets a serial check regardless of SerialSyncGuid, an existing
            // voucher only has its balance changed, and no return update is made.
            try
            {
                string jsonString = jsonJob;
                if (DataStringHelper.IsCompressed(jsonJob))
                {
                    jsonString = DataStringHelper.Decompress(jsonJob);
                }
                List<GlobalVoucherDTO> globalVouchers = JsonConvert.DeserializeObject<List<GlobalVoucherDTO>>(jsonString);
                foreach (var gv in globalVouchers)
                {
                    if (gv != null)
                    {
                        //Get Item_ID using SyncGuidfrom GlobalVoucher
                        int itemId = GetIDBySyncGuid(gv.ItemSyncGuid, "Item");
                        if (itemId == 0)
                        {
                            // A missing item stops the batch; entries before it keep their
                            // changes.
                            throw new InvalidOperationException($"Item {gv.ItemSyncGuid} not found.");
                        }
                        //if voucherOnlineID is 0, find it with given Itemid and Voucher Number
                        if (gv.voucheronlineID == 0)
                        {
                            gv.voucheronlineID = GetVoucherOnline(itemId, gv.Number);
                        }
                        //if VoucherId is 0 but voucherOnlineID is not 0,find it in Voucher table
                        if (gv.VoucherID == 0 && gv.voucheronlineID != 0)
                        {
                            gv.VoucherID = GetVoucher(gv.voucheronlineID);
                        }

                        // check if voucherOnline is still 0, Insert VoucherOnline
                        if (gv.voucheronlineID == 0)
                        {
                            VoucherOnlineModel vo = new VoucherOnlineModel();
                            vo.Balance = gv.Amount;
                            vo.ItemId = itemId;
                            vo.VoucherNumber = gv.Number;
                            vo.LastUpdatedDate = DateTime.Now;
                            gv.voucheronlineID = vo.ID = DataMapping.InsertData<VoucherOnlineModel>(base.ConnectionString, vo, "VoucherOnline");
                        }
                        else
                        {
                            //Update VoucherOnline with new amount
                            ExecuteUpdateGV(gv.voucheronlineID, gv.Amount);
                        }

                        //If Global Voucher on this store not yet existing,  insert new row on voucher and serial
                        if (gv.VoucherID == 0)
                        {
                            //insert voucher
                            VoucherDTO voucher = new VoucherDTO();
                            voucher.Number = gv.Number;
                            voucher.ItemID = itemId;
                            voucher.Balance = gv.Balance;
                            voucher.ExpirationDate = gv.ExpirationDate;
                            voucher.StoreID = gv.StoreID;
                            voucher.voucheronlineID = gv.voucheronlineID;
                            voucher.ID = 0;
                            gv.VoucherID = voucher.ID = DataMapping.InsertData<VoucherDTO>(base.ConnectionString, voucher, "Voucher");

                            // The serial is created only if none exists for this item and number.
                            int serialId = GetSerial(itemId, gv.Number);
                            if (serialId == 0)
                            {
                                SerialDTO serial = new SerialDTO();
                                serial.SerialNumber = gv.Number;
                                serial.ItemID = itemId;
                                serial.TransactionEntryID = gv.TransactionEntryID;
                                serial.StoreID = gv.StoreID;
                                serial.LastUpdated = DateTime.Now;
                                serial.Status = 1;
                                serial.ID = 0;
                                serial.ID = DataMapping.InsertData<SerialDTO>(base.ConnectionString, serial, "Serial");
                            }
                        }
                        else
                        {
                            //Update voucher with new amount
                            ExecuteUpdateVoucher(gv.VoucherID, gv.Amount);
                        }

                        //insert voucherEntry
                        if (gv.VoucherEntryID == 0)
                        {
                            VoucherEntryDTO voucherEntry = new VoucherEntryDTO();
                            voucherEntry.Amount = gv.Amount;
                            voucherEntry.VoucherID = gv.VoucherID;
                            voucherEntry.voucheronlineID = gv.voucheronlineID;
                            voucherEntry.TenderEntryID = gv.TenderEntryID;
                            voucherEntry.TransactionEntryID = gv.TransactionEntryID;
                            voucherEntry.TransactionNumber = gv.TransactionNumber;
                            voucherEntry.Date = DateTime.Now;
                            voucherEntry.StoreID = gv.StoreID;
                            voucherEntry.ID = 0;
                            gv.VoucherEntryID = voucherEntry.ID = DataMapping.InsertData<VoucherEntryDTO>(base.ConnectionString, voucherEntry, "VoucherEntry");
                        }
                    }
                }
                return base.CreateResponse(HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                return base.CreateResponse(HttpStatusCode.InternalServerError, ex.ToString());
            }
        }

        private int GetIDBySyncGuid(Guid syncGuid, string tableName)
        {
            // An empty SyncGuid or blank table name returns 0 without querying, and every caller
            // treats 0 as "not found".
            if (syncGuid == Guid.Empty || string.IsNullOrWhiteSpace(tableName))
            {
                return 0;
            }
            // The table name is placed directly into the statement text, and the GUID is written
            // in its default hyphenated form inside quotes.
            string query = $"SELECT ID FROM {tableName} WHERE SyncGuid = '{syncGuid}'";
            int id = 0;
            string retVal = DbHelper.ExecuteScalar(base.ConnectionString, query);
            if (retVal != null)
            {
                int.TryParse(retVal, out id);
                return id;
            }

            return id;
        }

        /// <summary>
        /// Adds the amount to the shared VoucherOnline balance and stamps the server time. For
        /// example, a balance of 50 with an amount of 20 becomes 70.
        /// </summary>
        private void ExecuteUpdateGV(int voucherOnlineID, decimal amount)
        {
            if (voucherOnlineID == 0)
            {
                return;
            }

            // SqlValueHelper turns the decimal into the text placed in the statement.
            string amountString = SqlValueHelper.ToSQLString(amount);
            string query = $"UPDATE VoucherOnline SET Balance += {amountString}, LastUpdatedDate = GETDATE() WHERE ID = {voucherOnlineID}";

            DbHelper.ExecuteNonQuery(base.ConnectionString, query);
        }

        //not in Used
        private void ExecuteUpdateGVWithTotalBalance(int voucherOnlineID, decimal amount)
        {
            // Overwrites the balance with the amount instead of adding to it; an ID of 0 is
            // ignored.
            if (voucherOnlineID == 0)
            {
                return;
            }

            string amountString = SqlValueHelper.ToSQLString(amount);
            string query = $"UPDATE VoucherOnline SET Balance = {amountString}, LastUpdatedDate = GETDATE() WHERE ID = {voucherOnlineID}";

            DbHelper.ExecuteNonQuery(base.ConnectionString, query);
        }

        /// <summary>
        /// Adds the amount to one store Voucher row's Balance, keyed by AutoID. An ID of 0 does
        /// nothing.
        /// </summary>
        private void ExecuteUpdateVoucher(int id, decimal amount)
        {
            if (id == 0)
            {
                return;
            }

            string amountString = SqlValueHelper.ToSQLString(amount);
            string query = $"UPDATE Voucher SET Balance += {amountString} WHERE AutoID = {id}";

            DbHelper.ExecuteNonQuery(base.ConnectionString, query);
        }

        private void ExecuteUpdateSerial(int itemId, string number, int transactionEntryID)
        {
            // Updates every Serial row of the item with that number, setting status 0 and
            // recording the returning transaction entry.
            string query = $"UPDATE Serial SET Status = 0, TransactionEntryID = {transactionEntryID} WHERE ItemID = {itemId} AND SerialNumber ='{number?.Replace("'", "''")}'";

            DbHelper.ExecuteNonQuery(base.ConnectionString, query);
        }

        private void ExecuteUpdateStatusSerial(int serialAutoId)
        {
            // Sets status 1 on the one Serial row with this AutoID, and only that row.
            string query = $"UPDATE Serial SET Status = 1 WHERE AutoID = '{serialAutoId}'";

            DbHelper.ExecuteNonQuery(base.ConnectionString, query);
        }

        /// <summary>
        /// For items flagged IsAutogenerated, creates the seed row with 1 on first use and adds 1
        /// on each later call, so seeds go 1, 2, 3. Other items are left unchanged.
        /// </summary>
        private void ExecuteInsertOrUpdateVoucherNumberFormat(int itemId)
        {
            if (itemId == 0)
            {
                return;
            }
            // The existence checks and the write run as one batch on the server, so the choice
            // between insert and update is made there.
            string query = $@"
IF EXISTS (SELECT * FROM Item WHERE ID ={itemId} AND IsAutogenerated = 1)
BEGIN
   IF NOT EXISTS (SELECT * FROM VoucherFormatNumber WHERE ItemID = {itemId})
		BEGIN
			INSERT INTO[dbo].VoucherFormatNumber
			(ItemID , SeedNumber)
			VALUES ({itemId}, 1)
			END
		ELSE
			BEGIN
			UPDATE[dbo].VoucherFormatNumber
			SET
			SeedNumber += 1
			WHERE ItemID = {itemId}
			END
END";
            DbHelper.ExecuteNonQuery(base.ConnectionString, query);
        }


        /// <summary>
        /// Action names are matched exactly, including case. An unknown name falls through to 404,
        /// and any exception becomes a 500 with the exception text.
        /// </summary>
        protected override async Task<MELDADEXHttpResponse> OnExecuteGetAction(string action, HttpContext context)
        {
            var request = context.Request;
            try
            {
                switch (action)
                {
                    case "ping":
                        // Returns a fixed reply without touching the database.
                        return base.CreateResponse("pong");
                    
                    case "GetVoucherOnlineBalance":
                        return base.CreateResponse(GetVoucherOnlineBalance(request));
                    // The public action name GetVoucher is served by GetGV.
                    case "GetVoucher":
                        return base.CreateResponse(GetGV(request));
                    case "GetVoucherByTransEntryID":
                        return base.CreateResponse(GetGVByTransactionEntryID(request));
                    case "GetVoucherByID":
                        return base.CreateResponse(GetGVByID(request));
                    case "GetVoucherSeederNumber":
                        return base.CreateResponse(GetVoucherSeederNumber(request));
                    case "GetVoucherEntry":
                        return base.CreateResponse(GetVoucherEntry(request));
                    case "GetSerials":
                        return base.CreateResponse(GetSerials(request));
                    case "GetSerial":
                        return base.CreateResponse(GetSerial(request));
                    default:
                        break;
                }
            }
            catch(Exception ex)
            {
                return base.CreateResponse(HttpStatusCode.InternalServerError, ex.ToString());
            }

            return base.CreateResponse(HttpStatusCode.NotFound);
        }

        /// <summary>
        /// The body is read before the action is checked, so it is consumed even for unknown
        /// actions. Both post handlers catch their own errors and return 500 themselves.
        /// </summary>
        protected override async Task<MELDADEXHttpResponse> OnExecutePostAction(string action, HttpContext context)
        {
            var request = context.Request;
            string jsonJob = await base.GetBodyContent(context);
            switch (action)
            {
                case "PostVoucher":
                    return PostVoucher(request, jsonJob);
                case "PostVoucherRedeem":
                    return PostVoucherRedeem(request, jsonJob);
                default:
                    break;
            }

            // Any action other than the two post actions gets 404.
            return base.CreateResponse(HttpStatusCode.NotFound);
        }
    }
}
