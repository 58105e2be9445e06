/*
 * Represents one ROW of a receipt table as a list of cell strings. The cells come either from the
 * row's text, split on '|', or from its COLUMNDATA children, which take precedence when present.
 * Each cell passes through FormatText. Setting Content rebuilds the cells whenever the value
 * changes, and OnGetXml writes the cells back joined with '|'.
 */
namespace SelneRia.POS.Receipt.Models.ReceiptNode
{
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Serialization;

    using SelneRia.POS.Receipt.Builders;
    using SelneRia.POS.Receipt.Framework.Models.ReceiptNode;

    internal class RowNode : GraphicalNode
    {
        #region Constants and Fields

        public const string NODETYPE = "ROW";

        private string content;
        private List<ColumnDataNode> columnDatas;
        private List<string> cells;

        #endregion

        #region Constructors and Destructors

        public RowNode(XmlNode source)
            : base(source)
        {
        }

        public RowNode()
            : this(null)
        {
        }

        public RowNode(XmlNode source, XMLReceiptBuilder builder)
            : base(source, builder)
        {
        }

        #endregion

        #region Public Properties

        public override string NodeType
        {
            get
            {
                return NODETYPE;
            }
        }

        [XmlText]
        public string Content
        {
            get
            {
                return content;
            }

            set
            {
                // Assigning an equal value leaves the cells as they are, so a cell list built from
                // column data is not replaced by reassigning the same text.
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
                if (columnDatas == null)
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
                {
                    cells = new List<string>();
                }

                return cells;
            }
        }

        #endregion

        #region Protected Methods

        protected override void OnProcessText(XmlNode source)
        {
            // Only spaces are trimmed, so leading or trailing tabs and line breaks stay part of
            // the first and last cells.
            Content = source.InnerText.Trim(new[] { ' ' });
            ContentValue = Content;
        }

        protected override void OnParse(XmlNode source)
        {
            base.OnParse(source);
            // Column data wins over the text content; when there is neither, the cell list ends up
            // empty.
            if (ColumnDatas.Count > 0)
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

            // Splits the current Content. Whitespace-only content gives no cells, while "A||B"
            // gives three cells with an empty middle one, because Split keeps empty entries.
            if (string.IsNullOrWhiteSpace(Content) == false)
            {
                var splitcells = Content.Split('|');
                foreach (var content in splitcells)
                {
                    Cells.Add(FormatText(content));
                }
            }
        }

        protected virtual void UpdateCells(List<ColumnDataNode> columnDatas)
        {
            Cells.Clear();

            foreach (var columnData in columnDatas)
            {
                var content = string.Empty;

                // The text nodes of one column are joined into a single cell, with a CRLF after
                // each node marked as a new line.
                foreach (var textNode in columnData.Text)
                {
                    // A pipe inside column text is written as &#124;, so joining the cells with
                    // '|' in OnGetXml adds no extra cell boundaries.
                    content += textNode.Text.Replace("|", "&#124;");

                    if (textNode.IsNewLine)
                    {
                        content += "\r\n";
                    }
                }
                
                Cells.Add(FormatText(content));
            }
        }

        protected override string OnGetXml()
        {
            // With cells "A" and "B" this returns "<ROW>A|B</ROW>" followed by a CRLF.
            return string.Format("<{0}>{1}</{0}>\r\n", NodeType, string.Join("|", this.Cells));
        }

        #endregion
    }
}
