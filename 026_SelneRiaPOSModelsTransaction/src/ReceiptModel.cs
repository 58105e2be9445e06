/*
 * Holds one receipt record: a key, a store, a description and title, and one template string per
 * transaction kind, such as sale, quote, drop, payout and report.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.ComponentModel.DataAnnotations;

namespace SelneRia.POS.Models.Transaction
{
    public class ReceiptModel : BaseModel, IReceipt
    {
        /// <summary>
        /// ID is marked as the data-annotation key.
        /// </summary>
        [Key]
        public int ID { get; set; }
        public string Description { get; set; }
        public string Title { get; set; }
        public string TemplateCancel { get; set; }
        public string TemplateDrop { get; set; }
        public string TemplateLayaway { get; set; }
        public string TemplatePayment { get; set; }
        public string TemplatePayout { get; set; }
        public string TemplateQuote { get; set; }
        public string TemplateSale { get; set; }
        public string TemplateWorkOrder { get; set; }
        public string TemplateReport { get; set; }
        public int StoreID { get; set; }
    }
}
