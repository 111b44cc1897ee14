/*
 * Linear acceleration units with labels and a factor pair scaling each to m/s^2, the member whose
 * factor is 1.0.
 */
namespace Garvaren.MotorSizer
{
	public enum AccelerationUnit
	{
		[Names( "m/s^2", "meters/second^2" )]
		[ConversionFactors( 1.0d, 0.0d )]
		[DefaultUnit( UnitSystem.Metric )]
		MetersPerSecond2,
		[Names( "mm/s^2", "millimeters/second^2" )]
		[ConversionFactors( 1.0d / 1000, 0.0d )]
		MillimetersPerSecond2,
		/// <summary>
		/// 1 m/min^2 = 1/(60·60) = 1/3600 m/s^2, as both squared minutes become seconds.
		/// </summary>
		[Names( "m/min^2", "meters/minute^2" )]
		[ConversionFactors( 1.0d / 60 / 60, 0.0d )]
		MetersPerMinute2,
		[Names( "in/s^2", "inches/second^2" )]
		[ConversionFactors( 1.0d * 0.0254, 0.0d )]
		[DefaultUnit( UnitSystem.English )]
		InchesPerSecond2,
		[Names( "in/min^2", "inches/minute" )]
		[ConversionFactors( 1.0d / 60 / 60 * 0.0254, 0.0d )]
		InchesPerMinute2,
		/// <summary>
		/// Its scale comes from PhysicsConstants.g.
		/// </summary>
		[Names( "g", "g-force" )]
		[ConversionFactors( PhysicsConstants.g, 0.0d )]
		Gs
	}
}
