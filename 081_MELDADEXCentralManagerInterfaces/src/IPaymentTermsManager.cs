/*
 * Declares one asynchronous read of payment terms as a DataSet.
 */
using System.Data;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces
{
    public interface IPaymentTermsManager
    {
        Task<DataSet> GetDataSetPaymentTermsAsync();
    }
}
