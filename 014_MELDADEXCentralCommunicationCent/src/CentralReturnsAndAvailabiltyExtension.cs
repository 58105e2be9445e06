/*
 * Answers two read-only GET actions of a central API extension with JSON text, and hands any
 * action that yields no text to the base class. OnExecuteGetAction routes by action name.
 * StoreAvailability and Transaction read their arguments from the query string, matching keys
 * after lower-casing them, then call GetStoreQuantity or GetTransaction. Each of those opens its
 * own connection on the inherited ConnectionString, runs one parameterized query and turns the
 * result into JSON. Availability rows go through a DataTable, while transaction rows come back
 * from SQL Server as XML and are converted to JSON through an XmlDocument.
 */
namespace MELDADEX.Central.Communication.Central.ApiExtension.RA
{
    using System;
    using System.Composition;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;
    using System.Threading.Tasks;
    using System.Xml;

    using Microsoft.AspNetCore.Http;
    using Microsoft.Extensions.Primitives;

    using Newtonsoft.Json;

    using MELDADEX.Central.Communication.Helpers;
    using MELDADEX.Communication.Flash.Components.BaseClasses;
    using MELDADEX.Communication.Flash.Components.Services.Extensions;
    using MELDADEX.Communication.Flash.Models.Utilities;

    /// <summary>
    /// Exported through System.Composition under the IRMHFlashApiExtension contract, so a
    /// composition container can discover it.
    /// </summary>
    [Export(typeof(IRMHFlashApiExtension))]
    public class CentralReturnsAndAvailabiltyExtension : MELDADEXFlashApiExtensionBase
    {
        public CentralReturnsAndAvailabiltyExtension()
        {
        }

        public override string Name => "returnsandavailabilty";

        /// <summary>
        /// A new Guid is built on each access, but its value is always the same fixed one.
        /// </summary>
        public override Guid ExtensionGuid => new Guid("{F4C734BC-3B21-4D7E-A94B-7DFF10075630}");

        protected override Task<MELDADEXHttpResponse> OnExecuteGetAction(string action, HttpContext context)
        {
            var data = string.Empty;
            // Any action other than the two listed leaves data empty.
            switch (action)
            {
                case "StoreAvailability":
                    data = this.StoreAvailability(context.Request);
                    break;
                case "Transaction":
                    data = this.Transaction(context.Request);
                    break;
            }

            // An empty string means no answer, so the request goes to the base class. That happens
            // for an unknown action, a missing ilc value or a failed availability query. The
            // transaction path returns "{}" when nothing matches, which is not empty and so is
            // sent back directly.
            if (!string.IsNullOrWhiteSpace(data))
            {
                return Task.FromResult(this.CreateResponse(data));
            }

            return base.OnExecuteGetAction(action, context);
        }

        private string StoreAvailability(HttpRequest request)
        {
            string ILC = string.Empty;
            // Keys are lower-cased before matching, so "ILC" and "ilc" both count. If a key
            // appears more than once, the last value wins.
            foreach (var keyValue in this.GetQueryNameValuePairs(request))
            {
                string keyName = keyValue.Key.ToLower();
                switch (keyName)
                {
                    case "ilc":
                        ILC = keyValue.Value;
                        break;
                }
            }

            // Without an item code nothing is queried, and the empty result makes
            // OnExecuteGetAction defer to the base class.
            if (string.IsNullOrWhiteSpace(ILC))
            {
                return "";
            }

            string availability = this.GetStoreQuantity(ILC);

            return availability;
        }

        private string GetStoreQuantity(string itemLookupCode)
        {
            var dt = new DataTable();

            // Returns one row for each active store that has an itemdynamic record for the item.
            // The item's own price is aliased itemprice so it does not collide with the per-store
            // dyn.price column.
            string sql = @"
SELECT     itm.itemlookupcode, 
		   itm.description, 
		   dyn.storeid, 
		   dyn.quantity, 
		   dyn.quantitycommitted, 
		   dyn.lastsold, 
		   dyn.price, 
		   dyn.snapshotquantity, 
		   dyn.snapshotquantitycommitted, 
		   store.NAME, 
		   store.address1, 
		   store.address2, 
		   store.zip, 
		   store.city, 
		   store.country, 
		   store.state, 
		   store.phonenumber, 
		   itm.price AS itemprice 
FROM       dbo.item itm 
INNER JOIN dbo.itemdynamic dyn 
ON         itm.id = dyn.itemid 
INNER JOIN dbo.store store 
ON         dyn.storeid=store.id 
WHERE      itm.itemlookupcode=@itemLookupCode
AND store.Inactive = 0
";
            try
            {
                using (var conn = RHSqlConnectionHelper.CreateSqlConnection(this.ConnectionString))
                {
                    using (var cmd = RHSqlConnectionHelper.CreateCommand(conn))
                    {
                        cmd.CommandText = sql;
                        // A null code is sent as DBNull, so the query matches no rows rather than
                        // failing.
                        cmd.Parameters.AddWithValue("@itemLookupCode", (object)itemLookupCode ?? DBNull.Value);
                        conn.Open();
                        using (var da = new SqlDataAdapter(cmd))
                        {
                            da.Fill(dt);
                        }

                        conn.Close();
                    }
                }
            }
            catch (Exception)
            {
                // Any connection or query failure is reported to the caller as an empty string,
                // which sends the request on to the base handler.
                return "";
            }

            // With Ignore, Json.NET leaves out null cells instead of writing them as null
            // properties.
            var jsonSerializerSettings = new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore };
            // The DataTable becomes a JSON array with one object per row. An item stocked in no
            // active store gives "[]", which is still returned as an answer.
            return JsonConvert.SerializeObject(dt, Newtonsoft.Json.Formatting.None, jsonSerializerSettings);
        }

        private string Transaction(HttpRequest request)
        {
            // /CentralApi/RA/Transaction/?transactionnumber=500770&storeid=3
            string StoreId = string.Empty;
            string TransactionNumber = string.Empty;

            
            // Same key matching as StoreAvailability. A missing key leaves its value as an empty
            // string, which is still passed on to the query.
            foreach (var keyValue in this.GetQueryNameValuePairs(request))
            {
                string keyName = keyValue.Key.ToLower();
                switch (keyName)
                {
                    case "storeid":
                        StoreId = keyValue.Value;
                        break;
                    case "transactionnumber":
                        TransactionNumber = keyValue.Value;
                        break;
                }
            }

            this.Logger.Info("Transaction return called for store " + StoreId + " - transaction number "
                             + TransactionNumber);


            // Any exception from the lookup is rethrown here, unlike the availability path, which
            // swallows errors.
            string Transaction = this.GetTransaction(TransactionNumber, StoreId);

            return Transaction;
        }

        private string GetTransaction(string transactionNumber, string storeId)
        {
            //                store criteria  : transactionnumber=257951&storeid=2, 
             try
            {
               
                    // The string parameters are assigned to INT variables, so SQL Server converts
                    // them to numbers when the batch runs. FOR XML AUTO, ELEMENTS nests each
                    // table's columns as child elements under its alias. NULL columns are left out
                    // of that XML. The taxentry join skips tax id 0, and the customer SyncGuid is
                    // only looked up for a non-zero customer id.
                    string xml_command = @"
				DECLARE @storeID     AS INT, 
						@TransNumber AS INT; 

				SET @storeID = @storeIdValue; 
				SET @TransNumber = @transactionNumberValue; 

				SELECT [transaction].transactionnumber, 
					   [transaction].storeid, 
					   [transaction].time, 
					   [transaction].cashierid, 
					   [transaction].total, 
					   [transaction].salestax, 
					   [transaction].customerid,
						  (SELECT TOP(1) SyncGuid 
						FROM   customer 
						WHERE  customer.AutoID = [transaction].customerid AND [transaction].customerid <> 0)               AS 
					   CustomerSyncGuid, 
					   transactionentry.commission, 
					   transactionentry.cost, 
					   transactionentry.fullprice, 
					   transactionentry.id, 
					   transactionentry.price, 
					   Cast(transactionentry.quantity AS DECIMAL(38, 4))               AS 
					   Quantity, 
					   transactionentry.taxable, 
					   transactionentry.comment, 
					   transactionentry.salestax, 
					   transactionentry.itemtype, 
					   transactionentry.transactiontime, 
					   (SELECT itemlookupcode 
						FROM   item 
						WHERE  transactionentry.itemid = item.id)                      AS 
					   ItemLookUpCode, 
					   (SELECT code 
						FROM   reasoncode 
						WHERE  reasoncode.id = transactionentry.discountreasoncodeid)  AS 
					   DiscountReasonCodeName, 
					   (SELECT code 
						FROM   reasoncode 
						WHERE  reasoncode.id = transactionentry.taxchangereasoncodeid) AS 
					   TaxChangeReasonCodeName, 
					   (SELECT salesrep.number 
						FROM   salesrep 
						WHERE  transactionentry.salesrepid = salesrep.id 
							   AND transactionentry.storeid = salesrep.storeid)        AS 
					   SalesRepNumber, 
					   taxentry.taxid                                                  AS 
					   Tax_HQID, 
					   taxentry.tax, 
					   taxentry.taxableamount 
				FROM   transactionentry 
					   LEFT JOIN [transaction] 
							  ON [transaction].transactionnumber = 
								 transactionentry.transactionnumber 
								 AND [transaction].storeid = transactionentry.storeid 
					   LEFT JOIN taxentry 
							  ON transactionentry.transactionnumber = taxentry.transactionnumber 
								 AND transactionentry.id = taxentry.transactionentryid 
								 AND taxentry.taxid <> 0 
				WHERE  [transaction].transactionnumber = @TransNumber 
					   AND [transaction].storeid = @storeID 
				FOR xml auto, elements 
";

                // Collects the XML produced by the server as one text string.
                StringBuilder sb = new StringBuilder();


                using (var conn = RHSqlConnectionHelper.CreateSqlConnection(this.ConnectionString))
                {
                    using (var cmd = RHSqlConnectionHelper.CreateCommand(conn))
                    {
                        cmd.CommandText = xml_command;
                        // Both values go to the server as text parameters, not spliced into the
                        // SQL, so the only interpretation happens in the SET conversions above.
                        cmd.Parameters.AddWithValue("@storeIdValue", (object)storeId ?? DBNull.Value);
                        cmd.Parameters.AddWithValue("@transactionNumberValue", (object)transactionNumber ?? DBNull.Value);
                        conn.Open();

                        try
                        {
                            // ExecuteXmlReader streams the FOR XML output instead of returning it
                            // as a tabular result.
                            using (var memdoc = cmd.ExecuteXmlReader())
                            {
                                while (
                                    memdoc
                                        .Read()) // Read the next row from the result set, and read the XML line by line

                                {
                                    // ReadOuterXml returns the current node together with its
                                    // children and moves the reader past them.
                                    sb.Append(memdoc
                                                  .ReadOuterXml()); // Concatenate the lines into a huge string-builder
                                }
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // Errors raised while the query runs, such as a failed number
                            // conversion, are logged and swallowed. The builder then stays empty
                            // and the method answers "{}".
                            this.Logger.Error(ex);
                        }

                        conn.Close();
                    }
                }

                // No matching rows, or a logged read error, gives "{}". That non-empty reply is
                // returned directly instead of falling back to the base class.
                if (string.IsNullOrWhiteSpace(sb.ToString()))
                {
                    return "{}";
                }

                // Once XML conversion is completed, convert back to JSON
                XmlDocument doc = new XmlDocument(); // Convert string sb to XMLDocument
                // The collected text is parsed as one XML document before conversion.
                doc.LoadXml(sb.ToString());
                // Json.NET turns elements into properties, and repeated sibling elements with the
                // same name become arrays.
                return JsonConvert
                    .SerializeXmlNode(doc); // Json.Net can serialize XMLNode objects directly into JSON.
            }
            catch (Exception ex)
            {
                // Failures outside the inner catch, such as opening the connection or parsing the
                // XML, are logged and then propagate to the caller.
                this.Logger.Error(ex);
                throw;
            }
        }
    }

}
