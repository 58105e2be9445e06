/*
 * Data row with a title, message text, a short age limit and an HQID, keyed by ID and derived from
 * CacheableModelBase rather than BaseModel.
 */
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class ItemMessageModel : CacheableModelBase, IItemMessage
    {
        public short AgeLimit { get; set; }
        public int HQID { get; set; }
        [Key]
        public int ID { get; set; }
        public string Message { get; set; }
        public string Title { get; set; }
    }
}
