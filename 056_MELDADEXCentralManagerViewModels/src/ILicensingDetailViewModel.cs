/*
 * Declares the licensing detail contract: a read-write list of RRAppKeyModel products, a set-only
 * terminals-button flag, a read-write RenewActiveCaptionChange string, and RefreshToolBarButtons.
 */
using System.Collections.Generic;
using MELDADEX.ProdLicense.Rules;

namespace MELDADEX.Central.Manager.ViewModels
{
    public interface ILicensingDetailViewModel
    {
        List<RRAppKeyModel> ProductDetailsList { get; set; }
        bool TerminalsButtonEnabled { set; }
        string RenewActiveCaptionChange { get; set; }
        void RefreshToolBarButtons();
    }
}
