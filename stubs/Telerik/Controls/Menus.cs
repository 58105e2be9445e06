// Stand-in for Telerik UI for WPF: RadContextMenu and RadMenuItem, built on the WPF ContextMenu and MenuItem.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    public class RadRoutedEventArgs : RoutedEventArgs
    {
        public RadRoutedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }
    }

    public class RadMenuItem : MenuItem
    {
        public static readonly DependencyProperty DropDownHeightProperty = DependencyProperty.Register(
            nameof(DropDownHeight), typeof(double), typeof(RadMenuItem), new PropertyMetadata(double.NaN, (d, e) => ((RadMenuItem)d).ApplyDropDownHeight()));

        /// <summary>The greatest height of the submenu; NaN leaves it free.</summary>
        public double DropDownHeight
        {
            get => (double)GetValue(DropDownHeightProperty);
            set => SetValue(DropDownHeightProperty, value);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ApplyDropDownHeight();
        }

        private void ApplyDropDownHeight()
        {
            if (GetTemplateChild("PART_Popup") is System.Windows.Controls.Primitives.Popup popup && popup.Child is FrameworkElement child)
            {
                child.MaxHeight = double.IsNaN(DropDownHeight) ? double.PositiveInfinity : DropDownHeight;
            }
        }

        /// <summary>
        /// This is a plain CLR event raised from OnClick, so it does not route, and a handler on a
        /// parent item or on the menu never receives it. In Telerik, RadMenuItem's Click is a
        /// routed event that bubbles up to parent items and the menu.
        /// </summary>
        public new event EventHandler<RadRoutedEventArgs> Click;

        protected override void OnClick()
        {
            base.OnClick();
            Click?.Invoke(this, new RadRoutedEventArgs(MenuItem.ClickEvent, this));
        }
    }

    /// <summary>A context menu that remembers the element it was opened over.</summary>
    public class RadContextMenu : ContextMenu
    {
        /// <summary>Attached: the RadContextMenu of an element.</summary>
        public static readonly DependencyProperty ContextMenuProperty = DependencyProperty.RegisterAttached(
            "ContextMenu", typeof(RadContextMenu), typeof(RadContextMenu), new PropertyMetadata(null, OnContextMenuChanged));

        private DependencyObject clickedElement;

        public static RadContextMenu GetContextMenu(DependencyObject element)
        {
            return (RadContextMenu)element.GetValue(ContextMenuProperty);
        }

        public static void SetContextMenu(DependencyObject element, RadContextMenu value)
        {
            element.SetValue(ContextMenuProperty, value);
        }

        /// <summary>The nearest element of type T at or above the place the menu was opened, or null.</summary>
        public T GetClickedElement<T>() where T : DependencyObject
        {
            return clickedElement as T ?? clickedElement.ParentOfType<T>();
        }

        private static void OnContextMenuChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FrameworkElement element)
            {
                element.ContextMenu = (ContextMenu)e.NewValue;
                element.PreviewMouseRightButtonDown -= OnTargetRightButtonDown;
                element.PreviewMouseRightButtonDown += OnTargetRightButtonDown;
            }
        }

        private static void OnTargetRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (GetContextMenu((DependencyObject)sender) is RadContextMenu menu)
            {
                menu.clickedElement = e.OriginalSource as DependencyObject;
            }
        }
    }
}
