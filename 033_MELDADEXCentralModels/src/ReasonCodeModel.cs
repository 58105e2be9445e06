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
    }
}
