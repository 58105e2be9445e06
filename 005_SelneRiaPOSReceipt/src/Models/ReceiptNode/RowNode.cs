/*
 * A receipt table row whose cells come either from COLUMNDATA children or from pipe-separated text
 * content. Setting Content rebuilds Cells at once. OnParse rebuilds them again after the base
 * parse, and uses ColumnDatas whenever any exist. OnGetXml writes the cells back joined by pipes,
 * so literal pipes inside column data are stored as "&#124;" to keep the cell count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using SelneRia.POS.Receipt.Framework;
using SelneRia.POS.Receipt.Builders;

namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    public class RowNode : GraphicalNode
    {
        public const string NODETYPE = "ROW";
        private string content;
        private List<ColumnDataNode> columnDatas;
        private List<string> cells;
        public RowNode(XmlNode source) : base(source) { }

        /// <summary>
        /// Builds a row with no source node.
        /// </summary>
        public RowNode() : base(null) { }
        public RowNode(XmlNode source, XMLReceiptBuilder builder) : base(source, builder) { }
        public override string NodeType
        {
            get { return NODETYPE; }
        }
        
        [XmlText]
        public string Content
        {
            get { return content; }
            set
            {
                // Cells are rebuilt only when the text actually changes.
                if (content != value)
                {
                    content = value;
                    UpdateCells(content);
                }
            }
        }

        
        [XmlElement(ElementName = "COLUMNDATA")]
        public List<ColumnDataNode> ColumnDatas
        {
            get
            {
                if(columnDatas == null)
                {
                    columnDatas = new List<ColumnDataNode>();
                }
                return columnDatas;
            }
        }
        public List<string> Cells
        {
            get
            {
                if (cells == null)
                    cells = new List<string>();
                return cells;
            }
        }
        protected override void OnProcessText(XmlNode source)
        {
            // Only spaces are trimmed, so tabs and line breaks at the ends stay part of Content.
            Content = source.InnerText.Trim(' ');
            ContentValue = Content;
        }
        protected override void OnParse(XmlNode source)
        {
            base.OnParse(source);
            if(ColumnDatas.Count > 0)
            {
                UpdateCells(ColumnDatas);
            }
            else
            {
                UpdateCells(Content);
            }
        }
        protected virtual void UpdateCells(string text)
        {
            Cells.Clear();
            // Null or whitespace-only content leaves Cells empty.
            if (string.IsNullOrWhiteSpace(Content))
                return;
            // "A|B|" splits into "A", "B" and "", three cells, each passed through FormatText.
            var cells = Content.Split('|');
            foreach (string cell in cells)
            {
                Cells.Add(FormatText(cell));
            }
        }
        protected virtual void UpdateCells(List<ColumnDataNode> columnDatas)
        {
            Cells.Clear();
            foreach (var data in columnDatas)
            {
                string textdata = string.Empty;
                foreach (var text in data.Text)
                {
                    // TEXT children "1|2" with a newline and "x" produce the cell text
                    // "1&#124;2\r\nx". The escaped pipe stops it from splitting when written back
                    // at OnGetXml.
                    textdata += text.Text.Replace("|", "&#124;");
                    if (text.ShouldAddNewLine)
                    {
                        textdata += "\r\n";
                    }
                }

                Cells.Add(FormatText(textdata));
            }
        }

        protected override string OnGetXml()
        {
            // Cells "A" and "B" produce "<ROW>A|B</ROW>" followed by CRLF.
            return string.Format("<{0}>{1}</{0}>\r\n",
                NodeType, string.Join("|", Cells));
        }
    }
}
