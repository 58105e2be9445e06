using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SelneRia.POS.Receipt.Printers.Html {

    /// <summary>
    /// The HTML Node
    /// </summary>
    public class HtmlNode : XmlElement {

        /// <summary>
        /// Created lazily on first use.
        /// </summary>
        private Dictionary<String, String> style;
        private List<String> cssClass;
        private XmlText text;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="htmlTag"></param>
        /// <param name="doc"></param>
        protected internal HtmlNode(string htmlTag, HtmlDocument doc) : base(string.Empty, htmlTag, string.Empty, doc) {
        }

        /// <summary>
        /// Element's Style dictionary
        /// </summary>
        protected Dictionary<String, String> Style {
            get {
                if(style == null) {
                    style = new Dictionary<String, String>();
                }
                return style;
            }
        }

        /// <summary>
        /// Class list
        /// </summary>
        protected List<String> CssClass {
            get {
                if(cssClass == null) {
                    cssClass = new List<String>();
                }
                return cssClass;
            }
        }

        /// <summary>
        /// Gets the text of the node
        /// </summary>
        public XmlText Text {
            get {
                // The text node is appended on first write, so it sits after any child elements
                // added before that write. Later writes extend the same node, even if more
                // children were added in between.
                if (text == null) {
                    text = this.OwnerDocument.CreateTextNode(String.Empty);
                    AppendChild(text);
                }
                return text;
            }
        }
        
        /// <summary>
        /// Adds style attribute for the element
        /// </summary>
        /// <param name="style"></param>
        /// <param name="value"></param>
        public void AddStyle(String style, String value) {
            // The whole style attribute is rebuilt on each call, and a repeated property
            // overwrites its earlier value. For example, color red and width 10px give "color:
            // red;width: 10px".
            Style[style] = value;
            string styles = String.Join(";", Style.Select(o => string.Format("{0}: {1}", o.Key, o.Value)));

            SetAttribute("style",styles);
        }

        /// <summary>
        /// Add class for the element
        /// </summary>
        /// <param name="value"></param>
        public void AddCssClass(String value) {
            // Duplicate classes are ignored. The class attribute is rewritten as a space-separated
            // list.
            if (!CssClass.Contains(value)) {
                CssClass.Add(value);
                SetAttribute("class", String.Join(" ",CssClass));
            }
        }

        /// <summary>
        /// Adds text to the element
        /// </summary>
        /// <param name="text"></param>
        public void AddText(String text) {
            Text.Value += text;
        }
        
    }
}
