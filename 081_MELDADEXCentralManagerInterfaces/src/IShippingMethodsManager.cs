/*
 * Declares one asynchronous read of shipping methods as a DataSet.
 */
using System.Data;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces
{
    public interface IShippingMethodsManager
    {
        Task<DataSet> GetDataSetShippingMethodsAsync();
    }
}
