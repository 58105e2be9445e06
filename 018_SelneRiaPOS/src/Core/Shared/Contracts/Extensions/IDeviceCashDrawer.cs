/*
 * Extension contract for two cash drawers, each reporting a name, whether it is enabled and
 * whether it is opened; every member is read-only.
 */
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Extensions
{
    [InterfaceMetadata("IDeviceCashDrawer", "IDeviceCashDrawer", "1D1A6F06-B17B-4E36-87B7-1570C77A7F68", true, false, "Extension")]
    public interface IDeviceCashDrawer
    {
        string CashDrawer1Name { get; }

        string CashDrawer2Name { get; }

        bool CashDrawer1IsEnabled { get; }

        bool CashDrawer2IsEnabled { get; }

        bool CashDrawer1IsOpened { get; }

        bool CashDrawer2IsOpened { get; }
    }
}
