// Stand-in for the Infragistics WinForms controls: the list view, built on
// System.Windows.Forms.ListView. Each UltraListViewItem is shown by a ListViewItem with its Value
// as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinListView
{
    public class UltraListViewItem : Infragistics.Shared.IKeyedSubObject
    {
        private object value;
        private CheckState checkState;

        public UltraListViewItem()
        {
            Item.Tag = this;
        }

        public UltraListViewItem(string key) : this()
        {
            Key = key;
        }

        public UltraListViewItem(string key, object value) : this(key)
        {
            Value = value;
        }

        internal ListViewItem Item { get; } = new ListViewItem();
        public string Key { get; set; }
        public object Tag { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public UltraListView Control { get { return Item.ListView as UltraListView; } }
        public int Index { get { return Item.Index; } }

        public object Value
        {
            get { return value; }
            set { this.value = value; Item.Text = value == null ? string.Empty : value.ToString(); }
        }

        public string Text { get { return Item.Text; } }

        public CheckState CheckState
        {
            get { return Item.ListView != null && Item.ListView.CheckBoxes ? (Item.Checked ? CheckState.Checked : CheckState.Unchecked) : checkState; }
            set { checkState = value; Item.Checked = value == CheckState.Checked; }
        }

        public bool IsSelected
        {
            get { return Item.Selected; }
            set { Item.Selected = value; }
        }

        public override string ToString()
        {
            return Text;
        }
    }

    public class UltraListViewItemsCollection : IEnumerable<UltraListViewItem>
    {
        private readonly UltraListView view;

        internal UltraListViewItemsCollection(UltraListView view)
        {
            this.view = view;
        }

        private IEnumerable<UltraListViewItem> Items
        {
            get { return view.BaseItems.Cast<ListViewItem>().Select(i => (UltraListViewItem)i.Tag); }
        }

        public int Count { get { return view.BaseItems.Count; } }
        public UltraListViewItem this[int index] { get { return (UltraListViewItem)view.BaseItems[index].Tag; } }
        public UltraListViewItem this[string key] { get { return Items.FirstOrDefault(i => i.Key == key); } }
        public UltraListViewItem[] All { get { return Items.ToArray(); } }

        public UltraListViewItem Add(UltraListViewItem item)
        {
            view.BaseItems.Add(item.Item);
            item.CheckState = item.CheckState;
            return item;
        }

        public UltraListViewItem Add(string key, object value)
        {
            return Add(new UltraListViewItem(key, value));
        }

        public void AddRange(UltraListViewItem[] items)
        {
            foreach (UltraListViewItem i in items)
            {
                Add(i);
            }
        }

        public void Remove(UltraListViewItem item)
        {
            view.BaseItems.Remove(item.Item);
        }

        public void Clear()
        {
            view.BaseItems.Clear();
        }

        public bool Exists(string key)
        {
            return this[key] != null;
        }

        public IEnumerator<UltraListViewItem> GetEnumerator() { return Items.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraListViewSelectedItemsCollection : IEnumerable<UltraListViewItem>
    {
        private readonly UltraListView view;

        internal UltraListViewSelectedItemsCollection(UltraListView view)
        {
            this.view = view;
        }

        private List<UltraListViewItem> Items
        {
            get { return view.BaseSelectedItems.Cast<ListViewItem>().Select(i => (UltraListViewItem)i.Tag).ToList(); }
        }

        public int Count { get { return view.BaseSelectedItems.Count; } }
        public UltraListViewItem this[int index] { get { return Items[index]; } }

        public void Add(UltraListViewItem item)
        {
            item.IsSelected = true;
        }

        public void Clear()
        {
            foreach (UltraListViewItem i in Items)
            {
                i.IsSelected = false;
            }
        }

        public IEnumerator<UltraListViewItem> GetEnumerator() { return Items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ViewSettingsList
    {
        private readonly UltraListView view;
        private CheckBoxStyle checkBoxStyle;

        internal ViewSettingsList(UltraListView view)
        {
            this.view = view;
        }

        /// <summary>
        /// MultiColumn, ImageSize and ColumnWidth are only stored and never change how the list is
        /// laid out, unlike Infragistics, which applies them.
        /// </summary>
        public bool MultiColumn { get; set; }
        public Size ImageSize { get; set; }
        public int ColumnWidth { get; set; }

        public CheckBoxStyle CheckBoxStyle
        {
            get { return checkBoxStyle; }
            set { checkBoxStyle = value; view.CheckBoxes = value != CheckBoxStyle.None; }
        }
    }

    public class ViewSettingsDetails
    {
        public Size ColumnHeaderImageSize { get; set; }
        public Size ImageSize { get; set; }
    }

    public class ItemSettings
    {
        private readonly UltraListView view;

        internal ItemSettings(UltraListView view)
        {
            this.view = view;
        }

        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance SelectedAppearance { get; set; } = new Appearance();
        public DefaultableBoolean HideSelection { get; set; }

        private SelectionType selectionType;

        public SelectionType SelectionType
        {
            get { return selectionType; }
            set { selectionType = value; view.MultiSelect = value != SelectionType.Single; }
        }
    }

    public class ItemSelectionChangedEventArgs : EventArgs
    {
        public ItemSelectionChangedEventArgs(UltraListViewSelectedItemsCollection selectedItems) { SelectedItems = selectedItems; }
        public UltraListViewSelectedItemsCollection SelectedItems { get; }
    }

    public class ItemCheckStateChangedEventArgs : EventArgs
    {
        public ItemCheckStateChangedEventArgs(UltraListViewItem item) { Item = item; }
        public UltraListViewItem Item { get; }
    }

    public delegate void ItemSelectionChangedEventHandler(object sender, ItemSelectionChangedEventArgs e);
    public delegate void ItemCheckStateChangedEventHandler(object sender, ItemCheckStateChangedEventArgs e);

    public class UltraListView : ListView, ISupportInitialize
    {
        private UltraListViewStyle view;

        public UltraListView()
        {
            Items = new UltraListViewItemsCollection(this);
            SelectedItems = new UltraListViewSelectedItemsCollection(this);
            ViewSettingsList = new ViewSettingsList(this);
            ItemSettings = new ItemSettings(this);
            HideSelection = false;
            base.View = System.Windows.Forms.View.List;
            base.ItemSelectionChanged += (s, e) => ItemSelectionChanged?.Invoke(this, new ItemSelectionChangedEventArgs(SelectedItems));
            base.ItemChecked += (s, e) => ItemCheckStateChanged?.Invoke(this, new ItemCheckStateChangedEventArgs((UltraListViewItem)e.Item.Tag));
        }

        internal ListViewItemCollection BaseItems { get { return base.Items; } }
        internal SelectedListViewItemCollection BaseSelectedItems { get { return base.SelectedItems; } }

        public new UltraListViewItemsCollection Items { get; }
        public new UltraListViewSelectedItemsCollection SelectedItems { get; }
        /// <summary>The items whose check box is ticked.</summary>
        public new List<UltraListViewItem> CheckedItems { get { return Items.Where(i => i.CheckState == CheckState.Checked).ToList(); } }
        public ViewSettingsList ViewSettingsList { get; }
        public ViewSettingsDetails ViewSettingsDetails { get; } = new ViewSettingsDetails();
        public ItemSettings ItemSettings { get; }
        /// <summary>
        /// The appearances, border style and styling flags are only stored in this stub; nothing
        /// draws with them, whereas Infragistics applies them when it paints the list.
        /// </summary>
        public Appearance Appearance { get; set; } = new Appearance();
        public UIElementBorderStyle BorderStyle2 { get; set; }
        public int ScrollbarSmallChangeHorizontal { get; set; }
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }

        public new event ItemSelectionChangedEventHandler ItemSelectionChanged;
        public event ItemCheckStateChangedEventHandler ItemCheckStateChanged;

        /// <summary>
        /// Every style but Details is shown as a plain WinForms list in this stub, while
        /// Infragistics lays out its other styles, such as icons or tiles, in their own way.
        /// </summary>
        public new UltraListViewStyle View
        {
            get { return view; }
            set
            {
                view = value;
                base.View = value == UltraListViewStyle.Details ? System.Windows.Forms.View.Details : System.Windows.Forms.View.List;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
