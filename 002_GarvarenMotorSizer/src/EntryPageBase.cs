/*
 * Base user control for entry pages, with a name box, a comments box and a type label, shown or
 * hidden as tree nodes are selected. Subclasses override ShowPage, HidePage and Print, and the
 * base Print cancels the job. DrawStringList lays out key/value rows on a printed page using the
 * padding, fonts and pens in PrintConstants. It returns the y position after the last row drawn,
 * so callers can continue drawing below it. PrintConstants holds GDI objects and is disposed
 * together with the control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;

namespace Garvaren.MotorSizer
{
    public class EntryPageBase : UserControl
    {
        #region Declarations

        protected PrintConstantsClass PrintConstants;
        private IContainer components;
        protected Label commentsLabel;
        protected TextBox commentsTextBox;
        protected TextBox nameTextBox;
        protected Label typeLabel;

        #endregion

        #region Constructors

        public EntryPageBase()
		{
			InitializeComponent();
            PrintConstants = new PrintConstantsClass();
		}

        #endregion

        #region Event Handlers

        protected void nameTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // On Return, focus moves to the next control in tab order and then comes back to
                // the name box; the key itself is not marked handled.
                SelectNextControl((TextBox)sender, true, true, true, true);
                nameTextBox.Focus();
            }
        }

		private void EntryPageBase_Resize(object sender, EventArgs e)
		{
			// Stretches the comments box to the bottom of the client area less an 8-pixel margin,
			// never below 20; at height 512 with Top 352 it becomes 152, matching the designer
			// size.
			commentsTextBox.Height = Math.Max(ClientSize.Height - commentsTextBox.Top - 8, 20);
		}

        #endregion

        #region Functions

		public virtual void ShowPage(UltraTreeNode data)
		{
			Dock = DockStyle.Fill;
			Show();
		}

		public virtual void HidePage()
		{
			Hide();
		}

		public void SetUnitSystem(UnitSystem unitSystem)
		{
			// Only direct children are checked; TypedEntryControls nested inside other containers
			// are not reached.
			foreach (Control control in Controls)
			{
				if (control is TypedEntryControl)
				{
					((TypedEntryControl)control).SetUnitSystem(unitSystem);
				}
			}
		}

		public virtual void Print(PrintPageEventArgs p)
		{
			// Base pages print nothing, and setting Cancel stops the print job.
			p.Cancel = true;
		}

		public SizeF MeasureString(string value, float width, Font font, Graphics g)
		{
			SizeF size = g.MeasureString(value, font, Convert.ToInt32(width), StringFormat.GenericTypographic);
			// Rounding the height up keeps stacked rows on whole units.
			size.Height = (float)Math.Ceiling(size.Height);
			return size;
		}

		public void DrawString(string value, float left, float top, SizeF size, Font font, Brush brush, Graphics g)
		{
			g.DrawString(value, font, brush, new RectangleF(new PointF(left, top), size), StringFormat.GenericTypographic);
		}

		public float DrawStringList(List<KeyValuePair<string, string>> list, float left, float top, float midpoint, float width, float bottomCutoff, bool rightAlignKey, Font font, Brush brush, Graphics g)
		{
			// The first row starts one padding below the given top.
			top += PrintConstants.Padding;

            foreach (KeyValuePair<string, string> pair in list)
			{
				// A "-" key draws a separator line with one padding above and one below, so it
				// advances top by 8 with the default padding of 4.
				if (pair.Key == "-")
				{
					if (top + PrintConstants.Padding >= bottomCutoff)
						break;
					top += PrintConstants.Padding;
					g.DrawLine(PrintConstants.TablePen, left, top, width, top);
					top += PrintConstants.Padding;
				}
				else if (pair.Key != null && pair.Key.Trim() != "")
				{
					// Only non-blank keys reach here; null or whitespace keys draw nothing and do
					// not move top.
					string strKey = string.Format("{0} :", pair.Key);
                    SizeF sizeKey = MeasureString(strKey, midpoint - left - PrintConstants.Padding, font, g);
                    // The value is measured against the width from midpoint to the list's right
                    // edge, less two paddings.
                    SizeF sizeValue = MeasureString(pair.Value, left + width - midpoint - (PrintConstants.Padding * 2), font, g);
					// The row height is the taller of the wrapped key and value blocks.
					float fltHeight = Math.Max(sizeKey.Height, sizeValue.Height);

					// Stops at the first row that would reach bottomCutoff, and all later rows are
					// dropped.
					if (top + fltHeight >= bottomCutoff)
						break;
                    // With rightAlignKey the key ends at midpoint; otherwise it starts one padding
                    // inside left.
                    DrawString(strKey, rightAlignKey ? (midpoint - sizeKey.Width) : (left + PrintConstants.Padding), top, sizeKey, font, brush, g);
                    DrawString(pair.Value, midpoint + PrintConstants.Padding, top, sizeValue, font, brush, g);
                    // Rows are separated by half a padding, which is 2 with the default of 4.
                    top += (fltHeight + (PrintConstants.Padding / 2));
				}
			}

			return top;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
				// PrintConstants owns fonts, brushes and pens, so they are released together with
				// the control.
				if (PrintConstants != null)
					PrintConstants.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.commentsLabel = new System.Windows.Forms.Label();
            this.commentsTextBox = new System.Windows.Forms.TextBox();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.typeLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // commentsLabel
            // 
            this.commentsLabel.AutoSize = true;
            this.commentsLabel.BackColor = System.Drawing.Color.Transparent;
            this.commentsLabel.Location = new System.Drawing.Point(8, 352);
            this.commentsLabel.Name = "commentsLabel";
            this.commentsLabel.Size = new System.Drawing.Size(56, 13);
            this.commentsLabel.TabIndex = 142;
            this.commentsLabel.Text = "Comments";
            // 
            // commentsTextBox
            // 
            this.commentsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.commentsTextBox.Location = new System.Drawing.Point(120, 352);
            this.commentsTextBox.Multiline = true;
            this.commentsTextBox.Name = "commentsTextBox";
            this.commentsTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.commentsTextBox.Size = new System.Drawing.Size(448, 152);
            this.commentsTextBox.TabIndex = 1;
            // 
            // nameTextBox
            // 
            this.nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.nameTextBox.Location = new System.Drawing.Point(120, 8);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(448, 20);
            this.nameTextBox.TabIndex = 0;
            this.nameTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nameTextBox_KeyDown);
            // 
            // typeLabel
            // 
            this.typeLabel.AutoSize = true;
            this.typeLabel.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.typeLabel.Location = new System.Drawing.Point(8, 8);
            this.typeLabel.Name = "typeLabel";
            this.typeLabel.Size = new System.Drawing.Size(105, 18);
            this.typeLabel.TabIndex = 141;
            this.typeLabel.Text = "Entry Page";
            // 
            // EntryPageBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.commentsLabel);
            this.Controls.Add(this.commentsTextBox);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.typeLabel);
            this.Name = "EntryPageBase";
            this.Size = new System.Drawing.Size(576, 512);
            this.Resize += new System.EventHandler(this.EntryPageBase_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
		}

		#endregion

        #region Print Constants

        /// <summary>
        /// Holds the print styles; the constructor creates every font, brush and pen, and Dispose
        /// releases them.
        /// </summary>
        protected class PrintConstantsClass : IDisposable
        {
            public float Padding;
            public Font TextFont;
            public Brush TextBrush;
            public Font TitleFont;
            public Font FooterFont;
            public Brush TitleBrush;
            public Brush TableBrush;
            public Pen TablePen;
            public Pen TableOutsidePen;

            private bool disposed;

            public PrintConstantsClass()
            {
                Padding = 4;
                TextFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point);
                TextBrush = new SolidBrush(Color.Chocolate);
                TitleFont = new Font("Verdana", 12, FontStyle.Bold, GraphicsUnit.Point);
                FooterFont = new Font("Verdana", 10, FontStyle.Bold, GraphicsUnit.Point);
                TitleBrush = new SolidBrush(Color.DarkOliveGreen);
                TableBrush = new SolidBrush(Color.Sienna);
                // Both pens take their colour from TableBrush, and the outside pen is 2 units
                // wide.
                TablePen = new Pen(TableBrush);
                TableOutsidePen = new Pen(TableBrush, 2);
            }

            /// <summary>
            /// If the owner never calls Dispose, the finalizer calls it.
            /// </summary>
            ~PrintConstantsClass()
            {
                if (!disposed)
                    Dispose();
            }

            public void Dispose()
            {
                if (!disposed)
                {
                    TextFont.Dispose();
                    TextBrush.Dispose();
                    TitleFont.Dispose();
                    FooterFont.Dispose();
                    TitleBrush.Dispose();
                    TableBrush.Dispose();
                    TablePen.Dispose();
                    TableOutsidePen.Dispose();

                    // The flag makes any later Dispose call do nothing.
                    disposed = true;
                }
            }
        }

        #endregion
    }
}
