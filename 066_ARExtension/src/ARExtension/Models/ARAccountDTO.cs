/*
 * Groups a customer, its AR account link and its account model into one object.
 */
using MELDADEX.Store.Core.EntityFramework.Models;

namespace ARExtension.Models
{
    public class ARAccountDTO
    {
        public CustomerModel Customer { get; set; }
        public ARAccountLinkModel Link { get; set; }
        public AccountModel AccountModel { get; set; }
    }
}
