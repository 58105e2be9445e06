/*
 * Extension contract, registered through InterfaceMetadata, that supplies a WPF element and a
 * title for the info panel.
 */
using SelneRia.POS.Core.Shared.MetaData;
using System.Windows;

namespace SelneRia.POS.Core.Shared.Contracts.Extensions
{
    [InterfaceMetadata("ICustomInfoPanelContent", "Custom Content for Info Panel", "22D63C6D-4F81-47B0-BAA5-05D176FFEC82", true, false, "Extension")]
    public interface ICustomInfoPanelContent
    {
        UIElement InfoPanelContent { get; }

        string Title { get; }
    }
}
