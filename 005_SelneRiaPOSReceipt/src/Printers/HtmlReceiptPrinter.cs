/*
 * Turns a receipt node tree into HTML pages by hooking into the WPF-based window printer. Each
 * override lets the base build its visual element first, then writes a matching HTML node into the
 * current page's HtmlDocument. Positions and sizes are copied from the last element on the current
 * page into CSS. Fonts become per-page CSS classes, and pictures and barcodes are rendered to PNG
 * and embedded as base64 data URIs. Flags set around base calls decide whether text becomes a td,
 * a span or nothing. Nodes with page placeholders are remembered for later rewriting, and OnPrint
 * finally serializes every document into HtmlPages.
 */
using SelneRia.POS.Receipt.Framework;
using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;
using SelneRia.POS.Receipt.Framework.ReceiptNode;
using SelneRia.POS.Receipt.Models;
using SelneRia.POS.Receipt.Models.ReceiptNode;
using SelneRia.POS.Receipt.Models.ReceiptNode.Helpers;
using SelneRia.POS.Receipt.Printers.Html;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Telerik.Windows.Controls.Barcode;
using Colors = SelneRia.POS.Receipt.Models.ReceiptNode.Helpers.Colors;
using Path = System.Windows.Shapes.Path;

namespace SelneRia.POS.Receipt.Printers
{
    /// <summary>
    /// CreateNewPage appends one document each time it starts a page, so MoveCurrentPageTo and
    /// CreateTextNode rely on the writer at index i belonging to page i.
    /// </summary>
    public class HtmlReceiptPrinter : WindowReceiptPrinter
    {
        #region Membros

        /// <summary>
        /// Serialized HTML, one string per document in Writers order; filled only at the end of
        /// OnPrint.
        /// </summary>
        private List<String> htmlPages;
        /// <summary>
        /// One HtmlDocument per page, in the order the pages were created.
        /// </summary>
        private List<HtmlDocument> documents;

        /// <summary>
        /// Document that receives every tag and style; replaced by CreateNewPage and
        /// MoveCurrentPageTo.
        /// </summary>
        private HtmlDocument currentDocument;
        /// <summary>
        /// Last font turned into a CSS class, so UpdateFont runs only when the font changes; reset
        /// to null on each new page so the new document defines its own font classes.
        /// </summary>
        private FontNode currentFont;
        /// <summary>
        /// True while CreateHeaderRow runs; stops CreateRowElements from opening a tr and
        /// CreateTextElement from writing text, because the header HTML is built by hand.
        /// </summary>
        private bool isRenderingHeader;
        /// <summary>
        /// True while row cells are written, making CreateTextNode emit a td instead of a span.
        /// </summary>
        private bool isRenderingRow;
        /// <summary>
        /// True while the base draws a barcode, so its caption text is not written twice; the
        /// caption is written afterwards as its own row.
        /// </summary>
        private bool isRenderingBarCode;

        /// <summary>
        /// Text nodes holding a page placeholder; a node with both placeholders appears twice.
        /// </summary>
        private List<HtmlNode> specialTextNodes = new List<HtmlNode>();

        /// <summary>
        /// Page number (1-based) on which each node holding a page-number placeholder was written.
        /// </summary>
        private Dictionary<HtmlNode, Int32> specialTextPages = new Dictionary<HtmlNode, Int32>();

        #endregion Membros

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the HtmlReceiptPrinter class.
        /// </summary>
        public HtmlReceiptPrinter(Boolean isEmailReceipt) 
            : base(String.Empty, false, isEmailReceipt)
        {
        }

        #endregion Constructor

        #region Propriedades

        public List<String> HtmlPages
        {
            get
            {
                // Created on first access, so the property never returns null.
                if(this.htmlPages == null)
                {
                    this.htmlPages = new List<String>();
                }
                return this.htmlPages;
            }
        }
        public List<HtmlDocument> Writers
        {
            get
            {
                if (this.documents == null)
                {
                    this.documents = new List<HtmlDocument>();
                }
                return this.documents;
            }
        } 
        public HtmlDocument CurrentWriter
        {
            get
            {
                // With no cached document, falls back to the newest one once at least one page
                // exists; before the first page it returns null.
                if (this.currentDocument == null
                   && this.Pages.Count > 0)
                {
                    this.currentDocument = this.Writers.Last();
                }
                return this.currentDocument;
            }
        }

        #endregion Propriedades

        #region Methods
        protected override void OnPrint(INode root, Boolean isGift, Boolean printDuplicate)
        {
           // Placeholder bookkeeping from an earlier print would point at nodes of discarded
           // documents, so it is cleared first.
           this.specialTextNodes.Clear();
           this.specialTextPages.Clear();
            
            var context = new WindowPrintContext
            {
                IsGift = isGift,
                PrintDuplicate = printDuplicate
            };
            // Closes whatever node each old document still has open before they are dropped.
            foreach (var doc in this.Writers)
            {
                doc.CloseNode();
            }
            this.Writers.Clear();
            this.HtmlPages.Clear();
            // Rendering happens here; the overrides below fill one document per page as they are
            // called.
            this.AnalysisPrintData(root, context);
            // Serialization comes last, after every page and placeholder has been written.
            this.UpdateHtmlPages();
        }

        protected override void OnPrintNodeSelection(INode node, WindowPrintContext context)
        {
            // Text becomes a span, a picture a div, a barcode a table, and a paragraph a p; other
            // node types open no wrapper.
            var tag = String.Empty;
            switch (node.NodeType)
            {
                case NodeTypes.TEXT: tag = HtmlTags.Span; break;
                case NodeTypes.PICTURE: tag = HtmlTags.Div; break;
                case NodeTypes.BARCODE: tag = HtmlTags.Table; break;
                case NodeTypes.PARAGRAPH: tag = HtmlTags.P; break;
            }

            if (!String.IsNullOrWhiteSpace(tag))
            {
                // The wrapper is opened before the base renders, so anything written during
                // rendering nests inside it.
                this.OpenTag(tag);
            }
            
            base.OnPrintNodeSelection(node, context);

            // The base has just added its element as the page's last child; its position and
            // desired size are copied onto the open HTML node.
            if (node is IMarginSupported
               && this.CurrentPage.Children.Count > 0)
            {
                var element = this.CurrentPage.Children[this.CurrentPage.Children.Count - 1];
                if (null != element)
                {
                    var margin = WindowReceiptPage.GetPosition(element);
                    this.UpdateSize(margin.Left, margin.Top, element.DesiredSize.Width, element.DesiredSize.Height);
                }
            }

            // Compared by reference; a font change after rendering adds that font's class to the
            // open node.
            if (this.currentFont != context.CurrentFont)
            {
                this.UpdateFont(context.CurrentFont, context);
            }

            // A table has no wrapper here but CreateTable opened a table tag during the base call,
            // so it is closed here too.
            if (!String.IsNullOrWhiteSpace(tag) || node.NodeType == NodeTypes.TABLE)
            {
                this.CloseTag();
            }
        }

        protected override void OnPrintNode(BarCodeNode node, WindowPrintContext context)
        {
            // Set only around the base call so CreateTextElement skips the caption while the
            // visual barcode is built.
            this.isRenderingBarCode = true;
            base.OnPrintNode(node, context);
            this.isRenderingBarCode = false;

            if (null == this.CurrentPage
               || this.CurrentPage.Children.Count == 0)
            {
                return;
            }

            // The base grid is found by DataContext, so only the grid built for this node is used.
            var grid = this.CurrentPage.Children.OfType<Grid>().LastOrDefault(o => o.DataContext == node);
            if (null == grid)
            {
                return;
            }

            // May be null; RenderBase64Bitmap then writes nothing.
            var barCode = grid.Children.OfType<BarcodeBase>().LastOrDefault();
            // Rows are written inside the table that OnPrintNodeSelection opened for the barcode
            // node.
            this.OpenTag(HtmlTags.Tr);
            this.OpenTag(HtmlTags.Td);
            this.CurrentWriter.UseCssClass("center");
            this.RenderBase64Bitmap(barCode, context);
            this.CloseTag();
            this.CloseTag();

            // The caption becomes a second centered row; isRenderingRow makes CreateTextNode emit
            // a td instead of a span.
            if (node.PrintCaption)
            {
                this.OpenTag(HtmlTags.Tr);
                this.isRenderingRow = true;
                this.CreateTextNode(node.Text, Alignment.Center, false);
                this.isRenderingRow = false;
                this.CloseTag();
            }
            this.isRenderingBarCode = false;
        }

        /// <summary>
        /// Output goes to HtmlPages, so no printer device is opened.
        /// </summary>
        protected override void OpenPrinter(String printerName, WindowPrintContext context)
        {
        }
        protected override void OnPrintNode(PictureNode node, WindowPrintContext context)
        {
            base.OnPrintNode(node, context);

            if (null == this.CurrentPage
               || this.CurrentPage.Children.Count == 0)
            {
                return;
            }

            // The image is matched by DataContext; if none matches, RenderBase64Bitmap returns
            // without writing anything.
            var image = this.CurrentPage.Children.OfType<Image>().LastOrDefault(o => o.DataContext == node);
            this.RenderBase64Bitmap(image, context);
        }
        /// <summary>
        /// Replaces the placeholders in every registered node. The patterns are the literal
        /// two-character sequences backslash-p and backslash-t. Backslash-p becomes the number of
        /// the page the node was written on. Backslash-t becomes the page count, so with 3 pages
        /// "Page \p of \t" on the first page reads "Page 1 of 3".
        /// </summary>
        protected override void OnProcessTotalSpecialCharacter()
        {
            // A node listed twice because it holds both placeholders is processed twice; the
            // second pass finds nothing left to replace.
            foreach (var node in specialTextNodes)
            {
                Int32 pageNumber;
                if (!this.specialTextPages.TryGetValue(node, out pageNumber))
                {
                    // Only nodes registered for backslash-t alone lack an entry, and they contain
                    // no backslash-p, so this default never shows in output.
                    pageNumber = 1;
                }
                node.InnerText = node.InnerText.Replace(@"\p", pageNumber.ToString());
                node.InnerText = node.InnerText.Replace(@"\t", this.Pages.Count.ToString());
            }
        }
        protected override void CreateNewPage(WindowPrintContext context)
        {

            // A table still open in the outgoing document gets its position from the last element
            // on the page and is closed there before the page break.
            if (null != this.CurrentPage
                && this.CurrentWriter.CurrentNode.Name == HtmlTags.Table)
            {
                if (this.CurrentPage.Children.Count > 0)
                {
                    var element = this.CurrentPage.Children[this.CurrentPage.Children.Count - 1];
                    if (null != element)
                    {
                        var margin = WindowReceiptPage.GetPosition(element);
                        this.UpdateMargin(margin);
                    }
                }
                this.CloseTag();
            }

            base.CreateNewPage(context);

            // Each page gets a fresh document beginning with a head holding one meta tag, so every
            // page can stand alone.
            this.currentDocument = new HtmlDocument();
            // Forces UpdateFont to define its font class again in the new document.
            this.currentFont = null;
            this.OpenTag(HtmlTags.Head);
            this.OpenTag(HtmlTags.Meta);
            this.CurrentWriter.AddAttribute("http-equiv", "X-UA-Compatible");
            this.CurrentWriter.AddAttribute("content", "IE=9");
            this.CurrentWriter.AddAttribute("charset", "UTF-8");
            this.CloseTag();
            this.CloseTag();

            // Page size formatted with n0: for example, a width of 226.77 becomes "227pt"; larger
            // values get group separators, such as "1,235pt" under an English culture.
            this.currentDocument.AddStyle(CssStyles.Width, String.Format("{0:n0}pt", this.CurrentPage.PageWidth));
            this.currentDocument.AddStyle(CssStyles.Height, String.Format("{0:n0}pt", this.CurrentPage.PageHeight));

            // Default element and class rules are written into each document because documents are
            // independent.
            this.BuildDefaultCss();

            // Added after base.CreateNewPage, keeping the writer index equal to the page index.
            this.Writers.Add(this.currentDocument);
        }

        protected override Grid CreateTable(TableNode node, WindowPrintContext context)
        {
            // This table tag stays open while rows are written; it is closed by
            // OnPrintNodeSelection or by CreateNewPage at a page break.
            this.OpenTag(HtmlTags.Table);
            if (!String.IsNullOrWhiteSpace(node.Font))
            {
                // Only a table with its own font gets a class on the table element; otherwise the
                // inherited font class applies.
                this.UpdateFont(context.CurrentFont, context);
            }

            // Runs before base.CreateTable adds the table grid, so the last child is the element
            // placed before the table.
            if (this.CurrentPage.Children.Count > 0)
            {
                var element = this.CurrentPage.Children[this.CurrentPage.Children.Count - 1];
                if (null != element)
                {
                    var margin = WindowReceiptPage.GetPosition(element);
                    this.UpdateMargin(margin);
                }
            }

            this.DrawTableBorder(node);

            return base.CreateTable(node, context);
        }

        protected override List<UIElement> CreateHeaderRow(TableNode node, WindowPrintContext context)
        {
            this.isRenderingHeader = true;

            this.OpenTag(HtmlTags.Tr);
            // White header shading is left out, so only non-white shades produce a background
            // style.
            if (node.HeaderShade != SelneRia.POS.Receipt.Models.ReceiptNode.Helpers.Colors.White)
            {
                this.CurrentWriter.AddStyle(CssStyles.Background, this.GetColor(node.HeaderShade));
            }

            this.isRenderingRow = true;

            // Every header gets a td, even an empty one, so column positions stay aligned with the
            // data rows.
            foreach (var header in node.ColumHeaders)
            {
                this.OpenTag(HtmlTags.Td);
                if (!String.IsNullOrWhiteSpace(header.Text))
                {
                    switch (header.Alignment)
                    {
                        case Alignment.Center: this.CurrentWriter.UseCssClass("center"); break;
                        case Alignment.Right: this.CurrentWriter.UseCssClass("right"); break;
                    }
                    if (header.IsTruncate)
                    {
                        this.CurrentWriter.UseCssClass("truncate");
                    }

                    // The td padding set in BuildDefaultCss is half the horizontal spacing on each
                    // side, so subtracting the full spacing keeps cell plus padding at the column
                    // width: for example 144 minus 6 gives "138pt".
                    this.CurrentWriter.AddStyle(CssStyles.Width, String.Format("{0:n0}pt", context.FromHorizontalInch(header.Width) - this.CurrentPage.HorizontalItemSpacing));
                    this.CurrentWriter.Write(this.GetPrintText(header.Text));
                }

                this.CloseTag();
            }

            this.isRenderingRow = false;

            this.CloseTag();
            // Called after the HTML header row is closed; the header flag stays set during this
            // call so the base header adds no further HTML.
            var result = base.CreateHeaderRow(node, context);

            this.isRenderingHeader = false;
            return result;
        }

        protected override List<UIElement> CreateRowElements(RowNode node, WindowPrintContext context)
        {
            // In header mode the hand-built row already exists, so no second tr is opened.
            if (!this.isRenderingHeader)
            {
                this.OpenTag(HtmlTags.Tr);
            }

            this.isRenderingRow = true;

            var result = base.CreateRowElements(node, context);

            this.isRenderingRow = false;

            if (!this.isRenderingHeader)
            {
                this.CloseTag();
            }

            return result;
        }

        protected override TextBlock CreateTextElement(String text, Alignment alignment, bool isTruncate, WindowPrintContext context)
        {
            var textblock = base.CreateTextElement(text, alignment, isTruncate, context);
            // Header text was already written by CreateHeaderRow, and barcode captions are written
            // by the barcode override, so both are skipped here.
            if (!isRenderingHeader & !this.isRenderingBarCode)
            {
                this.CreateTextNode(textblock.Text, alignment, isTruncate);
            }
            return textblock;
        }

        protected override void MoveCurrentPageTo(Int32 pageIndex)
        {
            base.MoveCurrentPageTo(pageIndex);
            // Relies on Writers holding one document per page in page order; returning to an
            // earlier page makes its document current again.
            this.currentDocument = this.Writers[pageIndex];
        }

        protected override void OnRemoveLastTableRow()
        {
            base.OnRemoveLastTableRow();
            // Only acts when the open node is a table, dropping its last child to match the row
            // the base removed.
            if (this.CurrentWriter.CurrentNode.Name == HtmlTags.Table
               && this.CurrentWriter.CurrentNode.LastChild != null)
            {
                this.CurrentWriter.CurrentNode.RemoveChild(this.CurrentWriter.CurrentNode.LastChild);
            }
        }

        private void UpdateHtmlPages()
        {
            // One HTML string per document, in page order.
            foreach (var writer in this.Writers)
            {
                this.HtmlPages.Add(writer.GetHtml());
            }
        }

        private void UpdateMargin(Thickness margin)
        {
            if (null != this.CurrentWriter)
            {
                // When all content goes on one page, the position stays in normal flow and only
                // offsets and sizes are set.
                if (!this.PrintOnePage)
                {
                    this.CurrentWriter.AddStyle(CssStyles.Position, "absolute");
                }

                // NaN sides are skipped, so an element positioned only by Top gets no left margin
                // or width.
                if (!Double.IsNaN(margin.Top) || !Double.IsNaN(margin.Left))
                {
                    if (!Double.IsNaN(margin.Top))
                    {
                        this.CurrentWriter.AddStyle(CssStyles.Top, String.Format("{0:n0}pt", margin.Top));
                        if (!Double.IsNaN(margin.Bottom))
                        {
                            // Height is what remains between top and bottom: a page 600 high with
                            // top 20 and bottom 30 gives "550pt".
                            this.CurrentWriter.AddStyle(CssStyles.Height, String.Format("{0:n0}pt", this.CurrentPage.PageHeight - margin.Bottom - margin.Top));
                        }
                    }
                    if (!Double.IsNaN(margin.Left))
                    {
                        this.CurrentWriter.AddStyle(CssStyles.MarginLeft, String.Format("{0:n0}pt", margin.Left));
                        if (!Double.IsNaN(margin.Right))
                        {
                            // Width is derived the same way from the left and right margins.
                            this.CurrentWriter.AddStyle(CssStyles.Width, String.Format("{0:n0}pt", this.CurrentPage.PageWidth - margin.Right - margin.Left));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Unlike UpdateMargin, this always sets absolute positioning, and it takes width and
        /// height directly instead of deriving them from margins.
        /// </summary>
        private void UpdateSize(Double left, Double top, Double width, Double height)
        {
            if (null != this.CurrentWriter)
            {
                this.CurrentWriter.AddStyle(CssStyles.Position, "absolute");

                if (!Double.IsNaN(top))
                {
                    this.CurrentWriter.AddStyle(CssStyles.Top, String.Format("{0:n0}pt", top));
                }
                if (!Double.IsNaN(left))
                {
                    this.CurrentWriter.AddStyle(CssStyles.MarginLeft, String.Format("{0:n0}pt", left));
                }
                if (!Double.IsNaN(width))
                {
                    this.CurrentWriter.AddStyle(CssStyles.Width, String.Format("{0:n0}pt", width));
                }
                if (!Double.IsNaN(height))
                {
                    this.CurrentWriter.AddStyle(CssStyles.Height, String.Format("{0:n0}pt", height));
                }
            }
        }
        private void UpdateFont(FontNode currentFont, WindowPrintContext context)
        {
            this.currentFont = currentFont;
            if (null != this.currentFont)
            {
                // The class name is the font node's Name with "font" appended; the CSS font family
                // comes from FontName.
                var fontName = String.Format("{0}font", currentFont.Name);
                this.CurrentWriter.UseCssClass(fontName);
                // The rules are added only when the class is not yet defined in this document, so
                // the first settings seen for a font name on a page are the ones kept.
                if (!this.CurrentWriter.HasCssClass(fontName))
                {
                    this.CurrentWriter.AddCssClass(fontName, CssStyles.FontFamily, currentFont.FontName);
                    // The size is divided by 0.75: a current size of 9 becomes "12pt".
                    this.CurrentWriter.AddCssClass(fontName, CssStyles.FontSize, String.Format("{0:n0}pt", context.CurrentFontSize / 0.75));
                    this.CurrentWriter.AddCssClass(fontName, CssStyles.Color, this.GetColor(currentFont.Color));
                    // pre-wrap keeps the spaces used to align receipt text while still allowing
                    // wrapping.
                    this.CurrentWriter.AddCssClass(fontName, CssStyles.WhiteSpace, "pre-wrap");
                    if (this.currentFont.Bold)
                    {
                        this.CurrentWriter.AddCssClass(fontName, CssStyles.FontWeight, "bold");
                    }
                    if (this.currentFont.Italic)
                    {
                        this.CurrentWriter.AddCssClass(fontName, CssStyles.FontStyle, "italic");
                    }
                    if (this.currentFont.Underline)
                    {
                        this.CurrentWriter.AddCssClass(fontName, CssStyles.TextDecoration, "underline");
                    }
                }
            }
        }
        private void DrawTableBorder(TableNode tableNode)
        {
            var defaultWidth = 1D;
            // The pen width is raised to at least 1: widths of 0 or 0.5 give a 1pt border, while 3
            // stays 3.
            defaultWidth = Math.Max(defaultWidth, tableNode.PenWidth);
            var left = 0D;
            var right = 0D;
            var top = 0D;
            var bottom = 0D;

            if (tableNode.PenStyle != PenStyles.psTransparent)
            {
                switch (tableNode.Border)
                {
                    // All box-style borders set every side; column and row variants are drawn as a
                    // plain box.
                    case TableBorder.tbAll: top = defaultWidth; right = defaultWidth; left = defaultWidth; bottom = defaultWidth; break;
                    case TableBorder.tbBoxColumns: top = defaultWidth; right = defaultWidth; left = defaultWidth; bottom = defaultWidth; break;
                    case TableBorder.tbBoxRows: top = defaultWidth; right = defaultWidth; left = defaultWidth; bottom = defaultWidth; break;
                    case TableBorder.tbColTopBottom: top = defaultWidth; bottom = defaultWidth; break;
                    case TableBorder.tbTopBottom: top = defaultWidth; bottom = defaultWidth; break;
                    case TableBorder.tbBox: top = defaultWidth; right = defaultWidth; left = defaultWidth; bottom = defaultWidth; break;
                    case TableBorder.tbBottom: bottom = defaultWidth; break;
                    case TableBorder.tbTop: top = defaultWidth; break;
                }
            }
            // A transparent pen writes no border styles at all.
            if (tableNode.PenStyle != PenStyles.psTransparent)
            {
                if (top > 0 || right > 0 || bottom > 0 || left > 0)
                {
                    var color = this.GetColor(tableNode.PenColor);
                    if (color == String.Empty)
                    {
                        color = GetColor(Colors.Black);
                    }

                    this.CurrentWriter.AddStyle(CssStyles.BorderColor, color);
                    // Sides are listed in CSS order top, right, bottom, left: tbBottom with width
                    // 1 gives "0pt 0pt 1pt 0pt".
                    this.CurrentWriter.AddStyle(CssStyles.BorderWidth, String.Format("{0:n0}pt {1:n0}pt {2:n0}pt {3:n0}pt", top, right, bottom, left));
                    switch (tableNode.PenStyle)
                    {
                        // Dash-dot maps to dashed and dash-dot-dot to dotted; inside-solid maps to
                        // inset.
                        case PenStyles.psDash: this.CurrentWriter.AddStyle(CssStyles.BorderStyle, "dashed"); break;
                        case PenStyles.psDashDot: this.CurrentWriter.AddStyle(CssStyles.BorderStyle, "dashed"); break;
                        case PenStyles.psDashDotDot: this.CurrentWriter.AddStyle(CssStyles.BorderStyle, "dotted"); break;
                        case PenStyles.psDot: this.CurrentWriter.AddStyle(CssStyles.BorderStyle, "dotted"); break;
                        case PenStyles.psSolid: this.CurrentWriter.AddStyle(CssStyles.BorderStyle, "solid"); break;
                        case PenStyles.psInsideSolid: this.CurrentWriter.AddStyle(CssStyles.BorderStyle, "inset"); break;
                        case PenStyles.psTransparent: this.CurrentWriter.AddStyle(CssStyles.BorderStyle, "none"); break;
                    }
                }
            }
        }
        private String GetColor(SelneRia.POS.Receipt.Models.ReceiptNode.Helpers.Colors color)
        {
            // The vb-prefixed values map to the same colors as their plain names; any other value
            // falls back to black.
            switch (color)
            {
                case Colors.Black: return "#000000";
                case Colors.Blue: return "#0000FF";
                case Colors.Cyan: return "#00FFFF";
                case Colors.Green: return "#00FF00";
                case Colors.Magenta: return "#FF00FF";
                case Colors.Red: return "#FF0000";
                case Colors.White: return "#FFFFFF";
                case Colors.Yellow: return "#FFFF00";
                case Colors.vbBlack: return "#000000";
                case Colors.vbBlue: return "#0000FF";
                case Colors.vbCyan: return "#00FFFF";
                case Colors.vbGreen: return "#00FF00";
                case Colors.vbMagenta: return "#FF00FF";
                case Colors.vbRed: return "#FF0000";
                case Colors.vbWhite: return "#FFFFFF";
                case Colors.vbYellow: return "#FFFF00";
                default: return "#000000";
            }
        }

        private void CreateTextNode(String text, Alignment alignment, Boolean isTruncate)
        {
            // Inside a row the text becomes its own cell; elsewhere it is an inline span.
            if (this.isRenderingRow)
            {
                this.OpenTag(HtmlTags.Td);
            }
            else
            {
                this.OpenTag(HtmlTags.Span);
            }

            // Blank text still leaves an empty element, so cells keep their place in the row.
            if (!String.IsNullOrWhiteSpace(text))
            {
                switch (alignment)
                {
                    case Alignment.Center: this.CurrentWriter.UseCssClass("center"); break;
                    case Alignment.Right: this.CurrentWriter.UseCssClass("right"); break;
                }

                if (isTruncate)
                {
                    this.CurrentWriter.UseCssClass("truncate");
                }

                this.CurrentWriter.Write(text);

                
            }
            // The node is registered before CloseTag so that CurrentNode is the span or td just
            // written.
            if (text.Contains(@"\t"))
            {
                specialTextNodes.Add(this.CurrentWriter.CurrentNode);
            }
            if (text.Contains(@"\p"))
            {
                specialTextNodes.Add(this.CurrentWriter.CurrentNode);
                // Stores the 1-based page number from the current writer's position in Writers;
                // the first document gives page 1.
                this.specialTextPages[this.CurrentWriter.CurrentNode] = this.Writers.IndexOf(this.CurrentWriter) + 1;
            }
            this.CloseTag();
        }

        private void OpenTag(String tag)
        {
            // Opens a child of the current node; each call needs a matching CloseTag.
            this.CurrentWriter.AddNode(tag);
        }

        private void CloseTag()
        {
            this.CurrentWriter.CloseNode();
        }

        private void BuildDefaultCss()
        {
            if (null != this.CurrentWriter)
            {
                // Collapsed, zero-spaced tables with fixed layout let column widths from the
                // headers decide the layout.
                this.CurrentWriter.AddCssElement(HtmlTags.Table, CssStyles.BorderCollapse, "collapse");
                this.CurrentWriter.AddCssElement(HtmlTags.Table, CssStyles.Padding, "0");
                this.CurrentWriter.AddCssElement(HtmlTags.Table, CssStyles.BorderSpacing, "0");
                this.CurrentWriter.AddCssElement(HtmlTags.Table, CssStyles.TableLayout, "fixed");

                // Half the spacing goes on each side: vertical 4 and horizontal 6 give "2pt 3pt
                // 2pt 3pt".
                this.CurrentWriter.AddCssElement(HtmlTags.Td, CssStyles.Padding, String.Format("{0:n0}pt {1:n0}pt {0:n0}pt {1:n0}pt",
                    this.CurrentPage.VerticalItemSpacing / 2,
                    this.CurrentPage.HorizontalItemSpacing / 2));
                this.CurrentWriter.AddCssElement(HtmlTags.Td, CssStyles.WordBreak, "normal");
                this.CurrentWriter.AddCssElement(HtmlTags.Td, CssStyles.TextOverflow, "pre-wrap");
                this.CurrentWriter.AddCssElement(HtmlTags.Td, CssStyles.OverflowWrap, "word-wrap");

                this.CurrentWriter.AddCssElement(HtmlTags.Span, CssStyles.WordBreak, "normal");
                this.CurrentWriter.AddCssElement(HtmlTags.Span, CssStyles.TextOverflow, "pre-wrap");

                this.CurrentWriter.AddCssClass("barcode", CssStyles.Fill, "#000000");
                this.CurrentWriter.AddCssClass("right", CssStyles.TextAlign, "right");
                this.CurrentWriter.AddCssClass("center", CssStyles.TextAlign, "center");

                // The truncate class hides overflow and keeps text on one line.
                this.CurrentWriter.AddCssClass("truncate", CssStyles.OverFlow, "hidden");
                this.CurrentWriter.AddCssClass("truncate", CssStyles.TextOverflow, "clip");
                this.CurrentWriter.AddCssClass("truncate", CssStyles.WordBreak, "break-all");
                this.CurrentWriter.AddCssClass("truncate", CssStyles.WhiteSpace, "pre");
            }
        }
        private List<Rect> GetBarCodePath(BarcodeBase barCode)
        {
            if (null == barCode)
            {
                return null;
            }

            // Template parts are matched by containing the barcode's type name in their element
            // name.
            var name = barCode.GetType().Name;
            Grid grid = null;
            // Searches only the direct children of the barcode for a named Grid.
            for (int index = 0; index < VisualTreeHelper.GetChildrenCount(barCode); index++)
            {
                var child = VisualTreeHelper.GetChild(barCode, index) as Grid;
                if (null != child
                   && !String.IsNullOrWhiteSpace(child.Name)
                   && child.Name.Contains(name))
                {
                    grid = child;
                    break;
                }   
            }
            if (null == grid)
            {
                return null;
            }
            Path path = null;
            // Then searches that grid's direct children for a named Path holding the bars.
            for (int index = 0; index < VisualTreeHelper.GetChildrenCount(grid); index++)
            {
                var child = VisualTreeHelper.GetChild(grid, index) as Path;
                if (null != child
                   && !String.IsNullOrWhiteSpace(child.Name)
                   && child.Name.Contains(name))
                {
                    path = child;
                    break;
                }   
            }
            if (null == path)
            {
                return null;
            }

            // Bars are taken only from a GeometryGroup; any other geometry gives null, as does any
            // step above that finds nothing.
            var data = path.Data as GeometryGroup;
            if (null == data)
            {
                return null;
            }
            return data.Children.OfType<RectangleGeometry>().Select(o => o.Rect).ToList();
        }
        private void RenderSVGBarCode(BarCodeNode node, WindowPrintContext context, BarcodeBase barcode)
        {
            if (null == barcode)
            {
                return;
            }

            // Template and layout are applied so the visual tree and desired size exist before
            // they are read.
            barcode.ApplyTemplate();
            barcode.UpdateLayout();

            var paths = this.GetBarCodePath(barcode);
            if (null == paths)
            {
                return;
            }

            var width = barcode.DesiredSize.Width;
            var height = barcode.DesiredSize.Height;

            this.OpenTag(HtmlTags.Tr);
            this.OpenTag(HtmlTags.Td);
            this.OpenTag(HtmlTags.SVG);
            this.CurrentWriter.UseCssClass("center");
            this.CurrentWriter.AddAttribute("width", width.ToString());
            this.CurrentWriter.AddAttribute("height", height.ToString());

            var maxLeft = paths.Max(o => o.Right);
            // Bars are scaled so the rightmost edge meets the element width: width 200 with the
            // last bar ending at 100 gives scale 2, so a bar at x 10 and width 3 is drawn at x 20
            // and width 6.
            var scale = width / maxLeft;

            foreach (var rect in paths)
            {
                this.OpenTag(HtmlTags.Rect);
                this.CurrentWriter.AddAttribute("x",     (rect.X * scale).ToString());
                this.CurrentWriter.AddAttribute("width", (rect.Width * scale).ToString());
                // Every bar takes the full barcode height.
                this.CurrentWriter.AddAttribute("height", height.ToString());
                this.CurrentWriter.UseCssClass("barcode");
                this.CloseTag();
            }

            // Closes the svg, td and tr in reverse of the order they were opened.
            this.CloseTag();
            this.CloseTag();

            this.CloseTag();
        }
        private void RenderBase64BarCode(BarCodeNode node, WindowPrintContext context, BarcodeBase barcode)
        {
            if (null == barcode)
            {
                return;
            }

            barcode.ApplyTemplate();
            barcode.UpdateLayout();
            // The barcode is measured and arranged at its own desired size so it can be rendered
            // off-screen.
            barcode.Measure(barcode.DesiredSize);
            barcode.Arrange(new Rect(barcode.DesiredSize));

            var width = barcode.DesiredSize.Width;
            var height = barcode.DesiredSize.Height;

            // The bitmap size truncates the desired size (120.7 becomes 120) at 96 DPI, while the
            // CSS size below uses the unrounded values.
            var bmp = new RenderTargetBitmap((Int32)width, (Int32)height, 96, 96, PixelFormats.Pbgra32);
            bmp.Render(barcode);

            String base64String = String.Empty;
            using (MemoryStream ms = new MemoryStream())
            {
                BitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(bmp));
                encoder.Save(ms);
                base64String = Convert.ToBase64String(ms.ToArray());
            }

            this.OpenTag(HtmlTags.Img);
            this.CurrentWriter.AddStyle(CssStyles.Width,  String.Format("{0:n0}pt", width));
            this.CurrentWriter.AddStyle(CssStyles.Height, String.Format("{0:n0}pt", height));
            this.CurrentWriter.AddAttribute("src", String.Format("data:image/png;base64,{0}", base64String));
            this.CloseTag();
        }
        private void RenderBase64Bitmap(FrameworkElement element, WindowPrintContext context)
        {
            if (null == element)
            {
                return;
            }

            // Template, measure and arrange run first so the element has a size and content to
            // render even if it is not shown.
            element.ApplyTemplate();
            element.UpdateLayout();
            element.Measure(element.DesiredSize);
            element.Arrange(new Rect(element.DesiredSize));

            var width = element.DesiredSize.Width;
            var height = element.DesiredSize.Height;

            var base64String = String.Empty;
            // A zero-sized element skips rendering but still writes an img whose source is a data
            // URI with no data.
            if (width > 0 && height > 0)
            {
                // Truncated to whole pixels at 96 DPI; for example, 120.7 becomes 120.
                var bmp = new RenderTargetBitmap((Int32)width, (Int32)height, 96, 96, PixelFormats.Pbgra32);
                bmp.Render(element);

                using (MemoryStream ms = new MemoryStream())
                {
                    // PNG bytes become base64 text so the image is embedded directly in the HTML
                    // page.
                    BitmapEncoder encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(bmp));
                    encoder.Save(ms);
                    base64String = Convert.ToBase64String(ms.ToArray());
                }
            }

            this.OpenTag(HtmlTags.Img);
            this.CurrentWriter.AddStyle(CssStyles.Width,  String.Format("{0:n0}pt", width));
            this.CurrentWriter.AddStyle(CssStyles.Height, String.Format("{0:n0}pt", height));
            this.CurrentWriter.AddAttribute("src", String.Format("data:image/png;base64,{0}", base64String));
            this.CloseTag();
        }
        #endregion Methods

    }
}
