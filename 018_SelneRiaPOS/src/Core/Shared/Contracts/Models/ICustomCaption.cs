/*
 * Describes one custom caption: a keyed record that pairs a caption style with its display text,
 * plus a headquarters ID.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    using System.ComponentModel.DataAnnotations;
    using BaseClasses;
    using Enumerations;
    
    public interface ICustomCaption : IModel
    {
        [Key]
        int ID { get; set; }

        int HQID { get; set; }

        CustomCaptionStyle Style { get; set; }

        string Caption { get; set; }
    }
}
