/*
 * Declares one read that returns every CustomerAliasModel for an account number string, without a
 * transaction context.
 */
using MELDADEX.Central.Models.Customer;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface ICustomerAliasQueries
    {
        Task<IEnumerable<CustomerAliasModel>> GetCustomerAliasesByAccountNumber(string accountNumber);
    }
}
