/*
 * Holds one purchaser: code, external code, name, email, telephone, an inactive flag, and both ID
 * and HQID keys, with LastUpdated reading DateTime.MinValue until set.
 */
using System;
namespace MELDADEX.Central.Models
{
    /// <summary>
    /// A purchaser (POA_Purchaser).
    /// </summary>
    public class PurchaserModel : SynchronizableModel
    {
        public string ExtCode { get; set; }
        public int ID { get; set; }
        public DateTime LastUpdated { get; set; }
        public string Code { get; set; }
        public string EmailAddress { get; set; }
        public int HQID { get; set; }
        public bool Inactive { get; set; }
        public string Name { get; set; }
        public string Telephone { get; set; }
    }
}
