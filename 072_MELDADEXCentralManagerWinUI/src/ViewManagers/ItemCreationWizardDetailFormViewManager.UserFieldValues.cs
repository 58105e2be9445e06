/*
 * Exposes the wizard's user-field controls (five text, five numeric, five checkbox and five combo
 * editors) to the view model as string arrays, one slot per field. Each getter rebuilds its array
 * from the controls' current state on every read. The write-only setter passes an incoming list of
 * user fields to ManageUserFields.
 */
using Infragistics.Win.UltraWinEditors;
using MELDADEX.APP.Common;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;
using MELDADEX.RMSPOP.Forms;
using System;
using System.Collections.Generic;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed partial class ItemCreationWizardDetailFormViewManager : IViewManager<ItemCreationWizardDetailForm>, IItemCreationWizardDetailViewModel
    {
        #region View Managed Controls

        /// <summary>
        /// Index 0 to 4 maps to txtUserField1 to txtUserField5, and later edits need a fresh read.
        /// </summary>
        string[] ItemTabICWDetailViewModel.txtUserField => new string[]
        {
            txtUserField1.Text,
            txtUserField2.Text,
            txtUserField3.Text,
            txtUserField4.Text,
            txtUserField5.Text
        };

        /// <summary>
        /// Convert.ToString turns a null Value into an empty string, so an unset numeric editor
        /// gives "" instead of throwing.
        /// </summary>
        string[] ItemTabICWDetailViewModel.numUserField => new string[]
        {
            Convert.ToString(numUserField1.Value),
            Convert.ToString(numUserField2.Value),
            Convert.ToString(numUserField3.Value),
            Convert.ToString(numUserField4.Value),
            Convert.ToString(numUserField5.Value)
        };

        /// <summary>
        /// For example, only box 2 checked gives {"0","1","0","0","0"}.
        /// </summary>
        string[] ItemTabICWDetailViewModel.chkUserField => new string[]
        {
            chkUserField1.Checked ? "1" : "0",
            chkUserField2.Checked ? "1" : "0",
            chkUserField3.Checked ? "1" : "0",
            chkUserField4.Checked ? "1" : "0",
            chkUserField5.Checked ? "1" : "0"
        };

        /// <summary>
        /// Takes the combo's displayed Text, not a selected item's value.
        /// </summary>
        string[] ItemTabICWDetailViewModel.lstUserField => new string[]
        {
            Convert.ToString(cmbUserField1.Text),
            Convert.ToString(cmbUserField2.Text),
            Convert.ToString(cmbUserField3.Text),
            Convert.ToString(cmbUserField4.Text),
            Convert.ToString(cmbUserField5.Text)
        };

        /// <summary>
        /// Has no getter, so assigned fields cannot be read back here.
        /// </summary>
        List<borUserField> ItemTabICWDetailViewModel.SetUserFields { set { ManageUserFields(value); } }
        #endregion View Managed Controls
    }
}
