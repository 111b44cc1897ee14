/*
 * Declares the callback signature for selection events, carrying SelectionSetEventArgs.
 */
namespace Garvaren.Common.Plotting
{
    public delegate void SelectionSetEventHandler(object sender, SelectionSetEventArgs e);
}
