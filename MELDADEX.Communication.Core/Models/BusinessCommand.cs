using System;

namespace MELDADEX.Communication.Core.Models
{
    /// <summary>
    /// A named action with its parameter, sent to another hub instead of rows.
    /// </summary>
    public class BusinessCommand
    {
        public Guid SyncGuid { get; set; }

        public string Name { get; set; }

        public BusinessCommandParameter Parameter { get; set; }
    }
}
