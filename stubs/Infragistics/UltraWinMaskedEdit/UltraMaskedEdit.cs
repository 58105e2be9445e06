// Stand-in for the Infragistics WinForms controls: the masked editor, built on
// System.Windows.Forms.TextBox. The mask is kept; Value is the text, or the number it holds when
// the editor edits as a number.
using System;
using System.ComponentModel;
using System.Globalization;
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraWinEditorMaskedControlBase : EditorButtonControlBase
    {
        /// <summary>
        /// The mask, modes and prompt character are only stored; nothing applies them to the text,
        /// unlike Infragistics, where the mask limits and formats what is typed.
        /// </summary>
        public string InputMask { get; set; }
        public Infragistics.Win.UltraWinMaskedEdit.MaskMode DataMode { get; set; }
        public Infragistics.Win.UltraWinMaskedEdit.MaskMode DisplayMode { get; set; }
        public Infragistics.Win.UltraWinMaskedEdit.MaskMode ClipMode { get; set; }
        public Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation TabNavigation { get; set; }
        public char PromptChar { get; set; } = '_';
    }
}

namespace Infragistics.Win.UltraWinMaskedEdit
{
    public class UltraMaskedEdit : UltraWinEditorMaskedControlBase
    {
        public EditAsType EditAs { get; set; }
        public CultureInfo CultureInfo { get; set; }

        [Bindable(true)]
        public object Value
        {
            get
            {
                if (EditAs == EditAsType.Currency || EditAs == EditAsType.Double)
                {
                    decimal d;
                    if (!decimal.TryParse(Text.Trim(), NumberStyles.Any, CultureInfo ?? CultureInfo.CurrentCulture, out d))
                    {
                        return DBNull.Value;
                    }
                    return EditAs == EditAsType.Double ? (object)(double)d : d;
                }
                return Text;
            }
            set { Text = value == null || value == DBNull.Value ? string.Empty : Convert.ToString(value, CultureInfo ?? CultureInfo.CurrentCulture); }
        }
    }
}
