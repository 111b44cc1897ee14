/*
 * Linear speed units with labels and factors into m/s, with m/s the Metric default and in/s the
 * English default.
 */
namespace Garvaren.MotorSizer
{
	public enum SpeedUnit
	{
		[Names( "m/s", "meters/second" )]
		[ConversionFactors( 1.0, 0.0 )]
		[DefaultUnit( UnitSystem.Metric )]
		MetersPerSecond,
		[Names( "mm/s", "millimeters/second" )]
		[ConversionFactors( 1.0/1000, 0.0 )]
		MillimetersPerSecond,
		[Names( "m/min", "meters/minute" )]
		[ConversionFactors( 1.0/60, 0.0 )]
		MetersPerMinute,
		[Names( "in/s", "inches/second" )]
		[ConversionFactors( 1.0*0.0254, 0.0 )]
		[DefaultUnit( UnitSystem.English )]
		InchesPerSecond,
		/// <summary>
		/// 0.000423333 = 0.0254/60, one inch per minute in m/s.
		/// </summary>
		[Names( "in/min", "inches/minute" )]
		[ConversionFactors( 0.00042333333333333334, 0.0 )]
		InchesPerMinute
	}
}
