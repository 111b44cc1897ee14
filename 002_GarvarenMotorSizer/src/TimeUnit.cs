/*
 * Time units with factors into seconds; milliseconds are default in both systems.
 */
namespace Garvaren.MotorSizer
{
	public enum TimeUnit
	{
		[Names( "s", "seconds" )]
		[ConversionFactors( 1.0, 0.0 )]
		Seconds,
		[Names( "ms", "milliseconds" )]
		[ConversionFactors( 1.0/1000.0, 0.0 )]
		[DefaultUnit( UnitSystem.English )]
		[DefaultUnit( UnitSystem.Metric )]
		MilliSeconds,
		/// <summary>
		/// 2 min × 60 = 120 s.
		/// </summary>
		[Names( "min", "minutes" )]
		[ConversionFactors( 60.0, 0.0 )]
		Minutes,
	}
}
