/*
 * Holds a customer's core record: account number, name, contact and address fields, alias,
 * discount and employee flag. MEF exports it under the IBaseCustomer contract, so importers of
 * that contract receive this type. It derives from CacheableModelBase and adds no behaviour.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    [Export(typeof(IBaseCustomer))]
    public class BaseCustomerModel : CacheableModelBase, IBaseCustomer
    {
        // Private Fields 

        // Public Properties
        public string AccountNumber { get; set; }
        public string Address { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string Company { get; set; }
        /// <summary>
        /// CurrentDiscount is a float, so a fractional discount is not held exactly.
        /// </summary>
        public float CurrentDiscount { get; set; }
        public string EmailAddress { get; set; }
        public bool Employee { get; set; }
        public string FirstName { get; set; }

        // Explicitly define key
        [Key]
        public int ID { get; set; }
        public string LastName { get; set; }
        public string PhoneNumber { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Alias { get; set; }

    }
}
