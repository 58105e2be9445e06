/*
 * Extension contract, registered through InterfaceMetadata, that supplies a titled WPF element for
 * the info panel; unlike the plain variant, it has a settable IsVisible.
 */
using SelneRia.POS.Core.Shared.MetaData;
using System.Windows;

namespace SelneRia.POS.Core.Shared.Contracts.Extensions
{
    [InterfaceMetadata("ICustomInfoExtendPanelContent", "Custom Content Extend for Info Panel", "4C48AA37-6A65-4F7A-80A6-36C2C9AE3B31", true, false, "Extension")]
    public interface ICustomInfoExtendPanelContent
    {
        UIElement InfoPanelContent { get; }

        string Title { get; }

        bool IsVisible { get; set; }
    }
}
