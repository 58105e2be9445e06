/*
 * Holds the names of five document templates for one config section and converts them to and from
 * a single XML element, one attribute per template. Decode and Encode must use the same attribute
 * names for settings to survive a save and reload.
 */
using System.IO;
using System.Xml;
using MELDADEX.APP.Common;

namespace MELDADEX.APP.Admin.Core
{
    // Document templates config section
    [Name(SECTION_NAME)]
    public class rrConfigTemplates : IConfigSection
    {
        public const string SECTION_NAME = "Templates";

        public string POrder { get; set; }

        public string POReceive { get; set; }

        public string InvTransfer { get; set; }

        public string TransReceive { get; set; }

        public string AccStatement { get; set; }

        public void Decode(string text)
        {
            // Null or empty text leaves the properties unchanged; malformed XML throws while
            // reading.
            if (string.IsNullOrEmpty(text)) return;
            using (var sr = new StringReader(text))
            using (var reader = new XmlTextReader(sr))
            {
                reader.DtdProcessing = DtdProcessing.Ignore;
                while (reader.Read())
                {
                    // Each matching element overwrites all five properties, so the last one wins
                    // and a missing attribute becomes null.
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == SECTION_NAME)
                    {
                        POrder = reader.GetAttribute("POrder");
                        POReceive = reader.GetAttribute("POReceive");
                        InvTransfer = reader.GetAttribute("InvTransfer");
                        TransReceive = reader.GetAttribute("TransReceive");
                        AccStatement = reader.GetAttribute("AccStatement");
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
                    // No XML declaration is written, only this one element; null values come out
                    // as empty attributes.
                    writer.WriteStartElement(SECTION_NAME);
                    writer.WriteAttributeString("POrder", POrder);
                    writer.WriteAttributeString("POReceive", POReceive);
                    writer.WriteAttributeString("InvTransfer", InvTransfer);
                    writer.WriteAttributeString("TransReceive", TransReceive);
                    writer.WriteAttributeString("AccStatement", AccStatement);
                    writer.WriteEndElement();
                }
                sw.Flush();
                return sw.ToString();
            }
        }
    }
}
