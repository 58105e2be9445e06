// Stand-in for the Infragistics WinForms controls: the editor and utility namespaces, which the
// suite imports but takes no type from.
namespace Infragistics.Win.Editors
{
    internal static class NamespaceMarker
    {
    }
}

namespace Infragistics.Win.Utilities
{
    internal static class NamespaceMarker
    {
    }
}
