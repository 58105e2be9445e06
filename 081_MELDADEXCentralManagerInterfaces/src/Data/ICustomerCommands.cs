/*
 * Declares customer writes inside a caller-supplied transaction context, covering the customer
 * record, its AR account record, and records linked by account number.
 */
using MELDADEX.Central.Models.Customer;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data
{
    public interface ICustomerCommands
    {
        Task<CustomerModel> InsertCustomerAsync(IMeldadexTransactionContext context, CustomerModel customer);
        Task UpdateCustomerAsync(IMeldadexTransactionContext context, CustomerModel customer);
        Task InsertARAccountRecordAsync(IMeldadexTransactionContext context, CustomerModel customer);
        /// <summary>
        /// Takes the account id apart from the model, so the row to change is chosen by accountID.
        /// </summary>
        Task UpdateARAccountRecordAsync(IMeldadexTransactionContext context, CustomerModel account, int accountID);
        /// <summary>
        /// Takes the old and new account numbers as strings, so linked records are matched by the
        /// old value.
        /// </summary>
        Task UpdateAccouontNumberOfLinkedEntities(IMeldadexTransactionContext context, string accountNumber, string newAccountNumber);
    }
}
