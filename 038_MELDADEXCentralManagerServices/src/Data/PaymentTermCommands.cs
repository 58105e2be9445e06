/*
 * Implements the payment-term commands interface with only an empty constructor.
 */
using MELDADEX.Central.Manager.Interfaces.Data;

namespace MELDADEX.Central.Manager.Services.Data
{
    public sealed class PaymentTermCommands : IPaymentTermCommands
    {
        public PaymentTermCommands()
        {

        }
    }
}
