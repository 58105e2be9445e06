namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    using SelneRia.POS.Core.Shared.Contracts.Models;

    /// <summary>
    /// Extends InitRHDialogArgument with the IVoucher handed to the voucher balance information
    /// control.
    /// </summary>
    public class InitVoucherBalanceInfoControlArgs : InitRHDialogArgument
    {
        public IVoucher Voucher { get; set; }
    }
}
