/*
 * Same WorksheetContents root as for Entry340, but each repeated element is read as an
 * Entry340Extend row; Name is an attribute.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MELDADEX.Central.Models.ImportExport
{
    [XmlRoot(ElementName = "WorksheetContents")]
    public class Worksheet340ExtendContents : WorksheetContents<Entry340Extend>
    {
        #region Overridable Properties
        [XmlElement(ElementName = "Entry")]
        [XmlElement(typeof(Entry340Extend))]
        public override List<Entry340Extend> Entry { get; set; }

        [XmlAttribute(AttributeName = "Name")]
        public override string Name { get; set; }
        #endregion
    }
}
