/*
 * Declares customer alias writes inside a caller-supplied transaction context.
 */
using MELDADEX.Central.Models.Customer;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    /// <summary>
    /// Inherits ICommands&lt;CustomerAliasModel&gt;, so implementers must also supply its six
    /// methods beside the two declared here.
    /// </summary>
    public interface ICustomerAliasCommands : ICommands<CustomerAliasModel>
    {
        Task<CustomerAliasModel> InsertAsync(IMeldadexTransactionContext context, CustomerAliasModel model);
        Task UpdateAsync(IMeldadexTransactionContext context, CustomerAliasModel model);
    }
}
