namespace SelneRia.POS.Core.Shared.Contracts.Models
{

  /// <summary>
  /// This interface define contract for screen resolution
  /// </summary>
  public interface IScreenResolution
  {
    #region Properties
    /// <summary>
    /// Width and Height are ints. ResolutionName is set separately and may not match them.
    /// </summary>
    int Width { get; set; }
    int Height { get; set; }
    string ResolutionName { get; set; }

    #endregion Properties

  }
}
