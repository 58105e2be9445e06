/*
 * Contract for showing and hiding the on-screen touch keyboard.
 */
namespace SelneRia.POS.Core.Shared.Providers
{
    public interface ITouchKeyboardProvider
    {
        void ShowTouchKeyboard();
        void HideTouchKeyboard();
    }
}
