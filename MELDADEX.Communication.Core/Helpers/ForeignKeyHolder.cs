using MELDADEX.Communication.Core.Models.Field;

namespace MELDADEX.Communication.Core.Helpers
{
    /// <summary>
    /// The foreign keys a job generator is given instead of a database to look them up in;
    /// Empty gives none, so foreign fields are left out of the jobs. A generator that reads a
    /// database looks them up there.
    /// </summary>
    public class ForeignKeyHolder
    {
        public static ForeignKeyHolder Empty => new ForeignKeyHolder();

        /// <summary>
        /// The key (the referenced row's ReferenceColumn) for the value a model holds for the
        /// field; null when there is none.
        /// </summary>
        public virtual object GetForeignKey(ForeignField foreignField, string value)
        {
            return null;
        }
    }
}
