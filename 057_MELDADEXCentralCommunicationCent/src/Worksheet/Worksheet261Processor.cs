using System.Collections.Generic;
using System.Linq;
using MELDADEX.Central.Communication.Central.Extension.Worksheet.Models;
using System.Data.SqlClient;

namespace MELDADEX.Central.Communication.Central.Worksheet
{
    /// <summary>
    /// Handles style 261 item-download worksheets (Worksheet_ItemUpdate): each listed item is sent
    /// whole to the stores. Rows are turned into store jobs only, and this processor writes
    /// nothing to the central database.
    /// </summary>
    public class Worksheet261Processor : WorksheetProcessorBase<Worksheet261Model>
    {
        public override int WorksheetStyle { get { return 261; } }
        public override string TableName { get { return "Worksheet_ItemUpdate"; } }
        protected override string SelectQuery
        {
            get
            {
                // The Item columns the model maps are named after its properties, so that the
                // worksheet row keeps its own ID.
                var columns = typeof(Worksheet261Model).GetProperties()
                    .Select(o => new { Property = o, Mapping = WSModelHelper.GetPropertyAttribue(o) })
                    .Where(o => o.Mapping != null)
                    .Select(o => $"[Item].[{o.Mapping.Field ?? o.Property.Name}] AS [{o.Property.Name}]");
                return $@"
							SELECT [{TableName}].[ID], [{TableName}].[WorksheetID], [{TableName}].[ItemID], {string.Join(", ", columns)}
							FROM  [{TableName}], [Item] WITH (NOLOCK)
							WHERE [{TableName}].[ItemID] = [Item].[ID]";
            }
        }
        protected override List<SqlCommand> OnGetUpdateHQDatabaseQuery(List<WorksheetModelExt<Worksheet261Model>> models, SqlConnection connection)
        {
            // An empty list means no central write-back for this worksheet style.
            return new List<SqlCommand>();
        }
    }
}
