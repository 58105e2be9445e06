/*
 * A List of Job under its own name; the second constructor copies the given jobs in order.
 */
using System.Collections.Generic;

namespace MELDADEX.Communication.Core.Models.Jobs
{
    public class JobCollection : List<Job>
    {
        public JobCollection()
        {
        }

        public JobCollection(IEnumerable<Job> jobs) : base(jobs)
        {
        }
    }
}
