/*
 * Declares ISelectReceiptPrinterView as an IRHControl with no members of its own.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Views
{
    using SelneRia.POS.Core.Shared.BaseClasses;

    public interface ISelectReceiptPrinterView : IRHControl
    {
    }
}
