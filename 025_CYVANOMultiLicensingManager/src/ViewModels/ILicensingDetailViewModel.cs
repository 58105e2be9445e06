/*
 * Describes the license detail view. It holds the product rows, a product number, a customer
 * number, a token and the available seats count, and it can refresh the toolbar buttons.
 */
using CYVANO.MultiLicensingManager.Models.License;

using System.Collections.Generic;

namespace CYVANO.MultiLicensingManager.ViewModels
{
    public interface ILicensingDetailViewModel
    {
        List<RRAppKeyModel> ProductDetailsList { get; set; }
        /// <summary>
        /// Set-only: callers can enable or disable the terminals button but cannot read it back.
        /// </summary>
        bool TerminalsButtonEnabled { set; }
        string RenewActiveCaptionChange { get; set; }

        void RefreshToolBarButtons();

        int ProductNumber { get; set; }
        int CustomerNumber { get; set; }
        string Token { get; set; }

        int Availableseats { get; set; }
    }
}
