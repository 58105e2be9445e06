// Stand-in for the Infragistics WinForms controls: the explorer bar, built on
// System.Windows.Forms.TreeView: each group is a root node, its items the nodes under it.
// Clicking an item raises ItemClick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
    public enum ItemHotTrackStyle { Colorful, Highlight, Underline }
    public enum NavigationPaneExpansionMode { OnButtonClick }

    public class ItemSettings
    {
        private readonly Action changed;
        private DefaultableBoolean enabled;

        internal ItemSettings(Action changed)
        {
            this.changed = changed;
        }

        public DefaultableBoolean Enabled { get { return enabled; } set { enabled = value; changed(); } }
        public Appearance AppearancesSmall { get; set; } = new Appearance();
        public ItemHotTrackStyle HotTrackStyle { get; set; }
        public GroupStyle Style { get; set; }
    }

    public class UltraExplorerBarItem
    {
        public UltraExplorerBarItem()
        {
            Node.Tag = this;
            Settings = new ItemSettings(Show);
        }

        public UltraExplorerBarItem(string key) : this()
        {
            Key = key;
        }

        internal TreeNode Node { get; } = new TreeNode();
        public string Key { get; set; }
        public object Tag { get; set; }
        public ItemSettings Settings { get; }
        public UltraExplorerBarGroup Group { get; internal set; }

        public string Text { get { return Node.Text; } set { Node.Text = value; } }

        public bool Visible { get; set; } = true;

        internal bool IsEnabled { get { return Settings.Enabled != DefaultableBoolean.False && (Group == null || Group.Enabled); } }

        internal void Show()
        {
            Node.ForeColor = IsEnabled ? Color.Empty : SystemColors.GrayText;
        }
    }

    public class UltraExplorerBarItemsCollection : IEnumerable<UltraExplorerBarItem>
    {
        private readonly UltraExplorerBarGroup group;
        private readonly List<UltraExplorerBarItem> items = new List<UltraExplorerBarItem>();

        internal UltraExplorerBarItemsCollection(UltraExplorerBarGroup group)
        {
            this.group = group;
        }

        public int Count { get { return items.Count; } }
        public UltraExplorerBarItem this[int index] { get { return items[index]; } }
        public UltraExplorerBarItem this[string key] { get { return items.FirstOrDefault(i => string.Equals(i.Key, key, StringComparison.OrdinalIgnoreCase)); } }

        public UltraExplorerBarItem Add(string key, string text)
        {
            var item = new UltraExplorerBarItem(key) { Text = text };
            AddRange(new[] { item });
            return item;
        }

        public void AddRange(UltraExplorerBarItem[] range)
        {
            foreach (UltraExplorerBarItem i in range)
            {
                i.Group = group;
                items.Add(i);
                group.Node.Nodes.Add(i.Node);
                i.Show();
            }
        }

        public bool Exists(string key)
        {
            return this[key] != null;
        }

        public IEnumerator<UltraExplorerBarItem> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class GroupSettings
    {
        public GroupStyle Style { get; set; }
        public Appearance AppearancesSmall { get; set; } = new Appearance();
    }

    public class UltraExplorerBarGroup
    {
        private bool enabled = true;

        public UltraExplorerBarGroup()
        {
            Node.Tag = this;
            Items = new UltraExplorerBarItemsCollection(this);
        }

        public UltraExplorerBarGroup(string key) : this()
        {
            Key = key;
        }

        internal TreeNode Node { get; } = new TreeNode();
        public string Key { get; set; }
        public object Tag { get; set; }
        public UltraExplorerBarItemsCollection Items { get; }
        public GroupSettings Settings { get; } = new GroupSettings();
        public UltraExplorerBarContainerControl Container { get; set; }

        public string Text { get { return Node.Text; } set { Node.Text = value; } }

        public bool Expanded
        {
            get { return Node.IsExpanded; }
            set { if (value) Node.Expand(); else Node.Collapse(); }
        }

        /// <summary>A disabled group shows its items greyed and they raise no ItemClick.</summary>
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                Node.ForeColor = value ? Color.Empty : SystemColors.GrayText;
                foreach (UltraExplorerBarItem i in Items)
                {
                    i.Show();
                }
            }
        }
    }

    public class UltraExplorerBarGroupsCollection : IEnumerable<UltraExplorerBarGroup>
    {
        private readonly UltraExplorerBar bar;
        private readonly List<UltraExplorerBarGroup> groups = new List<UltraExplorerBarGroup>();

        internal UltraExplorerBarGroupsCollection(UltraExplorerBar bar)
        {
            this.bar = bar;
        }

        public int Count { get { return groups.Count; } }
        public UltraExplorerBarGroup this[int index] { get { return groups[index]; } }
        public UltraExplorerBarGroup this[string key] { get { return groups.FirstOrDefault(g => string.Equals(g.Key, key, StringComparison.OrdinalIgnoreCase)); } }

        public UltraExplorerBarGroup Add(string key, string text)
        {
            var g = new UltraExplorerBarGroup(key) { Text = text };
            AddRange(new[] { g });
            return g;
        }

        public void AddRange(UltraExplorerBarGroup[] range)
        {
            foreach (UltraExplorerBarGroup g in range)
            {
                groups.Add(g);
                bar.Nodes.Add(g.Node);
                g.Node.Expand();
            }
        }

        public bool Exists(string key)
        {
            return this[key] != null;
        }

        public IEnumerator<UltraExplorerBarGroup> GetEnumerator() { return groups.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraExplorerBarContainerControl : Panel
    {
    }

    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs(UltraExplorerBarItem item) { Item = item; }
        public UltraExplorerBarItem Item { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemEventArgs e);

    public class UltraExplorerBar : TreeView, ISupportInitialize
    {
        public UltraExplorerBar()
        {
            Groups = new UltraExplorerBarGroupsCollection(this);
            FullRowSelect = true;
            ShowLines = false;
            HideSelection = false;
        }

        public UltraExplorerBarGroupsCollection Groups { get; }
        public UltraExplorerBarStyle Style { get; set; }
        public UltraExplorerBarViewStyle ViewStyle { get; set; }
        public GroupSettings GroupSettings { get; } = new GroupSettings();
        public ItemSettings ItemSettings { get; } = new ItemSettings(() => { });
        public NavigationPaneExpansionMode NavigationPaneExpansionMode { get; set; }
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }

        public event ItemClickEventHandler ItemClick;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseClick(e);
            UltraExplorerBarItem item = e.Node == null ? null : e.Node.Tag as UltraExplorerBarItem;
            if (item != null && item.IsEnabled)
            {
                ItemClick?.Invoke(this, new ItemEventArgs(item));
            }
        }
    }
}
