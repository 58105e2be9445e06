/*
 * A control that receives an item lookup code when it is constructed. If no DataContext has been
 * set yet, it binds a new HqAvailabilityViewModel built for that code.
 */
using MELDADEX.Central.POS.Extension.Transaction.ViewModels;
using System.Windows;
using SelneRia.POS.Core.Shared.BaseClasses;
using Telerik.Windows.Controls;

namespace MELDADEX.Central.POS.Extension.Transaction.Views
{
    public partial class HqAvalaibilityControl : BaseRHControl
    {
        public HqAvalaibilityControl(string itemLookupCode)
        {
            InitializeComponent();
            Init(itemLookupCode);
        }

        private void Init(string itemLookupCode)
        {
            var code = itemLookupCode;

            if (DataContext == null)
                DataContext = new HqAvailabilityViewModel(code);
        }
    }
}
