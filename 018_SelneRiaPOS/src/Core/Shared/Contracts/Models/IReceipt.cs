/*
 * Declares the receipt layout record for a store, with change notification: an ID, a description,
 * a title, and one template string for each transaction kind (cancel, drop, layaway, payment,
 * payout, quote, sale, work order and report); IRegister points at two of these records.
 */
using System.ComponentModel;

using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// Contract for the receipt entity
    /// </summary>
    public interface IReceipt : IModel, INotifyPropertyChanged
    {
        /// <summary>
        /// ID is primary_key
        /// </summary>
        int ID { get; set; }
        string Description { get; set; }
        string Title { get; set; }
        string TemplateCancel { get; set; }
        string TemplateDrop { get; set; }
        string TemplateLayaway { get; set; }
        string TemplatePayment { get; set; }
        string TemplatePayout { get; set; }
        string TemplateQuote { get; set; }
        string TemplateSale { get; set; }
        string TemplateWorkOrder { get; set; }
        string TemplateReport { get; set; }
        int StoreID { get; set; }
    }
}
