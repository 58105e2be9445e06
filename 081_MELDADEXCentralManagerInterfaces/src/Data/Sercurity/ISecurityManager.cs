using MELDADEX.Central.Models.Security;
using System.Threading.Tasks;

namespace MELDADEX.Central.Manager.Interfaces.Data.Sercurity
{
    public interface ISecurityManager
    {
        /// <summary>
        /// Settable, so the logged user is held on the manager instance.
        /// </summary>
        HQUserModel LoggedUser { get; set; }

        /// <summary>
        /// Access is checked by a string token.
        /// </summary>
        Task<bool> HasAccessRightsAsync(string token);

        /// <summary>
        /// Known as the price Code that enables the user to use variable user/store licenses
        /// </summary>
        int MELDEZOPerUserProductCode { get; }
        /// <summary>
        /// Store-based counterpart of the per-user product code above.
        /// </summary>
        int MELDEZOPerStoreProductCode { get; }
    }
}
