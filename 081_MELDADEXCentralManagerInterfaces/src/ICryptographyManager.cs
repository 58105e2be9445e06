/*
 * Declares a pair of string operations, Encrypt and Decrypt, that turn text into another string.
 */
namespace MELDADEX.Central.Manager.Interfaces
{
    public interface ICryptographyManager
    {
        string Encrypt(string plainText);

        string Decrypt(string cipherText);
    }
}
