/*
 * Tender kinds with explicit codes given out of order, OTHER at 0, DebitCard at 9 and nothing at
 * 5; the aliases share those codes, so Coupon equals OTHER.
 */
namespace MELDADEX.Central.Models.Enums
{
    public enum TenderType
    {
        CASH = 1,
        CHECK = 2,
        CreditCard = 3,
        DebitCard = 9,
        ACCOUNT = 4,
        FoodStamp = 6,
        ECCashCard = 7,
        VOUCHER = 8,
        OTHER = 0,
        Cash = CASH,
        Account = ACCOUNT,
        Voucher = VOUCHER,
        Other = OTHER,
        Check = CHECK,
        Card = CreditCard,
        OnAccount = ACCOUNT,
        VoucherOrCert = VOUCHER,
        FBER = FoodStamp,
        ISOCardNumber = ECCashCard,
        Coupon = OTHER,
    }
}
