/*
 * Lists three ways to handle a conditional point: skip, recolor, mark invalid.
 */
namespace Garvaren.Common.Plotting
{
    public enum ConditionalPlotAction
    {
        DontDraw,
        DifferentColor,
        MarkInvalid
    }
}
