using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class CustomButtonsModel : CacheableModelBase, ICustomButtons
    {
        // Private Fields 

        // Public Properties
        // Explicitly define Key
        [Key]
        public int ID { get; set; }
        /// <summary>
        /// Number is a separate field from the key ID, so the two can differ.
        /// </summary>
        public int Number { get; set; }
        public string Caption { get; set; }
        public string Command { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Held as raw bytes; no image format is checked here.
        /// </summary>
        public byte[] Picture { get; set; }
        public CustomButtonStyle Style { get; set; }

        // Construction Code 

        // Event Handlers 

        // Public Methods 

        // Commands 

        // Private Methods 
    }
}
