using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{    
    /// <summary>
    /// Tied to its country only through the CountryCode string, and carries no [Key] attribute.
    /// </summary>
    public class StateModel : BaseModel, IState
    {
        // Private Fields 

        // Public Properties 
        public string CountryCode { get; set; }
        public string StateName { get; set; }
        // Construction Code 

        // Event Handlers 

        // Public Methods 

        // Commands 

        // Private Methods 
    }
}
