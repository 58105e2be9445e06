/*
 * Holds one link record that ties LinkID, the data-annotations key, to an AccountID through a
 * LinkType byte, and it only stores these values.
 */
using System.ComponentModel.DataAnnotations;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;

namespace SelneRia.POS.Models.Transaction
{
    public class AR_AccountLinkModel : BaseModel, IAR_AccountLink
    {
        [Key]
        // Explicitly defined
        public int LinkID { get; set; }
        public byte LinkType { get; set; }
        public int AccountID { get; set; }
    }
}
