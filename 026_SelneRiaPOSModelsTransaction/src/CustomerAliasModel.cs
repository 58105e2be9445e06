/*
 * Maps an account number to an alias. MEF exports it as ICustomerAlias under the contract name
 * CustomerAlias.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    [Export("CustomerAlias", typeof(ICustomerAlias))]
    public class CustomerAliasModel : CacheableModelBase, ICustomerAlias
    {
        // Private Fields 

        // Public Properties
        // Explicitly define
        [Key]
        public int ID { get; set; }
        public string AccountNumber { get; set; }
        public string AccountAlias { get; set; }
        public bool IsNotNew
        {
            get
            {
                // ID 0 gives false and ID 17 gives true, so zero is the only ID that reads as new.
                return this.ID != 0;
            }
        }

        // Construction Code 

        // Event Handlers 

        // Public Methods 

        // Commands 

        // Private Methods 
    }
}
