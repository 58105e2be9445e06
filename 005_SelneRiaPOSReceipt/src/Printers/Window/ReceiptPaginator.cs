/*
 * Hands a prepared list of receipt pages to WPF printing as a DocumentPaginator. The page size
 * comes from the first page: a NaN height becomes infinite height, and an empty list uses a fixed
 * 816 by 1056 size.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;

namespace SelneRia.POS.Receipt.Printers.Window {
    public class ReceiptPaginator : DocumentPaginator {
        private readonly List<WindowReceiptPage> pages;

        public ReceiptPaginator(List<WindowReceiptPage> pages) {
            this.pages = pages;
            if(Pages.Count > 0) {
                if(double.IsNaN(Pages[0].PageHeight)) {
                    PageSize = new Size(Pages[0].PageWidth, double.PositiveInfinity);
                } else {
                    PageSize = new Size(Pages[0].PageWidth, Pages[0].PageHeight);
                }
            } else {
                PageSize = new Size(816.0, 1056.0);
            }
        }

        public List<WindowReceiptPage> Pages {
            get { return pages; }
        }

        /// <summary>
        /// Reports false for an empty list.
        /// </summary>
        public override bool IsPageCountValid {
            get { return Pages.Count > 0; }
        }

        public override int PageCount {
            get { return Pages.Count; }
        }

        public override Size PageSize { get; set; }

        public override IDocumentPaginatorSource Source {
            get { return null; }
        }

        /// <summary>
        /// Each call measures and arranges the page at PageSize, then wraps it with bleed and
        /// content boxes equal to the page. An out-of-range pageNumber throws from the list
        /// indexer.
        /// </summary>
        public override DocumentPage GetPage(int pageNumber) {
            var page = Pages[pageNumber];
            page.Measure(PageSize);
            page.Arrange(new Rect(page.DesiredSize));
            return new DocumentPage(page, PageSize, new Rect(PageSize), new Rect(PageSize));
        }
    }
}
