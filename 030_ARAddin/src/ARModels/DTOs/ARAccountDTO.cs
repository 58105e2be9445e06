/*
 * Shape of the central getaraccount reply: customer, optional account link, and account.
 */
namespace ARAddin.ARModels.DTOs
{
    public class ARAccountDTO
    {
        public MELDADEX.Store.Core.EntityFramework.Models.CustomerModel Customer { get; set; }
        public MELDADEX.Store.Core.EntityFramework.Models.ARAccountLinkModel Link { get; set; }
        public AccountModel AccountModel { get; set; }
    }
}
