/*
 * Shows a project tree of sequences and their profiles, and lets the user edit it with a context
 * menu, drag and drop, and an internal clipboard. A right click selects the node under the cursor.
 * Menu opening then shows only the items for that node's kind, and menu closing hides all of them
 * again. Dragging a profile either reorders it inside its sequence or drops a copy into another
 * sequence of the same movement type, with a dotted line marking the drop point. New, Open, Save
 * and SaveAs replace or persist the single projectNode. SelectMotorControl must be assigned before
 * any sequence is added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;

namespace Garvaren.MotorSizer
{
	public partial class SequenceExplorerControl : UserControl
	{
		public SequenceExplorerControl()
		{
			InitializeComponent();
            // The dialogs are only created inside InitializeComponent, so their start folder can
            // only be set after that call.
            openFileDialog.InitialDirectory = Utilities.UserDataDirectory;
            saveFileDialog.InitialDirectory = Utilities.UserDataDirectory;
		}

		/// <summary>
		/// The getter returns the first selected node, or null when nothing is selected. The setter
		/// always clears the selection first, so passing null, or a node that is not in this tree,
		/// leaves nothing selected.
		/// </summary>
		public UltraTreeNode SelectedNode
		{
			get
			{
				if (this.sequenceTree.SelectedNodes.Count > 0)
				{
					return this.sequenceTree.SelectedNodes[0];
				}
				return null;
			}
			set
			{
				this.sequenceTree.SelectedNodes.Clear();
				// A node that has not yet been added to this tree fails the Control check and is
				// ignored.
				if (value != null && value.Control == this.sequenceTree)
				{
					value.Selected = true;
					this.sequenceTree.ActiveNode = value;
				}
			}
		}

        /// <summary>
        /// AddSequence reads MotorData and the default motors from this control without a null
        /// check, so it has to be set before a sequence is created.
        /// </summary>
        public SelectMotorControl SelectMotorControl
        {
            get { return selectMotorControl; }
            set { selectMotorControl = value; }
        }

        /// <summary>
        /// A sequence on the clipboard can always be pasted, because Paste adds it to the project
        /// as a new sequence. A profile can only be pasted when a sequence or profile with the same
        /// MovementType is selected. For example, a linear profile with a rotary sequence selected
        /// gives false. An empty clipboard also gives false.
        /// </summary>
        public bool CanPaste()
        {
            MotorSizerTreeNode node = SelectedNode as MotorSizerTreeNode;

            // nodeOnClipboard holds the node itself, and Paste reads its contents only when it
            // runs, not at the time of Copy.
            if (nodeOnClipboard is SequenceData)
            {
                return true;
            }
            else if (nodeOnClipboard is MoveData)
            {
                if (node is SequenceData || node is MoveData)
                {
                    return (nodeOnClipboard.MovementType == node.MovementType);
                }
            }

            return false;
        }

        /// <summary>
        /// True only for a profile or sequence selection; false for the project node or when
        /// nothing is selected.
        /// </summary>
        public bool IsContent()
        {
            MotorSizerTreeNode node = SelectedNode as MotorSizerTreeNode;
            return node is MoveData || node is SequenceData;
        }

		#region Properties

		public ProjectData Project
		{
			get { return projectNode; }
		}

		#endregion

		#region Events

		/// <summary>
		/// Raised from AfterSelect with the newly selected node, which can be null when the
		/// selection was cleared.
		/// </summary>
		public event AfterNodeChangedEventHandler SelectedChanged;

		#endregion


		#region Event Handlers

		private void sequenceTree_AfterSelect(object sender, SelectEventArgs e)
		{
			// Comparing with lastSelected stops a second event when AfterSelect fires but the
			// first selected node has not changed.
			if (this.SelectedNode != this.lastSelected)
			{
				if (this.SelectedChanged != null)
				{
					this.SelectedChanged(this, new NodeEventArgs(this.SelectedNode));
				}
				this.lastSelected = this.SelectedNode;
			}
		}

		/// <summary>
		/// Copies the edited label into the data node's Name. The cast assumes that every node in
		/// the tree is a MotorSizerTreeNode.
		/// </summary>
		private void sequenceTree_AfterLabelEdit(object sender, NodeEventArgs e)
		{
            ((MotorSizerTreeNode)e.TreeNode).Name = e.TreeNode.Text;
		}

		private void sequenceTree_MouseDown(object sender, MouseEventArgs e)
		{
			// Selecting before the menu opens means contextMenuStrip_Opening sees the clicked
			// node. A click on empty space clears the selection, so the project menu is shown.
			if (MouseButtons.Right == e.Button)
			{
				UltraTreeNode mouseNode = this.sequenceTree.GetNodeFromPoint(e.X, e.Y);
				this.sequenceTree.SelectedNodes.Clear();
				this.sequenceTree.ActiveNode = null;
				if (mouseNode != null)
				{
					mouseNode.Selected = true;
					this.sequenceTree.ActiveNode = mouseNode;
				}
			}
		}

		private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
		{
			e.Cancel = false;
			// With no selection the project menu is used, the same as when the project node itself
			// is selected.
			if (this.sequenceTree.SelectedNodes.Count == 0)
			{
				SetContextMenuProject();
			}
			else
			{
				UltraTreeNode selectedNode = this.sequenceTree.SelectedNodes[0];
				if (selectedNode is ProjectData)
				{
					this.SetContextMenuProject();
				}
				if (selectedNode is SequenceData)
				{
					SetContextMenuSequence();
				}
				else if(selectedNode is MoveData)
				{
					SetContextMenuMove();
				}
			}
		}

        /// <summary>
        /// The SetContextMenu methods only turn items on, so hiding everything here is what keeps
        /// items from the previous node kind from showing the next time.
        /// </summary>
        private void contextMenuStrip_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            foreach (System.Windows.Forms.ToolStripItem menuItem in this.contextMenuStrip.Items)
            {
                menuItem.Visible = false;
            }
        }

		private void newSequenceToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.AddSequence();
		}

		private void newMoveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Only acts on a sequence selection; the Add Profile item is only made visible for
			// sequences.
			if (this.SelectedNode is SequenceData)
			{
				this.AddMove(this.SelectedNode as SequenceData);
			}
		}

		private void renameToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (this.SelectedNode != null)
			{
				// Starts in-place label editing; sequenceTree_AfterLabelEdit then writes the new
				// text into Name.
				this.SelectedNode.BeginEdit();
			}
		}

        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Cut();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Copy();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Paste();
        }

		private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.Delete();
		}

		private void plotToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.Plot();
		}

		private void sequenceTree_SelectionDragStart(object sender, EventArgs e)
		{
			// Only profiles can be dragged. lastDragY is reset so that the first DragOver has no
			// stale line to erase.
			if(this.SelectedNode is MoveData)
			{
				this.lastDragY = -1;
				this.sequenceTree.DoDragDrop(this.SelectedNode, DragDropEffects.All);
			}
		}

		private void sequenceTree_DragDrop(object sender, DragEventArgs e)
		{
			this.lastDragY = -1;
			// Drag coordinates are in screen space, so they are converted to tree client
			// coordinates before the hit test.
			Point p = sequenceTree.PointToClient(new Point(e.X, e.Y));
			UltraTreeNode over = sequenceTree.GetNodeFromPoint(p);

			// Null when the drag carries anything other than a MoveData. In that case only the
			// Copy branch's checks and the final null test prevent any change.
			MoveData draggedMove = e.Data.GetData(DataFormats.Serializable) as MoveData;
			MoveData moveToMove = draggedMove;
			// For a Copy, the clone goes into the hovered sequence, or into the sequence of the
			// hovered profile. The clone, not the original, is then positioned.
			if (e.Effect == DragDropEffects.Copy)
			{
				SequenceData sequence = null;
				if(over is SequenceData)
				{
					sequence = over as SequenceData;
				}
				else if(over is MoveData)
				{
					sequence = over.Parent as SequenceData;
				}
				if(sequence != null && draggedMove != null)
				{
					MoveData copy = draggedMove.Clone();
					sequence.AddMove(copy);
					moveToMove = copy;
				}
			}

			// Dropping on a sequence node leaves the copy where AddMove placed it; only a drop on
			// a profile repositions anything.
			if (over is MoveData && moveToMove != null)
			{
				Rectangle rect = over.UIElement.Rect;
				// Same midpoint rule as DragOver, so the drop matches the line shown: with Top 40
				// and Height 16 the midpoint is 48, and a drop at Y 50 places the profile after
				// the hovered one.
				if (p.Y > rect.Top + rect.Height / 2)
				{
					moveToMove.Reposition(over, NodePosition.Next);
				}
				else
				{
					moveToMove.Reposition(over, NodePosition.Previous);
				}
			}
		}

		/// <summary>
		/// Picks the drop effect and draws the insertion line. A different movement type gives
		/// None. A sequence gives Copy. A profile in the dragged profile's own sequence gives Move,
		/// and any other profile gives Copy. The project node gives None.
		/// </summary>
		private void sequenceTree_DragOver(object sender, DragEventArgs e)
		{
			Point p = sequenceTree.PointToClient(new Point(e.X, e.Y));
			UltraTreeNode over = sequenceTree.GetNodeFromPoint(p);
			MoveData draggedMove = e.Data.GetData(DataFormats.Serializable) as MoveData;

			// y stays -1 unless the cursor is over a profile, which means no line is drawn.
			int y = -1;

			if(over is MotorSizerTreeNode)
			{
				if(draggedMove != null && (over as MotorSizerTreeNode).MovementType != draggedMove.MovementType)
				{
					e.Effect = DragDropEffects.None;
				}
				else if(over is SequenceData)
				{
					e.Effect = DragDropEffects.Copy;
				}
				else if (over is MoveData)
				{
					Rectangle rect = over.UIElement.Rect;
					if (p.Y > rect.Top + rect.Height / 2)
					{
						y = rect.Bottom;
					}
					else
					{
						y = rect.Top;
					}
					if (draggedMove != null && draggedMove.Parent == over.Parent)
					{
						e.Effect = DragDropEffects.Move;
					}
					else
					{
						e.Effect = DragDropEffects.Copy;
					}
				}
				else
				{
					e.Effect = DragDropEffects.None;
				}
			}

			// Erases the previous line by repainting a 5 pixel strip around it. For example,
			// lastDragY 56 repaints rows 54 to 58.
			if (this.lastDragY != -1 && this.lastDragY != y)
				sequenceTree.Invalidate(new Rectangle(0, this.lastDragY - 2, sequenceTree.Width, 5), true);

			if (y != -1)
			{
				using (Graphics g = sequenceTree.CreateGraphics())
				{
					using (Pen pen = new Pen(Color.Black))
					{
						pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
						// Records where the line was drawn so the next DragOver or drop can erase
						// or reset it.
						this.lastDragY = y;
						Rectangle rect = over.UIElement.Rect;
						g.DrawLine(pen, rect.Left + 24, y, rect.Right, y);
					}
				}
			}
		}

        #endregion

		#region Private Helper Methods

        /// <summary>
        /// The project gets no Cut, Copy or Delete, so the root node cannot be removed from the
        /// menu.
        /// </summary>
        private void SetContextMenuProject()
        {
            plotToolStripMenuItem.Visible = true;
            plotSeparator.Visible = true;
			addSequenceToolStripMenuItem.Visible = true;
			addSeparator.Visible = true;
            pasteToolStripMenuItem.Visible = true;
            // Recomputed on every opening because both the clipboard and the selection may have
            // changed since the last one.
            pasteToolStripMenuItem.Enabled = this.CanPaste();
            editSeparator.Visible = true;
            renameToolStripMenuItem.Visible = true;
        }

		/// <summary>
		/// Sequences get every edit item except Add Sequence.
		/// </summary>
		private void SetContextMenuSequence()
		{
            plotToolStripMenuItem.Visible = true;
            plotSeparator.Visible = true;
            addMoveToolStripMenuItem.Visible = true;
            addSeparator.Visible = true;
            this.cutToolStripMenuItem.Visible = true;
            copyToolStripMenuItem.Visible = true;
            this.pasteToolStripMenuItem.Visible = true;
            this.pasteToolStripMenuItem.Enabled = this.CanPaste();
            editSeparator.Visible = true;
            renameToolStripMenuItem.Visible = true;
            deleteToolStripMenuItem.Visible = true;
		}

		/// <summary>
		/// Profiles get the same items as sequences except Add Profile, since profiles cannot hold
		/// children.
		/// </summary>
		private void SetContextMenuMove()
		{
            plotToolStripMenuItem.Visible = true;
            plotSeparator.Visible = true;
            this.cutToolStripMenuItem.Visible = true;
            copyToolStripMenuItem.Visible = true;
            this.pasteToolStripMenuItem.Visible = true;
            this.pasteToolStripMenuItem.Enabled = this.CanPaste();
            editSeparator.Visible = true;
            renameToolStripMenuItem.Visible = true;
            deleteToolStripMenuItem.Visible = true;
		}

		#endregion

		#region Public Helper Methods

		/// <summary>
		/// Asks for a movement type; returns null and adds nothing when the dialog is not
		/// confirmed.
		/// </summary>
		public SequenceData AddSequence()
		{
			AddSequenceForm addSequenceForm = new AddSequenceForm();
			if (addSequenceForm.ShowDialog(this.ParentForm) == DialogResult.OK)
			{
				return AddSequence(addSequenceForm.MovementType);
			}
            return null;
		}

		public SequenceData AddSequence(MovementType movementType)
		{
            return this.AddSequence(movementType, true);
		}

        /// <summary>
        /// The new sequence is numbered from the project's current child count. With two sequences
        /// it becomes "Sequence 3". After deleting one of two it becomes "Sequence 2", which may
        /// already be in use. Its motor comes from SelectMotorControl when the motor data there
        /// matches the type, and from a default otherwise. Ball-screw sequences fall back to
        /// DefaultRotaryMotor.
        /// </summary>
        public SequenceData AddSequence(MovementType movementType, bool addMove)
        {
            SequenceData newSequence = null;
            if (movementType == MovementType.Linear)
            {
                newSequence = new LinearSequenceData("Sequence " + (projectNode.Nodes.Count + 1));
                // Set to defaults
                if (this.selectMotorControl.MotorData is LinearMotorData)
                {
                    ((LinearSequenceData)newSequence).Motor.Motor = ((LinearMotorData)this.selectMotorControl.MotorData).Motor;
                }
                else
                {
                    ((LinearSequenceData)newSequence).Motor.Motor = this.selectMotorControl.DefaultLinearMotor;
                }
            }
            else if (movementType == MovementType.Rotary)
            {
                newSequence = new RotarySequenceData("Sequence " + (projectNode.Nodes.Count + 1));
                // Set to defaults
                if (this.selectMotorControl.MotorData is RotaryMotorData)
                {
                    ((RotarySequenceData)newSequence).Motor.Motor = ((RotaryMotorData)this.selectMotorControl.MotorData).Motor;
                }
                else
                {
                    ((RotarySequenceData)newSequence).Motor.Motor = this.selectMotorControl.DefaultRotaryMotor;
                }
            }
            else if (movementType == MovementType.BallScrew)
            {
                newSequence = new BallScrewSequenceData("Sequence " + (projectNode.Nodes.Count + 1));
                // Set to defaults
                if (this.selectMotorControl.MotorData is BallScrewMotorData)
                {
                    ((BallScrewSequenceData)newSequence).Motor.Motor = ((BallScrewMotorData)this.selectMotorControl.MotorData).Motor;
                }
                else
                {
                    ((BallScrewSequenceData)newSequence).Motor.Motor = this.selectMotorControl.DefaultRotaryMotor;
                }
            }

            // A movement type not handled above leaves newSequence null, and nothing is added.
            if (newSequence != null)
            {
                projectNode.Nodes.Add(newSequence);
                if (addMove)
                {
                    // The starting profile is added without selecting it, so the sequence ends up
                    // selected.
                    AddMove(newSequence, false);
                }
                this.SelectedNode = newSequence;
            }

            return newSequence;
        }

		/// <summary>
		/// Adds to the selected sequence, or to the sequence that owns the selected profile. With
		/// any other selection it throws. Paste only calls this after CanPaste has confirmed one of
		/// those two cases.
		/// </summary>
		public MoveData AddMove()
		{
			MoveData newMove = null;
			if (this.SelectedNode is SequenceData)
			{
				newMove = this.AddMove(this.SelectedNode as SequenceData);
			}
			else if (this.SelectedNode is MoveData)
			{
				newMove = this.AddMove((this.SelectedNode as MoveData).Parent as SequenceData);
			}
			else
			{
				throw new NullReferenceException("A profile cannot be added unless a sequence is selected.");
			}
			return newMove;
		}

        public MoveData AddMove(SequenceData sequence)
        {
            return this.AddMove(sequence, true);
        }

		/// <summary>
		/// The profile class follows the sequence class, and the profile is named from the current
		/// child count, for example "Profile 3" in a sequence that already has two. A sequence of
		/// any other class gets nothing, and null is returned.
		/// </summary>
		private MoveData AddMove(SequenceData sequence, bool selectNewNode)
		{
			MoveData newMove = null;
			if (sequence is LinearSequenceData)
			{
				newMove = new LinearMoveData("Profile " + (sequence.Nodes.Count + 1));
			}
			else if (sequence is RotarySequenceData)
			{
				newMove = new RotaryMoveData("Profile " + (sequence.Nodes.Count + 1));
			}
			else if (sequence is BallScrewSequenceData)
			{
				newMove = new BallScrewMoveData("Profile " + (sequence.Nodes.Count + 1));
			}

			if (newMove != null)
			{
				sequence.AddMove(newMove);
                if(selectNewNode)
				    this.SelectedNode = newMove;
			}

			return newMove;
		}

        /// <summary>
        /// Only profiles and sequences are removed, through their owner's RemoveMove or
        /// RemoveSequence. Afterwards the owner is selected, with projectNode used when there is no
        /// parent.
        /// </summary>
        private void RemoveSelectedNode()
        {
            MotorSizerTreeNode nodeToRemove = this.SelectedNode as MotorSizerTreeNode;
            if (nodeToRemove is MoveData || nodeToRemove is SequenceData)
            {
                UltraTreeNode newSelected = nodeToRemove.Parent;
                if (newSelected == null)
                {
                    newSelected = this.projectNode;
                }

                if (nodeToRemove is MoveData)
                {
                    (nodeToRemove.Parent as SequenceData).RemoveMove(nodeToRemove as MoveData);
                }
                else if (nodeToRemove is SequenceData)
                {
                    (nodeToRemove.Parent as ProjectData).RemoveSequence(nodeToRemove as SequenceData);
                }
                else
                {
                    nodeToRemove.Remove();
                }

                this.SelectedNode = newSelected;
            }
        }

        public void Delete()
		{
            if (this.SelectedNode is MoveData || this.SelectedNode is SequenceData)
            {
                // The prompt names the node kind; nothing is removed unless the user presses OK.
                if (MessageBox.Show("Are you sure you want to delete this " + (this.SelectedNode is SequenceData ? "sequence" : "profile") + "?",
                    "Delete",
                    MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    this.RemoveSelectedNode();
                }
            }
		}

		/// <summary>
		/// Opens a non-modal plot owned by the parent form, for the selected sequence or profile.
		/// With the project or nothing selected it plots the whole project.
		/// </summary>
		public void Plot()
		{
			if (this.SelectedNode is SequenceData)
			{
				PlotForm plotForm = new PlotForm(this.SelectedNode as SequenceData);
				plotForm.Show(this.ParentForm);
			}
			else if (this.SelectedNode is MoveData)
			{
				PlotForm plotForm = new PlotForm(this.SelectedNode as MoveData);
				plotForm.Show(this.ParentForm);
			}
			else
			{
				PlotForm plotForm = new PlotForm(this.projectNode);
				plotForm.Show(this.ParentForm);
			}
		}

		public void NewProject(bool saveOld)
		{
			this.NewProject(saveOld, true);
		}

		/// <summary>
		/// Yes proceeds only if Save succeeds, so a cancelled SaveAs also stops the new project. No
		/// discards the current project, and Cancel stops.
		/// </summary>
		public void NewProject(bool saveOld, bool addSequence)
		{
			bool proceed = true;
			if (saveOld)
			{
                DialogResult result = MessageBox.Show("Save the current project before loading a new one?", "Motor Sizer", MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.Yes)
                {
                    proceed = this.Save();
                }
                else if(result == DialogResult.Cancel)
                {
                    proceed = false;
                }
			}
			if (proceed)
			{
				this.sequenceTree.Nodes.Clear();
                // The counter rises with every new project, so the first is "Project 1" and the
                // next "Project 2".
                this.projectNode = new ProjectData("Project " + ++lastProjectNum);
				this.sequenceTree.Nodes.Add(this.projectNode);
                SequenceData sd = null;
                if (addSequence)
                {
                    sd = this.AddSequence();
                }

				// sd is null when the type dialog was cancelled; in that case the bare project is
				// selected instead.
				if (sd != null)
				{
                    sd.ExpandAll();
                    // Nodes[0] is present because AddSequence() adds a starting profile by
                    // default.
                    this.sequenceTree.ActiveNode = sd.Nodes[0]; // select the profile
                    sd.Nodes[0].Selected = true;
				}
				else
				{
                    this.sequenceTree.ActiveNode = this.sequenceTree.Nodes[0]; // select the project
					this.sequenceTree.Nodes[0].Selected = true;
				}
			}
		}

		/// <summary>
		/// Writes to the known file when there is one and returns true. Otherwise it defers to
		/// SaveAs, so false means the save dialog was cancelled.
		/// </summary>
		public bool Save()
		{
			if (this.projectNode.FileInfo != null)
			{
				this.projectNode.Save();
				return true;
			}
			else
			{
				return this.SaveAs();
			}
		}

		public bool SaveAs()
		{
            // Suggests the current file name, or the project name with the extension, for example
            // "Project 2.sizer".
            saveFileDialog.FileName = this.projectNode.FileInfo != null ? this.projectNode.FileInfo.Name : this.projectNode.Name + ".sizer";

			if (this.saveFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				this.projectNode.Save(this.saveFileDialog.FileName);
				return true;
			}
			return false;
		}

		public bool Open()
		{
            bool proceed = true;
			// Unlike NewProject, this always asks about saving first.
			DialogResult result = MessageBox.Show("Save the current project before loading a new one?", 
                "Motor Sizer", 
                MessageBoxButtons.YesNoCancel);

			if (result == DialogResult.Yes)
			{
				proceed = this.Save();
			}
            else if (result == DialogResult.Cancel)
            {
                proceed = false;
            }

			if(proceed)
			{
                openFileDialog.FileName = this.projectNode.FileInfo != null ? this.projectNode.FileInfo.Name : this.projectNode.Name + ".sizer";

                if (this.openFileDialog.ShowDialog(this) == DialogResult.OK)
				{
					// The result is true only when the chosen file actually loaded.
					return this.Open(this.openFileDialog.FileName);
				}
			}
			return false;
		}

		public bool Open(string fileName)
		{
			try
			{
				// The cast requires the parent form to be a MainForm so its motorsDataSet can be
				// passed to Load. A failing cast or load lands in the catch below.
				ProjectData pd = ProjectData.Load(fileName, ((MainForm)this.ParentForm).motorsDataSet);

                // A null result leaves the current project in place and reports failure.
                if (pd != null) 
                {
                    this.sequenceTree.Nodes.Clear();
                    this.projectNode = pd;
                    this.sequenceTree.Nodes.Add(this.projectNode);
                    this.sequenceTree.Nodes[0].ExpandAll();
                    // set the active node to the project
                    this.sequenceTree.ActiveNode = projectNode;
                    projectNode.Selected = true;
                    // Select the first sequence
                    if (projectNode.Sequences != null && projectNode.Sequences.Count > 0)
                    {
                        projectNode.Sequences[0].Selected = true;
                    }
                    return true;
                }
			}
			catch (Exception e)
			{
				// Reports the load error and keeps the current project.
				MessageBox.Show("An error occured loading the file: " + e.Message);
                return false;
			}
            return false;
		}

        /// <summary>
        /// The node is detached from the tree but kept on the clipboard, so Paste can still copy
        /// its contents into new nodes.
        /// </summary>
        public void Cut()
        {
            MotorSizerTreeNode node = this.SelectedNode as MotorSizerTreeNode;
            if (node is MoveData || node is SequenceData)
            {
                nodeOnClipboard = node;
                RemoveSelectedNode();
            }
        }

        /// <summary>
        /// Nothing is duplicated here; Paste builds the new nodes from this one.
        /// </summary>
        public void Copy()
        {
            MotorSizerTreeNode node = this.SelectedNode as MotorSizerTreeNode;
            if (node is MoveData || node is SequenceData)
            {
                nodeOnClipboard = node;
            }
        }

        public void Paste()
        {
            if(this.CanPaste())
            {
                if(nodeOnClipboard is SequenceData)
                {
                    // The new sequence is created without its starting profile, so it ends up with
                    // exactly as many profiles as the source. Each AddMove(sequence) selects its
                    // new profile, so the last pasted profile ends selected.
                    SequenceData sequence = AddSequence(nodeOnClipboard.MovementType, false);
                    nodeOnClipboard.CopyTo(sequence);
                    foreach (MoveData move in (nodeOnClipboard as SequenceData).Moves)
                    {
                        MoveData newMove = this.AddMove(sequence);
                        move.CopyTo(newMove);
                    }
                }
                else if(nodeOnClipboard is MoveData)
                {
                    // The profile is appended to the selected sequence, or to the selected
                    // profile's sequence, and then takes the clipboard node's contents.
                    MoveData newMove = this.AddMove();
                    nodeOnClipboard.CopyTo(newMove);
                }
            }
        }

		#endregion
	}
}
