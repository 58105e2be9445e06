/*
 * Contract for worksheet contents: a Name and a list of T entries, where T is Entry or a type
 * derived from it.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MELDADEX.Central.Models.ImportExport
{
    public interface IWorksheetContents<T> where T : Entry
    {
        [XmlIgnore]
        List<T> Entry { get; set; }

        [XmlIgnore]
        string Name { get; set; }
    }
}
