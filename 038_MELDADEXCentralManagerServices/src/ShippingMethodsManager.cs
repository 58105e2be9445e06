/*
 * Serves shipping method data as a DataSet through IShippingMethodsManager by forwarding the call
 * to the injected shipping method queries and returning their task unchanged.
 */
using System.Data;
using System.Threading.Tasks;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;

namespace MELDADEX.Central.Manager.Services
{
    public class ShippingMethodsManager : IShippingMethodsManager
    {
        private readonly IDataProvider _data;
        private readonly IShippingMethodCommands _commands;
        private readonly IShippingMethodsQueries _queries;

        public ShippingMethodsManager(IDataProvider data, IShippingMethodsQueries shippingMethodsQueries, IShippingMethodCommands shippingMethodsCommands)
        {
            _data = data;
            _commands = shippingMethodsCommands;
            _queries = shippingMethodsQueries;
        }

        /// <summary>
        /// Explicit interface implementation, so it is callable only through an
        /// IShippingMethodsManager reference; with no await here, the task comes straight from
        /// GetDataSetShippingMethodsAsync.
        /// </summary>
        Task<DataSet> IShippingMethodsManager.GetDataSetShippingMethodsAsync()
        {
            return _queries.GetDataSetShippingMethodsAsync();
        }
    }
}
