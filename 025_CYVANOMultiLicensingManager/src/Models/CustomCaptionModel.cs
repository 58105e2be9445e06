using System.ComponentModel.DataAnnotations;

namespace CYVANO.MultiLicensingManager.Models {
  /// <summary>
  /// ID is the key; Caption holds the text for the given Style.
  /// </summary>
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
