/*
 * A plain data holder for a license response, with settable properties and no logic; the System
 * import is needed only for the nullable DateTime expiry field.
 */
using System;

namespace MELDADEX.ProdLicense.Rules
{
  public class LicenseResponse
  {
    public string token { get; set; }

    public StatusCode key_status { get; set; }

    public StatusCode status { get; set; }

    public string message { get; set; }

    public string generated_key { get; set; }

    /// <summary>
    /// Defaults to false, and seats defaults to 0; nothing here ties the two values together.
    /// </summary>
    public bool is_allow_seats { get; set; }

    public int seats { get; set; }

    public string product_number { get; set; }

    public string product_name { get; set; }

    public string product_version { get; set; }

    public string license_key { get; set; }

    /// <summary>
    /// Kept as a string, unlike expiry_date, so no date parsing or format check happens here.
    /// </summary>
    public string created_date { get; set; }

    /// <summary>
    /// Nullable, so it can stay null when unset instead of holding DateTime's default minimum
    /// value.
    /// </summary>
    public DateTime? expiry_date { get; set; }

    public string name { get; set; }

    public string address { get; set; }

    public string city { get; set; }

    public string state { get; set; }

    public string country { get; set; }

    public string postal_code { get; set; }

    public string phone { get; set; }

    public string email { get; set; }

    public string mobile { get; set; }

    public string fax { get; set; }

    public string license_type { get; set; }
  }
}
