/*
 * Adds available credit to the store customer model. It is the credit limit minus CustomerBalance,
 * or the full limit when no balance is set.
 */
using System.Data.SqlTypes;

using MELDADEX.AR.AddIn;
using MELDADEX.Store.Core.EntityFramework.Models;
using MELDADEX.Store.Core.EntityFramework.Enums;

namespace ARAddin.ARModels
{
    public class CustomerAccountModel : MELDADEX.Store.Core.EntityFramework.Models.CustomerModel
    {
        /// <summary>
        /// Example: a limit of 1000 with a balance of 250 gives 750.
        /// </summary>
        public decimal CustomerAvailableCredit =>
            CustomerBalance.HasValue ? CreditLimit - CustomerBalance.Value : CreditLimit;

        public decimal? CustomerBalance
        {
            get; set;
        }

        public CustomerAccountModel() : base()
        {
        }
    }
}
