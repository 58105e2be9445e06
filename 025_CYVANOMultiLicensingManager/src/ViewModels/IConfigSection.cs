/*
 * Converts a configuration section to and from text.
 */
namespace CYVANO.MultiLicensingManager.ViewModels
{
    public interface IConfigSection
    {
        void Decode(string text);

        string Encode();
    }
}
