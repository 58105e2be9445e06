/*
 * Serves payment term data as a DataSet through IPaymentTermsManager by forwarding the call to the
 * injected payment term queries.
 */
using System.Data;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;

namespace MELDADEX.Central.Manager.Services
{
    public class PaymentTermsManager : IPaymentTermsManager
    {
        private readonly IDataProvider _data;
        private readonly IPaymentTermQueries _queries;
        private readonly IPaymentTermCommands _commands;

        public PaymentTermsManager(IDataProvider data, IPaymentTermQueries purchaseOrderQueries, IPaymentTermCommands purchaseOrderCommands)
        {
            _data = data;
            _commands = purchaseOrderCommands;
            _queries = purchaseOrderQueries;
        }

        /// <summary>
        /// Returns the query's task directly without awaiting, so the caller gets exactly what
        /// GetPaymentTermAsync produces, and an exception that method throws before returning its
        /// task reaches the caller at once.
        /// </summary>
        Task<DataSet> IPaymentTermsManager.GetDataSetPaymentTermsAsync()
        {
            return _queries.GetPaymentTermAsync();
        }
    }
}
