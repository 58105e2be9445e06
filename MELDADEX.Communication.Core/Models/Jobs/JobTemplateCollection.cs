/*
 * A List of JobTemplate under its own name; the second constructor copies the given templates in
 * order.
 */
using System.Collections.Generic;

namespace MELDADEX.Communication.Core.Models.Jobs
{
    public class JobTemplateCollection : List<JobTemplate>
    {
        public JobTemplateCollection()
        {
        }

        public JobTemplateCollection(IEnumerable<JobTemplate> templates) : base(templates)
        {
        }
    }
}
