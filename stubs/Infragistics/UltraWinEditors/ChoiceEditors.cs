// Stand-in for the Infragistics WinForms controls: the check, combo, date-time, option-set and
// picture editors, built on CheckBox, ComboBox, DateTimePicker, RadioButton and PictureBox.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraCheckEditor : CheckBox, ISupportInitialize
    {
        public void BeginInit() { }

        public void EndInit() { }

        public Appearance Appearance { get; set; } = new Appearance();
        public EmbeddableElementDisplayStyle Style { get; set; }
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }
        public bool ReadOnly { get { return AutoCheck == false; } set { AutoCheck = !value; } }

        public System.Drawing.Color BackColorInternal
        {
            get { return BackColor; }
            set { BackColor = value; }
        }

        public event EventHandler CheckedValueChanged;

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            CheckedValueChanged?.Invoke(this, e);
        }

        [Bindable(true)]
        public object Value
        {
            get { return Checked; }
            set { Checked = value != null && value != DBNull.Value && Convert.ToBoolean(value); }
        }
    }

    /// <summary>
    /// A combo box over a value list: Items holds the value/text pairs, Value is the value of the
    /// item chosen. A data source fills the items through ValueMember and DisplayMember.
    /// </summary>
    public class UltraComboEditor : ComboBox, ISupportInitialize
    {
        private object dataSource;
        private string valueMember;
        private string displayMember;
        private bool filling;

        public UltraComboEditor()
        {
            ValueList = new ValueList();
        }

        private ValueList valueList;

        /// <summary>The list of items; giving the editor another list shows that list's items.</summary>
        public ValueList ValueList
        {
            get { return valueList; }
            set
            {
                valueList = value ?? new ValueList();
                valueList.ValueListItems.Changed += (s, e) => { if (valueList.ValueListItems == s) ShowItems(); };
                ShowItems();
            }
        }

        public new ValueListItemsCollection Items { get { return ValueList.ValueListItems; } }

        /// <summary>The chosen item's index; an index past the items chooses nothing new, as the editor does.</summary>
        public override int SelectedIndex
        {
            get { return base.SelectedIndex; }
            set { if (value < base.Items.Count) base.SelectedIndex = value; }
        }

        public Appearance Appearance { get; set; } = new Appearance();
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        public ButtonDisplayStyle DropDownButtonDisplayStyle { get; set; }
        public DropDownListAlignment DropDownListAlignment { get; set; }
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }
        public string NullText { get; set; }
        public bool ReadOnly { get { return !Enabled; } set { Enabled = !value; } }
        public bool AlwaysInEditMode { get; set; }
        public bool AutoCompleteIgnoreDiacritics { get; set; }
        public bool HasMRUList { get; set; }
        public object[] MRUList { get; set; }
        public int MaxMRUItems { get; set; }
        public bool LimitToList { get; set; }
        /// <summary>As the real editor: true unless set, and a non-nullable editable combo gives "" for no text.</summary>
        public bool Nullable { get; set; } = true;
        public EditorButtonsCollection ButtonsRight { get; } = new EditorButtonsCollection();

        public event EditorButtonEventHandler EditorButtonClick;
        public event CancelEventHandler BeforeDropDown;
        public event EventHandler AfterCloseUp;

        public int DropDownListWidth
        {
            get { return DropDownWidth; }
            set { if (value > 0) DropDownWidth = value; }
        }

        /// <summary>Turns autocompletion of the typed text from the items on or off.</summary>
        public bool AutoComplete
        {
            get { return AutoCompleteMode != AutoCompleteMode.None; }
            set { AutoCompleteMode = value ? AutoCompleteMode.Append : AutoCompleteMode.None; }
        }

        /// <summary>Clears the chosen item and the text.</summary>
        public void Clear()
        {
            SelectedIndex = -1;
            Text = string.Empty;
        }

        public void SetDataBinding(object dataSource, string dataMember)
        {
            this.dataSource = dataMember == null || dataMember.Length == 0 ? dataSource : ListBindingHelper.GetList(dataSource, dataMember);
            FillFromDataSource();
        }

        /// <summary>Reads the items of the data source again.</summary>
        public void RefreshList()
        {
            FillFromDataSource();
        }

        /// <summary>Drops the data source and its items.</summary>
        public void ResetDataSource()
        {
            dataSource = null;
            ValueList.ValueListItems.Clear();
        }

        protected override void OnDropDown(EventArgs e)
        {
            var cancel = new CancelEventArgs();
            BeforeDropDown?.Invoke(this, cancel);
            base.OnDropDown(e);
            if (cancel.Cancel)
            {
                DroppedDown = false;
            }
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            base.OnDropDownClosed(e);
            AfterCloseUp?.Invoke(this, e);
        }

        public ValueListSortStyle SortStyle
        {
            get { return ValueList.SortStyle; }
            set { ValueList.SortStyle = value; ShowItems(); }
        }

        public new DropDownStyle DropDownStyle
        {
            get { return base.DropDownStyle == ComboBoxStyle.DropDownList ? DropDownStyle.DropDownList : DropDownStyle.DropDown; }
            set { base.DropDownStyle = value == DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        public new AutoCompleteMode AutoCompleteMode
        {
            get
            {
                switch (base.AutoCompleteMode)
                {
                    case System.Windows.Forms.AutoCompleteMode.Append: return AutoCompleteMode.Append;
                    case System.Windows.Forms.AutoCompleteMode.Suggest: return AutoCompleteMode.Suggest;
                    case System.Windows.Forms.AutoCompleteMode.SuggestAppend: return AutoCompleteMode.SuggestAppend;
                    default: return AutoCompleteMode.None;
                }
            }
            set
            {
                switch (value)
                {
                    case AutoCompleteMode.Append: base.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append; break;
                    case AutoCompleteMode.Suggest: base.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest; break;
                    case AutoCompleteMode.SuggestAppend: base.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend; break;
                    default: base.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None; break;
                }
                if (value != AutoCompleteMode.None)
                {
                    AutoCompleteSource = AutoCompleteSource.ListItems;
                }
            }
        }

        public new object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; FillFromDataSource(); }
        }

        public new string ValueMember
        {
            get { return valueMember; }
            set { valueMember = value; FillFromDataSource(); }
        }

        public new string DisplayMember
        {
            get { return displayMember; }
            set { displayMember = value; FillFromDataSource(); }
        }

        public new ValueListItem SelectedItem
        {
            get { return base.SelectedItem as ValueListItem; }
            set { base.SelectedItem = value; }
        }

        /// <summary>The value of the chosen item; the typed text when no item matches it.</summary>
        [Bindable(true)]
        public object Value
        {
            get
            {
                ValueListItem item = SelectedItem;
                if (item != null)
                {
                    return item.DataValue;
                }
                if (string.IsNullOrEmpty(Text))
                {
                    return Nullable || base.DropDownStyle == ComboBoxStyle.DropDownList ? null : string.Empty;
                }
                return base.DropDownStyle == ComboBoxStyle.DropDownList ? null : Text;
            }
            set
            {
                ValueListItem item = value == null ? null : ValueList.FindByDataValue(value);
                if (item != null)
                {
                    SelectedItem = item;
                }
                else
                {
                    SelectedIndex = -1;
                    Text = value == null || value == DBNull.Value ? string.Empty : value.ToString();
                }
            }
        }

        public event EventHandler ValueChanged;

        public event EventHandler SelectionChanged;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (filling)
            {
                return;
            }
            SelectionChanged?.Invoke(this, e);
            ValueChanged?.Invoke(this, e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (!filling && SelectedIndex < 0)
            {
                ValueChanged?.Invoke(this, e);
            }
        }

        private void FillFromDataSource()
        {
            if (dataSource == null)
            {
                return;
            }
            IList list = ListBindingHelper.GetList(dataSource) as IList;
            if (list == null)
            {
                return;
            }
            PropertyDescriptorCollection props = ListBindingHelper.GetListItemProperties(list);
            PropertyDescriptor value = string.IsNullOrEmpty(valueMember) ? null : props.Find(valueMember, true);
            PropertyDescriptor display = string.IsNullOrEmpty(displayMember) ? null : props.Find(displayMember, true);
            var items = new ValueListItem[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                object row = list[i];
                // With no value member, a data row's value is its first column (the callers read it as the row's ID or name).
                object v = value != null ? value.GetValue(row) : row is System.Data.DataRowView r && r.Row.Table.Columns.Count > 0 ? r[0] : row;
                object d = display == null ? v : display.GetValue(row);
                items[i] = new ValueListItem(v, Convert.ToString(d)) { ListObject = row, ListIndex = i };
            }
            ValueList.ValueListItems.Clear();
            ValueList.ValueListItems.AddRange(items);
        }

        private void ShowItems()
        {
            object selected = SelectedItem == null ? null : SelectedItem.DataValue;
            filling = true;
            try
            {
                if (ValueList.SortStyle == ValueListSortStyle.Ascending)
                {
                    ValueList.ValueListItems.Sort();
                }
                BeginUpdate();
                base.Items.Clear();
                foreach (ValueListItem item in ValueList.ValueListItems)
                {
                    base.Items.Add(item);
                }
                EndUpdate();
                ValueListItem again = selected == null ? null : ValueList.FindByDataValue(selected);
                if (again != null)
                {
                    base.SelectedItem = again;
                }
            }
            finally
            {
                filling = false;
            }
        }
    }

    /// <summary>A date picker whose Value may also be empty (null).</summary>
    public class UltraDateTimeEditor : DateTimePicker, ISupportInitialize
    {
        private bool empty;

        public void BeginInit() { }

        public void EndInit() { }

        public Appearance Appearance { get; set; } = new Appearance();
        public string FormatString { get; set; }
        public string MaskInput { get; set; }
        public bool Nullable { get; set; } = true;
        public ButtonDisplayStyle DropDownButtonDisplayStyle { get; set; }
        public ButtonDisplayStyle SpinButtonDisplayStyle { get; set; }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        public char PromptChar { get; set; }
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }
        public bool ReadOnly { get { return !Enabled; } set { Enabled = !value; } }

        /// <summary>
        /// The buttons left of the date. A StateEditorButton among them is the picker's check box:
        /// checking it gives the editor a date, unchecking it empties it.
        /// </summary>
        public EditorButtonsCollection ButtonsLeft
        {
            get
            {
                if (buttonsLeft == null)
                {
                    buttonsLeft = new EditorButtonsCollection();
                    buttonsLeft.Changed += (s, e) => LinkCheckBox();
                }
                return buttonsLeft;
            }
        }
        private EditorButtonsCollection buttonsLeft;
        private StateEditorButton checkButton;

        private void LinkCheckBox()
        {
            StateEditorButton state = buttonsLeft.OfType<StateEditorButton>().FirstOrDefault();
            if (state == null || state == checkButton)
            {
                return;
            }
            checkButton = state;
            ShowCheckBox = true;
            // The button keeps its own state (a new one is unchecked: no date until it is checked).
            Checked = state.Checked;
            state.CheckStateChanged += (s, e) =>
            {
                if (Checked != state.Checked)
                {
                    Checked = state.Checked;
                }
            };
            state.AfterCheckStateChanged += (s, e) => AfterEditorButtonCheckStateChanged?.Invoke(this, e);
        }

        /// <summary>Raised after the check box among ButtonsLeft was checked or unchecked.</summary>
        public event EditorButtonEventHandler AfterEditorButtonCheckStateChanged;

        protected override void OnValueChanged(EventArgs eventargs)
        {
            if (checkButton != null && checkButton.Checked != Checked)
            {
                checkButton.Checked = Checked;
            }
            base.OnValueChanged(eventargs);
        }

        public DateTime DateTime
        {
            get { return base.Value; }
            set { Value = value; }
        }

        [Bindable(true)]
        public new object Value
        {
            get { return empty ? null : (object)base.Value; }
            set
            {
                if (value == null || value == DBNull.Value)
                {
                    empty = true;
                    OnValueChanged(EventArgs.Empty);
                    return;
                }
                empty = false;
                DateTime d = Convert.ToDateTime(value);
                if (d < MinDate) d = MinDate;
                if (d > MaxDate) d = MaxDate;
                if (base.Value == d)
                {
                    OnValueChanged(EventArgs.Empty);
                }
                base.Value = d;
            }
        }

        protected override void OnCloseUp(EventArgs eventargs)
        {
            // A date picked by the user makes an empty editor hold a date again.
            if (empty)
            {
                empty = false;
                OnValueChanged(eventargs);
            }
            base.OnCloseUp(eventargs);
        }
    }

    /// <summary>A set of radio buttons, one for each item; Value is the value of the one checked.</summary>
    public class UltraOptionSet : UltraControlBase
    {
        private int checkedIndex = -1;
        private bool showing;

        private ValueList valueList;

        public UltraOptionSet()
        {
            ValueList = new ValueList();
        }

        public ValueList ValueList
        {
            get { return valueList; }
            set
            {
                valueList = value ?? new ValueList();
                valueList.ValueListItems.Changed += (s, e) => { if (valueList.ValueListItems == s) ShowItems(); };
                ShowItems();
            }
        }
        public ValueListItemsCollection Items { get { return ValueList.ValueListItems; } }
        public Appearance Appearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyle { get; set; }
        public int ItemSpacingVertical { get; set; }
        public int ItemSpacingHorizontal { get; set; }
        public Point ItemOrigin { get; set; }
        public int TextIndentation { get; set; }
        public int MinColumnWidth { get; set; }

        public int CheckedIndex
        {
            get { return checkedIndex; }
            set
            {
                if (checkedIndex == value)
                {
                    return;
                }
                checkedIndex = value;
                showing = true;
                for (int i = 0; i < Controls.Count; i++)
                {
                    ((RadioButton)Controls[i]).Checked = i == value;
                }
                showing = false;
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public ValueListItem CheckedItem
        {
            get { return checkedIndex >= 0 && checkedIndex < Items.Count ? Items[checkedIndex] : null; }
            set { CheckedIndex = value == null ? -1 : Items.IndexOf(value); }
        }

        [Bindable(true)]
        public object Value
        {
            get { return CheckedItem == null ? null : CheckedItem.DataValue; }
            set
            {
                int index = -1;
                for (int i = 0; i < Items.Count; i++)
                {
                    if (ValueList.SameValue(Items[i].DataValue, value))
                    {
                        index = i;
                        break;
                    }
                }
                CheckedIndex = index;
            }
        }

        public event EventHandler ValueChanged;

        private void ShowItems()
        {
            SuspendLayout();
            Controls.Clear();
            int y = ItemOrigin.Y;
            for (int i = 0; i < Items.Count; i++)
            {
                int index = i;
                var radio = new RadioButton
                {
                    Text = Items[i].DisplayText,
                    AutoSize = true,
                    Location = new Point(ItemOrigin.X, y),
                    Checked = i == checkedIndex,
                };
                radio.CheckedChanged += (s, e) =>
                {
                    if (!showing && radio.Checked)
                    {
                        CheckedIndex = index;
                    }
                };
                Controls.Add(radio);
                y += radio.PreferredSize.Height + ItemSpacingVertical;
            }
            ResumeLayout();
        }
    }

    public class UltraPictureBox : PictureBox
    {
        public Appearance Appearance { get; set; } = new Appearance();
        /// <summary>The picture as the designer code gives it (an Image, or null).</summary>
        public new object Image { get { return base.Image; } set { base.Image = value as System.Drawing.Image; } }
        public new UIElementBorderStyle BorderStyle { get; set; }
        public Color BorderShadowColor { get; set; }
        public int BorderShadowDepth { get; set; }
    }
}
