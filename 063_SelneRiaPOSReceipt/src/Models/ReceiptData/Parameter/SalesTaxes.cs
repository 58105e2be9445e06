/*
 * Carries one sales tax line for a receipt. When built with a transaction sales tax, it copies the
 * tax's description, amount and receipt visibility into its values.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Receipt.Framework.Models.ReceiptData.Parameter;

namespace SelneRia.POS.Receipt.Models.ReceiptData.Parameter
{
    internal class SalesTaxes : ParameterBase
    {
        private readonly ITransactionSalesTax tax;

        public SalesTaxes() {
                    }

        public SalesTaxes(ITransactionSalesTax tax)
        {
            this.tax = tax;
        }

        [ParameterValue]
        public int ID { get; set; }

        [ParameterValue]
        public bool ShowOnReceipt { get; set; }

        [ParameterValue]
        public bool IsTransactionMember { get; set; }

        [ParameterValue]
        public string Description { get; set; }

        [ParameterValue]
        public decimal Total { get; set; }

        [ParameterValue]
        public decimal OnOrder { get; set; }

        [ParameterValue]
        public decimal Purchased { get; set; }

        protected override void OnGetParameterValue()
        {
            // When the parameterless constructor is used, no tax is set and every value keeps its
            // default. ID, IsTransactionMember, OnOrder and Purchased are never set here.
            if (tax != null)
            {
                Description = tax.SalesTax.Description;
                Total = tax.Amount;
                ShowOnReceipt = tax.OnReceipt;
            }
        }
    }
}
