using System;

namespace MELDADEX.Communication.Core.Models
{
    /// <summary>
    /// The business objects that a receiving hub reports on together: when it has applied the
    /// group's packages, it sends their status to the hub, service and module of FeedbackPath.
    /// </summary>
    public class BusinessObjectGroup
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public int TotalGroupPackages { get; set; }

        /// <summary>
        /// Whether the feedback waits until all TotalGroupPackages packages are applied.
        /// </summary>
        public bool WaitForAllPackages { get; set; }

        public string FeedbackPath { get; set; }

        /// <summary>
        /// What the sender gives the group, handed back to it with the feedback.
        /// </summary>
        public string Data { get; set; }

        /// <summary>
        /// "destination/serviceID/moduleName", e.g. "0/5b1f...-.../MELDEZO Worksheet".
        /// </summary>
        public static string BuildFeedbackPath(Destination destination, Guid serviceID, string moduleName)
        {
            return $"{destination}/{serviceID}/{moduleName}";
        }
    }
}
