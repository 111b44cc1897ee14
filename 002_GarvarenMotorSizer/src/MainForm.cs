using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;

namespace Garvaren.MotorSizer
{
	/// <summary>
	/// The main window: the project tree on the left, the motor panel beside it and the entry page
	/// of the selected node on the right, with the menus and tool bar that drive them.
	/// </summary>
	public partial class MainForm : Form
	{
		/// <summary>
		/// The motor database shared by the motor panel and every project opened in this window.
		/// </summary>
		internal Motors motorsDataSet;

		/// <summary>
		/// The page showing the selected node, or null while none is shown.
		/// </summary>
		internal EntryPageBase shownPage;

		/// <summary>
		/// The sequence of the selected node, watched so the status bar follows its motor errors.
		/// </summary>
		private SequenceData watchedSequence;

		/// <summary>
		/// The command line; args[0], when given, is the .sizer file to open at start.
		/// </summary>
		private string[] args;

		public MainForm(string[] args)
		{
			InitializeComponent();

			this.args = args;
			this.motorsDataSet = Motors.Load();
			// The motor panel needs the data set before the first sequence takes its default motor.
			this.selectMotorControl.Init(this.motorsDataSet);
			this.sequenceExplorer.SelectMotorControl = this.selectMotorControl;
		}

		#region Event Handlers

		/// <summary>
		/// Opens the file named on the command line, or else does what the OnStartupLoad setting
		/// says. This waits for Load because the motor panel's lists fill only once the window
		/// has its handle.
		/// </summary>
		private void MainForm_Load(object sender, EventArgs e)
		{
			Properties.Settings settings = Properties.Settings.Default;
			bool opened = false;
			if (this.args != null && this.args.Length > 0)
			{
				opened = this.sequenceExplorer.Open(this.args[0]);
			}
			else if (settings.OnStartupLoad == OnStartupLoad.Previous && File.Exists(settings.PrevProject))
			{
				opened = this.sequenceExplorer.Open(settings.PrevProject);
			}
			// A file that failed to open leaves the tree empty, so a project is made as at a
			// normal start. Blank makes one with no sequence.
			if (!opened)
			{
				this.sequenceExplorer.NewProject(false, settings.OnStartupLoad != OnStartupLoad.Blank);
			}
		}

		private void sequenceExplorer_SelectedChanged(object sender, NodeEventArgs e)
		{
			UltraTreeNode node = e.TreeNode;
			if (this.shownPage != null)
			{
				this.shownPage.HidePage();
			}

			if (node is LinearSequenceData)
			{
				this.shownPage = this.entryPageLinearSequence;
			}
			else if (node is RotarySequenceData)
			{
				this.shownPage = this.entryPageRotarySequence;
			}
			else if (node is BallScrewSequenceData || node is MoveData)
			{
				this.shownPage = this.entryPageNode;
			}
			else
			{
				this.shownPage = null;
			}

			// A profile is sized with the motor of its sequence. Nodes that were not shown when
			// the units were switched still hold the old units, so the motor panel and the page
			// convert what they show to the current system.
			SequenceData sequence = (node is MoveData ? node.Parent : node) as SequenceData;
			if (sequence != null)
			{
				this.selectMotorControl.MotorData = sequence.MotorData;
				this.selectMotorControl.SetUnitSystem(UnitConverter.DefaultUnitSystem);
			}
			this.selectMotorControl.Enabled = sequence != null;

			// The sequence re-validates whenever it or one of its profiles changes, and reports
			// it through PropertyChanged.
			if (this.watchedSequence != null)
			{
				this.watchedSequence.PropertyChanged -= new PropertyChangedEventHandler(this.watchedSequence_PropertyChanged);
			}
			this.watchedSequence = sequence;
			if (this.watchedSequence != null)
			{
				this.watchedSequence.PropertyChanged += new PropertyChangedEventHandler(this.watchedSequence_PropertyChanged);
			}
			this.ShowMotorErrors();

			if (this.shownPage != null)
			{
				this.shownPage.ShowPage(node);
				this.shownPage.SetUnitSystem(UnitConverter.DefaultUnitSystem);
			}
		}

		private void watchedSequence_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			this.ShowMotorErrors();
		}

		/// <summary>
		/// Enables the menu commands that fit the selection each time a menu opens.
		/// </summary>
		private void menu_DropDownOpening(object sender, EventArgs e)
		{
			bool content = this.sequenceExplorer.IsContent();
			// The node page has nothing to print.
			this.printToolStripMenuItem.Enabled = this.shownPage != null && this.shownPage != this.entryPageNode;
			this.printPreviewToolStripMenuItem.Enabled = this.shownPage != null && this.shownPage != this.entryPageNode;
			this.cutToolStripMenuItem.Enabled = content;
			this.copyToolStripMenuItem.Enabled = content;
			this.pasteToolStripMenuItem.Enabled = this.sequenceExplorer.CanPaste();
			this.deleteToolStripMenuItem.Enabled = content;
			this.renameToolStripMenuItem.Enabled = this.sequenceExplorer.SelectedNode != null;
			this.profileToolStripMenuItem.Enabled = content;
		}

		private void newToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.sequenceExplorer.NewProject(true);
		}

		private void openToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.sequenceExplorer.Open();
		}

		private void saveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.EndEdit();
			this.sequenceExplorer.Save();
		}

		private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.EndEdit();
			this.sequenceExplorer.SaveAs();
		}

		private void printToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.EndEdit();
			// Under Mono each dialog leaves its print controller on the shared document, and the
			// next dialog prints through it, so each command starts again from the standard one.
			this.printDocument.PrintController = new StandardPrintController();
			if (this.shownPage != null && this.shownPage != this.entryPageNode && this.printDialog.ShowDialog(this) == DialogResult.OK)
			{
				this.printDocument.Print();
			}
		}

		private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.EndEdit();
			this.printDocument.PrintController = new StandardPrintController();
			if (this.shownPage != null)
			{
				this.printPreviewDialog.ShowDialog(this);
			}
		}

		private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
		{
			this.shownPage.Print(e);
		}

		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void cutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.sequenceExplorer.Cut();
		}

		private void copyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.sequenceExplorer.Copy();
		}

		private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.sequenceExplorer.Paste();
		}

		private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.sequenceExplorer.Delete();
		}

		private void renameToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (this.sequenceExplorer.SelectedNode != null)
			{
				this.sequenceExplorer.SelectedNode.BeginEdit();
			}
		}

		private void sequenceToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.sequenceExplorer.AddSequence();
		}

		private void profileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.sequenceExplorer.AddMove();
		}

		/// <summary>
		/// Refuses the click while no sequence or profile is selected, since a profile needs one.
		/// </summary>
		private void profileToolStripButton_Click(object sender, CancelEventArgs e)
		{
			e.Cancel = !this.sequenceExplorer.IsContent();
			if (!e.Cancel)
			{
				this.sequenceExplorer.AddMove();
			}
		}

		private void plotToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.EndEdit();
			this.sequenceExplorer.Plot();
		}

		private void metricToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.SetUnitSystem(UnitSystem.Metric);
		}

		private void englishToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.SetUnitSystem(UnitSystem.English);
		}

		private void preferencesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using (PreferencesForm preferencesForm = new PreferencesForm())
			{
				preferencesForm.ShowDialog(this);
			}
		}

		private void editStagesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using (EditStagesForm editStagesForm = new EditStagesForm(this.motorsDataSet))
			{
				if (editStagesForm.ShowDialog(this) == DialogResult.OK)
				{
					// The motor data copies the stage's values only when the stage is set, so each
					// sequence takes its stage again, keeping the motor that it had.
					foreach (SequenceData sequence in this.sequenceExplorer.Project.Sequences)
					{
						DataRow stage = sequence.MotorData.Stage;
						DataRow motor = sequence.MotorData.Motor;
						sequence.MotorData.Stage = null;
						sequence.MotorData.Stage = stage;
						sequence.MotorData.Motor = motor;
					}
				}
			}
		}

		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			MessageBox.Show(this, "Motor Sizer" + Environment.NewLine +
				"Version " + Utilities.Version + Environment.NewLine +
				"Motor data of " + Utilities.DataVersion.ToShortDateString(),
				"About Motor Sizer");
		}

		private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			Properties.Settings.Default.Save();
		}

		#endregion

		#region Private Helper Methods

		/// <summary>
		/// Commits the value being typed in the focused TypedEntryControl, so that a command sees
		/// it. Focus may sit on the entry itself or on its text box, so the search goes down to the
		/// focused control and then up to its entry.
		/// </summary>
		private void EndEdit()
		{
			Control control = this.ActiveControl;
			while (control is ContainerControl && ((ContainerControl)control).ActiveControl != null)
			{
				control = ((ContainerControl)control).ActiveControl;
			}
			while (control != null && !(control is TypedEntryControl))
			{
				control = control.Parent;
			}
			if (control != null)
			{
				((TypedEntryControl)control).EndEdit();
			}
		}

		private void SetUnitSystem(UnitSystem unitSystem)
		{
			UnitConverter.DefaultUnitSystem = unitSystem;
			foreach (EntryPageBase page in this.pagePanel.Controls)
			{
				page.SetUnitSystem(unitSystem);
			}
			this.selectMotorControl.SetUnitSystem(unitSystem);
			this.metricToolStripMenuItem.Checked = unitSystem == UnitSystem.Metric;
			this.englishToolStripMenuItem.Checked = unitSystem == UnitSystem.English;
		}

		/// <summary>
		/// Shows the selected node's motor errors in the status bar while its motor is not valid.
		/// </summary>
		private void ShowMotorErrors()
		{
			UltraTreeNode node = this.sequenceExplorer.SelectedNode;
			string errors = null;
			if (node is SequenceData && !((SequenceData)node).MotorValid)
			{
				errors = ((SequenceData)node).MotorErrors;
			}
			else if (node is MoveData && !((MoveData)node).MotorValid)
			{
				errors = ((MoveData)node).MotorErrors;
			}
			errors = errors ?? "";
			// The errors come one to a line; the status bar has one line, and the tool tip shows
			// them all.
			this.motorErrorsStatusLabel.Text = errors.Trim().Replace(Environment.NewLine, "  ");
			this.motorErrorsStatusLabel.ToolTipText = errors;
		}

		#endregion
	}
}
