/*
 * A plain settable data holder with nine string properties that start null and no validation or
 * logic.
 */
namespace MELDADEX.ProdLicense.Rules
{
  public class LicRequest
  {
    public string Token { get; set; }

    public string EmailId { get; set; }

    public string Password { get; set; }

    public string Name { get; set; }

    public string Company { get; set; }

    public string StoreKey { get; set; }

    public string DatabaseKey { get; set; }

    public string Status { get; set; }

    public string ExpDate { get; set; }

    /// <summary>
    /// A single byte, so it holds any value from 0 to 255 and defaults to 0.
    /// </summary>
    public byte Options { get; set; }

    /// <summary>
    /// Defaults to false until set.
    /// </summary>
    public bool Valid { get; set; }
  }
}
