using MELDADEX.APP.BO;
using MELDADEX.APP.DB;
using MELDADEX.RMS.DB;

namespace MELDADEX.RMS.BO
{
    /// <summary>
    /// The access of a store cashier who logged in, on the database of the context it was made in.
    /// </summary>
    public class ContextAccessManagerRms : ContextAccessManager, IDatabaseContext
    {
        public ContextAccessManagerRms(recCashier cashier, IBusinessContext context)
            : base((IDatabaseContext)context, cashier.ID, cashier.Number, cashier.Name, true, cashier.SecurityLevel == 0, null, null)
        {
            Database = ((IDatabaseContext)context).Database;
        }

        public SqlDatabase Database { get; }
    }
}
