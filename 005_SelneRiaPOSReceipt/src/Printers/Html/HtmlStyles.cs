using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SelneRia.POS.Receipt.Printers.Html {
    /// <summary>
    /// Css Style Constants
    /// </summary>
    public static class CssStyles {
        /// <summary>
        /// Border color
        /// </summary>
        public static string BorderColor => "border-color";
        /// <summary>
        /// Border Style
        /// </summary>
        public static string BorderStyle => "border-style";
        /// <summary>
        /// Border Width
        /// </summary>
        public static string BorderWidth => "border-width";
        /// <summary>
        /// Table Layout
        /// </summary>
        public static string TableLayout => "table-layout";
        /// <summary>
        /// Color
        /// </summary>
        public static string Color => "color";
        /// <summary>
        /// Background
        /// </summary>
        public static string Background => "background";
        /// <summary>
        /// Fill
        /// </summary>
        public static string Fill => "fill";
        /// <summary>
        /// Font Family
        /// </summary>
        public static string FontFamily => "font-family";
        /// <summary>
        /// Font Size
        /// </summary>
        public static string FontSize => "font-size";
        /// <summary>
        /// FontStyle
        /// </summary>
        public static string FontStyle => "font-style";
        /// <summary>
        /// Wieght
        /// </summary>
        public static string FontWeight => "font-weight";
        /// <summary>
        /// Text Decoration
        /// </summary>
        public static string TextDecoration => "text-decoration";
        /// <summary>
        /// Text align
        /// </summary>
        public static string TextAlign => "text-align";
        /// <summary>
        /// Word wrap
        /// </summary>
        public static string OverflowWrap => "overflow-wrap";
        /// <summary>
        /// Left
        /// </summary>
        public static string Left => "left";
        /// <summary>
        /// Top
        /// </summary>
        public static string Top => "top";
        /// <summary>
        /// Height
        /// </summary>
        public static string Height => "height";
        /// <summary>
        /// Width
        /// </summary>
        public static string Width => "width";
        /// <summary>
        /// Position
        /// </summary>
        public static string Position => "position";
        /// <summary>
        /// Border Collapse
        /// </summary>
        public static string BorderCollapse => "border-collapse";
        /// <summary>
        /// Border Spacing
        /// </summary>
        public static string BorderSpacing => "border-spacing";
        /// <summary>
        /// Padding
        /// </summary>
        public static string Padding => "padding";
        /// <summary>
        /// OverFlow
        /// </summary>
        public static string OverFlow => "overflow";
        /// <summary>
        /// Margin Left
        /// </summary>
        public static string MarginLeft => "margin-left";
        /// <summary>
        /// White Space
        /// </summary>
        public static string WhiteSpace => "white-space";
        /// <summary>
        /// Text overflow
        /// </summary>
        public static string TextOverflow => "text-overflow";
        /// <summary>
        /// Word wrap
        /// </summary>
        public static string WordBreak => "word-break";
    }

    /// <summary>
    /// Html style node
    /// </summary>
    public class HtmlStyleNode : XmlElement {

        /// <summary>
        /// Maps each selector to its property/value pairs.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> cssClasses;
        private XmlText text;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="doc"></param>
        protected internal HtmlStyleNode(XmlDocument doc) : base(string.Empty, "Style", string.Empty, doc) {
        }

        /// <summary>
        /// Gets the text of node
        /// </summary>
        public XmlText Text {
            get {
                if (text == null) {
                    text = this.OwnerDocument.CreateTextNode(String.Empty);
                    AppendChild(text);
                }
                return text;
            }
        }

        /// <summary>
        /// CSS Classes and Attributes
        /// </summary>
        protected Dictionary<string, Dictionary<string, string>> CssClasses {
            get {
                if (cssClasses == null) {
                    cssClasses = new Dictionary<string, Dictionary<string, string>>();
                }
                return cssClasses;
            }
        }

        /// <summary>
        /// Add Css Class for Class Name
        /// </summary>
        /// <param name="className"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void AddCssClass(string className, string key, string value) {
            // "total" and ".total" name the same rule.
            if(!className.StartsWith(".")) {
                className = "." + className;
            }
            AddCssValue(className, key, value);
        }

        /// <summary>
        /// Adds Css class for the HTML element
        /// </summary>
        /// <param name="htmlTag"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void AddCssElement(string htmlTag, string key, string value) {
            // Element selectors are stored as given, without a dot.
            AddCssValue(htmlTag, key, value);
        }

        /// <summary>
        /// Checks if the class exists
        /// </summary>
        /// <param name="className"></param>
        /// <returns></returns>
        public bool HasClass(string className) {
            // Matches a name with or without the dot. It is also true when an element selector of
            // that name exists, such as "td".
            return CssClasses.ContainsKey(className) || CssClasses.ContainsKey("." + className);
        }

        // default method for adding attributes to style
        ///<summary>
        /// Adds Css Attribute
        ///</summary>
        public void AddCssValue(string className, string key, string value) {
            // The selector is created on first use and a repeated key overwrites its value. The
            // style text is regenerated on every call.
            if(!CssClasses.ContainsKey(className)) {
                CssClasses.Add(className, new Dictionary<string, string>());
            }

            CssClasses[className][key] = value;
            UpdateText();
        }

        /// <summary>
        /// Update Text of the node
        /// </summary>
        private void UpdateText() {
            // Example: ".total" with font-weight bold gives ".total { font-weight : bold; }".
            // Rules are joined by single spaces.
            Text.Value = string.Join(" ", CssClasses.Select(o => String.Format("{0} {{ {1} }}", o.Key, string.Join(" ", o.Value.Select(v => String.Format("{0} : {1};", v.Key, v.Value))))));
        }
    }
}
