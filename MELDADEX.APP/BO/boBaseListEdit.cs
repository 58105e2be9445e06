using MELDADEX.APP.DB;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// A list whose records are edited in place and saved together.
    /// </summary>
    public abstract class boBaseListEdit : boBaseList
    {
        protected boBaseListEdit(IBusinessContext context, rrTable table)
            : base(context, table)
        {
        }

        public abstract bool HasChanges { get; }

        /// <summary>
        /// Writes the changes; a record that is not valid throws a ValidationException and
        /// nothing is written.
        /// </summary>
        public abstract void Save();
    }
}
