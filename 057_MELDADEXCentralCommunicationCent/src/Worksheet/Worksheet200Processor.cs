/*
 * Maps worksheet style 200 to the Worksheet_SupplierUpdate table and supplies the query that loads
 * its rows into Worksheet200Model; all other behaviour comes from WorksheetProcessorBase.
 */
using System.Data.SqlClient;
using MELDADEX.Central.Communication.Central.Worksheet;
using MELDADEX.Framework.Helpers;

namespace MELDADEX.Central.Communication.Central.Worksheet
{
    /// <summary>
    /// 200 is supplier update
    /// DataBase: worksheet_SupplierUpdate
    /// ModelName : Worksheet200Model
    /// </summary>
    public class Worksheet200Processor : WorksheetProcessorBase<Worksheet200Model>
    {
        public override int WorksheetStyle
        {
            get { return 200; }
        }

        public override string TableName
        {
            get { return "Worksheet_SupplierUpdate"; }
        }

        protected override string SelectQuery
        {
            get
            {
                // Inner-joins each worksheet row to POA_Supplier by SupplierID, so rows with no
                // matching supplier are dropped. The supplier's SyncGuid is also returned under
                // the alias POA_SupplierSyncGuid. NOLOCK applies only to POA_Supplier.
                return "  SELECT Worksheet_SupplierUpdate.WorksheetID, [POA_Supplier].SyncGuid AS POA_SupplierSyncGuid, [POA_Supplier].*\r\n" +
                    "                            FROM  Worksheet_SupplierUpdate, POA_Supplier WITH (NOLOCK)\r\n" +
                    "                            WHERE [Worksheet_SupplierUpdate].[SupplierID] = POA_Supplier.[ID]";
            }
        }
    }
}
