// Stand-in for the Infragistics WinForms controls: the toolbars manager and its ribbon, toolbars
// and dock areas. The ribbon shows in the top dock area as a strip of tab buttons over a
// System.Windows.Forms ToolStrip with the chosen tab's tools (groups apart by separators); the
// application menu is a "File" drop-down; each toolbar is a ToolStrip of its own. Clicking a tool
// raises ToolClick with that tool.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    public class RibbonGroup
    {
        public RibbonGroup(string key)
        {
            Key = key;
            Tools = new ToolsCollection(() => Tab == null ? null : Tab.Manager);
        }

        public RibbonGroup(string key, string caption) : this(key)
        {
            Caption = caption;
        }

        public RibbonGroup(string key, string caption, ToolBase[] tools) : this(key, caption)
        {
            Tools.AddRange(tools);
        }

        public string Key { get; }
        public string Caption { get; set; }
        public ToolsCollection Tools { get; }
        public int MergeOrder { get; set; }
        /// <summary>
        /// Only stored: group tools always show at one size. In the Infragistics ribbon this sets
        /// the default size of the group's tools.
        /// </summary>
        public RibbonToolSize PreferredToolSize { get; set; }
        internal RibbonTab Tab { get; set; }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Tab?.Manager?.StructureChanged(); }
        }
        private bool visible = true;
    }

    public class RibbonGroupSettings
    {
        public Appearance CaptionAppearance { get; set; } = new Appearance();
    }

    public class RibbonGroupsCollection : IEnumerable<RibbonGroup>
    {
        private readonly RibbonTab tab;
        private readonly List<RibbonGroup> groups = new List<RibbonGroup>();

        internal RibbonGroupsCollection(RibbonTab tab)
        {
            this.tab = tab;
        }

        public int Count { get { return groups.Count; } }
        public RibbonGroup this[int index] { get { return groups[index]; } }
        public RibbonGroup this[string key] { get { return groups.FirstOrDefault(g => string.Equals(g.Key, key, StringComparison.OrdinalIgnoreCase)); } }

        public RibbonGroup Add(string key)
        {
            var g = new RibbonGroup(key);
            AddRange(new[] { g });
            return g;
        }

        public RibbonGroup Add(RibbonGroup group)
        {
            AddRange(new[] { group });
            return group;
        }

        public void Insert(int index, RibbonGroup group)
        {
            group.Tab = tab;
            groups.Insert(Math.Max(0, Math.Min(index, groups.Count)), group);
            tab.Manager?.StructureChanged();
        }

        public void RemoveAt(int index)
        {
            groups.RemoveAt(index);
            tab.Manager?.StructureChanged();
        }

        public void AddRange(RibbonGroup[] range)
        {
            foreach (RibbonGroup g in range)
            {
                g.Tab = tab;
                groups.Add(g);
            }
            tab.Manager?.StructureChanged();
        }

        public bool Exists(string key)
        {
            return this[key] != null;
        }

        public IEnumerator<RibbonGroup> GetEnumerator() { return groups.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class RibbonTab
    {
        private string caption;
        private bool visible = true;

        public RibbonTab(string key)
        {
            Key = key;
            Groups = new RibbonGroupsCollection(this);
        }

        public RibbonTab(string key, string caption) : this(key)
        {
            this.caption = caption;
        }

        public string Key { get; }
        public RibbonGroupsCollection Groups { get; }
        public RibbonGroupSettings GroupSettings { get; } = new RibbonGroupSettings();
        internal Ribbon Ribbon { get; set; }
        internal UltraToolbarsManager Manager { get { return Ribbon == null ? null : Ribbon.Manager; } }

        public string Caption { get { return caption; } set { caption = value; Manager?.StructureChanged(); } }
        public bool Visible { get { return visible; } set { visible = value; Manager?.StructureChanged(); } }
    }

    public class RibbonTabsCollection : IEnumerable<RibbonTab>
    {
        private readonly Ribbon ribbon;
        private readonly List<RibbonTab> tabs = new List<RibbonTab>();

        internal RibbonTabsCollection(Ribbon ribbon)
        {
            this.ribbon = ribbon;
        }

        public int Count { get { return tabs.Count; } }
        public RibbonTab this[int index] { get { return tabs[index]; } }
        public RibbonTab this[string key] { get { return tabs.FirstOrDefault(t => string.Equals(t.Key, key, StringComparison.OrdinalIgnoreCase)); } }

        public RibbonTab Add(string key)
        {
            var t = new RibbonTab(key);
            AddRange(new[] { t });
            return t;
        }

        public void AddRange(RibbonTab[] range)
        {
            foreach (RibbonTab t in range)
            {
                t.Ribbon = ribbon;
                tabs.Add(t);
            }
            ribbon.Manager.StructureChanged();
        }

        public bool Exists(string key)
        {
            return this[key] != null;
        }

        public IEnumerator<RibbonTab> GetEnumerator() { return tabs.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>A part of the application menu that holds tools.</summary>
    public class ApplicationMenuArea
    {
        internal ApplicationMenuArea(UltraToolbarsManager manager)
        {
            NonInheritedTools = new ToolsCollection(() => manager);
        }

        public ToolsCollection NonInheritedTools { get; }
        public ToolsCollection Tools { get { return NonInheritedTools; } }
    }

    public class ApplicationMenu
    {
        internal ApplicationMenu(UltraToolbarsManager manager)
        {
            ToolAreaLeft = new ApplicationMenuArea(manager);
            ToolAreaRight = new ApplicationMenuArea(manager);
            FooterToolbar = new ApplicationMenuArea(manager);
        }

        public ApplicationMenuArea ToolAreaLeft { get; }
        public ApplicationMenuArea ToolAreaRight { get; }
        public ApplicationMenuArea FooterToolbar { get; }
    }

    public class ApplicationMenu2010AreaSettings
    {
        public AppearanceBase Appearance { get; set; } = new Appearance();
    }

    public class ApplicationMenu2010Area
    {
        public ApplicationMenu2010AreaSettings Settings { get; } = new ApplicationMenu2010AreaSettings();
    }

    /// <summary>The look of the backstage application menu; it only styles the menu.</summary>
    public class ApplicationMenu2010
    {
        public ApplicationMenu2010Area ContentArea { get; } = new ApplicationMenu2010Area();
        public ApplicationMenu2010Area HeaderArea { get; } = new ApplicationMenu2010Area();
        public AppearanceBase HeaderAppearance { get; set; } = new Appearance();
    }

    public class Ribbon
    {
        private bool visible;
        private RibbonTab selectedTab;

        internal Ribbon(UltraToolbarsManager manager)
        {
            Manager = manager;
            Tabs = new RibbonTabsCollection(this);
            ApplicationMenu = new ApplicationMenu(manager);
        }

        internal UltraToolbarsManager Manager { get; }
        public RibbonTabsCollection Tabs { get; }
        public RibbonTabsCollection NonInheritedRibbonTabs { get { return Tabs; } }
        public ApplicationMenu ApplicationMenu { get; }
        public ApplicationMenu2010 ApplicationMenu2010 { get; } = new ApplicationMenu2010();
        /// <summary>
        /// FileMenuStyle and Caption are only stored. The application menu always shows as the File
        /// drop-down and no caption shows, while the Infragistics ribbon takes its application menu
        /// or backstage look from FileMenuStyle and shows Caption in the form's title area.
        /// </summary>
        public FileMenuStyle FileMenuStyle { get; set; }
        public string Caption { get; set; }

        public bool Visible { get { return visible; } set { visible = value; Manager.StructureChanged(); } }

        public RibbonTab SelectedTab
        {
            get { return selectedTab ?? Tabs.FirstOrDefault(t => t.Visible); }
            set { selectedTab = value; Manager.StructureChanged(); }
        }
    }

    /// <summary>
    /// Every setting here is only stored. The strips built by the manager cannot float, be dragged
    /// to another side, or be hidden or customized by the user, which the Infragistics manager lets
    /// these settings allow or forbid.
    /// </summary>
    public class ToolbarSettings
    {
        public DefaultableBoolean AllowHiding { get; set; }
        public DefaultableBoolean AllowFloating { get; set; }
        public DefaultableBoolean AllowDockTop { get; set; }
        public DefaultableBoolean AllowDockBottom { get; set; }
        public DefaultableBoolean AllowDockLeft { get; set; }
        public DefaultableBoolean AllowDockRight { get; set; }
        public DefaultableBoolean AllowCustomize { get; set; }
        public bool ForceSerialization { get; set; }
        public ToolOrientation ToolOrientation { get; set; }
    }

    public enum ToolOrientation { Horizontal, Vertical }

    public class RibbonTabAreaUIElement : UIElement
    {
        public RibbonTabAreaUIElement(UIElement parent, Rectangle rect) : base(parent, rect) { }
    }

    public class ScenicApplicationMenuButtonUIElement : UIElement
    {
        public ScenicApplicationMenuButtonUIElement(UIElement parent, Rectangle rect) : base(parent, rect) { }
    }

    public class RibbonPagerAreaUIElement : UIElement
    {
        public RibbonPagerAreaUIElement(UIElement parent, Rectangle rect) : base(parent, rect) { }
    }

    public class UltraToolbar
    {
        private bool visible = true;

        public UltraToolbar(string key)
        {
            Key = key;
            Tools = new ToolsCollection(() => Manager);
        }

        public string Key { get; }
        public string Text { get; set; }
        public ToolsCollection Tools { get; }
        public ToolsCollection NonInheritedTools { get { return Tools; } }
        public ToolbarSettings Settings { get; } = new ToolbarSettings();
        public DockedPosition DockedPosition { get; set; } = DockedPosition.Top;
        public int DockedRow { get; set; }
        public int DockedColumn { get; set; }
        public Size FloatingSize { get; set; }
        public Point FloatingLocation { get; set; }
        internal UltraToolbarsManager Manager { get; set; }

        public bool Visible { get { return visible; } set { visible = value; Manager?.StructureChanged(); } }
    }

    public class ToolbarsCollection : IEnumerable<UltraToolbar>
    {
        private readonly UltraToolbarsManager manager;
        private readonly List<UltraToolbar> toolbars = new List<UltraToolbar>();

        internal ToolbarsCollection(UltraToolbarsManager manager)
        {
            this.manager = manager;
        }

        public int Count { get { return toolbars.Count; } }
        public UltraToolbar this[int index] { get { return toolbars[index]; } }
        public UltraToolbar this[string key] { get { return toolbars.FirstOrDefault(t => string.Equals(t.Key, key, StringComparison.OrdinalIgnoreCase)); } }

        public void AddRange(UltraToolbar[] range)
        {
            foreach (UltraToolbar t in range)
            {
                t.Manager = manager;
                toolbars.Add(t);
            }
            manager.StructureChanged();
        }

        public bool Exists(string key)
        {
            return this[key] != null;
        }

        public IEnumerator<UltraToolbar> GetEnumerator() { return toolbars.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraToolbarsManager : Component, ISupportInitialize
    {
        private readonly List<UltraToolbarsDockArea> dockAreas = new List<UltraToolbarsDockArea>();
        private readonly Dictionary<ToolBase, ToolStripItem> shown = new Dictionary<ToolBase, ToolStripItem>();
        private readonly Dictionary<Control, string> contextMenus = new Dictionary<Control, string>();
        private bool initializing;
        private bool building;

        public UltraToolbarsManager()
        {
            Tools = new ToolsCollection(() => this);
            Toolbars = new ToolbarsCollection(this);
            Ribbon = new Ribbon(this);
        }

        public UltraToolbarsManager(IContainer container) : this()
        {
            container.Add(this);
        }

        public ToolsCollection Tools { get; }
        public ToolbarsCollection Toolbars { get; }
        public Ribbon Ribbon { get; }
        public ContainerControl DockWithinContainer { get; set; }
        public Type DockWithinContainerBaseType { get; set; }
        public int DesignerFlags { get; set; }
        /// <summary>
        /// Style is only stored, so the strips keep the plain ToolStrip look. The Infragistics
        /// manager uses it to pick the visual style of the ribbon and toolbars.
        /// </summary>
        public ToolbarStyle Style { get; set; }
        public int ShowFullMenusDelay { get; set; }
        public ImageList ImageListSmall { get; set; }
        public ImageList ImageListLarge { get; set; }
        /// <summary>
        /// Only stored: the toolbars of an MDI child are never merged into the parent's, as the
        /// Infragistics manager does when this is true.
        /// </summary>
        public bool MdiMergeable { get; set; }
        public DefaultableBoolean RightAlignedMenus { get; set; }
        /// <summary>
        /// The filter is stored but never called, and the UIElement classes above are never
        /// created. The Infragistics manager passes each UI element it creates through this filter.
        /// </summary>
        public IUIElementCreationFilter CreationFilter { get; set; }
        public ToolbarSettings ToolbarSettings { get; } = new ToolbarSettings();
        public ToolbarSettings MenuSettings { get; } = new ToolbarSettings();
        public bool UseAppStyling { get; set; }
        public bool Office2007UICompatibility { get; set; }
        public bool LockToolbars { get; set; }
        public Cursor Cursor { get; set; }

        /// <summary>Whether the tools respond; false disables every strip the manager shows.</summary>
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; StructureChanged(); }
        }
        private bool enabled = true;

        /// <summary>Whether the ribbon and toolbars show.</summary>
        public bool Visible
        {
            get { return visible; }
            set { visible = value; StructureChanged(); }
        }
        private bool visible = true;

        public bool HideToolbars
        {
            get { return !Visible; }
            set { Visible = !value; }
        }

        public event ToolClickEventHandler ToolClick;
        public event BeforeToolDropdownEventHandler BeforeToolDropdown;
        public event ToolEventHandler ToolValueChanged;

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            StructureChanged();
        }

        /// <summary>Opens the popup menu tool of this key as the context menu of the control.</summary>
        public void SetContextMenuUltra(Control control, string popupMenuKey)
        {
            contextMenus[control] = popupMenuKey;
            control.MouseUp -= OnContextMouseUp;
            control.MouseUp += OnContextMouseUp;
        }

        public void ShowPopup(string popupMenuKey, Control owner)
        {
            PopupMenuTool popup = Tools.Find(popupMenuKey) as PopupMenuTool;
            if (popup == null || owner == null)
            {
                return;
            }
            var e = new BeforeToolDropdownEventArgs(popup, owner);
            BeforeToolDropdown?.Invoke(this, e);
            if (e.Cancel)
            {
                return;
            }
            var menu = new ContextMenuStrip();
            foreach (ToolStripItem item in MenuItems(popup.ToolsResolved))
            {
                menu.Items.Add(item);
            }
            menu.Show(owner, owner.PointToClient(Control.MousePosition));
        }

        private void OnContextMouseUp(object sender, MouseEventArgs e)
        {
            string key;
            if (e.Button == MouseButtons.Right && contextMenus.TryGetValue((Control)sender, out key))
            {
                ShowPopup(key, (Control)sender);
            }
        }

        internal void Register(UltraToolbarsDockArea area)
        {
            if (!dockAreas.Contains(area))
            {
                dockAreas.Add(area);
            }
            StructureChanged();
        }

        internal void OnToolValueChanged(ToolBase tool)
        {
            ToolValueChanged?.Invoke(this, new ToolEventArgs(tool));
        }

        /// <summary>Shows the tools of a key again after their caption, state or visibility changed.</summary>
        internal void ToolChanged(string key)
        {
            if (initializing || building)
            {
                return;
            }
            foreach (KeyValuePair<ToolBase, ToolStripItem> pair in shown)
            {
                if (string.Equals(pair.Key.Key, key, StringComparison.OrdinalIgnoreCase))
                {
                    Apply(pair.Key, pair.Value);
                }
            }
        }

        /// <summary>Builds the strips of the top dock area again after tools, groups or tabs were added or removed.</summary>
        internal void StructureChanged()
        {
            if (initializing || building)
            {
                return;
            }
            // Only the top dock area is ever filled. A toolbar whose DockedPosition is Bottom,
            // Left or Right still shows here at the top, unlike in the Infragistics manager, which
            // docks it on its own side.
            UltraToolbarsDockArea top = dockAreas.FirstOrDefault(a => a.DockedPosition == DockedPosition.Top);
            if (top == null)
            {
                return;
            }
            building = true;
            try
            {
                shown.Clear();
                top.SuspendLayout();
                foreach (Control old in top.Controls.Cast<Control>().ToList())
                {
                    old.Dispose();
                }
                top.Controls.Clear();
                var strips = new List<ToolStrip>();
                if (Ribbon.Visible)
                {
                    strips.Add(RibbonTabStrip());
                    strips.Add(RibbonToolStrip());
                }
                foreach (UltraToolbar toolbar in Toolbars.Where(t => t.Visible))
                {
                    var strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
                    strip.Items.AddRange(StripItems(toolbar.Tools).ToArray());
                    strips.Add(strip);
                }
                if (!visible)
                {
                    strips.Clear();
                }
                int height = 0;
                for (int i = strips.Count - 1; i >= 0; i--)
                {
                    strips[i].Enabled = enabled;
                    strips[i].Dock = DockStyle.Top;
                    top.Controls.Add(strips[i]);
                    height += strips[i].PreferredSize.Height;
                }
                top.Height = height;
                top.ResumeLayout();
            }
            finally
            {
                building = false;
            }
        }

        private ToolStrip RibbonTabStrip()
        {
            var strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
            List<ToolStripItem> menu = new List<ToolStripItem>();
            menu.AddRange(MenuItems(Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools));
            menu.AddRange(MenuItems(Ribbon.ApplicationMenu.ToolAreaRight.NonInheritedTools));
            menu.AddRange(MenuItems(Ribbon.ApplicationMenu.FooterToolbar.NonInheritedTools));
            if (menu.Count > 0)
            {
                var file = new ToolStripDropDownButton("File") { ShowDropDownArrow = false };
                file.DropDownItems.AddRange(menu.ToArray());
                strip.Items.Add(file);
            }
            RibbonTab selected = Ribbon.SelectedTab;
            foreach (RibbonTab tab in Ribbon.Tabs.Where(t => t.Visible))
            {
                RibbonTab target = tab;
                var button = new ToolStripButton(tab.Caption ?? tab.Key) { Checked = tab == selected };
                button.Click += (s, e) => Ribbon.SelectedTab = target;
                strip.Items.Add(button);
            }
            return strip;
        }

        private ToolStrip RibbonToolStrip()
        {
            var strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
            RibbonTab tab = Ribbon.SelectedTab;
            if (tab == null)
            {
                return strip;
            }
            // Group captions and the tab's GroupSettings.CaptionAppearance never show here, while
            // the Infragistics ribbon writes each group's caption below its tools.
            foreach (RibbonGroup group in tab.Groups.Where(g => g.Visible))
            {
                if (strip.Items.Count > 0)
                {
                    strip.Items.Add(new ToolStripSeparator());
                }
                strip.Items.AddRange(StripItems(group.Tools).ToArray());
            }
            return strip;
        }

        private IEnumerable<ToolStripItem> StripItems(ToolsCollection tools)
        {
            foreach (ToolBase tool in tools)
            {
                if (tool.InstanceProps.IsFirstInGroup)
                {
                    yield return new ToolStripSeparator();
                }
                ToolStripItem item;
                if (tool is PopupMenuTool)
                {
                    var drop = new ToolStripDropDownButton();
                    PopupMenuTool popup = (PopupMenuTool)tool;
                    // Cancel on these arguments is ignored and SourceControl is null, so a handler
                    // cannot stop this drop-down from opening, as it can in the Infragistics
                    // manager; ShowPopup does honour Cancel.
                    drop.DropDownOpening += (s, e) => BeforeToolDropdown?.Invoke(this, new BeforeToolDropdownEventArgs(popup, null));
                    drop.DropDownItems.AddRange(MenuItems(popup.ToolsResolved).ToArray());
                    item = drop;
                }
                else if (tool is ComboBoxTool)
                {
                    item = ComboItem((ComboBoxTool)tool);
                }
                else if (tool is LabelTool)
                {
                    item = new ToolStripLabel();
                }
                else
                {
                    item = new ToolStripButton { CheckOnClick = tool is StateButtonTool };
                    Click(item, tool);
                }
                Apply(tool, item);
                shown[tool] = item;
                yield return item;
            }
        }

        private List<ToolStripItem> MenuItems(ToolsCollection tools)
        {
            var items = new List<ToolStripItem>();
            foreach (ToolBase tool in tools)
            {
                if (tool.InstanceProps.IsFirstInGroup && items.Count > 0)
                {
                    items.Add(new ToolStripSeparator());
                }
                ToolStripItem item;
                if (tool is ComboBoxTool)
                {
                    item = ComboItem((ComboBoxTool)tool);
                }
                else if (tool is LabelTool)
                {
                    item = new ToolStripLabel();
                }
                else
                {
                    var menuItem = new ToolStripMenuItem { CheckOnClick = tool is StateButtonTool };
                    if (tool is PopupMenuTool)
                    {
                        menuItem.DropDownItems.AddRange(MenuItems(((PopupMenuTool)tool).ToolsResolved).ToArray());
                    }
                    else
                    {
                        Click(menuItem, tool);
                    }
                    item = menuItem;
                }
                Apply(tool, item);
                shown[tool] = item;
                items.Add(item);
            }
            return items;
        }

        private ToolStripItem ComboItem(ComboBoxTool tool)
        {
            var combo = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            combo.SelectedIndexChanged += (s, e) =>
            {
                if (!building)
                {
                    tool.SelectedIndex = combo.SelectedIndex;
                }
            };
            return combo;
        }

        private void Click(ToolStripItem item, ToolBase tool)
        {
            item.Click += (s, e) =>
            {
                StateButtonTool state = tool as StateButtonTool;
                if (state != null)
                {
                    state.Checked = item is ToolStripButton ? ((ToolStripButton)item).Checked : ((ToolStripMenuItem)item).Checked;
                }
                var args = new ToolClickEventArgs(tool, null);
                tool.OnToolClick(args);
                ToolClick?.Invoke(this, args);
            };
        }

        /// <summary>Gives a strip item the caption, image, state and visibility of its tool.</summary>
        private void Apply(ToolBase tool, ToolStripItem item)
        {
            bool wasBuilding = building;
            building = true;
            try
            {
                item.Text = tool.CaptionResolved;
                item.Enabled = tool.SharedProps.Enabled;
                item.Visible = tool.VisibleResolved;
                item.ToolTipText = tool.SharedProps.ToolTipText;
                // Only an Image object shows. An index into ImageListSmall, which the Infragistics
                // Appearance.Image also accepts, gives no image here, and ImageListSmall and
                // ImageListLarge are never read.
                Image image = tool.SharedProps.AppearancesSmall.Appearance.Image as Image;
                if (image != null)
                {
                    item.Image = image;
                }
                item.DisplayStyle = tool.SharedProps.DisplayStyle == ToolDisplayStyle.ImageOnly || tool.SharedProps.DisplayStyle == ToolDisplayStyle.ImageOnlyOnToolbars
                    ? (item.Image != null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text)
                    : ToolStripItemDisplayStyle.ImageAndText;
                var state = tool as StateButtonTool;
                if (state != null)
                {
                    if (item is ToolStripButton) ((ToolStripButton)item).Checked = state.Checked;
                    if (item is ToolStripMenuItem) ((ToolStripMenuItem)item).Checked = state.Checked;
                }
                var combo = tool as ComboBoxTool;
                var box = item as ToolStripComboBox;
                if (combo != null && box != null)
                {
                    box.Items.Clear();
                    foreach (ValueListItem v in combo.ValueList.ValueListItems)
                    {
                        box.Items.Add(v);
                    }
                    box.SelectedIndex = combo.SelectedIndex < box.Items.Count ? combo.SelectedIndex : -1;
                }
            }
            finally
            {
                building = wasBuilding;
            }
        }
    }

    /// <summary>The area along one side of the form where the manager shows its ribbon and toolbars.</summary>
    public class UltraToolbarsDockArea : Control
    {
        private UltraToolbarsManager manager;
        private DockedPosition position;

        public UltraToolbarsDockArea()
        {
            Height = 0;
            Width = 0;
        }

        public UltraToolbarsDockArea(DockedPosition position) : this()
        {
            DockedPosition = position;
        }

        public int InitialResizeAreaExtent { get; set; }

        public DockedPosition DockedPosition
        {
            get { return position; }
            set
            {
                position = value;
                Dock = value == DockedPosition.Top ? DockStyle.Top : value == DockedPosition.Bottom ? DockStyle.Bottom : value == DockedPosition.Left ? DockStyle.Left : DockStyle.Right;
                manager?.Register(this);
            }
        }

        public UltraToolbarsManager ToolbarsManager
        {
            get { return manager; }
            set { manager = value; manager?.Register(this); }
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // The designer gives each area its size for the original look; an area is as big as what it shows.
            if (Controls.Count == 0)
            {
                if (position == DockedPosition.Left || position == DockedPosition.Right) width = 0; else height = 0;
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }
    }
}
