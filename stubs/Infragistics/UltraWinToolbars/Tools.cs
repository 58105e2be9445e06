// Stand-in for the Infragistics WinForms controls: the tools of the toolbars manager. A tool
// placed in a ribbon group, a toolbar or a popup menu is an instance of the root tool of the
// same key in the manager's Tools; its SharedProps are the root tool's, so enabling, hiding or
// renaming the root tool changes every place it shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Win.UltraWinToolbars
{
    public class ToolPropsBase
    {
        private string caption;
        private bool enabled = true;

        internal event EventHandler Changed;

        public string Caption { get { return caption; } set { caption = value; OnChanged(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; OnChanged(); } }
        public AppearancesHolder AppearancesSmall { get; } = new AppearancesHolder();
        /// <summary>
        /// AppearancesLarge is never read, so only the small image shows. The Infragistics ribbon
        /// uses this appearance for tools shown at large size.
        /// </summary>
        public AppearancesHolder AppearancesLarge { get; } = new AppearancesHolder();
        public ToolDisplayStyle DisplayStyle { get; set; }
        public string Category { get; set; }
        public object Tag { get; set; }
        public string ToolTipText { get; set; }

        internal bool CaptionSet { get { return caption != null; } }

        internal void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>The appearance of a tool at one size.</summary>
    public class AppearancesHolder
    {
        public AppearanceBase Appearance { get; set; } = new Appearance();
    }

    public class SharedProps : ToolPropsBase
    {
        private bool visible = true;

        public bool Visible { get { return visible; } set { visible = value; OnChanged(); } }
        /// <summary>
        /// MergeOrder and CustomizerCaption are only stored. This stub has no MDI toolbar merging
        /// and no customize dialog, while the Infragistics manager uses them to order merged tools
        /// and to name the tool in its customizer.
        /// </summary>
        public int MergeOrder { get; set; }
        public string CustomizerCaption { get; set; }
    }

    public class ToolInstanceProps : ToolPropsBase
    {
        private DefaultableBoolean visible;

        public DefaultableBoolean Visible { get { return visible; } set { visible = value; OnChanged(); } }
        /// <summary>
        /// Both ribbon sizes are only stored, and every ribbon tool shows at one size. The
        /// Infragistics ribbon uses them to choose the large, normal or image-only look of the tool
        /// within its group.
        /// </summary>
        public RibbonToolSize PreferredSizeOnRibbon { get; set; }
        public RibbonToolSize MinimumSizeOnRibbon { get; set; }
        public bool IsFirstInGroup { get; set; }
    }

    public abstract class ToolBase
    {
        private readonly SharedProps ownSharedProps = new SharedProps();

        protected ToolBase(string key)
        {
            Key = key;
            ownSharedProps.Changed += (s, e) => Manager?.ToolChanged(Key);
            InstanceProps.Changed += (s, e) => Manager?.ToolChanged(Key);
        }

        public string Key { get; }
        public ToolInstanceProps InstanceProps { get; } = new ToolInstanceProps();
        public object Tag { get; set; }

        /// <summary>The collection this tool was added to; through it the tool finds its manager.</summary>
        internal ToolsCollection Owner { get; set; }

        public UltraToolbarsManager ToolbarsManager { get { return Manager; } }

        internal UltraToolbarsManager Manager { get { return Owner == null ? null : Owner.Manager; } }

        /// <summary>The root tool of this key in the manager, or this tool when it is one or has none.</summary>
        internal ToolBase Root
        {
            get
            {
                UltraToolbarsManager m = Manager;
                if (m == null || Owner == m.Tools)
                {
                    return this;
                }
                ToolBase root = m.Tools.Find(Key);
                return root ?? this;
            }
        }

        public SharedProps SharedProps { get { return Root.ownSharedProps; } }
        public SharedProps SharedPropsInternal { get { return SharedProps; } }

        /// <summary>The caption that shows: the instance's own, else the shared one, else the key.</summary>
        internal string CaptionResolved
        {
            get { return InstanceProps.CaptionSet ? InstanceProps.Caption : (SharedProps.Caption ?? Key); }
        }

        internal bool VisibleResolved { get { return SharedProps.Visible && InstanceProps.Visible != DefaultableBoolean.False && CustomizedVisible != DefaultableBoolean.False; } }

        /// <summary>Whether the user's customization shows the tool; False hides it.</summary>
        public DefaultableBoolean CustomizedVisible
        {
            get { return customizedVisible; }
            set { customizedVisible = value; Manager?.ToolChanged(Key); }
        }
        private DefaultableBoolean customizedVisible;

        /// <summary>Raised when this tool (or an instance of it) is clicked, before the manager's ToolClick.</summary>
        public event ToolClickEventHandler ToolClick;

        internal void OnToolClick(ToolClickEventArgs e)
        {
            ToolClick?.Invoke(this, e);
            if (Root != this)
            {
                Root.OnToolClick(e);
            }
        }

        internal abstract ToolBase MakeInstance();

        public override string ToString()
        {
            return Key;
        }
    }

    public class ButtonTool : ToolBase
    {
        public ButtonTool(string key) : base(key) { }
        internal override ToolBase MakeInstance() { return new ButtonTool(Key); }
    }

    public class StateButtonTool : ToolBase
    {
        private bool isChecked;

        public StateButtonTool(string key) : base(key) { }

        /// <summary>The option set's key is not kept: each button is checked on its own (the callers pass none).</summary>
        public StateButtonTool(string key, string optionSetKey) : this(key) { }

        public bool Checked
        {
            get { return ((StateButtonTool)Root).isChecked; }
            set { ((StateButtonTool)Root).isChecked = value; Manager?.ToolChanged(Key); }
        }

        internal override ToolBase MakeInstance() { return new StateButtonTool(Key); }
    }

    public class LabelTool : ToolBase
    {
        public LabelTool(string key) : base(key) { }
        internal override ToolBase MakeInstance() { return new LabelTool(Key); }
    }

    public class PopupMenuTool : ToolBase
    {
        public PopupMenuTool(string key) : base(key)
        {
            Tools = new ToolsCollection(() => Manager);
        }

        /// <summary>The tools of the menu; an instance placed elsewhere shows the root tool's.</summary>
        public ToolsCollection Tools { get; }

        internal ToolsCollection ToolsResolved { get { return ((PopupMenuTool)Root).Tools; } }

        internal override ToolBase MakeInstance() { return new PopupMenuTool(Key); }
    }

    /// <summary>A combo box on a toolbar; Value is the value of the item chosen.</summary>
    public class ComboBoxTool : ToolBase
    {
        private ValueList valueList = new ValueList();
        private int selectedIndex = -1;

        public ComboBoxTool(string key) : base(key) { }

        public ValueList ValueList
        {
            get { return ((ComboBoxTool)Root).valueList; }
            set { ((ComboBoxTool)Root).valueList = value; Manager?.ToolChanged(Key); }
        }

        public int SelectedIndex
        {
            get { return ((ComboBoxTool)Root).selectedIndex; }
            set
            {
                ComboBoxTool root = (ComboBoxTool)Root;
                if (root.selectedIndex == value)
                {
                    return;
                }
                root.selectedIndex = value;
                Manager?.ToolChanged(Key);
                Manager?.OnToolValueChanged(this);
                root.ToolValueChanged?.Invoke(this, new ToolEventArgs(this));
            }
        }

        public ValueListItem SelectedItem
        {
            get { return SelectedIndex >= 0 && SelectedIndex < ValueList.ValueListItems.Count ? ValueList.ValueListItems[SelectedIndex] : null; }
            set { SelectedIndex = value == null ? -1 : ValueList.ValueListItems.IndexOf(value); }
        }

        public object Value
        {
            get { return SelectedItem == null ? null : SelectedItem.DataValue; }
            set
            {
                ValueListItem item = ValueList.FindByDataValue(value);
                SelectedIndex = item == null ? -1 : item.Index;
            }
        }

        public string Text { get { return SelectedItem == null ? string.Empty : SelectedItem.DisplayText; } }

        public event ToolEventHandler ToolValueChanged;

        internal override ToolBase MakeInstance() { return new ComboBoxTool(Key); }
    }

    /// <summary>The tools of a group, a toolbar, a menu or (as the manager's Tools) the root tools.</summary>
    public class ToolsCollection : IEnumerable<ToolBase>
    {
        private readonly List<ToolBase> tools = new List<ToolBase>();
        private readonly Func<UltraToolbarsManager> manager;

        internal ToolsCollection(Func<UltraToolbarsManager> manager)
        {
            this.manager = manager;
        }

        public UltraToolbarsManager ToolbarsManager { get { return Manager; } }
        internal UltraToolbarsManager Manager { get { return manager(); } }

        public int Count { get { return tools.Count; } }
        public ToolBase this[int index] { get { return tools[index]; } }

        public ToolBase this[string key]
        {
            get
            {
                ToolBase t = Find(key);
                if (t == null)
                {
                    throw new KeyNotFoundException("Key not found: " + key);
                }
                return t;
            }
        }

        public ToolBase GetItem(int index)
        {
            return tools[index];
        }

        public bool Exists(string key)
        {
            return Find(key) != null;
        }

        internal ToolBase Find(string key)
        {
            return tools.FirstOrDefault(t => string.Equals(t.Key, key, StringComparison.OrdinalIgnoreCase));
        }

        public ToolBase Add(ToolBase tool)
        {
            tool.Owner = this;
            tools.Add(tool);
            Changed();
            return tool;
        }

        public void AddRange(ToolBase[] range)
        {
            foreach (ToolBase t in range)
            {
                t.Owner = this;
                tools.Add(t);
            }
            Changed();
        }

        /// <summary>Places an instance of the manager's root tool of this key.</summary>
        public ToolBase AddTool(string key)
        {
            return InsertTool(tools.Count, key);
        }

        public void AddToolRange(string[] keys)
        {
            foreach (string key in keys)
            {
                AddTool(key);
            }
        }

        public ToolBase InsertTool(int index, string key)
        {
            UltraToolbarsManager m = Manager;
            ToolBase root = m == null ? null : m.Tools.Find(key);
            if (root == null)
            {
                throw new KeyNotFoundException("No root tool with key: " + key);
            }
            ToolBase tool = root.MakeInstance();
            tool.Owner = this;
            tools.Insert(Math.Max(0, Math.Min(index, tools.Count)), tool);
            Changed();
            return tool;
        }

        public void Remove(ToolBase tool)
        {
            tools.Remove(tool);
            Changed();
        }

        public void Clear()
        {
            tools.Clear();
            Changed();
        }

        private void Changed()
        {
            Manager?.StructureChanged();
        }

        public IEnumerator<ToolBase> GetEnumerator() { return tools.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ToolClickEventArgs : EventArgs
    {
        public ToolClickEventArgs(ToolBase tool, ValueListItem listToolItem) { Tool = tool; ListToolItem = listToolItem; }
        public ToolBase Tool { get; }
        public ValueListItem ListToolItem { get; }
    }

    public class ToolEventArgs : EventArgs
    {
        public ToolEventArgs(ToolBase tool) { Tool = tool; }
        public ToolBase Tool { get; }
    }

    public class CancelableToolEventArgs : System.ComponentModel.CancelEventArgs
    {
        public CancelableToolEventArgs(ToolBase tool) { Tool = tool; }
        public ToolBase Tool { get; }
    }

    public class BeforeToolDropdownEventArgs : CancelableToolEventArgs
    {
        public BeforeToolDropdownEventArgs(ToolBase tool, System.Windows.Forms.Control sourceControl) : base(tool) { SourceControl = sourceControl; }
        public System.Windows.Forms.Control SourceControl { get; }
    }

    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);
    public delegate void ToolEventHandler(object sender, ToolEventArgs e);
    public delegate void CancelableToolEventHandler(object sender, CancelableToolEventArgs e);
    public delegate void BeforeToolDropdownEventHandler(object sender, BeforeToolDropdownEventArgs e);
}
