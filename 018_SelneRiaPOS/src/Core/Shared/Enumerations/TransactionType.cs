namespace SelneRia.POS.Core.Shared.Enumerations
{
    public enum TransactionType
    {
        Sales = 1,
        WorkOrder = 2,
        Quote = 3,
        BackOrder = 4,
        Layaway = 5,
        Drop = 11,
        PayOut = 12,
        NoSale = 13,
        AbortedTransaction = 14,
        AccountPayment = 15,
        XReport = 16,
        ZReport = 17,
        ZZReport = 18,
        BlindCloseout = 19,
        AccountAdjustment = 20,
        FinanceCharge = 21,
        EnterOpenAmounts = 22,
        EnterCloseAmounts = 23,
        CollectCash = 24,
        CreateGiftCard = 25,
        Payment = 26,
        Invoices,
        Return,
        Sale = Sales
    }
}
