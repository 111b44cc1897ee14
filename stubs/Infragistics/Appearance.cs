// Stand-in for the Infragistics control suite (Infragistics.Win), built on System.Windows.Forms.
// It holds only what the Motor Sizer calls.
using System;
using System.Drawing;

namespace Infragistics.Win
{
    /// <summary>
    /// A flag whose Default leaves the value to the next level (the tree's Override).
    /// </summary>
    public enum DefaultableBoolean { Default, True, False }

    /// <summary>
    /// Image and colours of a node or a tool. A null Image and Color.Empty leave the value to the
    /// next level.
    /// </summary>
    public class Appearance
    {
        private object image;
        private Color foreColor;
        private Color backColor;

        /// <summary>Raised after any value changes, so the controls showing it repaint.</summary>
        internal event EventHandler Changed;

        /// <summary>
        /// The image; typed object because designers assign ResourceManager.GetObject results.
        /// Only an Image is drawn.
        /// </summary>
        public object Image { get { return this.image; } set { this.image = value; this.OnChanged(); } }

        public Color ForeColor { get { return this.foreColor; } set { this.foreColor = value; this.OnChanged(); } }

        public Color BackColor { get { return this.backColor; } set { this.backColor = value; this.OnChanged(); } }

        private void OnChanged() => this.Changed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>The on-screen element of a shown node.</summary>
    public class UIElement
    {
        internal UIElement(Rectangle rect) => this.Rect = rect;

        /// <summary>
        /// The node's row, from its icon to the control's right edge, in client coordinates.
        /// </summary>
        public Rectangle Rect { get; }
    }
}
