using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace MELDADEX.Store.Core.EntityFramework.Models
{
    /// <summary>
    /// A row of dbo.AR_AccountLink: joins an account to what it belongs to (LinkType, LinkID), in the
    /// store that made it. ARAccount is the linked account, filled when it is asked for.
    /// </summary>
    public class ARAccountLinkModel : SynchronizableModel
    {
        [Key]
        public int ID { get; set; }
        public int AccountID { get; set; }
        public int LinkType { get; set; }
        public int LinkID { get; set; }
        public int StoreID { get; set; }

        [NotMapped]
        public ARAccountModel ARAccount { get; set; }
    }
}
