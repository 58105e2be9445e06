// Stand-in for the Infragistics WinForms controls: the grid combos. UltraCombo lists the rows of
// its data source in a System.Windows.Forms ComboBox (the DisplayMember column as text, the
// ValueMember column as Value); UltraDropDown is the same list used as a grid column's value list.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// UltraComboAction names only the toggle and close actions here, while the Infragistics enum
    /// has many more.
    /// </summary>
    public enum UltraComboAction { ToggleDropdown, CloseDropdown }

    [Flags]
    public enum UltraComboState { None = 0, IsDroppedDown = 1 }

    [Flags]
    public enum SpecialKeys { None = 0, Alt = 1, Ctrl = 2, Shift = 4 }

    public class ComboKeyActionMapping
    {
        public ComboKeyActionMapping(Keys keyCode, UltraComboAction actionCode, UltraComboState stateDisallowed, UltraComboState stateRequired, SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired)
        {
            KeyCode = keyCode;
            ActionCode = actionCode;
            StateDisallowed = stateDisallowed;
            StateRequired = stateRequired;
            SpecialKeysDisallowed = specialKeysDisallowed;
            SpecialKeysRequired = specialKeysRequired;
        }

        public Keys KeyCode { get; }
        public UltraComboAction ActionCode { get; }
        public UltraComboState StateDisallowed { get; }
        public UltraComboState StateRequired { get; }
        public SpecialKeys SpecialKeysDisallowed { get; }
        public SpecialKeys SpecialKeysRequired { get; }
    }

    /// <summary>The rows of a grid combo as a value list: ValueMember gives the values, DisplayMember the texts.</summary>
    public class UltraDropDownBase : UltraGridBase, IValueList
    {
        public string ValueMember { get; set; }
        public string DisplayMember { get; set; }
        public int SelectedItemIndex { get; set; } = -1;

        internal object ValueOf(UltraGridRow row)
        {
            return Member(row, ValueMember) ?? row.ListObject;
        }

        internal string TextOf(UltraGridRow row)
        {
            object text = Member(row, string.IsNullOrEmpty(DisplayMember) ? ValueMember : DisplayMember);
            return Convert.ToString(text ?? row.ListObject);
        }

        private static object Member(UltraGridRow row, string key)
        {
            return string.IsNullOrEmpty(key) || !row.Band.Columns.Exists(key) ? null : row.Cells[key].Value;
        }

        public string GetText(object dataValue, ref int index)
        {
            for (int i = 0; i < Rows.Count; i++)
            {
                if (ValueList.SameValue(ValueOf(Rows[i]), dataValue))
                {
                    index = i;
                    return TextOf(Rows[i]);
                }
            }
            index = -1;
            return dataValue == null ? null : dataValue.ToString();
        }

        public object GetValue(int index)
        {
            return index >= 0 && index < Rows.Count ? ValueOf(Rows[index]) : null;
        }
    }

    public class UltraDropDown : UltraDropDownBase
    {
        public UltraDropDown()
        {
            Visible = false;
        }
    }

    public class UltraCombo : UltraDropDownBase
    {
        private readonly ComboBox view = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDown };
        private bool showing;

        public UltraCombo()
        {
            view.SelectedIndexChanged += (s, e) =>
            {
                if (!showing)
                {
                    ActiveRow = view.SelectedIndex >= 0 && view.SelectedIndex < Rows.Count ? Rows[view.SelectedIndex] : null;
                    ValueChanged?.Invoke(this, EventArgs.Empty);
                    RowSelected?.Invoke(this, EventArgs.Empty);
                }
            };
            view.DropDown += (s, e) =>
            {
                var cancel = new CancelEventArgs();
                BeforeDropDown?.Invoke(this, cancel);
                if (cancel.Cancel) view.DroppedDown = false; else AfterDropDown?.Invoke(this, EventArgs.Empty);
            };
            view.DropDownClosed += (s, e) => AfterCloseUp?.Invoke(this, EventArgs.Empty);
            view.TextChanged += (s, e) => { if (!showing) base.Text = view.Text; };
            ForwardEvents(view);
            Controls.Add(view);
            Height = view.PreferredHeight;
        }

        /// <summary>
        /// Mappings added here are never consulted by this stub, unlike Infragistics, where the
        /// combo's key action mappings decide what a key press does.
        /// </summary>
        public List<ComboKeyActionMapping> KeyActionMappings { get; } = new List<ComboKeyActionMapping>();
        /// <summary>
        /// DropDownStyle and LimitToList are stored only. The view always lets text be typed, and
        /// typed text is never held to the list, whereas in Infragistics these two properties
        /// govern both.
        /// </summary>
        public UltraComboStyle DropDownStyle { get; set; }
        public bool LimitToList { get; set; }
        public bool IsDroppedDown { get { return view.DroppedDown; } }
        public UltraGridRow SelectedRow { get { return ActiveRow; } set { ActiveRow = value; } }

        public event CancelEventHandler BeforeDropDown;
        public event EventHandler AfterDropDown;
        public event EventHandler AfterCloseUp;
        public event EventHandler ValueChanged;
        public event EventHandler RowSelected;

        public bool ReadOnly
        {
            get { return !view.Enabled; }
            set { view.Enabled = !value; }
        }

        /// <summary>The ValueMember value of the chosen row; setting it chooses the row that has it.</summary>
        [Bindable(true)]
        public object Value
        {
            get { return ActiveRow == null ? null : ValueOf(ActiveRow); }
            set
            {
                UltraGridRow row = Rows.FirstOrDefault(r => ValueList.SameValue(ValueOf(r), value));
                ActiveRow = row;
                RefreshView();
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void ToggleDropdown()
        {
            view.DroppedDown = !view.DroppedDown;
        }

        internal override void RefreshView()
        {
            if (showing)
            {
                return;
            }
            showing = true;
            try
            {
                view.BeginUpdate();
                view.Items.Clear();
                foreach (UltraGridRow row in Rows)
                {
                    view.Items.Add(TextOf(row));
                }
                view.EndUpdate();
                view.SelectedIndex = ActiveRow == null ? -1 : Rows.IndexOf(ActiveRow);
            }
            finally
            {
                showing = false;
            }
        }
    }
}
