using System;

namespace MELDADEX.Communication.Flash.Models.DTOPackages
{
    /// <summary>
    /// What a hub that applied a group of business objects reports back to the hub, service and
    /// module of the group's feedback path: the group (PackageId), whether it failed, and the
    /// data the group's sender gave it.
    /// </summary>
    public class RMHDTOFeedbackBoGroupStatusPackage
    {
        public Guid PackageId { get; set; }

        public bool HasFailed { get; set; }

        public string Data { get; set; }

        public string FeedbackPath { get; set; }

        /// <summary>
        /// The module that the feedback path names (its last part).
        /// </summary>
        public string ModuleName => FeedbackPath?.Substring(FeedbackPath.LastIndexOf('/') + 1);
    }
}
