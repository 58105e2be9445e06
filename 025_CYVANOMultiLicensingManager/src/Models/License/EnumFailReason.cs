/*
 * Lists the reasons a license check can fail, with unknown first.
 */
namespace CYVANO.MultiLicensingManager.Models.License
{
    internal enum EnumFailReason
    {
        FailReasonUnknown,
        FailReasonUnregistered,
        FailReasonExpired,
        FailReasonInvalidVersion,
        FailReasonInvalidLicense
    }
}
