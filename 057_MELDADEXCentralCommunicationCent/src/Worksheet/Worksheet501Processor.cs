/*
 * Handles style-501 worksheets without a source table or select query. When preparing, it opens
 * its own connection and builds a command parameter from the worksheet and the configured page
 * size. It queues a "Worksheet501" command for the worksheet's store through the hub proxy and
 * then updates the worksheet's status on that connection.
 */
using Newtonsoft.Json;
using MELDADEX.Central.Communication.Models.Parameters;
using MELDADEX.Central.Communication.Central.Extension.Worksheet.Models;
using MELDADEX.Central.Communication.Helpers;
using MELDADEX.Central.Communication.Models;
using MELDADEX.Communication.Core.Models;
using MELDADEX.Communication.Core.Models.Jobs;
using MELDADEX.Framework.Logger;
using MELDADEX.Framework.Structural;
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace MELDADEX.Central.Communication.Central.Worksheet
{
    public class Worksheet501Processor : WorksheetProcessorBase<Worksheet501Model>
    {
        public override int WorksheetStyle => 501;

        public override string TableName => string.Empty;

        protected override string SelectQuery => string.Empty;

        protected override async Task OnPrepareForProcess(WorksheetStore worksheet)
        {
            using (var connection = RHSqlConnectionHelper.CreateSqlConnection(ConnectionString))
            {
                await connection.OpenAsync();

                var commandParameter = new Worksheet501Parameter
                {
                    BachSize = WorksheetConfig.WS501PageSize,
                    WorksheetSyncGuid = worksheet.SyncGuid,
                    WorksheetID = worksheet.WorksheetID,
                    WorksheetName = worksheet.Title,
                    CentralServiceID = HubProxy.FromServiceID
                };

                // The command is addressed only to the worksheet's store, and the status is
                // updated only after the command has been queued.
                await HubProxy.AddCommandToHolder("Worksheet501", commandParameter, worksheet.SyncGuid, new Destination(worksheet.StoreID));

                await SetWorksheetStatus(connection, worksheet);
            }
        }
    }
}
