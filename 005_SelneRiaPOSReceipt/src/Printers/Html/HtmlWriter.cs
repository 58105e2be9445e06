using System.IO;
using System.Xml;

namespace SelneRia.POS.Receipt.Printers.Html {
    /// <summary>
    /// HTML Writer used to write XML and convert to HTML
    /// </summary>
    public class HtmlWriter : XmlTextWriter {
        
        /// <summary>
        /// String Writer
        /// </summary>
        private readonly StringWriter textWriter;

        public HtmlWriter(StringWriter w) : base(w) {
            // The reference is kept so ToString can return the text written so far.
            textWriter = w;
        }

        /// <summary>
        /// Closes every element with a full end tag
        /// </summary>
        public override void WriteEndElement() {
            // An empty element is written as "<div></div>", not "<div />". HTML parsers do not
            // treat a self-closed non-void element as closed.
            base.WriteFullEndElement();
        }

        /// <summary>
        /// To string
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            return textWriter.ToString();
        }

        protected override void Dispose(bool disposing) {
            textWriter.Dispose();
            base.Dispose(disposing);
        }
    }
}
