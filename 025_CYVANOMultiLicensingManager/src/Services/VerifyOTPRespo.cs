/*
 * Holds status and message strings, both private because they have no access modifier.
 */
namespace CYVANO.MultiLicensingManager.Services
{
    public class VerifyOTPRespo
    {
        string status { get; set; }

        string message { get; set; }
    }
}
