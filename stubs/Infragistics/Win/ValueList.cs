// Stand-in for the Infragistics WinForms controls: value lists, the pairs of a stored value and
// the text shown for it, used by combo editors, option sets and grid columns.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win
{
    public interface IValueList
    {
        string GetText(object dataValue, ref int index);
        object GetValue(int index);
        int SelectedItemIndex { get; set; }
    }

    public class ValueListItem
    {
        public ValueListItem()
        {
        }

        public ValueListItem(object dataValue)
            : this(dataValue, dataValue == null ? string.Empty : dataValue.ToString())
        {
        }

        public ValueListItem(object dataValue, string displayText)
        {
            DataValue = dataValue;
            DisplayText = displayText;
        }

        public object DataValue { get; set; }
        public string DisplayText { get; set; }
        public object Tag { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public System.Windows.Forms.CheckState CheckState { get; set; }

        /// <summary>The object of the bound list that this item stands for; null for an item added by hand.</summary>
        public object ListObject { get; internal set; }

        /// <summary>The position of ListObject in the bound list.</summary>
        public int ListIndex { get; internal set; } = -1;

        public int Index { get { return List == null ? -1 : List.IndexOf(this); } }
        internal ValueListItemsCollection List;

        public override string ToString()
        {
            return DisplayText ?? string.Empty;
        }
    }

    public class ValueListItemsCollection : IEnumerable<ValueListItem>, IList
    {
        private readonly List<ValueListItem> items = new List<ValueListItem>();

        internal ValueListItemsCollection(ValueList valueList)
        {
            ValueList = valueList;
        }

        public ValueList ValueList { get; }

        /// <summary>Raised after any change, so that the control showing the list can follow it.</summary>
        internal event EventHandler Changed;

        public int Count { get { return items.Count; } }

        public ValueListItem this[int index] { get { return items[index]; } }

        public ValueListItem Add(ValueListItem item)
        {
            item.List = this;
            items.Add(item);
            OnChanged();
            return item;
        }

        public ValueListItem Add(object dataValue)
        {
            return Add(new ValueListItem(dataValue));
        }

        public ValueListItem Add(object dataValue, string displayText)
        {
            return Add(new ValueListItem(dataValue, displayText));
        }

        public void AddRange(ValueListItem[] range)
        {
            foreach (ValueListItem item in range)
            {
                item.List = this;
                items.Add(item);
            }
            OnChanged();
        }

        public void Insert(int index, ValueListItem item)
        {
            item.List = this;
            items.Insert(index, item);
            OnChanged();
        }

        public void Remove(ValueListItem item)
        {
            items.Remove(item);
            OnChanged();
        }

        public void Remove(int index)
        {
            RemoveAt(index);
        }

        public void RemoveAt(int index)
        {
            items.RemoveAt(index);
            OnChanged();
        }

        public void Clear()
        {
            items.Clear();
            OnChanged();
        }

        public int IndexOf(ValueListItem item)
        {
            return items.IndexOf(item);
        }

        public bool Contains(ValueListItem item)
        {
            return items.Contains(item);
        }

        public ValueListItem[] All
        {
            get { return items.ToArray(); }
        }

        internal void Sort()
        {
            items.Sort((a, b) => string.Compare(a.DisplayText, b.DisplayText, StringComparison.CurrentCulture));
        }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public IEnumerator<ValueListItem> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }

        object IList.this[int index] { get { return items[index]; } set { items[index] = (ValueListItem)value; OnChanged(); } }
        int IList.Add(object value) { Add((ValueListItem)value); return items.Count - 1; }
        bool IList.Contains(object value) { return items.Contains(value as ValueListItem); }
        int IList.IndexOf(object value) { return items.IndexOf(value as ValueListItem); }
        void IList.Insert(int index, object value) { Insert(index, (ValueListItem)value); }
        void IList.Remove(object value) { Remove(value as ValueListItem); }
        bool IList.IsFixedSize { get { return false; } }
        bool IList.IsReadOnly { get { return false; } }
        void ICollection.CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return this; } }
    }

    public class ValueList : IValueList
    {
        public ValueList()
        {
            ValueListItems = new ValueListItemsCollection(this);
        }

        public ValueList(int key) : this()
        {
            Key = key.ToString();
        }

        public string Key { get; set; }
        public object Tag { get; set; }
        public ValueListItemsCollection ValueListItems { get; }
        public int SelectedItemIndex { get; set; } = -1;

        public ValueListItem SelectedItem
        {
            get { return SelectedItemIndex >= 0 && SelectedItemIndex < ValueListItems.Count ? ValueListItems[SelectedItemIndex] : null; }
            set { SelectedItemIndex = value == null ? -1 : ValueListItems.IndexOf(value); }
        }

        public object GetValue(int index)
        {
            return index >= 0 && index < ValueListItems.Count ? ValueListItems[index].DataValue : null;
        }
        public ValueListDisplayStyle DisplayStyle { get; set; }
        /// <summary>
        /// Setting SortStyle does not reorder the items in this stub, so they stay in the order
        /// they were added, unlike Infragistics, which keeps them sorted when the style is
        /// ascending or descending.
        /// </summary>
        public ValueListSortStyle SortStyle { get; set; }
        public Appearance Appearance { get; set; }

        /// <summary>The first item whose stored value equals the given one, or null.</summary>
        public ValueListItem FindByDataValue(object dataValue)
        {
            foreach (ValueListItem item in ValueListItems)
            {
                if (SameValue(item.DataValue, dataValue))
                {
                    return item;
                }
            }
            return null;
        }

        public ValueListItem FindString(string text)
        {
            foreach (ValueListItem item in ValueListItems)
            {
                if (item.DisplayText != null && text != null && item.DisplayText.StartsWith(text, StringComparison.CurrentCultureIgnoreCase))
                {
                    return item;
                }
            }
            return null;
        }

        public ValueListItem FindStringExact(string text)
        {
            foreach (ValueListItem item in ValueListItems)
            {
                if (string.Equals(item.DisplayText, text, StringComparison.CurrentCultureIgnoreCase))
                {
                    return item;
                }
            }
            return null;
        }

        public string GetText(object dataValue, ref int index)
        {
            ValueListItem item = FindByDataValue(dataValue);
            index = item == null ? -1 : item.Index;
            if (item != null)
            {
                return DisplayStyle == ValueListDisplayStyle.DataValue ? Convert.ToString(item.DataValue) : item.DisplayText;
            }
            return dataValue == null ? null : dataValue.ToString();
        }

        internal static bool SameValue(object a, object b)
        {
            if (a == null || a == DBNull.Value) return b == null || b == DBNull.Value;
            if (b == null || b == DBNull.Value) return false;
            if (a.Equals(b)) return true;
            try
            {
                // Values of different numeric types (an int key against a long column) compare by value.
                if (a is IConvertible && b is IConvertible && !(a is string) && !(b is string))
                {
                    return Convert.ToDecimal(a).Equals(Convert.ToDecimal(b));
                }
            }
            catch (Exception)
            {
            }
            return string.Equals(a.ToString(), b.ToString());
        }
    }

    /// <summary>A value list filled from a data source.</summary>
    public class BindableValueList : ValueList
    {
    }
}
