/*
 * Pairs a plain control for the account properties view with ReadOnlyPanel, an attached property
 * that turns off editing for a whole subtree of elements. The property is registered as
 * inheriting, so a value set on a container flows down to its descendants. The change callback
 * then applies that value to each element type it recognises.
 */
using ARAddin.ViewModels;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Services;
using System.Windows;
using System.Windows.Controls;

namespace ARAddin.Views
{
   
    public partial class AccountPropertiesControl : BaseRHControl
    {        
        private ServiceProvider serviceProvider = ServiceProvider.Instance;        
                
        public AccountPropertiesControl()
        {
            InitializeComponent();
        }
    }

    public class ReadOnlyPanel
    {
        public static bool GetIsReadOnly(DependencyObject o)
        {
            return (bool)o.GetValue(IsReadOnlyProperty);
        }

        public static void SetIsReadOnly(DependencyObject o, bool value)
        {
            o.SetValue(IsReadOnlyProperty, value);
        }

        /// <summary>
        /// The default is false, so controls stay editable. The Inherits option lets one setting on
        /// a panel reach nested controls.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty =
             DependencyProperty.RegisterAttached("IsReadOnly", typeof(bool), typeof(ReadOnlyPanel), new
                 FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits, ReadOnlyPropertyChanged));

        /// <summary>
        /// TextBox, ComboBox, the Telerik date picker and RadComboBox are made read-only. A Button
        /// is disabled instead, since it has no read-only state. Any other element ignores the
        /// value.
        /// </summary>
        private static void ReadOnlyPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            if (o is TextBox)
            {
                ((TextBox)o).IsReadOnly = (bool)e.NewValue;
            }

            if (o is ComboBox)
            {
                ((ComboBox)o).IsReadOnly = (bool)e.NewValue;
            }

            if (o is Telerik.Windows.Controls.RadDatePicker)
            {
                ((Telerik.Windows.Controls.RadDateTimePicker)(((Telerik.Windows.Controls.RadDatePicker)o))).IsReadOnly = (bool)e.NewValue;
            }

            if (o is Telerik.Windows.Controls.RadComboBox)
            {
                ((Telerik.Windows.Controls.RadComboBox)o).IsReadOnly = (bool)e.NewValue;
            }

            if (o is Button)
            {
                ((Button)o).IsEnabled = !(bool)e.NewValue;
            }
        }
    }
}
