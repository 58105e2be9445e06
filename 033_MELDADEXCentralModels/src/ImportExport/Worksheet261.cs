/*
 * Describes the simplest worksheet: each Entry261 carries only an item lookup code and a
 * description. Worksheet261Contents holds a named list of them as Entry elements under a
 * WorksheetContents root, with Name written as an XML attribute.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MELDADEX.Central.Models.ImportExport
{
    [XmlRoot(ElementName="Entry")]
    public class Entry261 : Entry
    {
        [XmlElement(ElementName="ItemLookupCode")]
        [HeaderContent("ItemLookupCode")]
        public override string ItemLookupCode { get; set; }
        [XmlElement(ElementName="Description")]
        [HeaderContent("Description")]
        public string Description { get; set; }
    }
    
    [XmlRoot(ElementName="WorksheetContents")]
    public class Worksheet261Contents : WorksheetContents<Entry261>
    {
        [XmlElement(ElementName="Entry")]
        [XmlElement(typeof(Entry261))]
        public override List<Entry261> Entry { get; set; }
        [XmlAttribute(AttributeName="Name")]
        public override string Name { get; set; }
    }
}
