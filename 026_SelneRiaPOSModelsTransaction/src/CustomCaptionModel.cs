/*
 * Holds one custom caption as an ID key, an HQID, a CustomCaptionStyle and the caption text, with
 * no behaviour.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Enumerations;
using System.ComponentModel.DataAnnotations;

namespace SelneRia.POS.Models.Transaction
{
    public class CustomCaptionModel : BaseModel, ICustomCaption
    {
        // Public Properties
      
        [Key]
        public int ID { get; set; }
        public int HQID { get; set; }
        public CustomCaptionStyle Style { get; set; }
        public string Caption { get; set; }
    }
}
