/*
 * Internal license failure reasons, with Unknown at 0 and then counting up to 4.
 */
namespace MELDADEX.Central.Models.License
{
    enum EnumFailReason
    {
        FailReasonUnknown = 0,
        FailReasonUnregistered,
        FailReasonExpired,
        FailReasonInvalidVersion,
        FailReasonInvalidLicense
    };
}
