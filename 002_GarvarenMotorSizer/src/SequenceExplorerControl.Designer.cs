namespace Garvaren.MotorSizer
{
    partial class SequenceExplorerControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinTree.Override DefaultOverride = new Infragistics.Win.UltraWinTree.Override();
            this.sequenceTree = new Infragistics.Win.UltraWinTree.UltraTree();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.plotToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.plotSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.addSequenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addMoveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.editSeparator = new System.Windows.Forms.ToolStripSeparator();
            ((System.ComponentModel.ISupportInitialize)(this.sequenceTree)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // sequenceTree
            // 
            this.sequenceTree.AllowDrop = true;
            this.sequenceTree.AutoDragExpandDelay = 1000;
            this.sequenceTree.ContextMenuStrip = this.contextMenuStrip;
            this.sequenceTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sequenceTree.HideSelection = false;
            this.sequenceTree.Location = new System.Drawing.Point(0, 0);
            this.sequenceTree.Name = "sequenceTree";
            DefaultOverride.AllowAutoDragExpand = Infragistics.Win.UltraWinTree.AllowAutoDragExpand.ExpandOnDragHoverWhenExpansionIndicatorVisible;
            DefaultOverride.CellClickAction = Infragistics.Win.UltraWinTree.CellClickAction.SelectNodeOnly;
            DefaultOverride.LabelEdit = Infragistics.Win.DefaultableBoolean.True;
            this.sequenceTree.Override = DefaultOverride;
            this.sequenceTree.Size = new System.Drawing.Size(189, 392);
            this.sequenceTree.TabIndex = 0;
            this.sequenceTree.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.sequenceTree_AfterSelect);
            this.sequenceTree.SelectionDragStart += new System.EventHandler(this.sequenceTree_SelectionDragStart);
            this.sequenceTree.AfterLabelEdit += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.sequenceTree_AfterLabelEdit);
            this.sequenceTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.sequenceTree_MouseDown);
            this.sequenceTree.DragOver += new System.Windows.Forms.DragEventHandler(this.sequenceTree_DragOver);
            this.sequenceTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.sequenceTree_DragDrop);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.plotToolStripMenuItem,
            this.plotSeparator,
            this.addSequenceToolStripMenuItem,
            this.addMoveToolStripMenuItem,
            this.addSeparator,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
			this.editSeparator,
            this.deleteToolStripMenuItem,
            this.renameToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip1";
            this.contextMenuStrip.Size = new System.Drawing.Size(155, 220);
            this.contextMenuStrip.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.contextMenuStrip_Closed);
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // plotToolStripMenuItem
            // 
            this.plotToolStripMenuItem.Image = global::Garvaren.MotorSizer.Properties.Resources.Plot16x16;
            this.plotToolStripMenuItem.Name = "plotToolStripMenuItem";
            this.plotToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.plotToolStripMenuItem.Text = "&Plot";
            this.plotToolStripMenuItem.Visible = false;
            this.plotToolStripMenuItem.Click += new System.EventHandler(this.plotToolStripMenuItem_Click);
            // 
            // plotSeparator
            // 
            this.plotSeparator.Name = "plotSeparator";
            this.plotSeparator.Size = new System.Drawing.Size(151, 6);
            this.plotSeparator.Visible = false;
            // 
            // addSequenceToolStripMenuItem
            // 
            this.addSequenceToolStripMenuItem.Image = global::Garvaren.MotorSizer.Properties.Resources.Sequence16x16;
            this.addSequenceToolStripMenuItem.Name = "addSequenceToolStripMenuItem";
            this.addSequenceToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.addSequenceToolStripMenuItem.Text = "Add &Sequence";
            this.addSequenceToolStripMenuItem.Visible = false;
            this.addSequenceToolStripMenuItem.Click += new System.EventHandler(this.newSequenceToolStripMenuItem_Click);
            // 
            // addMoveToolStripMenuItem
            // 
            this.addMoveToolStripMenuItem.Image = global::Garvaren.MotorSizer.Properties.Resources.Move16x16;
            this.addMoveToolStripMenuItem.Name = "addMoveToolStripMenuItem";
            this.addMoveToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.addMoveToolStripMenuItem.Text = "Add &Profile";
            this.addMoveToolStripMenuItem.Visible = false;
            this.addMoveToolStripMenuItem.Click += new System.EventHandler(this.newMoveToolStripMenuItem_Click);
            // 
            // addSeparator
            // 
            this.addSeparator.Name = "addSeparator";
            this.addSeparator.Size = new System.Drawing.Size(151, 6);
            this.addSeparator.Visible = false;
            // 
            // renameToolStripMenuItem
            // 
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            this.renameToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.renameToolStripMenuItem.Text = "&Rename";
            this.renameToolStripMenuItem.Visible = false;
            this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Image = global::Garvaren.MotorSizer.Properties.Resources.Cut16x16;
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.cutToolStripMenuItem.Text = "Cu&t";
            this.cutToolStripMenuItem.Visible = false;
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = global::Garvaren.MotorSizer.Properties.Resources.Copy16x16;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.copyToolStripMenuItem.Text = "&Copy";
            this.copyToolStripMenuItem.Visible = false;
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Image = global::Garvaren.MotorSizer.Properties.Resources.Paste16x16;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.pasteToolStripMenuItem.Text = "&Paste";
            this.pasteToolStripMenuItem.Visible = false;
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Image = global::Garvaren.MotorSizer.Properties.Resources.Delete16x16;
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.deleteToolStripMenuItem.Text = "&Delete";
            this.deleteToolStripMenuItem.Visible = false;
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "sizer";
            this.openFileDialog.FileName = "project.sizer";
            this.openFileDialog.Filter = "Motor Sizer project files (*.sizer)|*.sizer|All files|*.*";
            this.openFileDialog.Title = "Open MotorSizer project file";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "sizer";
            this.saveFileDialog.Filter = "Motor Sizer project files (*.sizer)|*.sizer|All files|*.*";
            this.saveFileDialog.Title = "Save MotorSizer project file";
            // 
            // editSeparator
            // 
            this.editSeparator.Name = "editSeparator";
            this.editSeparator.Size = new System.Drawing.Size(151, 6);
            this.editSeparator.Visible = false;
            // 
            // SequenceExplorerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sequenceTree);
            this.Name = "SequenceExplorerControl";
            this.Size = new System.Drawing.Size(189, 392);
            ((System.ComponentModel.ISupportInitialize)(this.sequenceTree)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinTree.UltraTree sequenceTree;
        private Infragistics.Win.UltraWinTree.UltraTreeNode lastSelected;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem addSequenceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator addSeparator;
        private System.Windows.Forms.ToolStripMenuItem renameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addMoveToolStripMenuItem;
        private ProjectData projectNode = new ProjectData("Project");
        private System.Windows.Forms.ToolStripMenuItem plotToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator plotSeparator;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private int lastDragY = -1;
        private int lastProjectNum;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private MotorSizerTreeNode nodeOnClipboard;
        private System.Windows.Forms.ToolStripSeparator editSeparator;
        private SelectMotorControl selectMotorControl;
    }
}
