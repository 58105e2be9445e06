/*
 * Keyed record that associates an item ID with an integer seed number.
 */
using System.ComponentModel.DataAnnotations;

namespace MELDADEX.Central.Models.Item
{
    public class VoucherFormatNumberModel : SynchronizableModel
    {
        [Key]
        public int ID { get; set; }
        public int ItemID { get; set; }
        public int SeedNumber { get; set; }
    }
}
