/*
 * Shared helpers for the forms' editor controls: reverting an edit on Escape, rereading bindings,
 * selecting digits when a numeric editor is entered, and building mask and format strings. Most
 * mask and format builders take their digit counts from the static MachinCultureInfo, so it must
 * be assigned before they are called. Several of them replace their decpoint argument with that
 * culture's digit count. Masks are built from repeated 'n' or '#' characters with an optional
 * leading '-', or use braced forms such as "{currency:-11.2}".
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Threading;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using System.Text;
namespace MELDADEX.APP.Forms
{
    public static class FormHelper
    {
        /// <summary>
        /// On Escape, reverts the focused editor to its data source value by rereading its Value
        /// and Text bindings. The key is marked handled only when an editable editor is found. Text
        /// editors and combos are matched through the focused control's parent, and masked editors
        /// through the focused control itself. Read-only editors and other controls leave the key
        /// unhandled, and any exception is swallowed.
        /// </summary>
        public static void HandleEscapeKey(ContainerControl f, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Escape) { return; }
            if (f == null) { return; }
            if (f.ActiveControl == null) { return; }
            try
            {
                TextEditorControlBase ec = f.ActiveControl.Parent as TextEditorControlBase;
                if (ec != null)
                {
                    if (!ec.ReadOnly)
                    {
                        foreach (Binding b in ec.DataBindings)
                        {
                            if (b.IsBinding)
                            {
                                if (b.PropertyName == "Value" || b.PropertyName == "Text")
                                {
                                    b.ReadValue();
                                }
                            }
                        }
                        e.Handled = true;
                    }
                }
                else
                {
                    UltraWinEditorMaskedControlBase ec2 = f.ActiveControl as UltraWinEditorMaskedControlBase;
                    if (ec2 != null)
                    {
                        if (!ec2.ReadOnly)
                        {
                            foreach (Binding b in ec2.DataBindings)
                            {
                                if (b.IsBinding)
                                {
                                    if (b.PropertyName == "Value" || b.PropertyName == "Text")
                                    {
                                        b.ReadValue();
                                    }
                                }
                            }
                            e.Handled = true;
                        }
                    }
                    else
                    {
                        UltraCombo cb = f.ActiveControl.Parent as UltraCombo;
                        if (cb != null)
                        {
                            if (!cb.ReadOnly)
                            {
                                foreach (Binding b in cb.DataBindings)
                                {
                                    if (b.IsBinding)
                                    {
                                        if (b.PropertyName == "Value" || b.PropertyName == "Text")
                                        {
                                            b.ReadValue();
                                        }
                                    }
                                }
                                e.Handled = true;
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Rereads every active binding in the collection from its data source. A null collection
        /// throws ArgumentException.
        /// </summary>
        public static void RefreshBinding(BindingsCollection bc)
        {
            if (bc == null) { throw new ArgumentException("bc"); }
            foreach (Binding b in bc)
            {
                if (b.IsBinding)
                {
                    b.ReadValue();
                }
            }
        }

        public const string EDIT_BUTTON = "...";

        /// <summary>
        /// Must be assigned before any mask or format builder that reads it is called; if it is
        /// left null, those calls throw NullReferenceException.
        /// </summary>
        public static CultureInfo MachinCultureInfo;

    

        public static char PROMPT_CHAR = ' ';

        public static void EnterNumberEditor(object sender, EventArgs e)
        {
            UltraNumericEditorBase uned = sender as UltraNumericEditorBase;
            if (uned == null) { return; }
            if (!uned.IsInEditMode) { return; }
            if (uned.Editor == null) { return; }
            if (!uned.Editor.SupportsSelectableText) { return; }
            // Puts the caret just after the last prompt character and selects the rest. For
            // example, with prompt '_' and text "___12.50", the last '_' is at index 2, so the
            // selection starts at 3 and covers "12.50". With no prompt character, LastIndexOf
            // gives -1 and the whole text is selected.
            uned.SelectionStart = uned.Editor.CurrentEditText.LastIndexOf(uned.PromptChar) + 1;
            uned.SelectionLength = uned.Editor.TextLength - uned.SelectionStart;
        }

        public static string GetCurrencyMask(int decpoint, bool negative)
        {
            // The digit count comes from the culture's currency digits and replaces the passed
            // value. For example, 2 digits with negative set gives "{currency:-11.2}".
            decpoint = FormHelper.MachinCultureInfo.NumberFormat.CurrencyDecimalDigits;
            if (decpoint < 0) { decpoint = 0; }
            if (negative)
            {
                return string.Format("{{currency:-11.{0}}}", decpoint);
            }
            return string.Format("{{currency:11.{0}}}", decpoint);
        }

        public static string GetCurrencyMaskWithMinimumDecPoints(int minDecPoints, bool negative)
        {
            int decpoint = FormHelper.MachinCultureInfo.NumberFormat.CurrencyDecimalDigits;
            // The minimum only raises the culture's digit count. Culture 2 with minimum 4 gives
            // "{currency:11.4}" when negative is false; culture 3 with minimum 2 keeps 3.
            if (decpoint < minDecPoints) { decpoint = minDecPoints; }
            if (negative)
            {
                return string.Format("{{currency:-11.{0}}}", decpoint);
            }
            return string.Format("{{currency:11.{0}}}", decpoint);
        }

        public static string GetCurrencyMaskForCost(bool negative = true)
        {
            // Cost values get two more decimals than the culture's currency. For example, 2
            // becomes 4, giving "{currency:-11.4}" by default; a result of zero or less becomes 1.
            int decpoint = FormHelper.MachinCultureInfo.NumberFormat.CurrencyDecimalDigits + 2;
            if (decpoint <= 0) { decpoint = 1; }
            if (negative)
            {
                return string.Format("{{currency:-11.{0}}}", decpoint);
            }
            return string.Format("{{currency:11.{0}}}", decpoint);
        }

        public static string GetCurrencyMask(CultureInfo ci)
        {
            if (ci == null) { ci = MachinCultureInfo; }
            int decpoint = ci.NumberFormat.CurrencyDecimalDigits;
            // A culture with zero currency digits gets 1, and this overload always allows
            // negatives.
            if (decpoint <= 0) { decpoint = 1; }
            return string.Format("{{currency:-11.{0}}}", decpoint);
        }

        public static string GetDoubleMask(int decpoint, bool negative)
        {
            return GetDoubleMask(0, decpoint, negative);
        }

        public static string GetDoubleMask(int numpoint, int decpoint, bool negative)
        {
            // A width below 1 means the default of 9 integer digits. For example, GetDoubleMask(2,
            // true) passes 0 here and yields "{double:-9.2}".
            if (numpoint < 1) { numpoint = 9; }
            if (decpoint < 0) { decpoint = 0; }

            if (negative)
            {
                return string.Format("{{double:-{0}.{1}}}", numpoint, decpoint);
            }

            return string.Format("{{double:{0}.{1}}}", numpoint, decpoint);
        }

        public static string GetIntegerMask(bool negative)
        {
            return GetIntegerMask(0, negative);
        }
       
        public static string GetIntegerMask(int numpoint, bool negative)
        {
            if (numpoint < 1) { numpoint = 9; }
            if (negative)
            {
                // For example, numpoint 0 becomes 9, and with negative set the result is
                // "-nnnnnnnnn"; numpoint 3 without negative gives "nnn".
                return "-" + string.Empty.PadRight(numpoint, 'n');
            }

            return string.Empty.PadRight(numpoint, 'n');
        }

        public static string GetWindowSetting_GridNumberMask()
        {
            CultureInfo uci = MachinCultureInfo;
            StringBuilder mask = new StringBuilder();
            mask.Append(string.Empty.PadRight(1, '#'));
            // One '#' followed by a '#' for each culture number decimal, so 2 decimals gives
            // "#.##".
            mask.Append("." + string.Empty.PadRight(uci.NumberFormat.NumberDecimalDigits, '#'));
            return mask.ToString();
        }

        public static string GetWindowSetting_GridPercentMask()
        {
            CultureInfo uci = MachinCultureInfo;
            StringBuilder mask = new StringBuilder();
            mask.Append(string.Empty.PadRight(1, '#'));
            mask.Append("." + string.Empty.PadRight(uci.NumberFormat.NumberDecimalDigits, '#'));
            mask.Append("%");
            return mask.ToString();
        }

        public static string GetWindowSetting_NumberMask(bool negative = false)
        {
            CultureInfo uci = MachinCultureInfo;
            StringBuilder mask = new StringBuilder();
            if (negative)
            {
                mask.Append("-");
            }
            mask.Append(string.Empty.PadRight(11, 'n'));
            // Eleven integer places followed by the culture's number decimals; for example, 2
            // decimals with negative set gives "-nnnnnnnnnnn.nn".
            mask.Append("." + string.Empty.PadRight(uci.NumberFormat.NumberDecimalDigits, 'n'));
            return mask.ToString();
        }

        public static string GetWindowSetting_PercentMask()
        {
            CultureInfo uci = MachinCultureInfo;
            StringBuilder mask = new StringBuilder();
            mask.Append(string.Empty.PadRight(8, 'n'));
            mask.Append("." + string.Empty.PadRight(uci.NumberFormat.NumberDecimalDigits, 'n'));
            mask.Append("%");
            return mask.ToString();
        }


        public static string GetWindowSetting_PercentMask(bool negative)
        {
            CultureInfo uci = MachinCultureInfo;
            StringBuilder mask = new StringBuilder();
            if (negative)
            {
                mask.Append("-");
            }
            mask.Append(string.Empty.PadRight(11, 'n'));
            int decPoints = uci.NumberFormat.NumberDecimalDigits;
            // Keeps at least three decimals, so a culture with 2 gives "nnnnnnnnnnn.nnn%". This
            // overload has 11 integer places, while the parameterless one has 8 and no minimum.
            if (decPoints < 3)
            {
                decPoints = 3;
            }
            mask.Append("." + string.Empty.PadRight(decPoints, 'n'));
            mask.Append("%");
            return mask.ToString();
        }

        public static string GetWindowSetting_DisplayCurrencyNumber()
        {
            CultureInfo uci = MachinCultureInfo;
            StringBuilder mask = new StringBuilder();
            mask.Append(string.Empty.PadRight(8, 'n'));
            // Uses currency digits rather than number digits; for example, 2 gives "nnnnnnnn.nn".
            mask.Append("." + string.Empty.PadRight(uci.NumberFormat.CurrencyDecimalDigits, 'n'));
            return mask.ToString();
        }


       
        public static string GetPercentMask(int decpoint)
        {
            return GetPercentMask(2, decpoint, false);
        }

        public static string GetPercentMask(int numpoint, int decpoint, bool negative)
        {
            // Decimals come from the culture's currency digits and replace the argument. When that
            // count is 0, the decimal part is left out. For example, (2, any, false) gives
            // "nn.nn%" with 2 digits and "nn%" with 0.
            decpoint = FormHelper.MachinCultureInfo.NumberFormat.CurrencyDecimalDigits;
            if (numpoint < 1) { numpoint = 9; }
            if (decpoint < 0) { decpoint = 0; }
            StringBuilder sb = new StringBuilder();
            if (negative)
            {
                sb.Append("-");
            }
            sb.Append(string.Empty.PadRight(numpoint, 'n'));

            if (decpoint > 0)
            {
                sb.Append("." + string.Empty.PadRight(decpoint, 'n'));
            }
            sb.Append("%");
            return sb.ToString();
        }

        public static string GetCurrencyFormat(int decpoint)
        {
            decpoint = FormHelper.MachinCultureInfo.NumberFormat.CurrencyDecimalDigits;
            if (decpoint < 0) { decpoint = 0; }
            // Standard .NET currency format built from the culture's digits, which replace the
            // argument; 2 digits gives "c2".
            return string.Format("c{0}", decpoint);
        }


        
        public static string GetCurrrencyFormatForCost()
        {
            // Same rule of two extra decimals as GetCurrencyMaskForCost, so a culture with 2
            // digits gives "c4".
            int decpoint = FormHelper.MachinCultureInfo.NumberFormat.CurrencyDecimalDigits + 2;
            if (decpoint <= 0) { decpoint = 1; }
            return string.Format("c{0}", decpoint);
        }

        public static string GetDoubleFormat(int decpoint)
        {
            // Uses number digits rather than currency digits; for example, 2 gives "f2".
            decpoint = FormHelper.MachinCultureInfo.NumberFormat.NumberDecimalDigits;
            if (decpoint < 0) { decpoint = 0; }
            return string.Format("f{0}", decpoint);
        }

        public static string GetIntegerFormat(bool blankzero)
        {
            if (blankzero)
            {
                // Custom format with sections for positive, negative and zero. The empty negative
                // section makes the first section apply to negatives too, and the zero section "#"
                // renders 0 as an empty string.
                return "#;;#";
            }
            return null;
        }

        public static string GetShortDateFormat()
        {
            return "d";
        }

        public static int NumberOfDigitsAfterDecimal(bool isNumber)
        {
            // set the default
            int lNumber = 2;

            try
            {
                // ClearCachedData refreshes cached culture information. The digits are then read
                // from the culture of a new, never-started Thread object rather than from the
                // current thread.
                System.Threading.Thread.CurrentThread.CurrentCulture.ClearCachedData();
                Thread newTh = new Thread(new ThreadStart(() => { }));
                CultureInfo culture = newTh.CurrentCulture;  // culture.Name should give the current name of culture
                if (culture != null)
                {
                    if (isNumber)
                        lNumber = culture.NumberFormat.NumberDecimalDigits;
                    else
                        lNumber = culture.NumberFormat.CurrencyDecimalDigits;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Any failure falls back to 2 digits, the same value used when no culture is
                // found.
                lNumber = 2;
            }
            return lNumber;
        }



        /// <summary>
        /// Returns the position of a named member within Enum.GetValues, which orders members by
        /// underlying value rather than by declaration. For enum { A = 5, B = 1 }, "A" returns 1.
        /// Members that share a value return the first matching position. Unknown names make
        /// Enum.Parse throw, and a null enumType throws at the IsEnum check.
        /// </summary>
        public static int GetEnumValueIndex(string enumValue, Type enumType)
        {
            if (!enumType.IsEnum)
                throw new ArgumentException("The provided type is not an enum.");

            object enumItem = Enum.Parse(enumType, enumValue);
            Array values = Enum.GetValues(enumType);
            for (int i = 0; i < values.Length; i++)
            {
                if (enumItem.Equals(values.GetValue(i)))
                {
                    return i;
                }
            }
            throw new ArgumentException("Invalid enum value.");
        }
    }
}
