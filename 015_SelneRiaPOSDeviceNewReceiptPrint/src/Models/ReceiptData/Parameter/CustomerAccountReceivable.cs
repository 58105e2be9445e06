/*
 * Represents one account-receivable row, or just a pair of totals, as receipt [ParameterValue]
 * properties. Built from an IAccountReceivable, its OnGetParameterValue maps the source and then
 * copies the payment, amounts and balances, turning both dates into text through
 * ReceiptHelper.CheckDateOnReceipt. Built with no source, as Customer does for its totals, it only
 * calls the base hook and keeps whatever values were assigned from outside.
 */
namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter
{
    using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter;
    using SelneRia.POS.Device.NewReceiptPrinter.Helpers;
    using SelneRia.POS.Core.Shared.Contracts.Models;

    public class CustomerAccountReceivable : ParameterBase
    {
        /// <summary>
        /// Null after the parameterless constructor, which skips all copying in
        /// OnGetParameterValue.
        /// </summary>
        private IAccountReceivable _accountReceivable;

        public CustomerAccountReceivable()
        {

        }

        public CustomerAccountReceivable(IAccountReceivable accountReceivable)
        {
            this._accountReceivable = accountReceivable;
        }

        [ParameterValue]
        public bool Pay { get; set; }

        /// <summary>
        /// Text rather than DateTime because it holds the output of
        /// ReceiptHelper.CheckDateOnReceipt. DueDate below works the same way.
        /// </summary>
        [ParameterValue]
        public string OriginalDate { get; set; }

        [ParameterValue]
        public string DueDate { get; set; }

        [ParameterValue]
        public string ID { get; set; }

        [ParameterValue]
        public string TransactionNumber { get; set; }

        [ParameterValue]
        public decimal OriginalAmount { get; set; }

        [ParameterValue]
        public decimal Balance { get; set; }

        [ParameterValue]
        public decimal PreviousBalance { get; set; }

        [ParameterValue]
        public decimal Payment { get; set; }

        [ParameterValue]
        public string Reference { get; set; }

        [ParameterValue]
        public decimal TotalPayments { get; set; }

        [ParameterValue]
        public decimal AppliedCredits { get; set; }

        protected override void OnGetParameterValue()
        {
            if (_accountReceivable != null)
            {
                // Map comes first, so the explicit assignments that follow overwrite any value it
                // set for the same properties. Pay, ID, TransactionNumber and Reference are not
                // assigned here.
                this.Map(_accountReceivable);

                Payment = _accountReceivable.Payment;
                OriginalDate = ReceiptHelper.CheckDateOnReceipt(_accountReceivable.OriginalDate);
                DueDate = ReceiptHelper.CheckDateOnReceipt(_accountReceivable.DueDate);
                OriginalAmount = _accountReceivable.OriginalAmount;
                PreviousBalance = _accountReceivable.PreviousBalance;
                Balance = _accountReceivable.Balance;
            }
            // Runs whether or not a source record exists.
            base.OnGetParameterValue();
        }
    }
}
