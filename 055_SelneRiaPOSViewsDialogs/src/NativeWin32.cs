using System.Runtime.InteropServices;

namespace SelneRia.POS.Views.Dialogs
{
    /// <summary>
    /// The Windows call the on-screen keypad sends its keys through.
    /// </summary>
    public static class NativeWin32
    {
        [DllImport("user32.dll", SetLastError = true)]
        public static extern uint SendInput(uint nInputs, ref INPUT pInputs, int cbSize);
    }
}
