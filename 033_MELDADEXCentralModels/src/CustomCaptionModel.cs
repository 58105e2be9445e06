/*
 * Synchronizable caption text with a display style, keyed by ID and also carrying an HQID.
 */
using System.ComponentModel.DataAnnotations;

namespace MELDADEX.Central.Models {
  public class CustomCaptionModel : SynchronizableModel {
    #region Properties
    [Key]
    public int ID { get; set; }

    public int HQID { get; set; }

    public CustomCaptionStyle Style { get; set; }
    public string Caption { get; set; }
    #endregion Properties
  }
}
