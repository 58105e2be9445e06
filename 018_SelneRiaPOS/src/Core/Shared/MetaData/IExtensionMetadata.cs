/*
 * Read-only description of an extension: its name, description, publisher, GUID, and a major,
 * minor and patch version held as three integers.
 */
namespace SelneRia.POS.Core.Shared.MetaData
{
    public interface IExtensionMetadata
    {
        string Name { get; }
        string Description { get; }
        string Publisher { get; }
        string GUID { get; }
        int Major { get; }
        int Minor { get; }
        int Patch { get; }
    }
}
