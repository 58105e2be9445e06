/*
 * Code-behind for the links control. The constructor only loads its XAML, with no handlers or
 * state of its own.
 */
using ARAddin.Model;
using SelneRia.POS.Core;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Services;
using SelneRia.POS.Resources;
using System.Windows;
using System.Windows.Controls;

namespace ARAddin.Views
{
    /// <summary>
    /// Interaction logic for LinksControl.xaml
    /// </summary>
    public partial class LinksControl : UserControl
    {
        public LinksControl()
        {
            InitializeComponent();
        }
    }
}
