using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Garvaren.MotorSizer
{
	/// <summary>
	/// Base of the controls that edit one row of a Motors table: shows the row's name and URL,
	/// and lets a host show a row, edit it and end or cancel the edit. A subclass sets the
	/// binding source's DataMember and binds its own entries to it.
	/// </summary>
	public class EditControlBase : UserControl
	{
		#region Declarations

		/// <summary>
		/// Set by InitializeTypedControls, once the subclass's controls exist.
		/// </summary>
		protected bool initialized;
		/// <summary>
		/// Set by the subclasses on any edit; cleared when a row is shown and when an edit begins
		/// or is cancelled.
		/// </summary>
		protected bool changed;
		/// <summary>
		/// The kind of row edited, such as "stage"; set by the subclasses.
		/// </summary>
		protected string type;
		protected BindingSource bindingSource;
		/// <summary>
		/// An empty data set that the binding source reads until MotorsDataSet is set.
		/// </summary>
		protected Motors motors;
		protected TextBox nameTextBox;
		protected Label urlLabel;
		protected TextBox urlTextBox;
		private IContainer components;
		private bool readOnly;

		#endregion

		#region Constructors

		public EditControlBase()
		{
			InitializeComponent();
			ReadOnly = true;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The data set whose rows are shown and edited.
		/// </summary>
		public virtual Motors MotorsDataSet
		{
			get { return (Motors)bindingSource.DataSource; }
			set { bindingSource.DataSource = value; }
		}

		/// <summary>
		/// True while the row is only shown. BeginEdit turns it off and EndEdit or CancelEdit
		/// turn it on again. The name is never editable, because sequences find the row by it.
		/// </summary>
		public virtual bool ReadOnly
		{
			get { return readOnly; }
			protected set
			{
				readOnly = value;
				urlTextBox.ReadOnly = value;
			}
		}

		/// <summary>
		/// Whether anything was edited since the row was shown or the edit began; after EndEdit,
		/// whether the edit changed the row.
		/// </summary>
		public bool Changed
		{
			get { return changed; }
		}

		#endregion

		#region Event Handlers

		private void urlTextBox_TextChanged(object sender, EventArgs e)
		{
			changed = true;
		}

		#endregion

		#region Functions

		/// <summary>
		/// Moves to the given row of the bound table.
		/// </summary>
		public void ShowRow(DataRow row)
		{
			for (int i = 0; i < bindingSource.Count; i++)
			{
				if (((DataRowView)bindingSource[i]).Row == row)
				{
					bindingSource.Position = i;
				}
			}
			// Loading the row's values into the controls marked them as changed.
			changed = false;
		}

		/// <summary>
		/// Makes the shown row editable. The row itself is put in edit mode, so that CancelEdit
		/// restores it whether or not the binding began an edit of its own.
		/// </summary>
		public void BeginEdit()
		{
			((DataRowView)bindingSource.Current).Row.BeginEdit();
			changed = false;
			ReadOnly = false;
		}

		/// <summary>
		/// Ends the edit, read-only again. An edited row takes the values in the controls, including
		/// text still being typed in the focused entry; an unedited one is left as it was.
		/// </summary>
		public void EndEdit()
		{
			if (ActiveControl is TypedEntryControl)
			{
				((TypedEntryControl)ActiveControl).EndEdit();
			}
			if (!changed)
			{
				CancelEdit();
				return;
			}
			// The bindings never write on their own (see InitializeTypedControls), so each writes
			// its value here. A list with nothing selected, as for a stage whose motor is
			// "Unknown", leaves the row's value as it was.
			foreach (Control control in Controls)
			{
				foreach (Binding binding in control.DataBindings)
				{
					if (!(control is ComboBox) || ((ComboBox)control).SelectedIndex >= 0)
					{
						binding.WriteValue();
					}
				}
			}
			bindingSource.EndEdit();
			ReadOnly = true;
		}

		/// <summary>
		/// Restores the row and the controls to the values before BeginEdit, read-only again.
		/// </summary>
		public void CancelEdit()
		{
			bindingSource.CancelEdit();
			bindingSource.ResetCurrentItem();
			ReadOnly = true;
			changed = false;
		}

		/// <summary>
		/// Called last by the subclasses' constructors, once their controls exist, so that ReadOnly
		/// reaches them too.
		/// </summary>
		protected virtual void InitializeTypedControls()
		{
			// The data source is set only now: under Mono, bindings that the subclass added while
			// its DataMember was still deferred by BeginInit would be checked against the data set
			// itself and fail.
			bindingSource.DataSource = motors;
			// Only EndEdit writes to the row, so that validation, which Mono also runs when the
			// window closes, cannot change a row that is only shown.
			foreach (Control control in Controls)
			{
				foreach (Binding binding in control.DataBindings)
				{
					binding.DataSourceUpdateMode = DataSourceUpdateMode.Never;
				}
			}
			initialized = true;
			ReadOnly = readOnly;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.motors = new Garvaren.MotorSizer.Motors();
			this.nameTextBox = new System.Windows.Forms.TextBox();
			this.urlLabel = new System.Windows.Forms.Label();
			this.urlTextBox = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.motors)).BeginInit();
			this.SuspendLayout();
			// 
			// nameTextBox
			// 
			this.nameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource, "Name", true));
			this.nameTextBox.Location = new System.Drawing.Point(8, 8);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.ReadOnly = true;
			this.nameTextBox.Size = new System.Drawing.Size(304, 20);
			this.nameTextBox.TabIndex = 0;
			// 
			// urlLabel
			// 
			this.urlLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.urlLabel.AutoSize = true;
			this.urlLabel.BackColor = System.Drawing.Color.Transparent;
			this.urlLabel.Location = new System.Drawing.Point(8, 220);
			this.urlLabel.Name = "urlLabel";
			this.urlLabel.Size = new System.Drawing.Size(29, 13);
			this.urlLabel.TabIndex = 1;
			this.urlLabel.Text = "URL";
			// 
			// urlTextBox
			// 
			this.urlTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.urlTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSource, "URL", true));
			this.urlTextBox.Location = new System.Drawing.Point(136, 216);
			this.urlTextBox.Name = "urlTextBox";
			this.urlTextBox.Size = new System.Drawing.Size(176, 20);
			this.urlTextBox.TabIndex = 2;
			this.urlTextBox.TextChanged += new System.EventHandler(this.urlTextBox_TextChanged);
			// 
			// EditControlBase
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.urlLabel);
			this.Controls.Add(this.urlTextBox);
			this.Name = "EditControlBase";
			this.Size = new System.Drawing.Size(320, 248);
			((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.motors)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
