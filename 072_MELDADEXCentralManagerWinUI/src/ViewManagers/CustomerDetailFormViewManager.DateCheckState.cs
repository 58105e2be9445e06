/*
 * Ties a date editor to its check-state button: unchecking clears the date and makes the editor
 * read-only, while checking makes it editable again and fills in the current local time.
 */
using Infragistics.Win.UltraWinEditors;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;
using System;
using System.Windows.Forms;
using MELDADEX.APP.Common;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed partial class CustomerDetailFormViewManager : IViewManager<CustomerDetailForm>, ICustomerDetailViewModel
    {
        private static void OnDateControlAfterCheckStateChanged(EditorButtonEventArgs e, UltraDateTimeEditor date)
        {                            
            var button = e.Button as StateEditorButton;
            // Any other kind of button returns early and leaves the editor unchanged.
            if (button == null) { return; }                                                            
            if (!button.Checked) 
            {
                // A null value leaves the editor with no date while it stays unchecked.
                date.Value = null;
                date.ReadOnly = true;
                return;
            }      
            date.ReadOnly = false;
            date.Value = DateTime.Now;
        }
    }
}
