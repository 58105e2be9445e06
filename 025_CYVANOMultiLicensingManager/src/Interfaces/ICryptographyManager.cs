/*
 * Converts text to cipher text and back, with both sides as strings.
 */
namespace CYVANO.MultiLicensingManager.Interfaces
{
	public interface ICryptographyManager
	{
		string Encrypt(string plainText);
		string Decrypt(string cipherText);
	}
}
