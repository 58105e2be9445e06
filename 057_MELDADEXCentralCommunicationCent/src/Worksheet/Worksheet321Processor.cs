/*
 * Processes worksheet style 321 rows from Worksheet_ItemBlockSales, joined to Item for the item
 * sync guid, and leaves job building to the base class.
 */
using System.Collections.Generic;
using MELDADEX.Central.Communication.Central.Extension.Worksheet.Models;
using System.Data.SqlClient;
using MELDADEX.Framework.Helpers;
using MELDADEX.Central.Communication.Helpers;

namespace MELDADEX.Central.Communication.Central.Worksheet
{
    public class Worksheet321Processor : WorksheetProcessorBase<Worksheet321Model>
    {
        public override int WorksheetStyle { get { return 321; } }
        public override string TableName { get { return "Worksheet_ItemBlockSales"; } }
        protected override string SelectQuery
        {
            get
            {
                // The comma join with an equality WHERE works as an inner join, so rows whose
                // ItemID has no Item row are dropped.
                return $@"
							SELECT [{TableName}].*, [Item].[SyncGuid] AS ItemSyncGuid
							FROM  [{TableName}], [Item] WITH (NOLOCK)
							WHERE [{TableName}].[ItemID] = [Item].[ID]";
            }
        }
        /// <summary>
        /// Returning an empty list means this style adds no statements to the HQ database update.
        /// </summary>
        protected override List<SqlCommand> OnGetUpdateHQDatabaseQuery(List<WorksheetModelExt<Worksheet321Model>> models, SqlConnection connection)
        {
            return new List<SqlCommand>();
        }
    }
}
