using System;
using MELDADEX.Communication.Core.Models;

namespace MELDADEX.Communication.Flash.Components.Commands
{
    /// <summary>
    /// The "UpdateBOGroupStatus" command's parameter: a hub's report on a group of business
    /// objects, as a command.
    /// </summary>
    public class MELDADEXFeedbackBOGroupParameter : BusinessCommandParameter
    {
        public Guid PackageId { get; set; }

        public bool HasFailed { get; set; }

        public string Data { get; set; }
    }
}
