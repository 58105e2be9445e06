/*
 * Returns payment terms as an untyped ADO.NET DataSet, not models.
 */
using System.Data;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IPaymentTermQueries
    {
        Task<DataSet> GetPaymentTermAsync();
    }
}
