using System;
using System.Linq;
using System.Windows.Forms;

namespace MELDADEX.Central.WinUI.Shared.Extensions
{
    public static class ControlExtensions
    {
        /// <summary>True when the control is an instance of one of the types (or of a type derived from one).</summary>
        public static bool IsOneOf(this Control control, params Type[] types)
        {
            return types.Any(t => t.IsInstanceOfType(control));
        }
    }
}
