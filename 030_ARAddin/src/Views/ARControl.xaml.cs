/*
 * Code-behind for the main receivables control. It only loads its XAML, and other views use its
 * named elements, such as the payment-profile combo and the amount box, directly.
 */
using ARAddin.Model;
using ARAddin.ViewModels;
using SelneRia.POS.Core;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Contracts.Services;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Resources;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace ARAddin.Views
{
    /// <summary>
    /// Interaction logic for ARControl.xaml
    /// </summary>
    public partial class ARControl : UserControl
    {
        public ARControl()
        {
            InitializeComponent();
        }
    }
}
