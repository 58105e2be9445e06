using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;


namespace SelneRia.POS.Models.Transaction
{
    public class DepartmentSalesModel : BaseModel, IDepartmentSales
    {
        // Private Fields 

        // Public Properties 
        public string Name { get; set; }
        public decimal Sales { get; set; }
        /// <summary>
        /// A string beside the decimal Percentage; nothing here keeps the two in step.
        /// </summary>
        public string PercentageSales { get; set; }
        public decimal Percentage { get; set; }

        // Construction Code 

        // Event Handlers 

        // Public Methods 

        // Commands 

        // Private Methods 
    }
}
