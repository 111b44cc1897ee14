namespace Garvaren.MotorSizer
{
	/// <summary>
	/// if there are multiple units plotted, then this determines which to report to the plot
	/// </summary>
	public enum PlotWhichUnit
	{
		/// <summary>
		/// Chooses between the largest and the smallest of the selected units.
		/// </summary>
		MaximumSelectedUnit,
		MinimumSelectedUnit
	}
}
