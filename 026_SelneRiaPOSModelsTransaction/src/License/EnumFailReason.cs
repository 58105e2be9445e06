/*
 * Reasons a license check can fail, with fixed numeric values from 0 to 4.
 */
namespace SelneRia.POS.Models.Transaction.License
{
    enum EnumFailReason
    {
        FailReasonUnknown = 0,
        FailReasonUnregistered = 1,
        FailReasonExpired = 2,
        FailReasonInvalidVersion = 3,
        FailReasonInvalidLicense = 4,
    };
}
