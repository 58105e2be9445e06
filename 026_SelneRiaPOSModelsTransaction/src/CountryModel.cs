using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Collections.Generic;

namespace SelneRia.POS.Models.Transaction
{
    public class CountryModel : BaseModel, ICountry
    {
        // Private Fields 

        // Public Properties 
        public string CountryCode { get; set; }
        public string CountryName { get; set; }
        /// <summary>
        /// Not initialized, so null until assigned; each IState carries its own CountryCode, which
        /// nothing here checks against this one.
        /// </summary>
        public List<IState> States { get; set; }

        // Construction Code 

        // Event Handlers 

        // Public Methods 

        // Commands 

        // Private Methods 
    }
}
