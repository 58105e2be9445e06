/*
 * Makes every control under a parent non-editable by walking the child tree depth first. The
 * listed editor, combo, date, check and button types are made read-only through reflection, or
 * disabled when that fails. Other Ultra controls are disabled, except grids, which switch to row
 * selection, and panels and labels, which are left as they are. Controls outside these groups are
 * not touched.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.Central.WinUI.Shared.Extensions;

namespace MELDADEX.Central.Manager.WinUI.Helper
{
    public class ControlHelper
    {
        public static void DisableControls(Control parentControl)
        {
            foreach (Control c in parentControl.Controls)
            {
                if (c.Controls != null)
                {
                    // Recursion runs before the control itself is handled, so editors nested
                    // inside containers get the same treatment.
                    DisableControls(c);
                }
                if (c.IsOneOf(typeof(UltraNumericEditor), typeof(UltraTextEditor),
                                              typeof(UltraCombo), typeof(UltraComboEditor), typeof(UltraDateTimeEditor),
                                              typeof(Button), typeof(Infragistics.Win.Misc.UltraButton),
                                              typeof(UltraCheckEditor)))
                {
                    try
                    {
                        // This sets a property named ReadOnly by reflection. Types without a
                        // writable one, such as Button, make InvokeMember throw and end up in the
                        // catch below, which disables them instead.
                        c.GetType().InvokeMember("ReadOnly", System.Reflection.BindingFlags.SetProperty, null, c, new object[] { true });
                    }
                    catch
                    {
                        c.Enabled = false;
                    }
                }
                else if (c is UltraControlBase)
                {
                    // Grids stay enabled, and the row-select click action makes a click select the
                    // row rather than edit a cell.
                    if (c is UltraGrid)
                    {
                        ((UltraGrid)c).DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
                    }
                    else if (!c.IsOneOf(typeof(Panel), typeof(Infragistics.Win.Misc.UltraPanel),
                                      typeof(Label), typeof(Infragistics.Win.Misc.UltraLabel)))
                    {
                        c.Enabled = false;
                    }
                }
            }
        }
    }
}
