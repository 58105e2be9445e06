/*
 * Declares IEnterItemPriceControl as a bare IRHControl, tagged with InterfaceMetadata under the
 * View category with its own identifier.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Views
{
    using MetaData;
    using SelneRia.POS.Core.Shared.BaseClasses;

    [InterfaceMetadata("IEnterItemPriceControl", "IEnterItemPriceControl", "994CAFAA-425A-4ECF-BB26-1A0BF66693EA", true, false, "View")]
    public interface IEnterItemPriceControl : IRHControl
    {
    }
}
