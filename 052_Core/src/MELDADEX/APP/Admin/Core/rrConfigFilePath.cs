/*
 * Holds the folder settings of one config section and converts them to and from a single XML
 * element whose attributes carry the five paths. Decode fills the properties from such text and
 * Encode writes them back, so the attribute names in both methods must stay the same.
 */
using System.IO;
using System.Xml;
using MELDADEX.APP.Common;

namespace MELDADEX.APP.Admin.Core
{
    // File path (folders of labels, receipts, pictures and reports) config section
    [Name(SECTION_NAME)]
    public class rrConfigFilePath : IConfigSection
    {
        public const string SECTION_NAME = "FilePath";

        public string Labels { get; set; }

        public string Receipts { get; set; }

        public string Pictures { get; set; }

        public string Reports { get; set; }

        public string ActiveReports { get; set; }

        public void Decode(string text)
        {
            // Null or empty text leaves every property as it was; malformed XML throws from Read.
            if (string.IsNullOrEmpty(text)) return;
            using (var sr = new StringReader(text))
            using (var reader = new XmlTextReader(sr))
            {
                reader.DtdProcessing = DtdProcessing.Ignore;
                while (reader.Read())
                {
                    // Every matching element is read, so with several the last one wins. An absent
                    // attribute sets its property to null.
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == SECTION_NAME)
                    {
                        Labels = reader.GetAttribute("Labels");
                        Receipts = reader.GetAttribute("Receipts");
                        Pictures = reader.GetAttribute("Pictures");
                        Reports = reader.GetAttribute("Reports");
                        ActiveReports = reader.GetAttribute("ActiveReports");
                    }
                }
            }
        }

        public string Encode()
        {
            using (var sw = new StringWriter())
            {
                using (var writer = new XmlTextWriter(sw))
                {
                    // A null property is written as an empty attribute, so after a round trip it
                    // reads back as an empty string rather than null.
                    writer.WriteStartElement(SECTION_NAME);
                    writer.WriteAttributeString("Labels", Labels);
                    writer.WriteAttributeString("Receipts", Receipts);
                    writer.WriteAttributeString("Pictures", Pictures);
                    writer.WriteAttributeString("Reports", Reports);
                    writer.WriteAttributeString("ActiveReports", ActiveReports);
                    writer.WriteEndElement();
                }
                sw.Flush();
                return sw.ToString();
            }
        }
    }
}
