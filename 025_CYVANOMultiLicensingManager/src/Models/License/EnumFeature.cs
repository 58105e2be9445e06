/*
 * Feature codes for a license, given as explicit hexadecimal values.
 */
namespace CYVANO.MultiLicensingManager.Models.License
{
    internal enum EnumFeature
    {
        WebOrders = 0x00000001,
        HQSupported = 0x00000002,
        AllowPlugIns = 0x00000003
    }
}
