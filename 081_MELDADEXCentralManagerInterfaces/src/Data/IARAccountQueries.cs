/*
 * Declares asynchronous reads of AR account data: one account found by a number string, all
 * accounts, all account links, and an integer result for a customer ID.
 */
using MELDADEX.Central.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface IARAccountQueries
    {
        Task<AR_AccountModel> GetAccountByNumberAsync(string number);

        Task<IEnumerable<AR_AccountModel>> GetAccountAsync();

        Task<IEnumerable<AR_AccountLinkModel>> GetAR_AccountLinkAsync();

        Task<int> GetARAccount(int customerID);
    }
}
