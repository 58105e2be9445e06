/*
 * Exposes one settable flag telling whether deferred validation is in progress.
 */
namespace SelneRia.POS.Core.Shared.Helpers.DeferRefresh
{
    public interface IDeferRefresh
    {
        bool IsInDeferValidation { get; set; }
    }
}
