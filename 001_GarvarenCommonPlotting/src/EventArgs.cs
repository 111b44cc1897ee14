using System;

namespace Garvaren.Common.Plotting
{
    /// <summary>
    /// Contains the information about a "Selection set"  event.
    /// </summary>
    public class SelectionSetEventArgs : EventArgs
    {
        private GraphSelection selLeft;
        private GraphSelection selRight;

        /// <summary>
        /// The two selections are stored as given, with no copy and no null check. Changing a
        /// GraphSelection after raising the event also changes what handlers see through Left and
        /// Right.
        /// </summary>
        public SelectionSetEventArgs(GraphSelection left, GraphSelection right)
        {
            selLeft = left;
            selRight = right;
        }

        /// <summary>
        /// The "First" point of the pair used to set the <see cref="Axis"/> information. Left and right
        /// has no dimensional significance, but rather represents the fact that the user selected two
        /// points, for example, left and right mouse clicks.
        /// </summary>
        public GraphSelection Left
        {
            get
            {
                return selLeft;
            }
        }
        /// <summary>
        /// The "Second" point of the pair used to set the <see cref="Axis"/> information. Left and right
        /// has no dimensional significance, but rather represents the fact that the user selected two
        /// points, for example, left and right mouse clicks.
        /// </summary>
        public GraphSelection Right
        {
            get
            {
                return selRight;
            }
        }
    }

    /// <summary>
    /// Associates the <see cref="Plot"/> that the mouse event refers to with the event arguments.
    /// </summary>
    public class PlotMouseEventArgs : System.Windows.Forms.MouseEventArgs
    {
        /// <summary>
        /// This is the only value added to the copied mouse data. It is never checked for null.
        /// </summary>
        private Plot plot;
        /// <summary>
        /// Initializes a new instance of the <see cref="PlotMouseEventArgs"/> class.
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> to be copied into this class.</param>
        /// <param name="plot">The plot that received the event.</param>
        public PlotMouseEventArgs(System.Windows.Forms.MouseEventArgs e, Plot plot)
            :
            base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            // The base call reads e before this line runs, so a null e throws there. Button,
            // Clicks, X, Y and Delta are copied from e, so later changes to e do not reach this
            // instance.
            this.plot = plot;
        }
        /// <summary>
        /// The plot that received the event.
        /// </summary>
        public Plot Plot
        {
            get
            {
                return plot;
            }
        }
    }
}
