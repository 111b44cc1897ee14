/*
 * Declares the callback signature for plot mouse events, carrying PlotMouseEventArgs.
 */
namespace Garvaren.Common.Plotting
{
    public delegate void PlotMouseEventHandler(object sender, PlotMouseEventArgs e);
}
