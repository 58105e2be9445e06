/*
 * Window base that reports Win32 sizing messages as .NET events. The constructor can register the
 * window with PositionManager. Once loaded, the window is hooked into IdleTimeHelper and a message
 * hook is added to its HwndSource, and PositionManager.ApplyState runs again for windows that size
 * to content. The hook watches WM_SIZING, WM_SIZE and WM_EXITSIZEMOVE, and raises Resizing,
 * Restored, Minimized, Maximized or Resized through virtual On methods that subclasses can
 * override.
 */
using System;
using System.Windows;
using System.Windows.Interop;

namespace SelneRia.POS.Core.Controls
{
    public class RHBaseWindow : Window
    {
        public event EventHandler Resized;
        public event EventHandler Resizing;
        public event EventHandler Maximized;
        public event EventHandler Minimized;
        public event EventHandler Restored;

        /// <summary>
        /// Decimal values of the Win32 message ids handled in WndProc.
        /// </summary>
        private const int WM_EXITSIZEMOVE = 562;
        private const int WM_SIZING = 532;
        private const int WM_SIZE = 5;

        /// <summary>
        /// wParam values carried by WM_SIZE.
        /// </summary>
        private const int SIZE_RESTORED = 0;
        private const int SIZE_MINIMIZED = 1;
        private const int SIZE_MAXIMIZED = 2;
        private const int SIZE_MAXSHOW = 3;
        private const int SIZE_MAXHIDE = 4;

        /// <summary>
        /// Kept so that RemoveWndProc can remove the same delegate that was added.
        /// </summary>
        private HwndSourceHook _hook;

        /// <summary>
        /// The shorter constructors default to managing position, no default size and false for
        /// hookResize.
        /// </summary>
        public RHBaseWindow(string uniqueName)
            : this(uniqueName, true)
        {
        }

        public RHBaseWindow(string uniqueName, bool managePosition)
            : this(uniqueName, managePosition, null)
        {
        }

        public RHBaseWindow(string uniqueName, bool managePosition, Rect? defaultSize)
            : this(uniqueName, managePosition, defaultSize, false)
        {
        }

        public RHBaseWindow(string uniqueName, bool managePosition, Rect? defaultSize, bool hookResize)
        {
            this.SnapsToDevicePixels = true;

            UniqueName = uniqueName;

            if (managePosition)
            {
                Helpers.PositionManager.Instanse.HookWindow(this, defaultSize);
            }

            this.Loaded += new RoutedEventHandler(RHBaseWindow_Loaded);
        }

        private void RHBaseWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Helpers.IdleTimeHelper.HookWindow(this);

            WireUpWndProc(this);

            // Loaded follows the first layout pass, so for content-sized windows ApplyState runs
            // again after the content has been measured.
            if (SizeToContent != System.Windows.SizeToContent.Manual)
            {
                Helpers.PositionManager.Instanse.ApplyState(this);
            }
        }

        public string UniqueName { get; set; }

        /// <summary>
        /// Only observes messages: handled is never set and zero is returned, so WPF still
        /// processes every message normally.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            IntPtr ret = IntPtr.Zero;

            switch (msg)
            {
                // Sent repeatedly while the user drags a border, so Resizing fires many times per
                // drag.
                case WM_SIZING:
                    {
                        OnResizing();
                    }
                    break;

                case WM_SIZE:
                    {
                        // SIZE_RESTORED also arrives for any ordinary resize of a normal window,
                        // so Restored fires on plain resizes too. Example: maximizing sends 2 and
                        // raises Maximized.
                        switch (wParam.ToInt32())
                        {
                            case SIZE_RESTORED:
                                {
                                    OnRestored();
                                }
                                break;

                            case SIZE_MINIMIZED:
                                {
                                    OnMinimized();
                                }
                                break;

                            case SIZE_MAXIMIZED:
                                {
                                    OnMaximized();
                                }
                                break;

                            // These concern other windows being maximized or restored, and are
                            // ignored.
                            case SIZE_MAXSHOW:
                            case SIZE_MAXHIDE:
                            default:
                                break;
                        }
                    }
                    break;

                // This message ends both move and resize loops, so Resized is also raised after a
                // plain move.
                case WM_EXITSIZEMOVE:
                    {
                        OnResized();
                    }
                    break;
            }

            return ret;
        }

        private void WireUpWndProc(Window win)
        {
            // Null before the window has a native handle, in which case no hook is added.
            HwndSource source = PresentationSource.FromVisual(win) as HwndSource;
            if (source != null)
            {
                //Wire up a filter method to its WndProc
                _hook = new HwndSourceHook(WndProc);
                source.AddHook(_hook);
            }
        }

        private void RemoveWndProc()
        {
            HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
            if (source != null)
            {
                source.RemoveHook(_hook);
            }
        }

        protected virtual void OnResizing()
        {
            if (Resizing != null)
            {
                Resizing(this, EventArgs.Empty);
            }
        }

        protected virtual void OnResized()
        {
            if (Resized != null)
            {
                Resized(this, EventArgs.Empty);
            }
        }

        protected virtual void OnRestored()
        {
            if (Restored != null)
            {
                Restored(this, EventArgs.Empty);
            }
        }

        protected virtual void OnMinimized()
        {
            if (Minimized != null)
            {
                Minimized(this, EventArgs.Empty);
            }
        }

        protected virtual void OnMaximized()
        {
            if (Maximized != null)
            {
                Maximized(this, EventArgs.Empty);
            }
        }
    }
}
