/*
 * Records a reserved quantity of an item under an entry key. MEF exports it as IItemReserve under
 * the name ItemReserveModel.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    [Export("ItemReserveModel", typeof(IItemReserve))]
    public class ItemReserveModel : BaseValidationModel, IItemReserve
    {
        //explicitly define key
        [Key]
        public int ItemID { get; set; }
        public string EntryKey { get; set; }
        public double QuantityReserved { get; set; }
    }
}
