// Stand-in for the Infragistics WinForms controls: the text, numeric, currency and masked editors,
// built on System.Windows.Forms.TextBox. Their Value follows the text and raises ValueChanged, so
// data bindings to "Value" work as they do to "Text".
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>A text box with side buttons (ButtonsLeft, ButtonsRight) that raise EditorButtonClick.</summary>
    public class EditorButtonControlBase : TextBox, ISupportInitialize
    {
        private readonly Panel leftArea = new Panel { Dock = DockStyle.Left, Width = 0 };
        private readonly Panel rightArea = new Panel { Dock = DockStyle.Right, Width = 0 };

        public EditorButtonControlBase()
        {
            ButtonsLeft.Changed += (s, e) => ShowButtons(leftArea, ButtonsLeft);
            ButtonsRight.Changed += (s, e) => ShowButtons(rightArea, ButtonsRight);
            Controls.Add(leftArea);
            Controls.Add(rightArea);
        }

        public EditorButtonsCollection ButtonsLeft { get; } = new EditorButtonsCollection();
        public EditorButtonsCollection ButtonsRight { get; } = new EditorButtonsCollection();
        public Appearance Appearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyle2 { get; set; }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }
        public string NullText { get; set; }
        public ImageList ImageList { get; set; }
        public bool Nullable { get; set; }

        public ScrollBars Scrollbars
        {
            get { return ScrollBars; }
            set { ScrollBars = value; Multiline = Multiline || value != System.Windows.Forms.ScrollBars.None; }
        }

        public event EditorButtonEventHandler EditorButtonClick;

        public event EventHandler ValueChanged;

        /// <summary>Raised when the editor loses the focus, before AfterExitEditMode; cancelling keeps the focus.</summary>
        public event Infragistics.Win.UltraWinGrid.BeforeExitEditModeEventHandler BeforeExitEditMode;

        /// <summary>Raised when the editor has lost the focus.</summary>
        public event EventHandler AfterExitEditMode;

        protected override void OnValidating(CancelEventArgs e)
        {
            var exit = new Infragistics.Win.UltraWinGrid.BeforeExitEditModeEventArgs(false, false);
            BeforeExitEditMode?.Invoke(this, exit);
            e.Cancel = exit.Cancel;
            base.OnValidating(e);
        }

        protected override void OnValidated(EventArgs e)
        {
            base.OnValidated(e);
            AfterExitEditMode?.Invoke(this, EventArgs.Empty);
        }

        public bool IsInEditMode { get { return Focused; } }

        public EmbeddableEditorBase Editor { get { return new EmbeddableEditorBase(this); } }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>Raises EditorButtonClick as a click on the given button does.</summary>
        public void PerformEditorButtonClick(EditorButtonBase button)
        {
            OnEditorButtonClick(new EditorButtonEventArgs(button, null));
        }

        protected virtual void OnEditorButtonClick(EditorButtonEventArgs e)
        {
            e.Button.OnClick(e);
            StateEditorButton state = e.Button as StateEditorButton;
            if (state != null)
            {
                state.Checked = !state.Checked;
            }
            EditorButtonClick?.Invoke(this, e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            OnValueChanged(e);
        }

        protected virtual void OnValueChanged(EventArgs e)
        {
            ValueChanged?.Invoke(this, e);
        }

        private void ShowButtons(Panel area, EditorButtonsCollection buttons)
        {
            area.Controls.Clear();
            int width = 0;
            foreach (EditorButtonBase b in buttons)
            {
                if (!b.Visible)
                {
                    continue;
                }
                EditorButtonBase button = b;
                var view = new Button
                {
                    Text = string.IsNullOrEmpty(b.Text) ? "..." : b.Text,
                    Enabled = b.Enabled,
                    Dock = DockStyle.Left,
                    Width = b.Width > 0 ? b.Width : 22,
                    FlatStyle = FlatStyle.System,
                    TabStop = false,
                };
                view.Click += (s, e) => OnEditorButtonClick(new EditorButtonEventArgs(button, null));
                area.Controls.Add(view);
                view.BringToFront();
                width += view.Width;
            }
            area.Width = width;
        }
    }

    /// <summary>
    /// Value is the object last given (null until one is; a null or DBNull shows as empty text),
    /// or the text once it is typed or set as Text, as the callers that test an empty editor's
    /// Value against null or DBNull expect.
    /// </summary>
    public class TextEditorControlBase : EditorButtonControlBase
    {
        private object value;
        private bool settingValue;

        [Bindable(true)]
        public object Value
        {
            get { return value; }
            set
            {
                this.value = value;
                settingValue = true;
                try { Text = value == null || value == DBNull.Value ? string.Empty : Convert.ToString(value); }
                finally { settingValue = false; }
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (!settingValue)
            {
                value = Text;
            }
            base.OnTextChanged(e);
        }
    }

    public class UltraTextEditor : TextEditorControlBase
    {
        public bool AlwaysInEditMode { get; set; }
    }

    /// <summary>A text box for numbers: Value parses the text as NumericType and formats what it is given.</summary>
    public class UltraNumericEditorBase : EditorButtonControlBase
    {
        public NumericType NumericType { get; set; }
        public string MaskInput { get; set; }
        public string FormatString { get; set; }
        public bool Nullable { get; set; }
        private object minValue, maxValue;

        /// <summary>The least value allowed; unset, the least of the type that NumericType names.</summary>
        public object MinValue { get { return minValue ?? Limit(false); } set { minValue = value; } }

        /// <summary>The greatest value allowed; unset, the greatest of the type that NumericType names.</summary>
        public object MaxValue { get { return maxValue ?? Limit(true); } set { maxValue = value; } }
        public char PromptChar { get; set; } = ' ';
        public ButtonDisplayStyle SpinButtonDisplayStyle { get; set; }
        public Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskDisplayMode { get; set; }
        public Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation TabNavigation { get; set; }
        public object SpinIncrement { get; set; }
        public bool SpinWrap { get; set; }
        public IFormatProvider FormatProvider { get; set; }

        [Bindable(true)]
        public object Value
        {
            get
            {
                string t = Text.Trim();
                if (t.Length == 0)
                {
                    return Nullable ? (object)DBNull.Value : Convert(0m);
                }
                decimal d;
                if (!decimal.TryParse(t, NumberStyles.Any, FormatProvider ?? CultureInfo.CurrentCulture, out d))
                {
                    return Nullable ? (object)DBNull.Value : Convert(0m);
                }
                return Convert(d);
            }
            set
            {
                if (value == null || value == DBNull.Value)
                {
                    Text = string.Empty;
                    return;
                }
                IFormatProvider provider = FormatProvider ?? CultureInfo.CurrentCulture;
                decimal d = System.Convert.ToDecimal(value, provider);
                Text = string.IsNullOrEmpty(FormatString) ? ((IFormattable)Convert(d)).ToString(null, provider) : d.ToString(FormatString, provider);
            }
        }

        private object Limit(bool greatest)
        {
            switch (NumericType)
            {
                case NumericType.Double: return greatest ? double.MaxValue : double.MinValue;
                case NumericType.Decimal: return greatest ? decimal.MaxValue : decimal.MinValue;
                default: return greatest ? int.MaxValue : int.MinValue;
            }
        }

        /// <summary>The number as the type that NumericType names.</summary>
        protected virtual object Convert(decimal d)
        {
            switch (NumericType)
            {
                case NumericType.Double: return (double)d;
                case NumericType.Decimal: return d;
                default: return (int)Math.Round(d);
            }
        }
    }

    public class UltraNumericEditor : UltraNumericEditorBase
    {
    }

    public class UltraCurrencyEditor : UltraNumericEditorBase
    {
        /// <summary>The amount; an empty editor holds 0.</summary>
        [Bindable(true)]
        public new decimal Value
        {
            get { object v = base.Value; return v == null || v == DBNull.Value ? 0m : (decimal)v; }
            set { base.Value = value; }
        }

        protected override object Convert(decimal d)
        {
            return d;
        }
    }
}
