using System.Collections.Generic;

using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// Contract for the ReceiptHtmlWrapper entity
    /// </summary>
    [InterfaceMetadata("IReceiptHtmlWrapper", "IReceiptHtmlWrapper", "5C2C0B64-E4BA-4E70-97FB-6E6C397DC2E1", true, false, "Model")]
    public interface IReceiptHtmlWrapper
    {
        /// <summary>
        ///ReceiptHtmlWrapper property HtmlPages
        /// </summary>
        List<string> HtmlPages { get; set; }
        /// <summary>
        ///ReceiptHtmlWrapper property PageWidth
        /// </summary>
        int PageWidth { get; set; }
        /// <summary>
        ///ReceiptHtmlWrapper property XmlReceipt
        /// </summary>
        string XmlReceipt { get; set; }
    }
}
