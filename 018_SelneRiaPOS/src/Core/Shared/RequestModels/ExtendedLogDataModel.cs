/*
 * Carries the store, register, customer number, database and cashier that Logger attaches as
 * "ExtendedData" to outgoing Exceptionless events. CashierNumber is "0" when no cashier is set.
 */
namespace SelneRia.POS.Core.Shared.RequestModels
{
    public class ExtendedLogDataModel
    {
        #region Properties

        public string StoreName { get; set; }

        public int StoreId { get; set; }

        public int CustomerNumber { get; set; }

        public int RegisterNumber { get; set; }

        public string DatabaseName { get; set; }

        public string CashierNumber { get; set; }
     
        #endregion
    }
}
