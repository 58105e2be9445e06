/*
 * Builds the add-alias dialog in code and connects its two buttons. The label, text box and
 * buttons are created in Initialize and laid out at fixed positions. SetParentView must supply the
 * parent view before OK is clicked. OK hands the typed alias to the parent, which decides whether
 * it is added, and Cancel closes the dialog.
 */
using System;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed class NewAliasFormViewManager : IViewManager<NewAliasForm>
    {
        /// <summary>
        /// The parent view must also implement the aliases tab view model, because the OK handler
        /// casts it to that interface.
        /// </summary>
        private IStandardItemDetailViewModel _parentView;
        private NewAliasForm _form;
        private UltraLabel _ultraLabel1;
        private UltraTextEditor _txtAlias;
        private UltraButton _btnCancel;
        private UltraButton _btnOk;

        /// <summary>
        /// Returns this so the call can be chained after the view manager is created.
        /// </summary>
        public NewAliasFormViewManager SetParentView(IStandardItemDetailViewModel parentView)
        {
            _parentView = parentView;
            return this;
        }

        private async void OnNewAliasOkClick(object sender, EventArgs e)
        {
            // The entered text is passed as it is, and the parent view decides whether it is
            // accepted.
            var added = await ((IAliasesTabStandardItemDetailViewModel)_parentView).TryAddNewAliasAsync(_txtAlias.Text);

            // When the alias is rejected the dialog stays open with the text in place, so the user
            // can change it and try again.
            if (added)
            {
                _form.Close();
            }
        }

        /// <summary>
        /// Cancel also carries DialogResult.Cancel, and this handler closes the form explicitly as
        /// well.
        /// </summary>
        private void OnNewAliasCancelClick(object sender, EventArgs e)
        {
            _form.Close();
        }
        
        public void Initialize(NewAliasForm form, IContainer container)
        {
            _form = form;
            _ultraLabel1 = new UltraLabel();
            _txtAlias = new UltraTextEditor();
            _btnCancel = new UltraButton();
            _btnOk = new UltraButton();
            ((ISupportInitialize)(_txtAlias)).BeginInit();
            form.SuspendLayout();
            // 
            // ultraLabel1
            // 
            _ultraLabel1.Location = new Point(10, 6);
            _ultraLabel1.Name = "ultraLabel1";
            _ultraLabel1.Size = new Size(321, 18);
            _ultraLabel1.TabIndex = 0;
            _ultraLabel1.Text = AppResource.LBL_ALIAS;
            // 
            // txtAlias
            // 
            _txtAlias.Location = new Point(10, 23);
            _txtAlias.Name = "txtAlias";
            _txtAlias.Size = new Size(345, 21);
            // An alias is limited to 25 characters at input time.
            _txtAlias.MaxLength = 25;
            _txtAlias.TabIndex = 0;
            // 
            // btnCancel
            // 
            _btnCancel.DialogResult = DialogResult.Cancel;
            _btnCancel.Location = new Point(274, 52);
            _btnCancel.Name = "btnCancel";
            _btnCancel.Size = new Size(81, 27);
            _btnCancel.TabIndex = 2;
            _btnCancel.Text = AppResource.CMD_CANCEL;
            _btnCancel.Click += OnNewAliasCancelClick;
            // 
            // btnOk
            // 
            _btnOk.Location = new Point(187, 52);
            _btnOk.Name = "btnOk";
            _btnOk.Size = new Size(81, 27);
            _btnOk.TabIndex = 1;
            _btnOk.Text = AppResource.CMD_OK;
            _btnOk.Click += OnNewAliasOkClick;
            // 
            // frmAlias
            // 
            form.AcceptButton = _btnOk;
            form.AutoScaleDimensions = new SizeF(6F, 13F);
            form.AutoScaleMode = AutoScaleMode.Font;
            form.BackColor = SystemColors.Control;
            form.CancelButton = _btnCancel;
            form.ClientSize = new Size(365, 83);
            form.Controls.Add(_btnOk);
            form.Controls.Add(_btnCancel);
            form.Controls.Add(_txtAlias);
            form.Controls.Add(_ultraLabel1);
            form.FormBorderStyle = FormBorderStyle.FixedSingle;
            form.Icon = Resources.NewAliasIcon;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.Name = "frmAlias";
            form.StartPosition = FormStartPosition.CenterScreen;
            // The title joins the add command text and the alias label with a space.
            form.Text = AppResource.MNU_REC_ADD + " " + AppResource.LBL_ALIAS;
            ((ISupportInitialize)(_txtAlias)).EndInit();
            form.ResumeLayout(false);
            form.PerformLayout();
        }
    }
}
