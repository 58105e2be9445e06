/*
 * Register settings profile. ID, Code, Description and the Profile string are settable, while the
 * remaining settings are get-only, so the implementing class derives them. These include idle
 * log-off timeout, return row limit, feature toggles, decimal points, image display and the WAM
 * scale details.
 */
using System.ComponentModel;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    public interface POSProfile : IModel, INotifyPropertyChanged
    {
        int ID { get; set; }
        string Code { get; set; }
        string Description { get; set; }
        string Profile { get; set; }

        #region member description comments

        int IdleLogOffTimeout { get; }
        int MaxReturnRows { get; }
        bool IsDetailRowEnabled { get; }
        bool IsARInfoSeparateTab { get; }
        bool IsPaymentEnabled { get; }
        bool IsWebBrowserEnabled { get; }
        string DefaultWebPage { get; }
        bool IsWAMEnabled { get; }
        int DecimalPoints { get; }
        bool ShowItemImages { get; }
        WAMRegion WAM_Region { get; }
        string WAM_ScaleManufactureName { get; }
        string WAM_ScaleSerialNumber { get; }
        string WAM_ScaleManufactureYear { get; }
        bool IsSequentialPaymentEnabled { get; }

        #endregion
    }
}
