/*
 * A model that tracks edits through HasChanged and reports validation errors through
 * IDataErrorInfo and HasError.
 */
using System.ComponentModel;

namespace SelneRia.POS.Core.Shared.BaseClasses
{
    public interface IValidationModel : IModel, INotifyPropertyChanged, IDataErrorInfo
    {
        bool HasChanged { get; set; }

        bool HasError();

        void ClearErrorStatus();
    }
}
