/*
 * Two payment kinds: Payment and Refund, in that order.
 */
namespace ARAddin.Model
{
    public enum PaymentType
    {
        Payment,
        Refund
    }
}
