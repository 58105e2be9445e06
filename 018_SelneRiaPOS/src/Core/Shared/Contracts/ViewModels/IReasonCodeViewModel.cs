/*
 * Bindable contract for picking a reason code: the IReasonCode list for one ReasonCodeType, the
 * current selection, a required flag, and DialogResult to carry the outcome back.
 */
namespace SelneRia.POS.Core.Shared.Contracts.ViewModels
{
    #region Using Directives

    using MetaData;

    using Models;

    using System.Collections.ObjectModel;
    using System.Windows.Input;

    using Enumerations;

    #endregion

    [InterfaceMetadata("IReasonCodeViewModel", "IReasonCodeViewModel", "DACEC80A-1B39-434A-981B-47530B8CA709", true, false, "ViewModel")]
    public interface IReasonCodeViewModel
    {
        #region Public Properties

        ReasonCodeType ReasonCodeType { get; set; }
        ObservableCollection<IReasonCode> ReasonCodes { get; set; }
        IReasonCode SelectedReasonCode { get; set; }
        bool IsRequiredReasonCode { get; set; }

        #endregion

        #region Dialog Results

        bool DialogResult { get; set; }

        #endregion

        #region Public Command Properties

        /// <summary>
        /// Both commands are get-only, so a view binds to fixed instances rather than replaceable
        /// ones.
        /// </summary>
        ICommand SelectReasonCodeCommand { get; }
        ICommand CancelReasonCodeCommand { get; }
        #endregion
    }
}
