/*
 * Lets Ctrl plus a digit press buttons laid out directly inside the attached element. Once the
 * element is loaded, the behavior climbs the visual tree to the nearest RadWindow and listens to
 * that window's PreviewKeyDown. It also collects the element's immediate button children in child
 * order. A Ctrl+digit keystroke runs the command of the button at that index, if the command can
 * execute. Detaching clears the list and unhooks the window handler.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace SelneRia.POS.Core.Shared.Behaviors
{
    public class CustomButtonBehavior : Behavior<FrameworkElement>
    {
        #region Properties

        /// <summary>
        /// Created lazily, so OnDetaching and Execute can use the list even before any search has
        /// run.
        /// </summary>
        private List<ButtonBase> buttons;
        public List<ButtonBase> Buttons
        {
            get
            {
                if (buttons == null)
                {
                    buttons = new List<ButtonBase>();
                }

                return buttons;
            }
        }

        /// <summary>
        /// Nearest RadWindow ancestor. When there is none, no key handler is attached and no
        /// shortcuts fire.
        /// </summary>
        public RadWindow Parent { get; set; }

        #endregion

        #region Methods

        protected override void OnAttached()
        {
            base.OnAttached();

            // FindParent and FindButtons need a built visual tree, which exists only after
            // loading. An element that is not yet loaded therefore defers both searches to its
            // Loaded event.
            if (AssociatedObject.IsLoaded)
            {
                FindParent();
                FindButtons();
            }
            else
            {
                AssociatedObject.Loaded += AssociatedObject_Loaded;
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            AssociatedObject.Loaded -= AssociatedObject_Loaded;
            Buttons.Clear();
            if (Parent != null)
            {
                Parent.PreviewKeyDown -= Parent_PreviewKeyDown;
            }
        }

        private void Parent_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Modifiers must equal Control exactly, so Ctrl+Shift+digit or Ctrl+Alt+digit passes
            // through unhandled.
            if (e.KeyboardDevice.Modifiers == ModifierKeys.Control)
            {
                switch (e.Key)
                {
                    // Top-row and keypad digits map to the same zero-based index, so Ctrl+0 runs
                    // the first button and Ctrl+3 the fourth. Handled is set even when no button
                    // exists at that index.
                    case Key.D0:
                    case Key.NumPad0:
                        {
                            Execute(0);
                            e.Handled = true;
                            break;
                        }
                    case Key.D1:
                    case Key.NumPad1:
                        {
                            Execute(1);
                            e.Handled = true;
                            break;
                        }
                    case Key.D2:
                    case Key.NumPad2:
                        {
                            Execute(2);
                            e.Handled = true;
                            break;
                        }
                    case Key.D3:
                    case Key.NumPad3:
                        {
                            Execute(3);
                            e.Handled = true;
                            break;
                        }
                    case Key.D4:
                    case Key.NumPad4:
                        {
                            Execute(4);
                            e.Handled = true;
                            break;
                        }
                    case Key.D5:
                    case Key.NumPad5:
                        {
                            Execute(5);
                            e.Handled = true;
                            break;
                        }
                    case Key.D6:
                    case Key.NumPad6:
                        {
                            Execute(6);
                            e.Handled = true;
                            break;
                        }
                    case Key.D7:
                    case Key.NumPad7:
                        {
                            Execute(7);
                            e.Handled = true;
                            break;
                        }
                    case Key.D8:
                    case Key.NumPad8:
                        {
                            Execute(8);
                            e.Handled = true;
                            break;
                        }
                    case Key.D9:
                    case Key.NumPad9:
                        {
                            Execute(9);
                            e.Handled = true;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Deferred path from OnAttached, run once the visual tree exists.
        /// </summary>
        void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            FindParent();
            FindButtons();
        }

        private void FindParent()
        {
            if (AssociatedObject != null && AssociatedObject.IsLoaded)
            {
                DependencyObject parent = VisualTreeHelper.GetParent(AssociatedObject);
                // Climbs one visual parent at a time until it reaches a RadWindow or runs out of
                // ancestors.
                while (parent != null && !(parent is RadWindow))
                {
                    parent = VisualTreeHelper.GetParent(parent);
                }

                Parent = parent as RadWindow;
                if (Parent != null)
                {
                    Parent.PreviewKeyDown += Parent_PreviewKeyDown;
                }
            }
        }

        private void FindButtons()
        {
            Buttons.Clear();

            // Only immediate children are inspected, so buttons nested deeper inside panels are
            // not collected. Indices count only the buttons found: children [TextBlock, Button A,
            // ContentPresenter holding Button B] give [A, B], so Ctrl+0 presses A and Ctrl+1
            // presses B.
            int cnt = VisualTreeHelper.GetChildrenCount(AssociatedObject);

            if (cnt > 0)
            {
                for (int i = 0; i < cnt; i++)
                {
                    DependencyObject dependencyObject = VisualTreeHelper.GetChild(AssociatedObject, i);
                    // A ContentPresenter is unwrapped one level, and only its first child is
                    // considered.
                    if (dependencyObject is ContentPresenter && VisualTreeHelper.GetChildrenCount(dependencyObject) > 0)
                    {
                        dependencyObject = VisualTreeHelper.GetChild(dependencyObject, 0);
                    }

                    if (dependencyObject is ButtonBase)
                    {
                        Buttons.Add(dependencyObject as ButtonBase);
                    }
                }

                }
        }

        private void Execute(int i)
        {
            // An index past the end of the list yields null, and the keystroke does nothing. A
            // button with no Command, or whose CanExecute returns false for its CommandParameter,
            // is skipped too.
            var button = Buttons.Count > i ? Buttons[i] : null;
            if (button != null && button.Command != null && button.Command.CanExecute(button.CommandParameter))
            { 
                button.Command.Execute(button.CommandParameter);
            }
        }

        #endregion
    }
}
