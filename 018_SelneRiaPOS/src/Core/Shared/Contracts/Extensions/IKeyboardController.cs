/*
 * Extension contract for a keyboard that can be shown, optionally in full-screen mode, hidden,
 * shut down and queried for visibility.
 */
using SelneRia.POS.Core.Shared.MetaData;
namespace SelneRia.POS.Core.Shared.Contracts.Extensions
{
    [InterfaceMetadata("IKeyboardController", "Keyboard Controller", "E82B1D43-01D0-4972-BCBB-EFBADF771B56", true, false, "Extension")]
    public interface IKeyboardController
    {
        bool IsVisible { get; }

        void HideKeyboard();

        void Shutdown();

        void ShowKeyboard(bool isFullScreenMode);
    }
}
