/*
 * A plain data holder with three string properties that start null and three properties of type
 * Status, all settable.
 */
namespace MELDADEX.ProdLicense.Rules
{
  public class LicResponse
  {
    public string token { get; set; }

    public Status key_status { get; set; }

    public Status status { get; set; }

    public Status customer { get; set; }

    public string message { get; set; }

    public string generated_key { get; set; }
  }
}
