/*
 * A List of Field under its own name; the second constructor copies the given fields in order.
 */
using System.Collections.Generic;

namespace MELDADEX.Communication.Core.Models.Field
{
    public class FieldCollection : List<Field>
    {
        public FieldCollection()
        {
        }

        public FieldCollection(IEnumerable<Field> fields) : base(fields)
        {
        }
    }
}
