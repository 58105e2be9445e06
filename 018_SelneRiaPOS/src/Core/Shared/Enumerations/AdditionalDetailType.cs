/*
 * Tender kinds for additional detail, numbered by position with several aliases.
 */
namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum AdditionalDetailType
    {
        Other,
        Cash,
        Check,
        CreditCard,
        Account,
        FoodStamp = 6,
        ECCashCard,
        Voucher,
        DebitCard,
        STORE_ACCT_TENDER = Account,
        /// <summary>
        /// Numbering resumes after Account, so ACIPay is 5 and ALM, BPR and TDSAR take 6, 7 and 8,
        /// the same numbers as FoodStamp, ECCashCard and Voucher; RMASAR is 9, like DebitCard.
        /// </summary>
        ACIPay,
        ALM,
        BPR,
        TDSAR,
        AccountPayment = Account,
        CashTender = Cash,
        FoodStamps = FoodStamp,
        BankCheque = Check,
        PayCloser = 10,
        RMASAR = TDSAR + 1,
    }
}
