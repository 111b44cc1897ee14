using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Garvaren.MotorSizer;
using Infragistics.Win.UltraWinTree;
using Xunit;

namespace Garvaren.Tests
{
	/// <summary>
	/// Tests of the project tree's jobs through SequenceExplorerControl, joined to a motor panel
	/// that holds the shipped motor database as MainForm joins them: select, rename, drag to
	/// reorder, and the clipboard and delete rules.
	/// </summary>
	public class TreeTests : IDisposable
	{
		private readonly Form form = new Form();
		private readonly SequenceExplorerControl explorer = new SequenceExplorerControl();
		private readonly Motors motors = ProjectFileTests.LoadMotors();
		private readonly UltraTree tree;

		public TreeTests()
		{
			SelectMotorControl selectMotorControl = new SelectMotorControl();
			selectMotorControl.Init(this.motors);
			this.explorer.SelectMotorControl = selectMotorControl;
			this.explorer.Dock = DockStyle.Fill;
			this.form.Size = new Size(400, 600);
			this.form.Controls.Add(this.explorer);
			this.form.Show();
			this.tree = (UltraTree)typeof(SequenceExplorerControl)
				.GetField("sequenceTree", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.explorer);
			this.explorer.NewProject(false, false);
		}

		public void Dispose()
		{
			this.form.Dispose();
		}

		[Fact]
		public void SelectRenameAndDragFollowTheTree()
		{
			SequenceData sequence = this.explorer.AddSequence(MovementType.Linear);
			MoveData first = sequence.Moves[0];
			MoveData second = this.explorer.AddMove(sequence);
			MoveData third = this.explorer.AddMove(sequence);
			List<UltraTreeNode> selections = new List<UltraTreeNode>();
			this.explorer.SelectedChanged += (sender, e) => selections.Add(e.TreeNode);

			// Selection by code, by a click, and by a right-click, which selects before the menu
			// opens or, on empty space, clears it; the main window follows each through
			// SelectedChanged.
			this.explorer.SelectedNode = first;
			Assert.Same(first, this.explorer.SelectedNode);
			Assert.Same(first, selections.Last());
			this.Click(MouseButtons.Left, second.UIElement.Rect);
			Assert.Same(second, this.explorer.SelectedNode);
			Assert.Same(second, selections.Last());
			this.Click(MouseButtons.Right, sequence.UIElement.Rect);
			Assert.Same(sequence, selections.Last());
			this.Click(MouseButtons.Right, new Rectangle(0, this.tree.ClientSize.Height - 4, 4, 4));
			Assert.Null(this.explorer.SelectedNode);
			Assert.Null(selections.Last());

			// Rename edits the label; the edit ends when the selection moves, and the node's Name
			// follows with the notice that the entry pages bind to.
			List<string> changes = new List<string>();
			sequence.PropertyChanged += (sender, e) => changes.Add(e.PropertyName);
			this.explorer.SelectedNode = sequence;
			this.explorer.SelectedNode.BeginEdit();
			this.tree.Controls.OfType<TextBox>().Single().Text = "X axis";
			this.explorer.SelectedNode = first;
			Assert.Equal("X axis", sequence.Name);
			Assert.Contains("Name", changes);
			Assert.Empty(this.tree.Controls.OfType<TextBox>());

			// A profile dropped on the top half of a sibling goes before it, on the bottom half
			// after it; plots and saved files follow this order.
			Assert.Equal(DragDropEffects.Move, this.Drag(third, first, true));
			Assert.Equal(new[] { third, first, second }, sequence.Moves);
			Assert.Equal(DragDropEffects.Move, this.Drag(third, second, false));
			Assert.Equal(new[] { first, second, third }, sequence.Moves);
		}

		[Fact]
		public void DragOutsideItsSequenceCopiesOrIsRefused()
		{
			SequenceData source = this.explorer.AddSequence(MovementType.Linear);
			SequenceData target = this.explorer.AddSequence(MovementType.Linear);
			SequenceData rotary = this.explorer.AddSequence(MovementType.Rotary);
			LinearMoveData dragged = (LinearMoveData)source.Moves[0];
			MoveData targetMove = target.Moves[0];
			dragged.TravelLength.UserValue = 42;

			// Over another sequence's profile a copy goes in at the drop line and the profile
			// stays where it was; over a sequence a copy is appended.
			Assert.Equal(DragDropEffects.Copy, this.Drag(dragged, targetMove, true));
			Assert.Equal(new MoveData[] { dragged }, source.Moves);
			LinearMoveData copy = (LinearMoveData)target.Moves[0];
			Assert.NotSame(dragged, copy);
			Assert.Same(targetMove, target.Moves[1]);
			Assert.Equal(42, copy.TravelLength.UserValue);
			Assert.Equal(DragDropEffects.Copy, this.Drag(dragged, target, true));
			Assert.Equal(3, target.Moves.Count);

			// Nodes of another kind of motion, and the project, take nothing.
			Assert.Equal(DragDropEffects.None, this.Drag(dragged, rotary, true));
			Assert.Equal(DragDropEffects.None, this.Drag(dragged, rotary.Moves[0], false));
			Assert.Equal(DragDropEffects.None, this.Drag(dragged, this.explorer.Project, false));
			Assert.Single(rotary.Moves);
			Assert.Single(source.Moves);
		}

		[Fact]
		public void ClipboardAndDeleteFollowTheSelection()
		{
			LinearSequenceData linear = (LinearSequenceData)this.explorer.AddSequence(MovementType.Linear);
			SequenceData rotary = this.explorer.AddSequence(MovementType.Rotary);
			LinearMoveData profile = (LinearMoveData)linear.Moves[0];
			profile.TravelLength.UserValue = 42;
			linear.Comment = "carries Y";
			linear.Motor.Stage = this.motors.LinearStage.FindByName("GLS-100");

			// A profile pastes only into a sequence of its kind, or beside one of its profiles.
			this.explorer.SelectedNode = profile;
			this.explorer.Copy();
			foreach (UltraTreeNode node in new UltraTreeNode[] { rotary, rotary.Moves[0], this.explorer.Project, null })
			{
				this.explorer.SelectedNode = node;
				Assert.False(this.explorer.CanPaste());
			}
			this.explorer.SelectedNode = profile;
			this.explorer.Paste();
			LinearMoveData pasted = (LinearMoveData)linear.Moves[1];
			Assert.NotSame(profile, pasted);
			Assert.Equal(42, pasted.TravelLength.UserValue);
			Assert.Same(pasted, this.explorer.SelectedNode);

			// Delete asks first; only OK removes, and the parent takes the selection.
			Assert.Single(Dialogs.Answer(() => this.explorer.Delete(), f => f.DialogResult = DialogResult.Cancel));
			Assert.Equal(2, linear.Moves.Count);
			Assert.Single(Dialogs.Answer(() => this.explorer.Delete(), f => f.DialogResult = DialogResult.OK));
			Assert.Equal(new MoveData[] { profile }, linear.Moves);
			Assert.Same(linear, this.explorer.SelectedNode);

			// A cut sequence leaves the project, selecting it, and pastes with anything selected
			// as a new sequence holding its values, motor and profiles.
			this.explorer.Cut();
			Assert.Equal(new SequenceData[] { rotary }, this.explorer.Project.Sequences);
			Assert.Same(this.explorer.Project, this.explorer.SelectedNode);
			this.explorer.SelectedNode = rotary.Moves[0];
			Assert.True(this.explorer.CanPaste());
			this.explorer.Paste();
			LinearSequenceData copy = (LinearSequenceData)this.explorer.Project.Sequences[1];
			Assert.NotSame(linear, copy);
			Assert.Equal("carries Y", copy.Comment);
			Assert.Same(linear.Motor.Stage, copy.Motor.Stage);
			Assert.Same(linear.Motor.Motor, copy.Motor.Motor);
			Assert.Equal(42, ((LinearMoveData)copy.Moves.Single()).TravelLength.UserValue);
		}

		[Fact]
		public void DraggedRotaryAndBallScrewProfilesCopyTheirInputs()
		{
			SequenceData rotary = this.explorer.AddSequence(MovementType.Rotary);
			SequenceData rotaryTarget = this.explorer.AddSequence(MovementType.Rotary);
			SequenceData screw = this.explorer.AddSequence(MovementType.BallScrew);
			SequenceData screwTarget = this.explorer.AddSequence(MovementType.BallScrew);
			RotaryMoveData turn = (RotaryMoveData)rotary.Moves[0];
			BallScrewMoveData lift = (BallScrewMoveData)screw.Moves[0];
			turn.TravelLength.UserValue = 45;
			lift.TravelLength.UserValue = 42;

			// Dropped on another sequence of its kind, the copy holds the entered values.
			Assert.Equal(DragDropEffects.Copy, this.Drag(turn, rotaryTarget, true));
			Assert.Equal(45, ((RotaryMoveData)rotaryTarget.Moves[1]).TravelLength.UserValue);
			Assert.Equal(DragDropEffects.Copy, this.Drag(lift, screwTarget, true));
			Assert.Equal(42, ((BallScrewMoveData)screwTarget.Moves[1]).TravelLength.UserValue);
		}

		/// <summary>
		/// Presses the mouse button in the middle of the rectangle of the tree's client area.
		/// </summary>
		private void Click(MouseButtons button, Rectangle rect)
		{
			Point p = new Point(rect.Left + Math.Min(30, rect.Width / 2), rect.Top + rect.Height / 2);
			Raise("OnMouseDown", new MouseEventArgs(button, 1, p.X, p.Y, 0));
			Raise("OnMouseUp", new MouseEventArgs(button, 1, p.X, p.Y, 0));
		}

		/// <summary>
		/// Drags the selected profile over the top or bottom half of the target's row and drops
		/// it there if DragOver allows; returns the effect DragOver chose.
		/// </summary>
		private DragDropEffects Drag(MoveData dragged, UltraTreeNode target, bool topHalf)
		{
			this.explorer.Project.ExpandAll();
			this.explorer.SelectedNode = dragged;
			DataObject data = new DataObject();
			data.SetData(DataFormats.Serializable, dragged);
			Rectangle rect = target.UIElement.Rect;
			Point screen = this.tree.PointToScreen(new Point(rect.Left + 30, topHalf ? rect.Top + 2 : rect.Bottom - 2));
			DragEventArgs e = new DragEventArgs(data, 0, screen.X, screen.Y, DragDropEffects.All, DragDropEffects.None);
			this.Raise("OnDragOver", e);
			if (e.Effect != DragDropEffects.None)
			{
				this.Raise("OnDragDrop", e);
			}
			return e.Effect;
		}

		private void Raise(string method, EventArgs e)
		{
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this.tree, new object[] { e });
		}
	}
}
