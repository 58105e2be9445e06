/*
 * Carries a receipt as XML alongside its rendered HTML pages and page width; no conversion between
 * them is done here.
 */
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Collections.Generic;

namespace SelneRia.POS.Models.Transaction
{
    public class ReceiptHtmlWrapper : IReceiptHtmlWrapper
    {
        private List<string> _htmlPages;
        private int _pageWidth;
        private string _xmlReceipt;

        public string XmlReceipt
        {
            get { return _xmlReceipt; }
            set
            {
                this._xmlReceipt = value;
            }
        }

        /// <summary>
        /// Implemented explicitly, so HtmlPages and PageWidth can only be reached through an
        /// IReceiptHtmlWrapper reference, while XmlReceipt stays public on the class.
        /// </summary>
        List<string> IReceiptHtmlWrapper.HtmlPages
        {
            get { return _htmlPages; }
            set
            {
                this._htmlPages = value;
            }
        }

        int IReceiptHtmlWrapper.PageWidth
        {
            get { return _pageWidth; }
            set
            {
                this._pageWidth = value;
            }
        }
    }
}
