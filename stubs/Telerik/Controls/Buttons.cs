// Stand-in for Telerik UI for WPF: the buttons, inputs and lists, each on the matching WPF control.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
    public class RadButton : Button
    {
    }

    public class RadToggleButton : ToggleButton
    {
    }

    public class Label : System.Windows.Controls.Label
    {
    }

    public class RadWatermarkTextBox : TextBox
    {
    }

    public class RadComboBox : ComboBox
    {
    }

    public class RadListBox : DataControl
    {
    }

    /// <summary>A date picker; IsReadOnly keeps the date from being changed.</summary>
    public class RadDateTimePicker : DatePicker
    {
        /// <summary>
        /// IsReadOnly here only turns off hit testing. The mouse cannot reach the picker, but a
        /// picker reached with Tab can still be typed into. In Telerik, IsReadOnly also stops the
        /// user from changing the value with the keyboard.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            nameof(IsReadOnly), typeof(bool), typeof(RadDateTimePicker), new PropertyMetadata(false, (d, e) => ((UIElement)d).IsHitTestVisible = !(bool)e.NewValue));

        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }
    }

    public class RadDatePicker : RadDateTimePicker
    {
    }

    /// <summary>A button that opens its DropDownContent below itself.</summary>
    public class RadDropDownButton : ToggleButton
    {
        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register(
            nameof(DropDownContent), typeof(object), typeof(RadDropDownButton), new PropertyMetadata(null, (d, e) => ((RadDropDownButton)d).popup.Child = e.NewValue as UIElement ?? new ContentPresenter { Content = e.NewValue }));

        private readonly Popup popup;

        public RadDropDownButton()
        {
            popup = new Popup { PlacementTarget = this, Placement = PlacementMode.Bottom, StaysOpen = false };
            popup.SetBinding(Popup.IsOpenProperty, new System.Windows.Data.Binding(nameof(IsChecked)) { Source = this, Mode = System.Windows.Data.BindingMode.TwoWay });
            AddLogicalChild(popup);
        }

        public object DropDownContent
        {
            get => GetValue(DropDownContentProperty);
            set => SetValue(DropDownContentProperty, value);
        }

        public bool IsOpen
        {
            get => IsChecked == true;
            set => IsChecked = value;
        }

        protected override System.Collections.IEnumerator LogicalChildren =>
            (Content == null ? new object[] { popup } : new[] { popup, Content }).GetEnumerator();
    }
}
