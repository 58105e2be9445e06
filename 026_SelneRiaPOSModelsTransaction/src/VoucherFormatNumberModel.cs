/*
 * Data row pairing an item ID with an integer seed number, keyed by ID, with no logic.
 */
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class VoucherFormatNumberModel : BaseModel, IVoucherFormatNumber
    {
        [Key]
        public int ID { get; set; }
        public int ItemID { get; set; }
        public int SeedNumber { get; set; }
    }
}
