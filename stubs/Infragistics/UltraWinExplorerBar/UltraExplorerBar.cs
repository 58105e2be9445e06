// Stand-in for the Infragistics WinForms controls: the explorer bar, built on a
// System.Windows.Forms Panel: each group is a header button over its item links or its container
// control. Clicking an item raises ItemClick.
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

    /// <summary>The appearance of a group or an item at one size.</summary>
    public class AppearancesHolder
    {
        public AppearanceBase Appearance { get; set; } = new Appearance();
    }

    public class ItemSettings
    {
        private readonly Action changed;
        private DefaultableBoolean enabled;

        internal ItemSettings(Action changed)
        {
            this.changed = changed;
        }

        public DefaultableBoolean Enabled { get { return enabled; } set { enabled = value; changed(); } }
        public AppearancesHolder AppearancesSmall { get; } = new AppearancesHolder();
        public ItemHotTrackStyle HotTrackStyle { get; set; }
        public ItemStyle Style { get; set; }
    }

    public class UltraExplorerBarItem
    {
        public UltraExplorerBarItem()
        {
            Settings = new ItemSettings(Show);
        }

        public UltraExplorerBarItem(string key) : this()
        {
            Key = key;
        }

        public string Key { get; set; }
        public object Tag { get; set; }
        public ItemSettings Settings { get; }
        public UltraExplorerBarGroup Group { get; internal set; }
        public string Text { get; set; }
        /// <summary>
        /// Changing an item's Visible or Text does not lay the bar out again in this stub, so the
        /// change shows only at the next relayout, unlike Infragistics, which updates the display
        /// at once.
        /// </summary>
        public bool Visible { get; set; } = true;

        /// <summary>
        /// An item whose Enabled is Default counts as enabled here unless its group is disabled,
        /// and the bar's own ItemSettings are never consulted, unlike Infragistics, where Default
        /// takes the setting from the group and bar.
        /// </summary>
        internal bool IsEnabled { get { return Settings.Enabled != DefaultableBoolean.False && (Group == null || Group.Enabled); } }

        internal void Show()
        {
            Group?.Show();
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

        public UltraExplorerBarItem Add(string key)
        {
            return Add(key, key);
        }

        public UltraExplorerBarItem Add(UltraExplorerBarItem item)
        {
            AddRange(new[] { item });
            return item;
        }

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
            }
            group.Show();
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
        public AppearancesHolder AppearancesSmall { get; } = new AppearancesHolder();
        public AppearancesHolder AppearancesLarge { get; } = new AppearancesHolder();
        public string NavigationPaneCollapsedGroupAreaText { get; set; }
    }

    public class UltraExplorerBarGroup
    {
        private bool enabled = true;

        private bool expanded = true;
        private bool visible = true;
        private string text;
        private FlowLayoutPanel links;

        public UltraExplorerBarGroup()
        {
            Items = new UltraExplorerBarItemsCollection(this);
        }

        public UltraExplorerBarGroup(string key) : this()
        {
            Key = key;
        }

        public string Key { get; set; }
        public object Tag { get; set; }
        public UltraExplorerBarItemsCollection Items { get; }
        public GroupSettings Settings { get; } = new GroupSettings();
        internal UltraExplorerBar Bar { get; set; }

        public UltraExplorerBarContainerControl Container
        {
            get { return container; }
            set { container = value; Bar?.ShowGroups(); }
        }
        private UltraExplorerBarContainerControl container;

        public string Text { get { return text; } set { text = value; Bar?.ShowGroups(); } }
        public bool Expanded { get { return expanded; } set { expanded = value; Bar?.ShowGroups(); } }
        public bool Visible { get { return visible; } set { visible = value; Bar?.ShowGroups(); } }

        public bool Selected
        {
            get { return Expanded; }
            set { if (value) Expanded = true; }
        }

        /// <summary>What shows under the header: the container control, or a link for each item.</summary>
        internal Control Body(UltraExplorerBar bar)
        {
            if (container != null)
            {
                return container;
            }
            links = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true, Padding = new Padding(12, 2, 2, 2) };
            foreach (UltraExplorerBarItem item in Items.Where(i => i.Visible))
            {
                UltraExplorerBarItem target = item;
                var link = new LinkLabel { Text = item.Text ?? item.Key, AutoSize = true, Enabled = item.IsEnabled };
                link.LinkClicked += (s, e) => bar.OnItemClick(target);
                links.Controls.Add(link);
            }
            return links;
        }

        internal void Show()
        {
            Bar?.ShowGroups();
        }

        /// <summary>A disabled group shows its items greyed and they raise no ItemClick.</summary>
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                Bar?.ShowGroups();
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

        public UltraExplorerBarGroup Add(string key)
        {
            return Add(key, key);
        }

        public UltraExplorerBarGroup Add(UltraExplorerBarGroup group)
        {
            AddRange(new[] { group });
            return group;
        }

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
                g.Bar = bar;
                groups.Add(g);
            }
            bar.ShowGroups();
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

    /// <summary>
    /// The groups one under another: a header button for each (a click opens or closes it), then
    /// its items as links, or its container control. Clicking an item raises ItemClick.
    /// </summary>
    public class UltraExplorerBar : Panel, ISupportInitialize
    {
        private bool initializing;

        public UltraExplorerBar()
        {
            Groups = new UltraExplorerBarGroupsCollection(this);
            AutoScroll = true;
        }

        public UltraExplorerBarGroupsCollection Groups { get; }
        /// <summary>
        /// Style and ViewStyle are only stored: ShowGroups always stacks header buttons over links
        /// whatever they hold, unlike Infragistics, where they change the control's look and
        /// behaviour.
        /// </summary>
        public UltraExplorerBarStyle Style { get; set; }
        public UltraExplorerBarViewStyle ViewStyle { get; set; }
        public GroupSettings GroupSettings { get; } = new GroupSettings();
        /// <summary>
        /// The bar-wide ItemSettings gets a no-op callback, so setting it neither relays out the
        /// bar nor affects any item here, unlike Infragistics, where it supplies defaults to every
        /// item.
        /// </summary>
        public ItemSettings ItemSettings { get; } = new ItemSettings(() => { });
        public NavigationPaneExpansionMode NavigationPaneExpansionMode { get; set; }
        public Size NavigationPaneFlyoutSize { get; set; }
        public bool NavigationOverflowButtonAreaVisible { get; set; }
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }

        public event ItemClickEventHandler ItemClick;

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            ShowGroups();
        }

        internal void OnItemClick(UltraExplorerBarItem item)
        {
            if (item.IsEnabled)
            {
                ItemClick?.Invoke(this, new ItemEventArgs(item));
            }
        }

        /// <summary>Lays the groups out again after groups, items or their state changed.</summary>
        internal void ShowGroups()
        {
            if (initializing)
            {
                return;
            }
            SuspendLayout();
            foreach (Control c in Controls.Cast<Control>().ToList())
            {
                if (!(c is UltraExplorerBarContainerControl))
                {
                    c.Dispose();
                }
                else
                {
                    c.Visible = false;
                }
            }
            foreach (UltraExplorerBarGroup group in Groups.Reverse())
            {
                if (!group.Visible)
                {
                    continue;
                }
                Control body = group.Body(this);
                if (body != null)
                {
                    body.Dock = DockStyle.Top;
                    body.Visible = group.Expanded;
                    if (body.Parent != this) Controls.Add(body);
                    body.BringToFront();
                }
                UltraExplorerBarGroup target = group;
                var header = new Button { Text = group.Text, Dock = DockStyle.Top, Enabled = group.Enabled, TextAlign = ContentAlignment.MiddleLeft, Height = 26 };
                header.Click += (s, e) => { target.Expanded = !target.Expanded; };
                Controls.Add(header);
                header.BringToFront();
            }
            ResumeLayout();
        }
    }
}
