using System.Windows.Forms;
using System.Drawing;

namespace Garvaren.Common.Plotting
{
    /// <summary>
    /// The GraphSelection holds information about where the user clicked on the display.
    /// It serves as a bookmark and logs the data value and the pixel where the user clicks.
    /// </summary>
    public class GraphSelection
    {
        //Hold a link back to the parent plot and hold information about where the mouse
        //clicked, including the plot coordinate and pixel location.
        private Point point;
        private PlotPoint plotPoint;
        /// <summary>
        /// Plot is shared by reference, so every clone points at the same plot object.
        /// </summary>
        private Plot plot;

        /// <summary>
        /// Construct a GraphSelection based on a point and plotPoint.
        /// </summary>
        /// <param name="point">The pixel point where the mouse was clicked.</param>
        /// <param name="plotPoint">The data value corresponding to the pixel where the mouse was clicked.</param>
        /// <param name="plot">The parent object that contains the selection.</param>
        public GraphSelection(Point point, PlotPoint plotPoint, Plot plot)
        {
            // Point is a struct and is copied here. It keeps the pixel location even if the
            // caller's variable changes later.
            this.point = point;
            this.plotPoint = plotPoint;
            this.plot = plot;
        }
        /// <summary>
        /// The pixel point where the mouse was clicked and the selection was made
        /// </summary>
        public Point Point
        {
            get
            {
                return point;
            }
            // The pixel location can be reassigned after construction. Clone the selection first
            // to keep the original bookmark.
            set
            {
                point = value;
            }
        }
        /// <summary>
        /// The data value corresponding to the pixel where the mouse was clicked.
        /// </summary>
        public PlotPoint PlotPoint
        {
            get
            {
                return plotPoint;
            }
            set
            {
                plotPoint = value;
            }
        }
        /// <summary>
        /// The parent object that contains the selection.
        /// </summary>
        public Plot Plot
        {
            get
            {
                return plot;
            }
            // Moving the selection to another plot only changes this link. Point and PlotPoint are
            // not recalculated for the new plot.
            set
            {
                plot = value;
            }
        }
        /// <summary>
        /// Clone this point. No deep copy occurs, only the copy for the different 
        /// properties.
        /// </summary>
        /// <returns>A new GraphSelection object with the same information as this</returns>
        public GraphSelection Clone()
        {
            // This copies the three fields as they are. Point is copied by value, while plot is
            // the same object in both selections.
            return new GraphSelection(this.point, this.plotPoint, this.plot);
        }
    }
}
