/*
 * Declares IItemLookupControl as a bare IRHControl, tagged with InterfaceMetadata under the View
 * category.
 */
namespace SelneRia.POS.Core.Shared.Contracts.Views
{
    using MetaData;
    using SelneRia.POS.Core.Shared.BaseClasses;

    [InterfaceMetadata("IItemLookupControl", "IItemLookupControl", "09111329-36AA-4B85-9B5D-CB4C9CE2E464", true, false, "View")]
    public interface IItemLookupControl : IRHControl
    {
    }
}
