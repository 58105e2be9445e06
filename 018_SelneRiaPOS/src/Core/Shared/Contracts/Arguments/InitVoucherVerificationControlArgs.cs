namespace SelneRia.POS.Core.Shared.Contracts.Arguments
{
    using SelneRia.POS.Core.Shared.Contracts.Models;

    /// <summary>
    /// Extends InitRHDialogArgument with the voucher ITenderEntry handed to the voucher
    /// verification control.
    /// </summary>
    public class InitVoucherVerificationControlArgs : InitRHDialogArgument
    {
        public ITenderEntry VoucherTenderEntry { get; set; }
    }
}
