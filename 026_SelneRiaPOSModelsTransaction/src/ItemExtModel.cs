using System.ComponentModel.Composition;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    [Export("ItemExtModel", typeof(IItemExt))]
    public class ItemExtModel : CacheableModelBase, IItemExt
    {
        // Private Fields 

        // Public Properties

        [Key]
        public int ID { get; set; }
        public int ItemID { get; set; }
        /// <summary>
        /// XML kept as text; the key is ID, not ItemID, so nothing here stops several rows for one
        /// item.
        /// </summary>
        public string XmlData { get; set; }

        // Construction Code 

        // Event Handlers 

        // Public Methods 

        // Commands 

        // Private Methods 
    }
}
