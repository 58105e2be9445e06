/*
 * Extends IView with what a modal dialog needs: an owning control, a nullable result, and
 * ShowDialog and Close.
 */
using System.Windows.Controls;

namespace SelneRia.CustomExtension.Framework.MVVM
{
    public interface IDialogView : IView
    {
        #region Properties

        ContentControl Owner { get; set; }

        bool? DialogResult { get; set; }

        #endregion Properties

        #region Methods

        void ShowDialog();

        void Close();

        #endregion Methods
    }
}
