using System;
using System.Linq;
using System.Windows.Forms;

namespace MELDADEX.Central.WinUI.Shared.Extensions
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Whether the control is of one of the given types (or derives from one).
        /// </summary>
        public static bool IsOneOf(this Control control, params Type[] types)
        {
            return types.Any(t => t.IsInstanceOfType(control));
        }
    }
}
