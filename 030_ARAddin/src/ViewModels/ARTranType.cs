/*
 * The three AR transaction kinds: register transaction, payment, account creation.
 */
namespace ARAddin.ViewModels
{
    public enum ARTranType
    {
        RegisterTransaction,
        ReceivePayment,
        CreateAccount
    }
}
