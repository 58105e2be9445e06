// Stand-in for the Infragistics WinForms controls: the tree, built on
// System.Windows.Forms.TreeView. Each UltraTreeNode is shown by a TreeNode that carries it as its
// Tag; check boxes, expansion and activation raise the tree's own events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    public enum TreeEventIds { BeforeCheck, AfterCheck, AfterActivate, BeforeActivate }

    public class Override
    {
        public Appearance NodeAppearance { get; set; } = new Appearance();
        public Appearance HotTrackingNodeAppearance { get; set; } = new Appearance();
        public Appearance SelectedNodeAppearance { get; set; } = new Appearance();
        public Appearance ActiveNodeAppearance { get; set; } = new Appearance();
        public NodeStyle NodeStyle { get; set; }
        public Size ImageSize { get; set; }
        public DefaultableBoolean HotTracking { get; set; }
        public UIElementBorderStyle BorderStyleNode { get; set; }
        public DefaultableBoolean LabelEdit { get; set; }
        public int NodeSpacingBefore { get; set; }
    }

    public class UltraTreeNode
    {
        private CheckState checkedState;

        public UltraTreeNode()
        {
            Node = new TreeNode { Tag = this };
            Nodes = new TreeNodesCollection(Node.Nodes, null);
        }

        public UltraTreeNode(string key) : this()
        {
            Key = key;
        }

        public UltraTreeNode(string key, string text) : this(key)
        {
            Text = text;
        }

        internal TreeNode Node { get; }
        public string Key { get { return Node.Name; } set { Node.Name = value; } }
        public string Text { get { return Node.Text; } set { Node.Text = value; } }
        public object Tag { get; set; }
        public TreeNodesCollection Nodes { get; }
        public Override Override { get; } = new Override();
        /// <summary>
        /// Images put in LeftImages are kept but never drawn in this stub, unlike Infragistics,
        /// which shows them to the left of the node text.
        /// </summary>
        public List<object> LeftImages { get; } = new List<object>();
        public UltraTreeNode Parent { get { return Node.Parent == null ? null : (UltraTreeNode)Node.Parent.Tag; } }
        public UltraTree Control { get { return Node.TreeView as UltraTree; } }
        public int Index { get { return Node.Index; } }
        public bool IsActive { get { return Control != null && Control.ActiveNode == this; } }

        /// <summary>The keys from the root to this node, joined by the tree's path separator.</summary>
        public string FullPath
        {
            get
            {
                string separator = Control == null ? "\\" : Control.PathSeparator;
                return Parent == null ? Key : Parent.FullPath + separator + Key;
            }
        }

        /// <summary>
        /// Disabling only grays the text in this stub, so the node can still be selected, expanded
        /// and checked, unlike Infragistics, where a disabled node takes no user interaction.
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; Node.ForeColor = value ? Color.Empty : SystemColors.GrayText; }
        }
        private bool enabled = true;

        public bool Expanded
        {
            get { return Node.IsExpanded; }
            set { if (value) Node.Expand(); else Node.Collapse(); }
        }

        public bool Selected
        {
            get { return Node.IsSelected; }
            set { if (value && Node.TreeView != null) Node.TreeView.SelectedNode = Node; }
        }

        /// <summary>
        /// Visible is only stored in this stub, so a node set invisible is still shown, unlike
        /// Infragistics, which hides it.
        /// </summary>
        public bool Visible { get; set; } = true;
        public bool HasNodes { get { return Node.Nodes.Count > 0; } }

        public void Toggle()
        {
            Node.Toggle();
        }

        public void ResetSelected()
        {
            if (Node.TreeView != null && Node.TreeView.SelectedNode == Node)
            {
                Node.TreeView.SelectedNode = null;
            }
        }

        /// <summary>The check state; setting it checks the node's box and raises the tree's AfterCheck.</summary>
        public CheckState CheckedState
        {
            get { return checkedState; }
            set
            {
                if (checkedState == value)
                {
                    return;
                }
                UltraTree tree = Control;
                if (tree != null && !tree.OnBeforeCheck(this, value))
                {
                    return;
                }
                checkedState = value;
                tree?.ShowCheck(this);
                tree?.OnAfterCheck(this);
            }
        }

        public override string ToString()
        {
            return Text;
        }
    }

    public class TreeNodesCollection : IEnumerable<UltraTreeNode>
    {
        private readonly TreeNodeCollection nodes;

        internal TreeNodesCollection(TreeNodeCollection nodes, UltraTree tree)
        {
            this.nodes = nodes;
        }

        public int Count { get { return nodes.Count; } }
        public UltraTreeNode this[int index] { get { return (UltraTreeNode)nodes[index].Tag; } }
        public UltraTreeNode this[string key] { get { return this.FirstOrDefault(n => n.Key == key); } }

        public UltraTreeNode Add(UltraTreeNode node)
        {
            nodes.Add(node.Node);
            node.Control?.ShowCheck(node);
            return node;
        }

        public UltraTreeNode Add(string key)
        {
            return Add(new UltraTreeNode(key, key));
        }

        public UltraTreeNode Add(string key, string text)
        {
            return Add(new UltraTreeNode(key, text));
        }

        public void AddRange(UltraTreeNode[] range)
        {
            foreach (UltraTreeNode n in range)
            {
                Add(n);
            }
        }

        public void Remove(UltraTreeNode node)
        {
            nodes.Remove(node.Node);
        }

        public void Clear()
        {
            nodes.Clear();
        }

        public bool Exists(string key)
        {
            return this[key] != null;
        }

        public IEnumerator<UltraTreeNode> GetEnumerator() { return nodes.Cast<TreeNode>().Select(n => (UltraTreeNode)n.Tag).ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class BeforeCheckEventArgs : CancelEventArgs
    {
        public BeforeCheckEventArgs(UltraTreeNode node, CheckState newValue) { TreeNode = node; NewValue = newValue; }
        public UltraTreeNode TreeNode { get; }
        public CheckState NewValue { get; }
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(UltraTreeNode node) { TreeNode = node; }
        public UltraTreeNode TreeNode { get; }
    }

    public class CancelableNodeEventArgs : CancelEventArgs
    {
        public CancelableNodeEventArgs(UltraTreeNode node) { TreeNode = node; }
        public UltraTreeNode TreeNode { get; }
    }

    public class SelectedNodesCollection
    {
        private readonly UltraTreeNode[] nodes;

        internal SelectedNodesCollection(params UltraTreeNode[] nodes)
        {
            this.nodes = nodes;
        }

        public int Count { get { return nodes.Length; } }
        public UltraTreeNode this[int index] { get { return nodes[index]; } }

        public UltraTreeNode GetItem(int index)
        {
            return nodes[index];
        }
    }

    public class SelectEventArgs : EventArgs
    {
        public SelectEventArgs(SelectedNodesCollection newSelections) { NewSelections = newSelections; }
        public SelectedNodesCollection NewSelections { get; }
    }

    public delegate void BeforeCheckEventHandler(object sender, BeforeCheckEventArgs e);
    public delegate void BeforeNodeChangedEventHandler(object sender, CancelableNodeEventArgs e);
    public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);
    public delegate void AfterNodeChangedEventHandler(object sender, NodeEventArgs e);

    /// <summary>Turns single tree events off and on; an event turned off is not raised.</summary>
    public class TreeEventManager
    {
        private readonly HashSet<TreeEventIds> disabled = new HashSet<TreeEventIds>();

        public void SetEnabled(TreeEventIds id, bool enabled)
        {
            if (enabled) disabled.Remove(id); else disabled.Add(id);
        }

        public bool IsEnabled(TreeEventIds id)
        {
            return !disabled.Contains(id);
        }
    }

    /// <summary>The part of the tree under the mouse: the node, and the expansion indicator beside it.</summary>
    public class ExpansionIndicatorUIElement : UIElement
    {
        public ExpansionIndicatorUIElement(UIElement parent, Rectangle rect) : base(parent, rect) { }
    }

    public class UltraTree : TreeView, ISupportInitialize
    {
        private bool showingCheck;

        public UltraTree()
        {
            Nodes = new TreeNodesCollection(base.Nodes, this);
            HideSelection = false;
        }

        public new TreeNodesCollection Nodes { get; }
        public Override Override { get; set; } = new Override();
        public System.Drawing.Color ImageTransparentColor { get; set; }
        public System.Drawing.Color NodeConnectorColor { get; set; }

        public new UltraTreeNode TopNode
        {
            get { return base.TopNode == null ? null : (UltraTreeNode)base.TopNode.Tag; }
        }

        /// <summary>The node of this key anywhere in the tree, or null.</summary>
        public UltraTreeNode GetNodeByKey(string key)
        {
            // Searched here: Mono's TreeNodeCollection.Find does not reach nested nodes.
            return Find(base.Nodes, key);
        }

        private static UltraTreeNode Find(TreeNodeCollection nodes, string key)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Name == key) return (UltraTreeNode)node.Tag;
                var found = Find(node.Nodes, key);
                if (found != null) return found;
            }
            return null;
        }

        public event BeforeNodeChangedEventHandler BeforeActivate;
        public event BeforeNodeChangedEventHandler BeforeNodeUpdate;
        public event BeforeNodeChangedEventHandler BeforeCellEnterEditMode;
        public new event AfterNodeSelectEventHandler AfterSelect;

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            base.OnBeforeSelect(e);
            if (e.Node != null && !e.Cancel)
            {
                var args = new CancelableNodeEventArgs((UltraTreeNode)e.Node.Tag);
                // BeforeActivate is raised here whatever the EventManager holds, unlike
                // Infragistics, where turning off TreeEventIds.BeforeActivate stops it.
                BeforeActivate?.Invoke(this, args);
                e.Cancel = args.Cancel;
            }
        }

        protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
        {
            base.OnBeforeLabelEdit(e);
            if (e.Node != null)
            {
                var args = new CancelableNodeEventArgs((UltraTreeNode)e.Node.Tag);
                BeforeNodeUpdate?.Invoke(this, args);
                BeforeCellEnterEditMode?.Invoke(this, args);
                e.CancelEdit = args.Cancel;
            }
        }
        public TreeEventManager EventManager { get; } = new TreeEventManager();
        public Appearance Appearance { get; set; } = new Appearance();
        public UltraTreeDisplayStyle DisplayStyle { get; set; }
        public new UIElementBorderStyle BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; base.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        private UIElementBorderStyle borderStyle;
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }

        public event BeforeCheckEventHandler BeforeCheck;
        public event AfterNodeChangedEventHandler AfterCheck;
        public event AfterNodeChangedEventHandler AfterActivate;

        public UltraTreeNode ActiveNode
        {
            get { return SelectedNode == null ? null : (UltraTreeNode)SelectedNode.Tag; }
            set { SelectedNode = value == null ? null : value.Node; }
        }

        public UltraTreeNode GetNodeFromPoint(Point point)
        {
            TreeNode n = GetNodeAt(point);
            return n == null ? null : (UltraTreeNode)n.Tag;
        }

        /// <summary>The element under a point: the node's, or its expansion indicator's, as a hit test finds them.</summary>
        public UIElement UIElement
        {
            get
            {
                return new UIElement(p =>
                {
                    TreeViewHitTestInfo hit = HitTest(p);
                    UltraTreeNode node = hit.Node == null ? null : (UltraTreeNode)hit.Node.Tag;
                    var element = new UIElement(null, hit.Node == null ? Rectangle.Empty : hit.Node.Bounds, node);
                    return hit.Location == TreeViewHitTestLocations.PlusMinus ? new ExpansionIndicatorUIElement(element, element.Rect) : element;
                });
            }
        }

        /// <summary>
        /// BeginInit and EndInit are empty in this stub, so changes made between them take effect
        /// at once, unlike Infragistics, which holds back its updates until EndInit.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal bool OnBeforeCheck(UltraTreeNode node, CheckState value)
        {
            if (!EventManager.IsEnabled(TreeEventIds.BeforeCheck))
            {
                return true;
            }
            var e = new BeforeCheckEventArgs(node, value);
            BeforeCheck?.Invoke(this, e);
            return !e.Cancel;
        }

        internal void OnAfterCheck(UltraTreeNode node)
        {
            if (EventManager.IsEnabled(TreeEventIds.AfterCheck))
            {
                AfterCheck?.Invoke(this, new NodeEventArgs(node));
            }
        }

        internal void ShowCheck(UltraTreeNode node)
        {
            // One node with the CheckBox style turns on CheckBoxes for the whole TreeView, and
            // nothing here turns them off again, so every node then shows a box, unlike
            // Infragistics, which gives boxes only to nodes whose style asks for them.
            if (Override.NodeStyle == NodeStyle.CheckBox || node.Override.NodeStyle == NodeStyle.CheckBox)
            {
                CheckBoxes = true;
            }
            showingCheck = true;
            // Only Checked ticks the box, so Indeterminate shows as an empty box in this stub,
            // unlike Infragistics, which draws a third state for tri-state check boxes.
            node.Node.Checked = node.CheckedState == CheckState.Checked;
            showingCheck = false;
            foreach (UltraTreeNode child in node.Nodes)
            {
                ShowCheck(child);
            }
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (!showingCheck && e.Node != null)
            {
                UltraTreeNode node = (UltraTreeNode)e.Node.Tag;
                CheckState wanted = e.Node.Checked ? CheckState.Checked : CheckState.Unchecked;
                node.CheckedState = wanted;
                if (node.CheckedState != wanted)
                {
                    ShowCheck(node);
                }
            }
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (e.Node != null && EventManager.IsEnabled(TreeEventIds.AfterActivate))
            {
                AfterActivate?.Invoke(this, new NodeEventArgs((UltraTreeNode)e.Node.Tag));
            }
            if (e.Node != null)
            {
                // NewSelections always holds just the one node selected, as the TreeView base
                // selects one node at a time, unlike Infragistics, which can report several when
                // multiple selection is on.
                AfterSelect?.Invoke(this, new SelectEventArgs(new SelectedNodesCollection((UltraTreeNode)e.Node.Tag)));
            }
        }
    }
}
