// Stand-in for the Infragistics WinForms controls: the side buttons of the text editors. Each one
// shows as a small System.Windows.Forms button inside the editor and raises its EditorButtonClick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public class EditorButtonBase
    {
        private bool enabled = true;
        private bool visible = true;
        private string text;

        public EditorButtonBase()
        {
        }

        public EditorButtonBase(string key)
        {
            Key = key;
        }

        public string Key { get; set; }
        public object Tag { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public UIElementButtonStyle ButtonStyle { get; set; }
        public int Width { get; set; }
        public string AccessibleName { get; set; }

        /// <summary>The state of a state button; other buttons have none and keep false.</summary>
        public virtual bool Checked { get; set; }

        /// <summary>Raised when this button is clicked, before the editor's EditorButtonClick.</summary>
        public event EditorButtonEventHandler Click;

        internal void OnClick(EditorButtonEventArgs e)
        {
            Click?.Invoke(this, e);
        }

        public string Text
        {
            get { return text; }
            set { text = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        internal event EventHandler Changed;
    }

    public class EditorButton : EditorButtonBase
    {
        public EditorButton()
        {
        }

        public EditorButton(string key) : base(key)
        {
        }
    }

    public class StateEditorButton : EditorButtonBase
    {
        public StateEditorButton()
        {
        }

        public StateEditorButton(string key) : base(key)
        {
        }

        private CheckState checkState;

        public override bool Checked
        {
            get { return CheckState == CheckState.Checked; }
            set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        }

        /// <summary>The state; changing it raises AfterCheckStateChanged.</summary>
        public CheckState CheckState
        {
            get { return checkState; }
            set
            {
                if (checkState == value)
                {
                    return;
                }
                checkState = value;
                CheckStateChanged?.Invoke(this, EventArgs.Empty);
                AfterCheckStateChanged?.Invoke(this, new EditorButtonEventArgs(this, null));
            }
        }

        public event EditorButtonEventHandler AfterCheckStateChanged;

        internal event EventHandler CheckStateChanged;
    }

    public class EditorButtonsCollection : IEnumerable<EditorButtonBase>
    {
        private readonly List<EditorButtonBase> buttons = new List<EditorButtonBase>();

        internal event EventHandler Changed;

        public int Count { get { return buttons.Count; } }
        public EditorButtonBase this[int index] { get { return buttons[index]; } }

        public EditorButtonBase this[string key]
        {
            get { return buttons.Find(b => string.Equals(b.Key, key, StringComparison.OrdinalIgnoreCase)); }
        }

        public EditorButtonBase Add(EditorButtonBase button)
        {
            buttons.Add(button);
            button.Changed += (s, e) => Changed?.Invoke(this, EventArgs.Empty);
            Changed?.Invoke(this, EventArgs.Empty);
            return button;
        }

        public void AddRange(EditorButtonBase[] range)
        {
            foreach (EditorButtonBase b in range)
            {
                Add(b);
            }
        }

        public void Clear()
        {
            buttons.Clear();
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public bool Exists(string key)
        {
            return this[key] != null;
        }

        public IEnumerator<EditorButtonBase> GetEnumerator() { return buttons.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return buttons.GetEnumerator(); }
    }

    public class EditorButtonEventArgs : EventArgs
    {
        public EditorButtonEventArgs(EditorButtonBase button, object context)
        {
            Button = button;
            Context = context;
        }

        public EditorButtonBase Button { get; }
        public object Context { get; }
    }

    public delegate void EditorButtonEventHandler(object sender, EditorButtonEventArgs e);
}
