// Stand-in for the Infragistics WinForms controls: the base of the controls that host a
// System.Windows.Forms control inside them (the grid and the grid combo), and the editor base.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public class UltraControlBase : Control, ISupportInitialize
    {
        public IUIElementDrawFilter DrawFilter { get; set; }
        public IUIElementCreationFilter CreationFilter { get; set; }
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }
        public bool UseFlatMode { get; set; }

        /// <summary>True between BeginInit and EndInit, while the designer code sets the control up.</summary>
        protected bool Initializing { get; private set; }

        public virtual void BeginInit()
        {
            Initializing = true;
        }

        public virtual void EndInit()
        {
            Initializing = false;
        }

        /// <summary>Passes the mouse and key events of the hosted control on as this control's own.</summary>
        protected void ForwardEvents(Control inner)
        {
            inner.MouseDown += (s, e) => OnMouseDown(Translate(inner, e));
            inner.MouseUp += (s, e) => OnMouseUp(Translate(inner, e));
            inner.MouseMove += (s, e) => OnMouseMove(Translate(inner, e));
            inner.MouseClick += (s, e) => OnMouseClick(Translate(inner, e));
            inner.MouseDoubleClick += (s, e) => OnMouseDoubleClick(Translate(inner, e));
            inner.Click += (s, e) => OnClick(e);
            inner.DoubleClick += (s, e) => OnDoubleClick(e);
            inner.KeyDown += (s, e) => OnKeyDown(e);
            inner.KeyUp += (s, e) => OnKeyUp(e);
            inner.KeyPress += (s, e) => OnKeyPress(e);
            inner.Validating += (s, e) => OnValidating(e);
        }

        private static MouseEventArgs Translate(Control inner, MouseEventArgs e)
        {
            return new MouseEventArgs(e.Button, e.Clicks, e.X + inner.Left, e.Y + inner.Top, e.Delta);
        }
    }

    /// <summary>The editor that a cell or an editor control uses: the text box being edited.</summary>
    public class EmbeddableEditorBase
    {
        private readonly Func<TextBoxBase> box;

        internal EmbeddableEditorBase(TextBoxBase box) : this(() => box)
        {
        }

        internal EmbeddableEditorBase(Func<TextBoxBase> box)
        {
            this.box = box;
        }

        public bool SupportsSelectableText { get { return true; } }
        public string CurrentEditText { get { TextBoxBase b = box(); return b == null ? string.Empty : b.Text; } }
        public int TextLength { get { return CurrentEditText.Length; } }
        public bool IsInEditMode { get { TextBoxBase b = box(); return b != null && b.Focused; } }

        public int SelectionStart
        {
            get { TextBoxBase b = box(); return b == null ? 0 : b.SelectionStart; }
            set { TextBoxBase b = box(); if (b != null) b.SelectionStart = value; }
        }

        public int SelectionLength
        {
            get { TextBoxBase b = box(); return b == null ? 0 : b.SelectionLength; }
            set { TextBoxBase b = box(); if (b != null) b.SelectionLength = value; }
        }

        /// <summary>Leaves the edit: the value is taken from the text, as when the editor loses focus.</summary>
        public bool ExitEditMode(bool forceExit, bool applyChanges)
        {
            TextBoxBase b = box();
            if (b == null)
            {
                return false;
            }
            foreach (Binding binding in b.DataBindings)
            {
                if (applyChanges) binding.WriteValue(); else binding.ReadValue();
            }
            return true;
        }
    }
}
