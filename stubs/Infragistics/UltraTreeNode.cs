// Stand-in for the Infragistics control suite (Infragistics.Win.UltraWinTree), built on
// System.Windows.Forms. It holds only what the Motor Sizer calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinTree
{
    /// <summary>Where Reposition puts a node, relative to the given sibling.</summary>
    public enum NodePosition { Previous, Next }

    /// <summary>
    /// What a click on a node does. Both values only select; an edit starts with BeginEdit.
    /// </summary>
    public enum CellClickAction { Default, SelectNodeOnly }

    /// <summary>
    /// Whether hovering a drag over a collapsed node with children expands it after
    /// UltraTree.AutoDragExpandDelay; Default does not.
    /// </summary>
    public enum AllowAutoDragExpand { Default, ExpandOnDragHoverWhenExpansionIndicatorVisible }

    public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);

    public delegate void AfterNodeChangedEventHandler(object sender, NodeEventArgs e);

    /// <summary>
    /// Arguments of UltraTree.AfterSelect; the new selection is in UltraTree.SelectedNodes.
    /// </summary>
    public class SelectEventArgs : EventArgs { }

    public class NodeEventArgs : EventArgs
    {
        /// <param name="node">the node concerned; may be null</param>
        public NodeEventArgs(UltraTreeNode node) => this.TreeNode = node;

        public UltraTreeNode TreeNode { get; }
    }

    /// <summary>Settings of a node or, as the fallback for every node, of the whole tree.</summary>
    public class Override
    {
        private Appearance nodeAppearance;

        public Override()
        {
            this.NodeAppearance = new Appearance();
            this.SelectedNodeAppearance = new Appearance();
            this.SelectedNodeAppearance.Changed += this.OnAppearanceChanged;
        }

        /// <summary>Raised when one of the appearances changes.</summary>
        internal event EventHandler Changed;

        /// <summary>Icon, text colour and background of the node when not selected.</summary>
        public Appearance NodeAppearance
        {
            get { return this.nodeAppearance; }
            set
            {
                if (this.nodeAppearance != null)
                    this.nodeAppearance.Changed -= this.OnAppearanceChanged;
                this.nodeAppearance = value ?? new Appearance();
                this.nodeAppearance.Changed += this.OnAppearanceChanged;
                this.OnAppearanceChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>Text colour and background of the selected node.</summary>
        public Appearance SelectedNodeAppearance { get; }

        /// <summary>True lets BeginEdit edit the label.</summary>
        public DefaultableBoolean LabelEdit { get; set; }

        public CellClickAction CellClickAction { get; set; }

        public AllowAutoDragExpand AllowAutoDragExpand { get; set; }

        private void OnAppearanceChanged(object sender, EventArgs e) => this.Changed?.Invoke(this, e);
    }

    /// <summary>The child nodes of a node, or the root nodes of a tree, in display order.</summary>
    public class TreeNodesCollection : IEnumerable<UltraTreeNode>
    {
        internal readonly List<UltraTreeNode> List = new List<UltraTreeNode>();

        internal TreeNodesCollection(UltraTreeNode ownerNode, UltraTree ownerTree)
        {
            this.OwnerNode = ownerNode;
            this.OwnerTree = ownerTree;
        }

        /// <summary>The node whose children these are; null for a tree's root nodes.</summary>
        internal UltraTreeNode OwnerNode { get; }

        internal UltraTree OwnerTree { get; }

        /// <summary>The tree that shows these nodes, if any.</summary>
        internal UltraTree Control => this.OwnerTree ?? this.OwnerNode.Control;

        public int Count => this.List.Count;

        public UltraTreeNode this[int index] => this.List[index];

        /// <summary>
        /// Appends the node; its Parent is set at once, whether or not it is in a tree.
        /// </summary>
        public void Add(UltraTreeNode node) => this.Insert(this.List.Count, node);

        public void Insert(int index, UltraTreeNode node)
        {
            this.List.Insert(index, node);
            node.Collection = this;
            this.Control?.Relayout();
        }

        /// <summary>
        /// Takes the node and its children out. A tree that held the selected, active or edited
        /// node among them lets go of it.
        /// </summary>
        public void Remove(UltraTreeNode node)
        {
            UltraTree tree = this.Control;
            this.List.Remove(node);
            node.Collection = null;
            tree?.NodeRemoved(node);
        }

        public void Clear()
        {
            while (this.List.Count > 0)
                this.Remove(this.List[this.List.Count - 1]);
        }

        public IEnumerator<UltraTreeNode> GetEnumerator() => this.List.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
    }

    /// <summary>
    /// A node of an UltraTree. It is deliberately not a collection, so that it can be bound as a
    /// single object.
    /// </summary>
    public class UltraTreeNode
    {
        private string text = string.Empty;
        private Override nodeOverride;

        /// <summary>Whether the children are shown.</summary>
        internal bool Expanded;

        public UltraTreeNode()
        {
            this.Nodes = new TreeNodesCollection(this, null);
            this.Override = new Override();
        }

        /// <summary>The collection that holds this node, or null.</summary>
        internal TreeNodesCollection Collection { get; set; }

        public string Text
        {
            get { return this.text; }
            set
            {
                this.text = value;
                this.Control?.Invalidate();
            }
        }

        public TreeNodesCollection Nodes { get; }

        public UltraTreeNode Parent => this.Collection?.OwnerNode;

        /// <summary>The tree that holds this node, or null.</summary>
        public UltraTree Control => this.Collection?.Control;

        /// <summary>
        /// Selecting a node deselects the tree's previous one. Has no effect outside a tree.
        /// </summary>
        public bool Selected
        {
            get { return this.Control != null && this.Control.SelectedNode == this; }
            set
            {
                if (this.Control != null && value != this.Selected)
                    this.Control.SetSelected(value ? this : null);
            }
        }

        /// <summary>This node's settings, in front of the tree's. Never null.</summary>
        public Override Override
        {
            get { return this.nodeOverride; }
            set
            {
                if (this.nodeOverride != null)
                    this.nodeOverride.Changed -= this.OnOverrideChanged;
                this.nodeOverride = value ?? new Override();
                this.nodeOverride.Changed += this.OnOverrideChanged;
                this.OnOverrideChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The node's element while it is shown (in a tree, with its ancestors expanded), else
        /// null.
        /// </summary>
        public UIElement UIElement => this.Control?.GetElement(this);

        /// <summary>Starts editing the label when the node or the tree allows LabelEdit.</summary>
        public void BeginEdit() => this.Control?.BeginEdit(this);

        public void Remove() => this.Collection?.Remove(this);

        public void ExpandAll()
        {
            this.SetExpandedAll();
            this.Control?.Relayout();
        }

        /// <summary>
        /// Moves this node just before or after the given node, into that node's collection.
        /// Selection is kept.
        /// </summary>
        public void Reposition(UltraTreeNode node, NodePosition position)
        {
            if (node == this)
                return;
            this.Collection.List.Remove(this);
            TreeNodesCollection target = node.Collection;
            target.List.Insert(target.List.IndexOf(node) + (position == NodePosition.Next ? 1 : 0), this);
            this.Collection = target;
            this.Control?.Relayout();
        }

        private void SetExpandedAll()
        {
            this.Expanded = true;
            foreach (UltraTreeNode child in this.Nodes)
                child.SetExpandedAll();
        }

        private void OnOverrideChanged(object sender, EventArgs e) => this.Control?.Invalidate();
    }
}
