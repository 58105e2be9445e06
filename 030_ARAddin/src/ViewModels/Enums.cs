/*
 * Three enumerations: account-record actions, two customer-link choices, and transaction steps,
 * with None last.
 */
namespace ARAddin.ViewModels
{
    public enum CreateAccountRecordEnum { Find, CreateNew, Update }


    public enum AccountLinks
    {
        LinkMELDADEXCustomer, LinkArAccCustomer
    }



    public enum TranStep
    {
        RegisterTranOrPayment,
        PaymentProfile,
        ApplyEntry,
        IndirectAccounts,
        AccountLookup,
        RegisterIndirectTran,
        CreateAccountRecord,
        None
    }
}
