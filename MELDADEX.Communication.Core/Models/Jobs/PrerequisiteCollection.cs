/*
 * A List of Prerequisite under its own name; the second constructor copies the given prerequisites
 * in order.
 */
using System.Collections.Generic;

namespace MELDADEX.Communication.Core.Models.Jobs
{
    public class PrerequisiteCollection : List<Prerequisite>
    {
        public PrerequisiteCollection()
        {
        }

        public PrerequisiteCollection(IEnumerable<Prerequisite> prerequisites) : base(prerequisites)
        {
        }
    }
}
