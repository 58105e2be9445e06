/*
 * Product numbers 30425 to 30429; being const, their values are compiled into any calling
 * assembly.
 */
namespace MELDADEX.ProdLicense.Rules
{
    public static class LicenseProductHolder
    {
        public const int MELDADEXStoreManager = 30425;
        public const int RMHPOS = 30426;
        public const int RMHiPOS = 30427;
        public const int MELDEZOUsers = 30428;
        public const int MELDEZOStores = 30429;
    }
}
