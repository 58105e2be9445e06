/*
 * A List of ForeignField under its own name; the second constructor copies the given fields in
 * order.
 */
using System.Collections.Generic;

namespace MELDADEX.Communication.Core.Models.Field
{
    public class ForeignFieldCollection : List<ForeignField>
    {
        public ForeignFieldCollection()
        {
        }

        public ForeignFieldCollection(IEnumerable<ForeignField> fields) : base(fields)
        {
        }
    }
}
