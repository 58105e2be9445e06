// Stand-in for Gma.System.MouseKeyHook: the application-level mouse and keyboard events. Instead of a
// Windows hook it listens to the WPF input of this application (InputManager), and hands on mouse
// presses, wheel turns and typed characters as the WinForms event arguments the library uses.
using System;
using System.Windows.Forms;
using System.Windows.Input;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;
using MouseEventHandler = System.Windows.Forms.MouseEventHandler;
using WpfMouseButton = System.Windows.Input.MouseButton;

namespace Gma.System.MouseKeyHook
{
    public class MouseEventExtArgs : MouseEventArgs
    {
        public MouseEventExtArgs(MouseButtons buttons, int clicks, int x, int y, int delta)
            : base(buttons, clicks, x, y, delta)
        {
        }
    }

    public interface IKeyboardMouseEvents : IDisposable
    {
        event KeyPressEventHandler KeyPress;

        event EventHandler<MouseEventExtArgs> MouseDownExt;

        event MouseEventHandler MouseWheel;
    }

    public static class Hook
    {
        /// <summary>
        /// Events for the input this application receives; call it on the UI thread.
        /// </summary>
        public static IKeyboardMouseEvents AppEvents()
        {
            return new AppEventFacade(InputManager.Current);
        }

        private sealed class AppEventFacade : IKeyboardMouseEvents
        {
            private readonly InputManager inputManager;

            public AppEventFacade(InputManager inputManager)
            {
                this.inputManager = inputManager;
                inputManager.PostProcessInput += OnPostProcessInput;
            }

            public event KeyPressEventHandler KeyPress;

            public event EventHandler<MouseEventExtArgs> MouseDownExt;

            public event MouseEventHandler MouseWheel;

            public void Dispose()
            {
                inputManager.PostProcessInput -= OnPostProcessInput;
            }

            private void OnPostProcessInput(object sender, ProcessInputEventArgs e)
            {
                InputEventArgs input = e.StagingItem.Input;
                if (input is MouseWheelEventArgs wheel && input.RoutedEvent == Mouse.MouseWheelEvent)
                {
                    global::System.Windows.Point at = wheel.GetPosition(null);
                    // WPF gives this position relative to the window's root element in
                    // device-independent units, whereas the library reports the mouse position in
                    // screen pixels.
                    MouseWheel?.Invoke(this, new MouseEventArgs(MouseButtons.None, 0, (int)at.X, (int)at.Y, wheel.Delta));
                }
                else if (input is MouseButtonEventArgs button && input.RoutedEvent == Mouse.MouseDownEvent)
                {
                    global::System.Windows.Point at = button.GetPosition(null);
                    // These arguments carry only the WinForms fields; the library's
                    // MouseEventExtArgs also has a Handled flag that can suppress the press, and a
                    // timestamp, and neither exists here.
                    MouseDownExt?.Invoke(this, new MouseEventExtArgs(ToMouseButtons(button.ChangedButton), button.ClickCount, (int)at.X, (int)at.Y, 0));
                }
                else if (input is TextCompositionEventArgs text && input.RoutedEvent == TextCompositionManager.TextInputEvent)
                {
                    foreach (char c in text.Text)
                        KeyPress?.Invoke(this, new KeyPressEventArgs(c));
                }
            }

            private static MouseButtons ToMouseButtons(WpfMouseButton button)
            {
                switch (button)
                {
                    case WpfMouseButton.Left: return MouseButtons.Left;
                    case WpfMouseButton.Right: return MouseButtons.Right;
                    case WpfMouseButton.Middle: return MouseButtons.Middle;
                    case WpfMouseButton.XButton1: return MouseButtons.XButton1;
                    default: return MouseButtons.XButton2;
                }
            }
        }
    }
}
