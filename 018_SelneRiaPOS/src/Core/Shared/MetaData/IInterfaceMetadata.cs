/*
 * Read-only description of an interface: its name, description, GUID and role, and whether it
 * allows several instances and is mandatory.
 */
namespace SelneRia.POS.Core.Shared.MetaData
{
    public interface IInterfaceMetadata
    {
        string Name { get; }
        string Description { get; }
        string GUID { get; }
        bool IsMultiInstance { get; }
        bool IsManadatory { get; }
        string Role { get; }
    }
}
