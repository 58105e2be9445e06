/*
 * Plain data holder linking an item ID to an integer seed number, keyed by ID.
 */
using System.Data.SqlClient;

namespace MELDADEX.Central.Communication.Central.ApiExtension.GV.Models
{
    public class VoucherFormatNumberDTO
    {
        [System.ComponentModel.DataAnnotations.Key]
        public int ID { get; set; }
        public int ItemID { get; set; }
        public int SeedNumber { get; set; }
    }
}
