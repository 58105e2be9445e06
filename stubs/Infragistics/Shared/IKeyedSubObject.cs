// Stand-in for the Infragistics WinForms controls: an object of a keyed collection.
namespace Infragistics.Shared
{
    public interface IKeyedSubObject
    {
        string Key { get; }
    }
}
