/*
 * Code-behind for the account search control. It only loads its XAML and adds no behaviour of its
 * own.
 */
using ARAddin.Model;
using SelneRia.POS.Core;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Resources;
using System.Windows;
using System.Windows.Controls;

namespace ARAddin.Views
{
    /// <summary>
    /// Interaction logic for FindAccountControl.xaml
    /// </summary>
    public partial class FindAccountControl : UserControl
    {
        public FindAccountControl()
        {
            InitializeComponent();
        }
    }
}
