/*
 * XML root WorksheetContents holding Entry340 rows as repeated elements with no wrapper, and the
 * worksheet name as the Name attribute.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MELDADEX.Central.Models.ImportExport
{
    [XmlRoot(ElementName = "WorksheetContents")]
    public class Worksheet340Contents : WorksheetContents<Entry340>
    {
        #region Overridable Properties
        [XmlElement(ElementName = "Entry")]
        [XmlElement(typeof(Entry340))] // Add this because of WLInvoice with Entry340 as element name
        public override List<Entry340> Entry { get; set; }

        [XmlAttribute(AttributeName = "Name")]
        public override string Name { get; set; }
        #endregion
    }
}
