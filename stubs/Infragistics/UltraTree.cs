// Stand-in for the Infragistics control suite (Infragistics.Win.UltraWinTree), built on
// System.Windows.Forms. It holds only what the Motor Sizer calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    /// <summary>The single selected node of a tree, seen as a collection.</summary>
    public class SelectedNodesCollection
    {
        private readonly UltraTree tree;

        internal SelectedNodesCollection(UltraTree tree) => this.tree = tree;

        public int Count => this.tree.SelectedNode == null ? 0 : 1;

        public UltraTreeNode this[int index] =>
            index == 0 && this.tree.SelectedNode != null ? this.tree.SelectedNode : throw new ArgumentOutOfRangeException(nameof(index));

        public void Clear() => this.tree.SetSelected(null);
    }

    /// <summary>
    /// A tree of nodes with expansion indicators, icons and colours, single selection, label
    /// editing and drag and drop. The control draws the rows itself; each row is one shown node.
    /// </summary>
    public class UltraTree : ScrollableControl, ISupportInitialize
    {
        /// <summary>
        /// Width of one level of indentation, which also holds a node's expansion indicator.
        /// </summary>
        private const int Indent = 16;

        /// <summary>The shown nodes, top to bottom.</summary>
        private readonly List<UltraTreeNode> rows = new List<UltraTreeNode>();
        private readonly Timer expandTimer = new Timer();
        private Override treeOverride;
        private UltraTreeNode activeNode;
        private UltraTreeNode editNode;
        private TextBox editBox;
        private UltraTreeNode dragNode;
        private Rectangle dragBox;
        private UltraTreeNode hoverNode;

        public UltraTree()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            this.BackColor = SystemColors.Window;
            this.AutoScroll = true;
            this.Nodes = new TreeNodesCollection(null, this);
            this.SelectedNodes = new SelectedNodesCollection(this);
            this.Override = new Override();
            this.expandTimer.Tick += this.ExpandTimer_Tick;
        }

        /// <summary>
        /// Raised after every change of the selection, by the user or by code, including a clear.
        /// </summary>
        public event AfterNodeSelectEventHandler AfterSelect;

        /// <summary>
        /// Raised when a label edit is committed, once the node's Text holds the new label.
        /// </summary>
        public event AfterNodeChangedEventHandler AfterLabelEdit;

        /// <summary>
        /// Raised when the mouse starts dragging a node, which is selected first.
        /// </summary>
        public event EventHandler SelectionDragStart;

        /// <summary>Milliseconds a drag hovers over a collapsed node before it expands.</summary>
        public int AutoDragExpandDelay { get; set; } = 500;

        /// <summary>Kept for the designer; the selection is always shown.</summary>
        public bool HideSelection { get; set; }

        public TreeNodesCollection Nodes { get; }

        public SelectedNodesCollection SelectedNodes { get; }

        /// <summary>
        /// The settings of every node that its own Override leaves at default. Never null.
        /// </summary>
        public Override Override
        {
            get { return this.treeOverride; }
            set
            {
                if (this.treeOverride != null)
                    this.treeOverride.Changed -= this.OnOverrideChanged;
                this.treeOverride = value ?? new Override();
                this.treeOverride.Changed += this.OnOverrideChanged;
                this.Invalidate();
            }
        }

        /// <summary>
        /// The node with the focus. Setting it expands the node's ancestors and scrolls it into
        /// view; it does not select it.
        /// </summary>
        public UltraTreeNode ActiveNode
        {
            get { return this.activeNode; }
            set
            {
                this.activeNode = value;
                if (value != null)
                    this.EnsureVisible(value);
            }
        }

        internal UltraTreeNode SelectedNode { get; private set; }

        private int RowHeight => Math.Max(18, this.Font.Height + 4);

        public void BeginInit() { }

        public void EndInit() { }

        public UltraTreeNode GetNodeFromPoint(Point point) => this.GetNodeFromPoint(point.X, point.Y);

        /// <summary>The node whose row holds the client point, or null.</summary>
        public UltraTreeNode GetNodeFromPoint(int x, int y)
        {
            int top = y - this.AutoScrollPosition.Y;
            return top >= 0 && top / this.RowHeight < this.rows.Count ? this.rows[top / this.RowHeight] : null;
        }

        /// <summary>
        /// Drags the data, put into the DataObject under DataFormats.Serializable, where the drop
        /// handlers read it (Mono's DataObject does not register it there by itself).
        /// </summary>
        public new DragDropEffects DoDragDrop(object data, DragDropEffects allowedEffects)
        {
            DataObject dataObject = new DataObject();
            dataObject.SetData(DataFormats.Serializable, data);
            return base.DoDragDrop(dataObject, allowedEffects);
        }

        /// <summary>
        /// Makes the node, or none, the selection, ending a label edit, and raises AfterSelect.
        /// </summary>
        internal void SetSelected(UltraTreeNode node)
        {
            if (node == this.SelectedNode)
                return;
            this.EndEdit(false);
            this.SelectedNode = node;
            this.Invalidate();
            this.AfterSelect?.Invoke(this, new SelectEventArgs());
        }

        /// <summary>
        /// Rebuilds the list of shown rows after nodes were added, removed, moved, expanded or
        /// collapsed.
        /// </summary>
        internal void Relayout()
        {
            this.rows.Clear();
            this.AddRows(this.Nodes);
            this.AutoScrollMinSize = new Size(0, this.rows.Count * this.RowHeight);
            this.Invalidate();
        }

        /// <summary>Lets go of the removed node and its children.</summary>
        internal void NodeRemoved(UltraTreeNode node)
        {
            if (IsInSubtree(this.editNode, node))
                this.EndEdit(true);
            if (IsInSubtree(this.activeNode, node))
                this.activeNode = null;
            this.Relayout();
            if (IsInSubtree(this.SelectedNode, node))
                this.SetSelected(null);
        }

        internal UIElement GetElement(UltraTreeNode node)
        {
            int row = this.rows.IndexOf(node);
            return row < 0 ? null : new UIElement(this.RowRect(node, row));
        }

        internal void BeginEdit(UltraTreeNode node)
        {
            DefaultableBoolean labelEdit = node.Override.LabelEdit != DefaultableBoolean.Default ? node.Override.LabelEdit : this.Override.LabelEdit;
            if (labelEdit != DefaultableBoolean.True)
                return;
            this.EndEdit(false);
            this.EnsureVisible(node);
            Rectangle rect = this.GetElement(node).Rect;
            this.editNode = node;
            this.editBox = new TextBox();
            this.editBox.Text = node.Text;
            this.editBox.Bounds = new Rectangle(rect.Left + Indent, rect.Top, Math.Max(rect.Width - Indent, 80), rect.Height);
            this.editBox.KeyDown += this.EditBox_KeyDown;
            this.editBox.LostFocus += this.EditBox_LostFocus;
            this.Controls.Add(this.editBox);
            this.editBox.Focus();
            this.editBox.SelectAll();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                this.expandTimer.Dispose();
            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int row = 0; row < this.rows.Count; row++)
            {
                UltraTreeNode node = this.rows[row];
                Rectangle rect = this.RowRect(node, row);
                if (rect.Bottom < e.ClipRectangle.Top || rect.Top > e.ClipRectangle.Bottom)
                    continue;

                if (node.Nodes.Count > 0)
                {
                    // A 9x9 box with a minus, plus a bar when collapsed.
                    int x = rect.Left - Indent + 3, y = rect.Top + (rect.Height - 9) / 2;
                    e.Graphics.DrawRectangle(SystemPens.GrayText, x, y, 8, 8);
                    e.Graphics.DrawLine(SystemPens.WindowText, x + 2, y + 4, x + 6, y + 4);
                    if (!node.Expanded)
                        e.Graphics.DrawLine(SystemPens.WindowText, x + 4, y + 2, x + 4, y + 6);
                }

                if ((node.Override.NodeAppearance.Image ?? this.Override.NodeAppearance.Image) is Image image)
                    e.Graphics.DrawImage(image, new Rectangle(rect.Left, rect.Top + (rect.Height - 16) / 2, 16, 16));

                // The node's own appearance wins over the tree's.
                Appearance own = node == this.SelectedNode ? node.Override.SelectedNodeAppearance : node.Override.NodeAppearance;
                Appearance tree = node == this.SelectedNode ? this.Override.SelectedNodeAppearance : this.Override.NodeAppearance;
                Color fore = Pick(own.ForeColor, tree.ForeColor, node == this.SelectedNode ? SystemColors.HighlightText : this.ForeColor);
                Color back = Pick(own.BackColor, tree.BackColor, node == this.SelectedNode ? SystemColors.Highlight : Color.Empty);
                Size size = TextRenderer.MeasureText(node.Text, this.Font);
                Rectangle textRect = new Rectangle(rect.Left + 18, rect.Top + 1, size.Width + 2, rect.Height - 2);
                if (!back.IsEmpty)
                {
                    using (SolidBrush brush = new SolidBrush(back))
                        e.Graphics.FillRectangle(brush, textRect);
                }
                TextRenderer.DrawText(e.Graphics, node.Text, this.Font, textRect, fore,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.Focus();
            UltraTreeNode node = this.GetNodeFromPoint(e.X, e.Y);
            if (node != null && e.Button == MouseButtons.Left)
            {
                if (node.Nodes.Count > 0 && e.X < node.UIElement.Rect.Left)
                {
                    this.SetExpanded(node, !node.Expanded);
                }
                else
                {
                    this.SetSelected(node);
                    this.ActiveNode = node;
                    this.dragNode = node;
                    Size dragSize = SystemInformation.DragSize;
                    this.dragBox = new Rectangle(e.X - dragSize.Width / 2, e.Y - dragSize.Height / 2, dragSize.Width, dragSize.Height);
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (this.dragNode != null && e.Button == MouseButtons.Left && !this.dragBox.Contains(e.Location))
            {
                UltraTreeNode node = this.dragNode;
                this.dragNode = null;
                this.SetSelected(node);
                this.SelectionDragStart?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            this.dragNode = null;
            base.OnMouseUp(e);
        }

        /// <summary>Starts the timer that expands a collapsed node hovered during a drag.</summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            UltraTreeNode node = this.GetNodeFromPoint(this.PointToClient(new Point(e.X, e.Y)));
            if (node != this.hoverNode)
            {
                this.hoverNode = node;
                this.expandTimer.Stop();
                if (node != null && node.Nodes.Count > 0 && !node.Expanded
                    && this.Override.AllowAutoDragExpand == AllowAutoDragExpand.ExpandOnDragHoverWhenExpansionIndicatorVisible)
                {
                    this.expandTimer.Interval = Math.Max(1, this.AutoDragExpandDelay);
                    this.expandTimer.Start();
                }
            }
            base.OnDragOver(e);
        }

        protected override void OnDragLeave(EventArgs e)
        {
            this.StopHover();
            base.OnDragLeave(e);
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            this.StopHover();
            base.OnDragDrop(e);
        }

        private static Color Pick(Color own, Color tree, Color fallback) => !own.IsEmpty ? own : !tree.IsEmpty ? tree : fallback;

        private static bool IsInSubtree(UltraTreeNode node, UltraTreeNode root)
        {
            for (; node != null; node = node.Parent)
            {
                if (node == root)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The row's rectangle from the icon (after the indentation and the expansion indicator)
        /// to the right edge.
        /// </summary>
        private Rectangle RowRect(UltraTreeNode node, int row)
        {
            int level = 0;
            for (UltraTreeNode parent = node.Parent; parent != null; parent = parent.Parent)
                level++;
            int left = this.AutoScrollPosition.X + (level + 1) * Indent;
            return new Rectangle(left, this.AutoScrollPosition.Y + row * this.RowHeight, Math.Max(0, this.ClientSize.Width - left), this.RowHeight);
        }

        private void AddRows(TreeNodesCollection nodes)
        {
            foreach (UltraTreeNode node in nodes)
            {
                this.rows.Add(node);
                if (node.Expanded)
                    this.AddRows(node.Nodes);
            }
        }

        private void SetExpanded(UltraTreeNode node, bool expanded)
        {
            node.Expanded = expanded;
            this.Relayout();
        }

        private void EnsureVisible(UltraTreeNode node)
        {
            for (UltraTreeNode parent = node.Parent; parent != null; parent = parent.Parent)
                parent.Expanded = true;
            this.Relayout();
            int top = this.rows.IndexOf(node) * this.RowHeight + this.AutoScrollPosition.Y;
            if (top < 0 || top + this.RowHeight > this.ClientSize.Height)
                this.AutoScrollPosition = new Point(0, top - this.AutoScrollPosition.Y);
        }

        /// <summary>
        /// Ends a label edit; unless cancelled, the node takes the edited text and AfterLabelEdit
        /// is raised.
        /// </summary>
        private void EndEdit(bool cancel)
        {
            if (this.editNode == null)
                return;
            UltraTreeNode node = this.editNode;
            TextBox box = this.editBox;
            this.editNode = null;
            this.editBox = null;
            string label = box.Text;
            bool hadFocus = box.Focused;
            this.Controls.Remove(box);
            box.Dispose();
            if (hadFocus)
                this.Focus();
            if (!cancel)
            {
                node.Text = label;
                this.AfterLabelEdit?.Invoke(this, new NodeEventArgs(node));
            }
        }

        private void EditBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
            {
                e.SuppressKeyPress = true;
                this.EndEdit(e.KeyCode == Keys.Escape);
            }
        }

        private void EditBox_LostFocus(object sender, EventArgs e) => this.EndEdit(false);

        private void ExpandTimer_Tick(object sender, EventArgs e)
        {
            this.expandTimer.Stop();
            if (this.hoverNode != null)
                this.SetExpanded(this.hoverNode, true);
        }

        private void StopHover()
        {
            this.hoverNode = null;
            this.expandTimer.Stop();
        }

        private void OnOverrideChanged(object sender, EventArgs e) => this.Invalidate();
    }
}
