using System;
using System.Windows.Forms;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinUI.ViewManagers;

namespace MELDADEX.Central.Manager.WinUI.Forms
{
    /// <summary>
    /// The payment terms dialog the grid shows: when it loads it opens the payment terms card of
    /// the AR module for the context's record (its view manager), then closes.
    /// </summary>
    public class PaymentTermDetailForm : Form
    {
        private PaymentTermsDetailFormViewManager ViewManager { get; } = ServiceFactory.Default.Resolve<PaymentTermsDetailFormViewManager>();
        private readonly DetailContext context;

        public PaymentTermDetailForm(DetailContext context)
        {
            this.context = context;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.ViewManager.SetContext(context).Initialize();
            Close();
        }
    }
}
