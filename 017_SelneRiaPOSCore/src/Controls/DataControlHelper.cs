/*
 * Attached property that mirrors a Telerik DataControl's own SelectedItems collection into a
 * two-way binding, so a bound source receives the live selection. Setting the property subscribes
 * the control to Loaded and to ItemsSource changes. On each of those, and at once if the control
 * is already loaded, ApplyBindingDataControl stores SelectedItems in the property and pushes it to
 * the source. Unloaded drops the ItemsSource listener and clears the binding. Each subscription is
 * removed before it is added, so repeated triggers leave one handler.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using Telerik.Windows.Controls;

namespace SelneRia.POS.Core.Controls
{
    public class DataControlHelper
    {
        /// <summary>
        /// Two-way by default so that the value written by ApplyBindingDataControl can flow back to
        /// the bound source.
        /// </summary>
        public static readonly DependencyProperty BindableSelectedItemsProperty =
            DependencyProperty.RegisterAttached("BindableSelectedItems",
                typeof(ObservableCollection<object>),
                typeof(DataControlHelper),
                new FrameworkPropertyMetadata(new ObservableCollection<object>(),
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    OnBindableSelectedItemsPropertyChanged));

        public static void SetBindableSelectedItems(DataControl control, ObservableCollection<object> value)
        {
            control.SetValue(BindableSelectedItemsProperty, value);
        }

        public static ObservableCollection<object> GetBindableSelectedItems(DataControl control)
        {
            return control.GetValue(BindableSelectedItemsProperty) as ObservableCollection<object>;
        }

        /// <summary>
        /// When ApplyBindingDataControl writes SelectedItems here, this callback runs once more.
        /// The nested write then stores the same reference, which raises no further change, so the
        /// recursion stops after one level.
        /// </summary>
        private static void OnBindableSelectedItemsPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            DataControl control = sender as DataControl;
            if (control.IsLoaded)
            {
                ApplyBindingDataControl(control);
            }

            control.Loaded -= new RoutedEventHandler(Control_Loaded);
            control.Loaded += new RoutedEventHandler(Control_Loaded);
            DependencyPropertyDescriptor.FromProperty(DataControl.ItemsSourceProperty, typeof(DataControl)).RemoveValueChanged(control, new EventHandler(OnItemSourceChanged));
            DependencyPropertyDescriptor.FromProperty(DataControl.ItemsSourceProperty, typeof(DataControl)).AddValueChanged(control, new EventHandler(OnItemSourceChanged));
        }

        private static void OnItemSourceChanged(object sender, EventArgs e)
        {
            DataControl control = sender as DataControl;
            if (control.IsLoaded)
            {
                ApplyBindingDataControl(control);
            }
        }

        private static void Control_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as DataControl).Unloaded -= new RoutedEventHandler(Control_Unloaded);
            (sender as DataControl).Unloaded += new RoutedEventHandler(Control_Unloaded);
            // Unloaded removes this listener, so it is attached again on every load.
            DependencyPropertyDescriptor.FromProperty(DataControl.ItemsSourceProperty, typeof(DataControl)).RemoveValueChanged(sender, new EventHandler(OnItemSourceChanged));
            DependencyPropertyDescriptor.FromProperty(DataControl.ItemsSourceProperty, typeof(DataControl)).AddValueChanged(sender, new EventHandler(OnItemSourceChanged));
            ApplyBindingDataControl(sender as DataControl);
        }

        private static void Control_Unloaded(object sender, RoutedEventArgs e)
        {
            DependencyPropertyDescriptor.FromProperty(DataControl.ItemsSourceProperty, typeof(DataControl)).RemoveValueChanged(sender, new EventHandler(OnItemSourceChanged));
            ClearBindingDataControl(sender as DataControl);
        }

        private static void ApplyBindingDataControl(DataControl control)
        {
            control.SetValue(BindableSelectedItemsProperty, control.SelectedItems);

            // When there is no binding expression, as after Unloaded has cleared the binding, only
            // the local value is set.
            BindingExpression be = (BindingExpression)control.GetBindingExpression(BindableSelectedItemsProperty);
            if (be != null)
            {
                be.UpdateSource();
            }
        }

        private static void ClearBindingDataControl(DataControl control)
        {
            BindingOperations.ClearBinding(control, BindableSelectedItemsProperty);
        }
    }
}
