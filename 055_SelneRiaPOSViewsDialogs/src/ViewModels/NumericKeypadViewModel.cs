/*
 * Drives an on-screen keyboard by injecting Windows keystrokes with SendInput rather than editing
 * text directly. Keys arrive as VK member names through the PressAndRelease and PressAndHold
 * commands. An ordinary key is sent as a down and up pair, after which every sticky modifier is
 * released. Modifier keys instead toggle boolean properties whose setters send only a key-down or
 * a key-up, so the modifier stays held in the OS until the next ordinary key. CLEAR is handled
 * in-process by emptying the focused TextBox. The remaining flags only choose which parts of the
 * keypad the view shows.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Input;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Service.Logging;
using SelneRia.POS.Core.Shared.Services;
using System.Runtime.InteropServices;
using SelneRia.POS.Resources;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    public class NumericKeypadViewModel : BaseViewModel
    {
        #region Public Properties

        #region Command

        private RelayCommand cancelCommand;

        public ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                {
                    // Created on first access; cancel is always enabled and closes the view with
                    // false.
                    cancelCommand = new RelayCommand(this.OnCancel, this.CanExecuteCancel);
                }

                return cancelCommand;
            }
        }

        private void OnCancel(object parameter)
        {
            Close(false);
        }

        private bool CanExecuteCancel(object parameter)
        {
            return true;
        }

        #endregion

        #region Buildup User Input Vals

        private DelegateCommand<string> _PressAndHold;

        public System.Windows.Input.ICommand PressAndHold
        {
            get
            {
                if (_PressAndHold == null)
                {
                    // Created lazily; the command parameter is the VK name string bound on the
                    // key.
                    _PressAndHold = new DelegateCommand<string>(PressAndHoldImpl);
                }
                return _PressAndHold;
            }
        }

        private DelegateCommand<string> _PressAndRelease;

        public System.Windows.Input.ICommand PressAndRelease
        {
            get
            {
                if (_PressAndRelease == null)
                {
                    _PressAndRelease = new DelegateCommand<string>(PressAndReleaseImpl);
                }
                return _PressAndRelease;
            }
        }

        public void PressAndReleaseImpl(string key)
        {    
            // Null, empty or whitespace keys are ignored. Any other string must name a VK member
            // or be numeric; otherwise Enum.Parse throws.
            if (!String.IsNullOrWhiteSpace(key))
            {
                VK vkKey = (VK)Enum.Parse(typeof(VK), key);
                SendKey(vkKey);

                // Releasing modifiers after each key makes them one-shot. For example, tapping
                // Shift and then A sends the Shift downs, A down and up, and then the Shift ups,
                // giving one capital letter.
                ReleaseStickyKeys();
            }
        }

        /// <summary>
        /// CapsLock is not reset here, so it stays in whatever state the OS has.
        /// </summary>
        public void ReleaseStickyKeys()
        {
            Shift    = false;
            Alt      = false;
            Ctrl     = false;

            // Each setter sends a key-up only when its flag was set, so clearing modifiers that
            // are already false injects nothing.
            RightShift    = false;
            RightAlt      = false;
            RightCtrl     = false;

            Win      = false;
        }

        public void PressAndHoldImpl(string key)
        {
            // The string is parsed the same way as in PressAndReleaseImpl; a null key makes
            // Enum.Parse throw.
            PressAndHoldImpl((VK)Enum.Parse(typeof(VK), key));
        }

        public void PressAndHoldImpl(VK keyCode)
        {
            // Toggles rather than sets, so pressing the same modifier twice before another key
            // sends its key-up and cancels it. The left, right and generic codes of Shift, Alt and
            // Ctrl all hit the single combined toggle.
            switch (keyCode)
            {
                case VK.SHIFT:
                case VK.LSHIFT:
                case VK.RSHIFT:
                    Shift = !Shift;
                    break;
                case VK.CAPITAL:
                    CapsLock = !CapsLock;
                    break;
                case VK.MENU:
                case VK.LMENU:
                case VK.RMENU:
                    Alt = !Alt;
                    break;
                case VK.CONTROL:
                case VK.LCONTROL:
                case VK.RCONTROL:
                    Ctrl = !Ctrl;
                    break;
                case VK.LWIN:
                    Win      = !Win;
                    break;
                // PAUSE and any key not listed are ignored.
                case VK.PAUSE:
                    break;
            }
        }

        #region P/Invoke

        /// <summary>
        /// Type 1 is INPUT_KEYBOARD. With wScan 0 and flags 0, Windows treats wVk as a virtual-key
        /// press. One INPUT is sent, and Marshal.SizeOf gives the native call the struct size it
        /// checks.
        /// </summary>
        public void PressKey(VK keyCode)
        {
            INPUT Input = new INPUT();
            Input.type = 1; // Keyboard Input
            Input.ki.wScan = 0;
            Input.ki.time = 0;
            Input.ki.dwFlags = 0; //0 for key press
            Input.ki.dwExtraInfo = 0;
            Input.ki.wVk = (ushort)keyCode;
            NativeWin32.SendInput(1, ref Input, Marshal.SizeOf(Input));
        }

        public void ReleaseKey(VK keyCode)
        {
            INPUT Input = new INPUT();
            Input.type = 1; // Keyboard Input
            Input.ki.wScan = 0;
            Input.ki.time = 0;
            Input.ki.dwFlags = 0; //0 for key press
            Input.ki.dwExtraInfo = 0;
            // 0x0002 is KEYEVENTF_KEYUP and replaces the 0 set above, so this call sends the
            // release.
            Input.ki.dwFlags = 0x0002; // Key Up
            Input.ki.wVk = (ushort)keyCode;
            NativeWin32.SendInput(1, ref Input, Marshal.SizeOf(Input));
        }

        public void SendKey(VK keyCode)
        {
            // CLEAR is never injected as a keystroke; it empties the focused TextBox instead.
            if (keyCode == VK.CLEAR)
            {
                this.ClearKey();
                return;
            }        

            PressKey(keyCode);
            ReleaseKey(keyCode);
        }

        private void ClearKey()
        {

            // Keyboard.FocusedElement is the WPF element with keyboard focus. If it is null or not
            // a TextBox, nothing happens.
            var element = Keyboard.FocusedElement;
            if (element != null)
            {
                if (element is System.Windows.Controls.TextBox)
                {
                    ((System.Windows.Controls.TextBox)element).Clear();
                }
            }
        }



        #endregion


        /// <summary>
        /// Record which modifiers this keypad holds down in the OS. Setters send input only on a
        /// change, so these flags must stay in step with the key events already sent.
        /// </summary>
        private bool _LeftShift;
        private bool _RightShift;
        private bool _CapsLock;
        private bool _LeftAlt;
        private bool _RightAlt;

        public bool LeftShift
        {
            get
            {
                return _LeftShift;
            }
            set
            {
                if (_LeftShift != value)
                {
                    _LeftShift = value;

                    // Sends only the key-down, so the modifier remains held for the next key.
                    if (_LeftShift)
                    {
                        PressKey(VK.LSHIFT);
                    }
                    else
                    {
                        ReleaseKey(VK.LSHIFT);
                    }

                    NotifyPropertyChanged("LeftShift");
                }
            }
        }

        public bool RightShift
        {
            get
            {
                return _RightShift;
            }
            set
            {
                if (_RightShift != value)
                {
                    _RightShift = value;

                    if (_RightShift)
                    {
                        PressKey(VK.RSHIFT);
                    }
                    else
                    {
                        ReleaseKey(VK.RSHIFT);
                    }

                    NotifyPropertyChanged("RightShift");
                }
            }
        }

        public bool Shift
        {
            get
            {
                // Reads true if either side is held, while the setter drives only LeftShift.
                return LeftShift || RightShift;
            }
            set
            {
                if (LeftShift != value)
                {
                    LeftShift = value;

                    // The generic SHIFT is sent as well. Its direction is taken from the combined
                    // Shift value after LeftShift has changed.
                    if (this.Shift)
                    {
                        PressKey(VK.SHIFT);
                    }
                    else
                    {
                        ReleaseKey(VK.SHIFT);
                    }

                    NotifyPropertyChanged("Shift");
                }
            }
        }

        public bool CapsLock
        {
            get
            {
                return _CapsLock;
            }
            set
            {
                if (_CapsLock != value)
                {
                    // Caps Lock toggles in the OS on each full press, so a down and up pair is
                    // sent on every change of the flag, in either direction.
                    _CapsLock = value;

                    // Don't hold this key down. Just send the key.
                    SendKey(VK.CAPITAL);

                    NotifyPropertyChanged("CapsLock");
                }
            }
        }

        public bool LeftAlt
        {
            get
            {
                return _LeftAlt;
            }
            set
            {
                if (_LeftAlt != value)
                {
                    _LeftAlt = value;

                    // The left flag sends the generic MENU code, not LMENU.
                    if (_LeftAlt)
                    {
                        PressKey(VK.MENU);
                    }
                    else
                    {
                        ReleaseKey(VK.MENU);
                    }

                    NotifyPropertyChanged("LeftAlt");
                }
            }
        }

        public bool RightAlt
        {
            get
            {
                return _RightAlt;
            }
            set
            {
                if (_RightAlt != value)
                {
                    _RightAlt = value;

                    if (_RightAlt)
                    {
                        PressKey(VK.RMENU);
                    }
                    else
                    {
                        ReleaseKey(VK.RMENU);
                    }

                    NotifyPropertyChanged("RightAlt");
                }
            }
        }

        public bool Alt
        {
            get
            {
                // Reads either side; the setter drives only LeftAlt.
                return LeftAlt || RightAlt;
            }
            set
            {
                if (LeftAlt != value)
                {
                    LeftAlt = value;

                    if (LeftAlt)
                    {
                        PressKey(VK.MENU);
                    }
                    else
                    {
                        ReleaseKey(VK.MENU);
                    }

                    NotifyPropertyChanged("Alt");
                }
            }
        }

        /// <summary>
        /// Ctrl has no separate left and right setters. Only the Ctrl setter changes LeftCtrl, and
        /// RightCtrl is assigned only in ReleaseStickyKeys.
        /// </summary>
        private bool LeftCtrl { get; set; }
        private bool RightCtrl { get; set; }

        public bool Ctrl
        {
            get
            {
                return LeftCtrl || RightCtrl;
            }
            set
            {
                if (LeftCtrl != value)
                {
                    LeftCtrl = value;
                    if (this.LeftCtrl)
                    {
                        PressKey(VK.CONTROL);
                    }
                    else
                    {
                        ReleaseKey(VK.CONTROL);
                    }

                    NotifyPropertyChanged("Ctrl");
                }
            }
        }

        private bool LeftWin { get; set; }

        /// <summary>
        /// Win maps to the left Windows key only.
        /// </summary>
        public bool Win
        {
            get
            {
                return LeftWin;
            }
            set
            {
                if (LeftWin != value)
                {
                    LeftWin = value;

                    if (LeftWin)
                    {
                        PressKey(VK.LWIN);
                    }
                    else
                    {
                        ReleaseKey(VK.LWIN);
                    }

                    NotifyPropertyChanged("Win");
                }
            }
        }
        #endregion
        #region Enter and Dismiss Keyboard accessible
        /// <summary>
        /// This flag and the two below do not notify, so a change made after the view binds is not
        /// pushed to it.
        /// </summary>
        private bool _isEnterKeyVisisble = true;

        public bool IsEnterKeyVisisble
        {
            get { return _isEnterKeyVisisble; }
            set {_isEnterKeyVisisble = value;}
        }
        private bool _isEntryVisisble= true;

        public bool IsEntryVisisble
        {
            get { return _isEntryVisisble; }
            set { _isEntryVisisble = value; }
        }

        private bool _isCaptureInput = true;

        public bool IsCaptureInput
        {
            get { return _isCaptureInput; }
            set { _isCaptureInput = value; }
        }
        #endregion

        #region Extend the width in and out for advance keyboard.
        private bool _isExtendedVisible = false;

        /// <summary>
        /// Unlike the flags above, this one notifies, so the extended keys can be shown or hidden
        /// while the keypad is open.
        /// </summary>
        public bool IsExtendedVisible
        {
            get { return _isExtendedVisible; }
            set { _isExtendedVisible = value; NotifyPropertyChanged("IsExtendedVisible"); }
        }
        #endregion
        #endregion
    }
}
