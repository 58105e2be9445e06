/*
 * Code-behind for the indirect account transaction control. Unlike most views here, it derives
 * from BaseRHControl rather than UserControl, and it only loads its XAML.
 */
using ARAddin.Model;
using SelneRia.POS.Core;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Resources;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace ARAddin.Views
{
    /// <summary>
    /// Interaction logic for IndirectAccountTranansactionControl.xaml
    /// </summary>
    public partial class IndirectAccountTranansactionControl : BaseRHControl
    {
        public IndirectAccountTranansactionControl()
        {
            InitializeComponent();
        }
    }
}
