using System.Xml.Linq;

namespace MELDADEX.RMSPOP.DB
{
    /// <summary>
    /// The store's extended configuration, the XML document of the ConfigurationExt table
    /// (&lt;Configuration&gt; with one element for each setting), and the settings the screens edit.
    /// </summary>
    public class ConfigurationModelExt
    {
        public const string ROOT = "Configuration";

        public ConfigurationModelExt()
            : this(new XElement(ROOT))
        {
        }

        public ConfigurationModelExt(XElement xml)
        {
            Xml = xml;
        }

        /// <summary>
        /// The whole document; settings no screen edits are kept as they were.
        /// </summary>
        public XElement Xml { get; }

        /// <summary>
        /// The layout of random-weight EAN-13 codes ("5I-5P" ...), empty for none.
        /// </summary>
        public string CodeRandomWeightEAN13
        {
            get { return (string)Xml.Element("CodeRandomWeightEAN13") ?? string.Empty; }
            set { Xml.SetElementValue("CodeRandomWeightEAN13", value ?? string.Empty); }
        }
    }
}
