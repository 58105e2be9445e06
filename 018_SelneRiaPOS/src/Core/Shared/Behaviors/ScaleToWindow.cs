/*
 * Attached properties that size an element as fractions of its window. Each of the four values is
 * multiplied by the window's actual width or height and written to the element's matching
 * MaxWidth, MaxHeight, MinWidth or MinHeight. Setting any of them registers the element, once it
 * is loaded, in a static map from window to elements. The window's SizeChanged then recomputes all
 * four limits for every registered element. An element leaves the map on Unloaded, and a window
 * leaves it when its last element goes or the window itself unloads.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace SelneRia.POS.Core.Shared.Behaviors
{
    public static class ScaleToWindow
    {
        /// <summary>
        /// Defaults are 1.0 for the maxima and 0.0 for the minima. An element given only some
        /// properties is therefore capped at the full window in the others and has no lower bound.
        /// Example: MaximumWidth 0.5 in a 1200-wide window gives MaxWidth 600.
        /// </summary>
        public static readonly DependencyProperty MaximumWidthProperty = DependencyProperty.RegisterAttached("MaximumWidth", typeof(double), typeof(ScaleToWindow), new PropertyMetadata(1.0d, OnMaximumWidthPropertyChanged));
        public static readonly DependencyProperty MaximumHeightProperty = DependencyProperty.RegisterAttached("MaximumHeight", typeof(double), typeof(ScaleToWindow), new PropertyMetadata(1.0d, OnMaximumHeightPropertyChanged));
        public static readonly DependencyProperty MinimumWidthProperty = DependencyProperty.RegisterAttached("MinimumWidth", typeof(double), typeof(ScaleToWindow), new PropertyMetadata(0.0d, OnMinimumWidthPropertyChanged));
        public static readonly DependencyProperty MinimumHeightProperty = DependencyProperty.RegisterAttached("MinimumHeight", typeof(double), typeof(ScaleToWindow), new PropertyMetadata(0.0d, OnMinimumHeightPropertyChanged));

        /// <summary>
        /// Static and keyed by Window, shared across all windows. Entries are removed only by
        /// Element_Unloaded and Window_Unloaded.
        /// </summary>
        private static Dictionary<Window, List<FrameworkElement>> elements = new Dictionary<Window, List<FrameworkElement>>();

        public static void SetMaximumWidth(UIElement element, double value)
        {
            element.SetValue(MaximumWidthProperty, value);
        }

        public static double GetMaximumWidth(UIElement element)
        {
            return (double)element.GetValue(MaximumWidthProperty);
        }

        public static void SetMaximumHeight(UIElement element, double value)
        {
            element.SetValue(MaximumHeightProperty, value);
        }

        public static double GetMaximumHeight(UIElement element)
        {
            return (double)element.GetValue(MaximumHeightProperty);
        }

        public static void SetMinimumWidth(UIElement element, double value)
        {
            element.SetValue(MinimumWidthProperty, value);
        }

        public static double GetMinimumWidth(UIElement element)
        {
            return (double)element.GetValue(MinimumWidthProperty);
        }

        public static void SetMinimumHeight(UIElement element, double value)
        {
            element.SetValue(MinimumHeightProperty, value);
        }

        public static double GetMinimumHeight(UIElement element)
        {
            return (double)element.GetValue(MinimumHeightProperty);
        }

        private static void OnMaximumWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement element = d as FrameworkElement;

            if (element == null)
            {
                return;
            }

            // Window.GetWindow needs the element in a loaded tree, so an unloaded element waits
            // for its Loaded event before registering.
            if (element.IsLoaded)
            {
                RegisterElement(element);
            }
            else
            {
                element.Loaded += Element_Loaded;
            }
        }

        private static void OnMaximumHeightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement element = d as FrameworkElement;

            if (element == null)
            {
                return;
            }

            // Same path as the width handler. Setting several properties on one unloaded element
            // can subscribe Loaded more than once, but RegisterElement still lists the element
            // only once.
            if (element.IsLoaded)
            {
                RegisterElement(element);
            }
            else
            {
                element.Loaded += Element_Loaded;
            }
        }

        private static void OnMinimumWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement element = d as FrameworkElement;

            if (element == null)
            {
                return;
            }

            if (element.IsLoaded)
            {
                RegisterElement(element);
            }
            else
            {
                element.Loaded += Element_Loaded;
            }
        }

        private static void OnMinimumHeightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement element = d as FrameworkElement;

            if (element == null)
            {
                return;
            }

            if (element.IsLoaded)
            {
                RegisterElement(element);
            }
            else
            {
                element.Loaded += Element_Loaded;
            }
        }

        private static void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Window window = sender as Window;

            // After a window's entry is removed, any further size events for it are ignored here.
            if (window == null || !elements.ContainsKey(window))
            {
                return;
            }

            foreach (FrameworkElement element in elements[window])
            {
                UpdateSize(element, window);
            }
        }

        private static void Element_Loaded(object sender, RoutedEventArgs e)
        {
            RegisterElement(sender as FrameworkElement);
        }

        private static void Element_Unloaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element == null)
            {
                return;
            }
            
            // The element has already left the visual tree here, so its window is found from the
            // registrations rather than from Window.GetWindow.
            Window window = null;
            foreach (KeyValuePair<Window, List<FrameworkElement>> pair in elements)
            {
                if (pair.Value.Contains(element))
                {
                    window = pair.Key;
                    break;
                }
            }

            // Resets the handlers so the element registers again on its next Loaded. Loaded is
            // removed before being added, so this step adds no extra subscription, and Unloaded is
            // removed because RegisterElement adds it back.
            element.Unloaded -= Element_Unloaded;
            element.Loaded -= Element_Loaded;
            element.Loaded += Element_Loaded;

            if (window != null && elements.ContainsKey(window))
            {
                List<FrameworkElement> windowElements = elements[window];
                windowElements.Remove(element);
                // When a window has no elements left, its entry and SizeChanged handler are
                // dropped, so the static map no longer holds the window.
                if (windowElements.Count == 0)
                {
                    elements.Remove(window);
                    window.SizeChanged -= Window_SizeChanged;
                }
            }
        }

        private static void RegisterElement(FrameworkElement element)
        {
            // Elements whose tree has no Window ancestor are never registered and keep whatever
            // size limits they already had.
            Window window = Window.GetWindow(element);

            if (window == null)
            {
                return;
            }

            // The first element for a window subscribes that window's SizeChanged and Unloaded
            // once. Later elements reuse the existing list.
            if (!elements.ContainsKey(window))
            {
                elements.Add(window, new List<FrameworkElement>());
                window.SizeChanged += Window_SizeChanged;
                window.Unloaded += Window_Unloaded;
            }
            // Keeps an element from being listed, or given an Unloaded handler, twice when several
            // properties or repeated Loaded events reach this point.
            if (!elements[window].Contains(element))
            {
                elements[window].Add(element);
                element.Unloaded += Element_Unloaded;
            }

            // Applies the limits at once, so they hold before the first resize.
            UpdateSize(element, window);
        }

        private static void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            Window window = sender as Window;
            if (window == null)
            {
                return;
            }

            // Drops the whole window entry however many elements remain. Their own Unloaded
            // handlers then find no window and only reset their Loaded subscription.
            window.SizeChanged -= Window_SizeChanged;
            if (elements.ContainsKey(window))
            {
                elements.Remove(window);
            }
        }

        private static void UpdateSize(FrameworkElement element, Window window)
        {
            // The window's actual size is scaled by each fraction. With a 1000x800 window and
            // MinimumHeight 0.25, MinHeight becomes 200.
            element.MaxWidth = window.ActualWidth * GetMaximumWidth(element);
            element.MaxHeight = window.ActualHeight * GetMaximumHeight(element);
            element.MinWidth = window.ActualWidth * GetMinimumWidth(element);
            element.MinHeight = window.ActualHeight * GetMinimumHeight(element);
        }
    }
}
