using System;

namespace ARAddin.Model
{
    /// <summary>
    /// One instalment of a payment profile: when it falls due and its amount.
    /// </summary>
    public class PaymentProfileEntry
    {
        public DateTime DueDate { get; set; }

        public decimal Amount { get; set; }
    }
}
