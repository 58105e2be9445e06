/*
 * Holds one shared role id constant, the negative FullAccessRole value.
 */
namespace MELDADEX.Central.Manager.Services.Data.Sercurity
{
    public static class UserRoleHelper
    {

        public const int FullAccessRole = -91933321;
    }
}
