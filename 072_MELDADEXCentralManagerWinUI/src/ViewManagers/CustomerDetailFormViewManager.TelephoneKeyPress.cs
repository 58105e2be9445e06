/*
 * Restricts the telephone box to digits, plus and minus signs by handling KeyPress, letting
 * backspace through so the user can still delete characters.
 */
using System;
using System.Windows.Forms;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed partial class CustomerDetailFormViewManager : IViewManager<CustomerDetailForm>, ICustomerDetailViewModel
    {


#region Private Events

        private void txtTelephone_KeyPress(object sender, KeyPressEventArgs e)
        {
            const char KEY_BACK_SPACE = '\b';
            char key = e.KeyChar;
            if (key != KEY_BACK_SPACE)
            {
                // ReSharper disable once RedundantStringFormatCall
                String numericRegex = String.Format("{0}{1}{2}", "[^", "0-9" + "+" + "-", "]");
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(numericRegex);

                // The class matches any character outside 0-9, '+' and '-', so Handled becomes
                // true and the key is dropped; for example 'a' is blocked while '7' is kept.
                e.Handled = regex.IsMatch(key.ToString());
            }
        }

#endregion
    }

}
