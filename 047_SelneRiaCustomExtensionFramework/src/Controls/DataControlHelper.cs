/*
 * Adds an attached BindableSelectedItems property to Telerik DataControls so that a view model can
 * bind to the control's SelectedItems. When the property changes, and again every time the control
 * loads, the attached value is replaced with the control's own SelectedItems instance. The binding
 * then pushes that instance back to the source, so the view model and the control end up holding
 * the same collection object.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Data;
using Telerik.Windows.Controls;

namespace SelneRia.CustomExtension.Framework.Controls
{
    /// <summary>
    /// Helper class to demonstrate bindable selection in RadDataControl-derived controls.
    /// <para></para>
    /// Usage: <c>&lt;telerik:RadTreeView ItemsSource="{Binding Data}" local:DataControlHelper.BindableSelectedItems="{Binding SelectedItems}" /&gt;</c>
    /// </summary>
    public class DataControlHelper
    {
        public static void SetBindableSelectedItems(DataControl control, ObservableCollection<object> value)
        {
            control.SetValue(BindableSelectedItemsProperty, value);
        }

        public static ObservableCollection<object> GetBindableSelectedItems(DataControl control)
        {
            return control.GetValue(BindableSelectedItemsProperty) as ObservableCollection<object>;
        }

        public static readonly DependencyProperty BindableSelectedItemsProperty = DependencyProperty.RegisterAttached("BindableSelectedItems",
            typeof(ObservableCollection<object>), typeof(DataControlHelper),
            new FrameworkPropertyMetadata(new ObservableCollection<object>(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnBindableSelectedItemsPropertyChanged));

        private static void OnBindableSelectedItemsPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var control = sender as DataControl;

            // A control that is already loaded is synced at once. The Loaded handler covers
            // controls that are not in the tree yet, as well as later reloads.
            if (control.IsLoaded)
            {
                ApplyBindingDataControl(control);
            }

            control.Loaded += Control_Loaded;
        }

        private static void Control_Loaded(object sender, RoutedEventArgs e)
        {
            ApplyBindingDataControl(sender as DataControl);
        }

        private static void ApplyBindingDataControl(DataControl control)
        {
            // Setting the property here runs the change callback again. Because the value is then
            // already this same instance, no further change is raised, so the cycle stops.
            // UpdateSource then writes the control's collection into the bound view-model
            // property.
            control.SetValue(BindableSelectedItemsProperty, (ObservableCollection<object>)control.SelectedItems);
            var expressions = control.GetBindingExpression(DataControlHelper.BindableSelectedItemsProperty);
            expressions?.UpdateSource();
        }
    }
}
