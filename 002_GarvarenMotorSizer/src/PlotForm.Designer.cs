namespace Garvaren.MotorSizer
{
    partial class PlotForm
    {
        private Garvaren.Common.Plotting.PlotArea plotArea;
        private global::System.Windows.Forms.CheckBox accelerationCheckBox;
        private global::System.Windows.Forms.CheckBox velocityCheckBox;
        private global::System.Windows.Forms.CheckBox positionCheckBox;
        private global::System.ComponentModel.IContainer components;
        private global::Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager;
        private global::System.Windows.Forms.Panel PlotForm_Fill_Panel;
        private global::Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _PlotForm_Toolbars_Dock_Area_Left;
        private global::Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _PlotForm_Toolbars_Dock_Area_Right;
        private global::Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _PlotForm_Toolbars_Dock_Area_Top;
        private global::Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _PlotForm_Toolbars_Dock_Area_Bottom;
        private global::System.Windows.Forms.SaveFileDialog saveFileDialog;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if( disposing && ( components != null ) )
            {
                this.components.Dispose();
            }

            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            global::Infragistics.Win.UltraWinToolbars.UltraToolbar PlotForm_Toolbars_Dock_Area_Top_Toolbar = new global::Infragistics.Win.UltraWinToolbars.UltraToolbar("menuToolbar");
            global::Infragistics.Win.UltraWinToolbars.PopupMenuTool menuToolbar_Tools_MainMenu_Plot = new global::Infragistics.Win.UltraWinToolbars.PopupMenuTool("Plot");
            global::Infragistics.Win.UltraWinToolbars.PopupMenuTool MainMenu_Plot = new global::Infragistics.Win.UltraWinToolbars.PopupMenuTool("Plot");
            global::Infragistics.Win.UltraWinToolbars.ButtonTool MainMenu_Plot_Export = new global::Infragistics.Win.UltraWinToolbars.ButtonTool("Export");
            global::Infragistics.Win.UltraWinToolbars.ButtonTool MainMenu_Plot_Print = new global::Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            global::Infragistics.Win.UltraWinToolbars.ButtonTool Print = new global::Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            global::Infragistics.Win.Appearance appearance1 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance2 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.UltraWinToolbars.ButtonTool Export = new global::Infragistics.Win.UltraWinToolbars.ButtonTool("Export");
            global::Infragistics.Win.Appearance appearance3 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance4 = new global::Infragistics.Win.Appearance();
            this.plotArea = new global::Garvaren.Common.Plotting.PlotArea();
            this.accelerationCheckBox = new global::System.Windows.Forms.CheckBox();
            this.velocityCheckBox = new global::System.Windows.Forms.CheckBox();
            this.positionCheckBox = new global::System.Windows.Forms.CheckBox();
            this.ultraToolbarsManager = new global::Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.PlotForm_Fill_Panel = new global::System.Windows.Forms.Panel();
            this._PlotForm_Toolbars_Dock_Area_Left = new global::Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._PlotForm_Toolbars_Dock_Area_Right = new global::Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._PlotForm_Toolbars_Dock_Area_Top = new global::Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._PlotForm_Toolbars_Dock_Area_Bottom = new global::Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.saveFileDialog = new global::System.Windows.Forms.SaveFileDialog();
            ((global::System.ComponentModel.ISupportInitialize)(this.plotArea)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager)).BeginInit();
            this.PlotForm_Fill_Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // plotArea
            // 
            this.plotArea.AccessibleDescription = "Collection of plots of data";
            this.plotArea.AccessibleName = "PlotArea";
            this.plotArea.AccessibleRole = global::System.Windows.Forms.AccessibleRole.Graphic;
            this.plotArea.AllowSelect = false;
            this.plotArea.Anchor = ((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom) 
            | global::System.Windows.Forms.AnchorStyles.Left) 
            | global::System.Windows.Forms.AnchorStyles.Right)));
            this.plotArea.AutoScroll = true;
            this.plotArea.BackColor = global::System.Drawing.Color.White;
            this.plotArea.BorderStyle = global::System.Windows.Forms.BorderStyle.Fixed3D;
            this.plotArea.Cursor = global::System.Windows.Forms.Cursors.Default;
            this.plotArea.Location = new global::System.Drawing.Point(8, 48);
            this.plotArea.MinimumSize = new global::System.Drawing.Size(100, 20);
            this.plotArea.Name = "plotArea";
            this.plotArea.Padding = new global::System.Windows.Forms.Padding(2);
            this.plotArea.Size = new global::System.Drawing.Size(736, 386);
            this.plotArea.TabIndex = 0;
            this.plotArea.ZoomMode = false;
            // 
            // accelerationCheckBox
            // 
            this.accelerationCheckBox.AutoSize = true;
            this.accelerationCheckBox.Checked = true;
            this.accelerationCheckBox.CheckState = global::System.Windows.Forms.CheckState.Checked;
            this.accelerationCheckBox.Location = new global::System.Drawing.Point(8, 16);
            this.accelerationCheckBox.Name = "accelerationCheckBox";
            this.accelerationCheckBox.Size = new global::System.Drawing.Size(85, 17);
            this.accelerationCheckBox.TabIndex = 1;
            this.accelerationCheckBox.Text = "Acceleration";
            this.accelerationCheckBox.UseVisualStyleBackColor = true;
            this.accelerationCheckBox.CheckedChanged += new global::System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // velocityCheckBox
            // 
            this.velocityCheckBox.AutoSize = true;
            this.velocityCheckBox.Location = new global::System.Drawing.Point(128, 16);
            this.velocityCheckBox.Name = "velocityCheckBox";
            this.velocityCheckBox.Size = new global::System.Drawing.Size(63, 17);
            this.velocityCheckBox.TabIndex = 2;
            this.velocityCheckBox.Text = "Velocity";
            this.velocityCheckBox.UseVisualStyleBackColor = true;
            this.velocityCheckBox.CheckedChanged += new global::System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // positionCheckBox
            // 
            this.positionCheckBox.AutoSize = true;
            this.positionCheckBox.Location = new global::System.Drawing.Point(224, 16);
            this.positionCheckBox.Name = "positionCheckBox";
            this.positionCheckBox.Size = new global::System.Drawing.Size(63, 17);
            this.positionCheckBox.TabIndex = 3;
            this.positionCheckBox.Text = "Position";
            this.positionCheckBox.UseVisualStyleBackColor = true;
            this.positionCheckBox.CheckedChanged += new global::System.EventHandler(this.checkBox_CheckedChanged);
            // 
            // ultraToolbarsManager
            // 
            this.ultraToolbarsManager.DesignerFlags = 1;
            this.ultraToolbarsManager.DockWithinContainer = this;
            this.ultraToolbarsManager.MenuAnimationStyle = global::Infragistics.Win.UltraWinToolbars.MenuAnimationStyle.SlideFade;
            this.ultraToolbarsManager.Style = global::Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;
            PlotForm_Toolbars_Dock_Area_Top_Toolbar.DockedColumn = 0;
            PlotForm_Toolbars_Dock_Area_Top_Toolbar.DockedRow = 0;
            PlotForm_Toolbars_Dock_Area_Top_Toolbar.IsMainMenuBar = true;
            PlotForm_Toolbars_Dock_Area_Top_Toolbar.Text = "menuToolbar";
            PlotForm_Toolbars_Dock_Area_Top_Toolbar.Tools.AddRange(new global::Infragistics.Win.UltraWinToolbars.ToolBase[] {
            menuToolbar_Tools_MainMenu_Plot});
            this.ultraToolbarsManager.Toolbars.AddRange(new global::Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            PlotForm_Toolbars_Dock_Area_Top_Toolbar});
            MainMenu_Plot.SharedProps.Caption = "&Plot";
            MainMenu_Plot.SharedProps.ShowInCustomizer = false;
            MainMenu_Plot.Tools.AddRange(new global::Infragistics.Win.UltraWinToolbars.ToolBase[] {
            MainMenu_Plot_Export,
            MainMenu_Plot_Print});
            appearance1.Image = global::Garvaren.MotorSizer.Properties.Resources.Print32x32;
            Print.SharedProps.AppearancesLarge.Appearance = appearance1;
            appearance2.Image = global::Garvaren.MotorSizer.Properties.Resources.Print16x16;
            Print.SharedProps.AppearancesSmall.Appearance = appearance2;
            Print.SharedProps.Caption = "&Print";
            Print.SharedProps.Category = "Plot";
            appearance3.Image = global::Garvaren.MotorSizer.Properties.Resources.Save32x32;
            Export.SharedProps.AppearancesLarge.Appearance = appearance3;
            appearance4.Image = global::Garvaren.MotorSizer.Properties.Resources.Save16x16;
            Export.SharedProps.AppearancesSmall.Appearance = appearance4;
            Export.SharedProps.Caption = "&Export";
            Export.SharedProps.Category = "Plot";
            this.ultraToolbarsManager.Tools.AddRange(new global::Infragistics.Win.UltraWinToolbars.ToolBase[] {
            MainMenu_Plot,
            Print,
            Export});
            this.ultraToolbarsManager.ToolClick += new global::Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager_ToolClick);
            // 
            // PlotForm_Fill_Panel
            // 
            this.PlotForm_Fill_Panel.BackColor = global::System.Drawing.SystemColors.Control;
            this.PlotForm_Fill_Panel.Controls.Add(this.positionCheckBox);
            this.PlotForm_Fill_Panel.Controls.Add(this.velocityCheckBox);
            this.PlotForm_Fill_Panel.Controls.Add(this.accelerationCheckBox);
            this.PlotForm_Fill_Panel.Controls.Add(this.plotArea);
            this.PlotForm_Fill_Panel.Cursor = global::System.Windows.Forms.Cursors.Default;
            this.PlotForm_Fill_Panel.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.PlotForm_Fill_Panel.Location = new global::System.Drawing.Point(0, 23);
            this.PlotForm_Fill_Panel.Name = "PlotForm_Fill_Panel";
            this.PlotForm_Fill_Panel.Size = new global::System.Drawing.Size(754, 444);
            this.PlotForm_Fill_Panel.TabIndex = 0;
            // 
            // _PlotForm_Toolbars_Dock_Area_Left
            // 
            this._PlotForm_Toolbars_Dock_Area_Left.AccessibleRole = global::System.Windows.Forms.AccessibleRole.Grouping;
            this._PlotForm_Toolbars_Dock_Area_Left.BackColor = global::System.Drawing.SystemColors.Control;
            this._PlotForm_Toolbars_Dock_Area_Left.DockedPosition = global::Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._PlotForm_Toolbars_Dock_Area_Left.ForeColor = global::System.Drawing.SystemColors.ControlText;
            this._PlotForm_Toolbars_Dock_Area_Left.Location = new global::System.Drawing.Point(0, 23);
            this._PlotForm_Toolbars_Dock_Area_Left.Name = "_PlotForm_Toolbars_Dock_Area_Left";
            this._PlotForm_Toolbars_Dock_Area_Left.Size = new global::System.Drawing.Size(0, 444);
            this._PlotForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager;
            // 
            // _PlotForm_Toolbars_Dock_Area_Right
            // 
            this._PlotForm_Toolbars_Dock_Area_Right.AccessibleRole = global::System.Windows.Forms.AccessibleRole.Grouping;
            this._PlotForm_Toolbars_Dock_Area_Right.BackColor = global::System.Drawing.SystemColors.Control;
            this._PlotForm_Toolbars_Dock_Area_Right.DockedPosition = global::Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._PlotForm_Toolbars_Dock_Area_Right.ForeColor = global::System.Drawing.SystemColors.ControlText;
            this._PlotForm_Toolbars_Dock_Area_Right.Location = new global::System.Drawing.Point(754, 23);
            this._PlotForm_Toolbars_Dock_Area_Right.Name = "_PlotForm_Toolbars_Dock_Area_Right";
            this._PlotForm_Toolbars_Dock_Area_Right.Size = new global::System.Drawing.Size(0, 444);
            this._PlotForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager;
            // 
            // _PlotForm_Toolbars_Dock_Area_Top
            // 
            this._PlotForm_Toolbars_Dock_Area_Top.AccessibleRole = global::System.Windows.Forms.AccessibleRole.Grouping;
            this._PlotForm_Toolbars_Dock_Area_Top.BackColor = global::System.Drawing.SystemColors.Control;
            this._PlotForm_Toolbars_Dock_Area_Top.DockedPosition = global::Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._PlotForm_Toolbars_Dock_Area_Top.ForeColor = global::System.Drawing.SystemColors.ControlText;
            this._PlotForm_Toolbars_Dock_Area_Top.Location = new global::System.Drawing.Point(0, 0);
            this._PlotForm_Toolbars_Dock_Area_Top.Name = "_PlotForm_Toolbars_Dock_Area_Top";
            this._PlotForm_Toolbars_Dock_Area_Top.Size = new global::System.Drawing.Size(754, 23);
            this._PlotForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager;
            // 
            // _PlotForm_Toolbars_Dock_Area_Bottom
            // 
            this._PlotForm_Toolbars_Dock_Area_Bottom.AccessibleRole = global::System.Windows.Forms.AccessibleRole.Grouping;
            this._PlotForm_Toolbars_Dock_Area_Bottom.BackColor = global::System.Drawing.SystemColors.Control;
            this._PlotForm_Toolbars_Dock_Area_Bottom.DockedPosition = global::Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._PlotForm_Toolbars_Dock_Area_Bottom.ForeColor = global::System.Drawing.SystemColors.ControlText;
            this._PlotForm_Toolbars_Dock_Area_Bottom.Location = new global::System.Drawing.Point(0, 467);
            this._PlotForm_Toolbars_Dock_Area_Bottom.Name = "_PlotForm_Toolbars_Dock_Area_Bottom";
            this._PlotForm_Toolbars_Dock_Area_Bottom.Size = new global::System.Drawing.Size(754, 0);
            this._PlotForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager;
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "csv";
            this.saveFileDialog.FileName = "MotorSizer export.csv";
            this.saveFileDialog.Filter = "CSV (comma-separated value) files (*.csv)|*.csv|All files|*.*";
            // 
            // PlotForm
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new global::System.Drawing.Size(754, 467);
            this.Controls.Add(this.PlotForm_Fill_Panel);
            this.Controls.Add(this._PlotForm_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._PlotForm_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._PlotForm_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._PlotForm_Toolbars_Dock_Area_Bottom);
            this.Icon = global::Garvaren.MotorSizer.Properties.Resources.MotorSizer;
            this.Location = new System.Drawing.Point(200, 200);
            this.Name = "PlotForm";
            this.ShowInTaskbar = false;
            this.Text = "Plot";
            ((global::System.ComponentModel.ISupportInitialize)(this.plotArea)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager)).EndInit();
            this.PlotForm_Fill_Panel.ResumeLayout(false);
            this.PlotForm_Fill_Panel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
