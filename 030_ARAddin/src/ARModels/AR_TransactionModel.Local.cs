using ARAddin.BusinessLogicLayer;
using MELDADEX.Store.Core.EntityFramework.Extensions;

namespace ARAddin.ARModels
{
    public partial class AR_TransactionModel
    {
        /// <summary>
        /// The account of the customer in the store's database, with its balance due; the
        /// transaction's customer becomes the till's customer. Null when the customer has no account.
        /// </summary>
        private AccountModel ResolveCustomerLocalCheck(int customerId)
        {
            var account = ARInternalService.Instance.GetARAccountByCustomerId(customerId);
            if (account == null)
            {
                return null;
            }
            Customer = new CustomerAccountModel().CopyFrom(Transaction.Customer);
            Customer.Id = customerId;
            return ARInternalService.Instance.GetARAccountFullById(account.ID);
        }
    }
}
