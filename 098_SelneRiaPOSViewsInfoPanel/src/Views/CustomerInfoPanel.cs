/*
 * Default customer panel content titled "Customer"; it implements ICustomerInfoPanelView so
 * LoadContents recognises it and does not add a second one.
 */
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using SelneRia.POS.Core.Shared.Contracts.Extensions;
using SelneRia.POS.Core.Shared.Contracts.InfoPanels;

namespace SelneRia.POS.Views.InfoPanel.Views
{
    public class CustomerInfoPanel : ICustomerInfoPanelView, ICustomInfoPanelContent
    {
        public UIElement InfoPanelContent
        {
            // Builds a new CustomerInfoView, with its own view model, on every read.
            get
            {
                return new CustomerInfoView();
            }
        }

        public string Title
        {
            get
            {
                return "Customer";
            }
        }
    }
}
