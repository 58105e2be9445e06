using MELDADEX.APP.DB;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// An access object: the reads and writes of one kind of record, on the context's database.
    /// </summary>
    public abstract class aoBase
    {
        protected aoBase(IBusinessContext context)
        {
            Context = context;
        }

        protected IBusinessContext Context { get; }

        protected SqlDatabase Database
        {
            get { return ((IDatabaseContext)Context).Database; }
        }

        /// <summary>
        /// The records for the key, as an array of the record type.
        /// </summary>
        public abstract object Select(object filter, object order, string key, string param);

        /// <summary>
        /// Writes the record under the key; param "D" deletes it instead.
        /// </summary>
        public abstract void Post(object record, string key, string param);
    }
}
