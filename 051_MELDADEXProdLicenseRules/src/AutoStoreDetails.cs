/*
 * A plain data holder with six settable string properties, each starting null, with no validation.
 */
namespace MELDADEX.ProdLicense.Rules
{
  public class AutoStoreDetails
  {
    public string account_key { get; set; }

    public string store_key { get; set; }

    public string token { get; set; }

    public string machine_key { get; set; }

    public string client_ip { get; set; }

    public string product_number { get; set; }
  }
}
