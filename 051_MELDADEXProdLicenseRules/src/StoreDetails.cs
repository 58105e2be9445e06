/*
 * A plain data holder that pairs contact fields with the same six identifier strings found in
 * AutoStoreDetails, plus customer_no, seats and license_key; it does not derive from
 * AutoStoreDetails, so the two types share no base.
 */
namespace MELDADEX.ProdLicense.Rules
{
  public class StoreDetails
  {
    public string name { get; set; }

    public string address { get; set; }

    /// <summary>
    /// A separate field from address; nothing here combines the two.
    /// </summary>
    public string address2 { get; set; }

    public string city { get; set; }

    public string state { get; set; }

    public string country { get; set; }

    public string postal_code { get; set; }

    public string phone { get; set; }

    public string email { get; set; }

    public string mobile { get; set; }

    public string fax { get; set; }

    public string account_key { get; set; }

    public string store_key { get; set; }

    public string token { get; set; }

    public string machine_key { get; set; }

    public string client_ip { get; set; }

    public string product_number { get; set; }

    public string customer_no { get; set; }

    /// <summary>
    /// An int that defaults to 0; no range is enforced, so negative values are accepted.
    /// </summary>
    public int seats { get; set; }

    public string license_key { get; set; }
  }
}
