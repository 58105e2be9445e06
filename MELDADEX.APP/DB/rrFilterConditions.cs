using System.Collections.Generic;
using System.Linq;

namespace MELDADEX.APP.DB
{
    /// <summary>
    /// The conditions of a list filter.
    /// </summary>
    public class rrFilterConditions : List<rrFilterConditionSql>
    {
        /// <summary>
        /// The conditions on hidden columns, or those on the shown ones.
        /// </summary>
        public rrFilterConditionSql[] GetSqlConditions(bool hiddenColumnsFiltersOnly)
        {
            return this.Where(c => (c.Column?.Hidden ?? false) == hiddenColumnsFiltersOnly).ToArray();
        }
    }
}
