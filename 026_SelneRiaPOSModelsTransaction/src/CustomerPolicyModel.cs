/*
 * Holds one customer policy entry: a property name with its value and an additional value, a
 * mandatory flag and a mask string. ID has no [Key] annotation, and the class carries no logic.
 */
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class CustomerPolicyModel : BaseModel, ICustomerPolicy
    {
        // Private Fields 

        // Public Properties 
        public int ID { get; set; }
        public string PropertyName { get; set; }
        public string PropertyValue { get; set; }
        public string AdditionalValue { get; set; }
        public bool IsMandatory { get; set; }
        public string Mask { get; set; }

        // Construction Code 

        // Event Handlers 

        // Public Methods 

        // Commands 

        // Private Methods 
    }
}
