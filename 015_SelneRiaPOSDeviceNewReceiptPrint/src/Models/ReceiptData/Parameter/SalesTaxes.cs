/*
 * Carries one sales tax line for a receipt. When built from an ITransactionSalesTax,
 * OnGetParameterValue copies its description, amount and receipt-visibility flag.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Device.NewReceiptPrinter.Framework.Models.ReceiptData.Parameter;

namespace SelneRia.POS.Device.NewReceiptPrinter.Models.ReceiptData.Parameter
{
    public class SalesTaxes : ParameterBase
    {
        private readonly ITransactionSalesTax tax;
        
        public SalesTaxes() { }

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
            // Without a source tax, as with the parameterless constructor, the properties keep
            // whatever a caller set. ID, IsTransactionMember, OnOrder and Purchased are never
            // filled here.
            if (tax != null)
            {
                Description = tax.SalesTax.Description;
                Total = tax.Amount;
                ShowOnReceipt = tax.OnReceipt;
            }
        }
    }
}
