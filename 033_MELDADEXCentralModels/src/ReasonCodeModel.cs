using MELDADEX.Central.Models.Enums;
using System;
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A reason code (the ReasonCode table).
    /// </summary>
    public class ReasonCodeModel : SynchronizableModel
    {
        public int ID { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public DateTime? EndDate { get; set; }
        public DateTime? StartDate { get; set; }
        public ReasonCodeType Type { get; set; }

        /// <summary>
        /// The names of the grid columns that show this model.
        /// </summary>
        public static class Property
        {
            public const string ID = "ID";
            public const string Code = "Code";
            public const string Description = "Description";
            public const string Inactive = "Inactive";
            public const string SyncGuid = "SyncGuid";
        }
    }
}
