/*
 * An extension record keyed by EntryId, through [Key], holding an ID and XML data.
 */
using System.ComponentModel.DataAnnotations;
namespace SelneRia.POS.Core.Shared.BaseClasses
{
    public interface IExtModel
    {
        int ID { get; set; }
        [Key]
        int EntryId { get; set; }
        string XmlData { get; set; }
    }
}
