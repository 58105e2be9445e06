using System;
using MELDADEX.Communication.Core.Models;

namespace MELDADEX.Central.Communication.Models.Parameters
{
    /// <summary>
    /// The "Worksheet501" command's parameter: the worksheet a store is to send its data for, in
    /// batches of BachSize, and the central service to send it to.
    /// </summary>
    public class Worksheet501Parameter : BusinessCommandParameter
    {
        public int BachSize { get; set; }

        public Guid WorksheetSyncGuid { get; set; }

        public int WorksheetID { get; set; }

        public string WorksheetName { get; set; }

        public Guid CentralServiceID { get; set; }
    }
}
