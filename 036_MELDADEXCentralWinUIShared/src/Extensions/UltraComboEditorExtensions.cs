/*
 * Gets and sets an Infragistics combo editor's value through its items' DataValue, cast to T;
 * reading with nothing selected yields default(T).
 */
using Infragistics.Win.UltraWinEditors;

namespace MELDADEX.Central.WinUI.Shared.Extensions
{
    public static class UltraComboEditorExtensions
    {
        public static T GetValue<T>(this UltraComboEditor combo)
        {
            if (combo.SelectedItem == null)
            {
                return default(T);
            }
            else
            {
                return (T)combo.SelectedItem.DataValue;
            }
        }

        public static void SetValue<T>(this UltraComboEditor combo, T value)
        {
            foreach (Infragistics.Win.ValueListItem item in combo.Items)
            {
                if(((T)item.DataValue).Equals(value))
                {
                    combo.SelectedIndex = combo.Items.IndexOf(item);
                    // Only the first matching item is selected, and with no match the selection
                    // stays unchanged.
                    return;
                }
            }
        }
    }
}
