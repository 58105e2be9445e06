// Stand-in for the Infragistics WinForms controls: the tab control, built on
// System.Windows.Forms.TabControl. Each UltraTab shows its page (an UltraTabPageControl, a
// TabPage) while it is visible; the shared controls page is kept but not shown as a tab.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabControl
{
    public enum ViewStyle { Default, Office2007 }

    public class UltraTabPageControl : TabPage
    {
        public UltraTab Tab { get; internal set; }
    }

    public class UltraTabSharedControlsPage : Panel
    {
    }

    /// <summary>The controls that every tab shows: they move onto the page of the tab selected.</summary>
    public class SharedControlsCollection : IEnumerable<Control>
    {
        private readonly UltraTabControl owner;
        private readonly List<Control> controls = new List<Control>();

        internal SharedControlsCollection(UltraTabControl owner)
        {
            this.owner = owner;
        }

        public int Count { get { return controls.Count; } }
        public Control this[int index] { get { return controls[index]; } }

        public void Add(Control control)
        {
            controls.Add(control);
            owner.ShowShared();
        }

        public void AddRange(Control[] range)
        {
            controls.AddRange(range);
            owner.ShowShared();
        }

        public IEnumerator<Control> GetEnumerator() { return controls.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraTab
    {
        private string text;
        private bool visible = true;
        private bool enabled = true;
        private UltraTabPageControl tabPage;

        public UltraTab()
        {
        }

        public UltraTab(string key)
        {
            Key = key;
        }

        /// <summary>
        /// createTabPage is ignored, so the tab has no page until TabPage is set and cannot be
        /// selected meanwhile; in Infragistics, true gives the tab a new page.
        /// </summary>
        public UltraTab(bool createTabPage)
        {
        }

        public string Key { get; set; }
        public object Tag { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public int FixedWidth { get; set; }
        internal UltraTabControl Control { get; set; }
        public int Index { get { return Control == null ? -1 : Control.Tabs.IndexOf(this); } }

        public string Text { get { return text; } set { text = value; Control?.ShowTabs(); } }
        public bool Visible { get { return visible; } set { visible = value; Control?.ShowTabs(); } }

        public bool Enabled
        {
            get { return enabled; }
            // A disabled tab can still be selected here, and only the controls on its page are
            // disabled; Infragistics does not let a disabled tab be selected.
            set { enabled = value; if (tabPage != null) tabPage.Enabled = value; }
        }

        public UltraTabPageControl TabPage
        {
            get { return tabPage; }
            set { tabPage = value; if (value != null) value.Tab = this; Control?.ShowTabs(); }
        }

        /// <summary>Whether this tab is the one shown; setting it to true shows it.</summary>
        public bool Selected
        {
            get { return Control != null && Control.SelectedTab == this; }
            set { if (value && Control != null) Control.SelectedTab = this; }
        }

        public bool Active
        {
            get { return Selected; }
        }
    }

    public class UltraTabsCollection : IEnumerable<UltraTab>
    {
        private readonly UltraTabControl control;
        private readonly List<UltraTab> tabs = new List<UltraTab>();

        internal UltraTabsCollection(UltraTabControl control)
        {
            this.control = control;
        }

        public int Count { get { return tabs.Count; } }
        public UltraTab this[int index] { get { return tabs[index]; } }
        public UltraTab this[string key] { get { return tabs.FirstOrDefault(t => string.Equals(t.Key, key, StringComparison.OrdinalIgnoreCase)); } }

        public int IndexOf(UltraTab tab)
        {
            return tabs.IndexOf(tab);
        }

        public bool Exists(string key)
        {
            return this[key] != null;
        }

        public UltraTab Add(string key)
        {
            return Add(key, key);
        }

        public UltraTab Add(string key, string text)
        {
            var tab = new UltraTab(key) { TabPage = new UltraTabPageControl() };
            tab.Text = text;
            AddRange(new[] { tab });
            return tab;
        }

        public UltraTab Add(UltraTab tab)
        {
            AddRange(new[] { tab });
            return tab;
        }

        public void AddRange(UltraTab[] range)
        {
            foreach (UltraTab t in range)
            {
                t.Control = control;
                tabs.Add(t);
            }
            control.ShowTabs();
        }

        public void Remove(UltraTab tab)
        {
            tabs.Remove(tab);
            control.ShowTabs();
        }

        public IEnumerator<UltraTab> GetEnumerator() { return tabs.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class SelectedTabChangedEventArgs : EventArgs
    {
        public SelectedTabChangedEventArgs(UltraTab tab, UltraTab previousSelectedTab) { Tab = tab; PreviousSelectedTab = previousSelectedTab; }
        public UltraTab Tab { get; }
        public UltraTab PreviousSelectedTab { get; }
    }

    public class ActiveTabChangedEventArgs : EventArgs
    {
        public ActiveTabChangedEventArgs(UltraTab tab, UltraTab previousActiveTab) { Tab = tab; PreviousActiveTab = previousActiveTab; }
        public UltraTab Tab { get; }
        public UltraTab PreviousActiveTab { get; }
    }

    public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);
    public delegate void ActiveTabChangedEventHandler(object sender, ActiveTabChangedEventArgs e);

    public class UltraTabControl : TabControl, ISupportInitialize
    {
        private UltraTab selected;
        private bool showing;

        public UltraTabControl()
        {
            Tabs = new UltraTabsCollection(this);
            SharedControls = new SharedControlsCollection(this);
        }

        /// <summary>
        /// TabsPerRow, ShowTabListButton, the styles, layout, orientation and appearances are only
        /// stored, so the tabs always look like standard WinForms tabs; Infragistics applies them.
        /// </summary>
        public int TabsPerRow { get; set; }
        public DefaultableBoolean ShowTabListButton { get; set; }

        public UltraTabsCollection Tabs { get; }
        public UltraTabSharedControlsPage SharedControlsPage { get; set; }
        public UltraTabControlStyle Style { get; set; }
        public ViewStyle ViewStyle { get; set; }
        public TabLayoutStyle TabLayoutStyle { get; set; }
        public TabOrientation TabOrientation { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public Appearance ClientAreaAppearance { get; set; } = new Appearance();
        public bool UseAppStyling { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public SharedControlsCollection SharedControls { get; }

        internal void ShowShared()
        {
            TabPage page = base.SelectedTab;
            if (page == null)
            {
                return;
            }
            foreach (Control c in SharedControls)
            {
                if (c.Parent != page)
                {
                    page.Controls.Add(c);
                    c.BringToFront();
                }
            }
        }

        public event SelectedTabChangedEventHandler SelectedTabChanged;
        public event ActiveTabChangedEventHandler ActiveTabChanged;

        public new UltraTab SelectedTab
        {
            get { return selected; }
            set
            {
                if (value == null || value.TabPage == null)
                {
                    return;
                }
                if (!TabPages.Contains(value.TabPage))
                {
                    selected = value;
                    return;
                }
                base.SelectedTab = value.TabPage;
                Select(value);
            }
        }

        /// <summary>
        /// The active tab is always the selected one here, and setting it selects that tab; in
        /// Infragistics the active tab, which holds the focus, can differ from the selected one.
        /// </summary>
        public UltraTab ActiveTab
        {
            get { return SelectedTab; }
            set { SelectedTab = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            ShowTabs();
            // the shared controls are shown on the selected tab, wherever the designer put them meanwhile
            ShowShared();
        }

        protected override Control.ControlCollection CreateControlsInstance()
        {
            return new TabControls(this);
        }

        /// <summary>Shows the pages of the visible tabs, in the tabs' order, with their texts.</summary>
        internal void ShowTabs()
        {
            if (showing)
            {
                return;
            }
            showing = true;
            try
            {
                UltraTab keep = selected;
                List<TabPage> pages = Tabs.Where(t => t.Visible && t.TabPage != null).Select(t => (TabPage)t.TabPage).ToList();
                foreach (UltraTab t in Tabs)
                {
                    if (t.TabPage != null)
                    {
                        t.TabPage.Text = t.Text;
                    }
                }
                if (!pages.SequenceEqual(TabPages.Cast<TabPage>()))
                {
                    SuspendLayout();
                    TabPages.Clear();
                    foreach (TabPage p in pages)
                    {
                        TabPages.Add(p);
                    }
                    ResumeLayout();
                }
                if (keep != null && keep.TabPage != null && TabPages.Contains(keep.TabPage))
                {
                    base.SelectedTab = keep.TabPage;
                }
            }
            finally
            {
                showing = false;
            }
            Select(base.SelectedTab == null ? null : ((UltraTabPageControl)base.SelectedTab).Tab);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!showing)
            {
                UltraTabPageControl page = base.SelectedTab as UltraTabPageControl;
                Select(page == null ? null : page.Tab);
            }
        }

        private void Select(UltraTab tab)
        {
            if (tab == selected || tab == null)
            {
                return;
            }
            UltraTab previous = selected;
            selected = tab;
            ShowShared();
            SelectedTabChanged?.Invoke(this, new SelectedTabChangedEventArgs(tab, previous));
            ActiveTabChanged?.Invoke(this, new ActiveTabChangedEventArgs(tab, previous));
        }

        /// <summary>Takes tab pages as a TabControl does; the shared controls page is kept aside.</summary>
        private class TabControls : TabControl.ControlCollection
        {
            private readonly UltraTabControl owner;

            public TabControls(UltraTabControl owner) : base(owner)
            {
                this.owner = owner;
            }

            public override void Add(Control value)
            {
                UltraTabSharedControlsPage shared = value as UltraTabSharedControlsPage;
                if (shared != null)
                {
                    owner.SharedControlsPage = shared;
                    return;
                }
                base.Add(value);
            }
        }
    }
}
