namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    using System.Collections.ObjectModel;
    using SelneRia.POS.Core.Shared.Contracts.Models;

    /// <summary>
    /// Extends InitRHDialogArgument with an observable collection of IBaseItem vouchers for the
    /// voucher selection control.
    /// </summary>
    public class InitSelectVoucherItemControlArgs : InitRHDialogArgument
    {
        public ObservableCollection<IBaseItem> Vouchers { get; set; }
    }
}
