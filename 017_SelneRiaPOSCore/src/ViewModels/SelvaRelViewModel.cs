using SelneRia.POS.Core.Shared.BaseClasses;

namespace SelneRia.POS.Core.ViewModels
{
    /// <summary>
    ///     View Model of SelvaRel control and dialog
    /// </summary>
    public class SelvaRelViewModel : RHLookupDialogViewModelBase
    {
        /// <summary>
        ///     Closes the dialog
        /// </summary>
        public void Close()
        {
            // Closes through the base class overload with the result true.
            this.Close(true);
        }
    }
}
