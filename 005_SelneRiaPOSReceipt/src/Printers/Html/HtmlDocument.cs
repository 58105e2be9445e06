using System;
using System.IO;
using System.Xml;

namespace SelneRia.POS.Receipt.Printers.Html {
    /// <summary>
    /// The HTML Document
    /// </summary>
    public class HtmlDocument : XmlDocument {

        /// <summary>
        /// The style node of the document
        /// </summary>
        private HtmlStyleNode style;
        
        /// <summary>
        /// The HTML root node
        /// </summary>
        private readonly HtmlNode root;

        /// <summary>
        /// Constructor
        /// </summary>
        public HtmlDocument() {
            // The html element is created first and kept as root. Later AddNode calls nest beneath
            // CurrentNode.
            AddNode(HtmlTags.Html);
            root = CurrentNode;
        }

        /// <summary>
        /// Gets the current html node
        /// </summary>
        public HtmlNode CurrentNode { get; protected set; }
        
        /// <summary>
        /// Style for the document
        /// </summary>
        public HtmlStyleNode Style {
            get {
                // Created on first access and inserted as html's first child, so the style
                // precedes all content however late it is added.
                if(style == null) {
                    style = new HtmlStyleNode(this);
                    if(root.FirstChild != null) {
                        root.InsertBefore(style, root.FirstChild);
                    } else {
                        root.AppendChild(style);
                    }
                }
                return style;
            }
            set {
                // A replacement takes the same first position. Assigning the current instance does
                // nothing.
                if(style != value) {
                    if(style != null) {
                        root.RemoveChild(style);
                    }
                    style = value;
                    if(root.FirstChild != null) {
                        root.InsertBefore(style, root.FirstChild);
                    } else {
                        root.AppendChild(style);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a html node with <code>tag</code>
        /// </summary>
        /// <param name="tag"></param>
        public void AddNode(String tag) {
            var newNode = new HtmlNode(tag, this);
            // The new node becomes current, so every AddNode must be paired with CloseNode. The
            // DocumentElement branch applies once closing past the root has cleared CurrentNode.
            if(CurrentNode != null) {
                CurrentNode.AppendChild(newNode);
            } else if(DocumentElement != null) {
                DocumentElement.AppendChild(newNode);
            } else {
                AppendChild(newNode);
            }
            CurrentNode = newNode;
        }

        /// <summary>
        /// Closes current node
        /// </summary>
        public void CloseNode() {
            if(CurrentNode != null) {
                // Closing the html root leaves CurrentNode null, because the document is not an
                // HtmlNode. After that, AddStyle, UseCssClass, AddAttribute and Write do nothing,
                // and AddNode appends to html.
                CurrentNode = CurrentNode.ParentNode as HtmlNode;
            }
        }

        /// <summary>
        /// Adds style in head for current node
        /// </summary>
        /// <param name="style"></param>
        /// <param name="value"></param>
        public void AddStyle(String style, String value) {
            if (CurrentNode != null) {
                CurrentNode.AddStyle(style,value);
            }
        }

        /// <summary>
        /// Uses css class for current node
        /// </summary>
        /// <param name="value"></param>
        public void UseCssClass(String value) {
            if (CurrentNode != null) {
                CurrentNode.AddCssClass(value);
            }
        }

        /// <summary>
        /// Adds html attribute
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public void AddAttribute(String name, String value) {
            if(CurrentNode != null) {
                CurrentNode.SetAttribute(name, value);
            }
        }

        /// <summary>
        /// Adds css class
        /// </summary>
        /// <param name="className"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void AddCssClass(string className, String key, String value) {
            // These go through Style, so even HasCssClass creates an empty style element if none
            // exists.
            Style.AddCssClass(className, key, value);
        }

        /// <summary>
        /// Adds css element
        /// </summary>
        /// <param name="htmlTag"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void AddCssElement(string htmlTag, String key, String value) {
            Style.AddCssElement(htmlTag, key, value);
        }

        /// <summary>
        /// Has Class
        /// </summary>
        /// <param name="className"></param>
        /// <returns></returns>
        public bool HasCssClass(String className) {
            return Style.HasClass(className);
        }

        /// <summary>
        /// Writes text in current node
        /// </summary>
        /// <param name="value"></param>
        public void Write(String value) {
            if(CurrentNode != null) {
                CurrentNode.AddText(value);
            }
        }

        /// <summary>
        /// Get the Html string
        /// </summary>
        /// <returns></returns>
        public String GetHtml() {
            // HtmlWriter writes full end tags. The text is read inside the using, before disposing
            // also disposes the StringWriter.
            using (var htmlWriter = new HtmlWriter(new StringWriter())) {
                Save(htmlWriter);
                return htmlWriter.ToString();
            }
        }

    }
}
