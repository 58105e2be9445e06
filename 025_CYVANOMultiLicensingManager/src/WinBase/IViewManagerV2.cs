/*
 * Sets up a manager from a data source kind and a subtype string.
 */
using MELDADEX.Central.Manager.ViewModels;
using CYVANO.MultiLicensingManager.ViewModels;

namespace CYVANO.MultiLicensingManager.WinBase
{
    public interface IViewManagerV2
    {
        void Initialize(DataSourceKind dsk, string datasourceKindSubType);
    }
}
