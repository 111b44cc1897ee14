/*
 * Length units with labels and factors into meters.
 */
namespace Garvaren.MotorSizer
{
	/// <summary>
	///  length unit
	/// </summary>
	public enum LengthUnit
	{
		/// <summary>
		/// Meter holds factor 1.0, but millimeters, not meters, carry the Metric default tag.
		/// </summary>
		[Names( "m", "meters" )]
		[ConversionFactors( 1.0, 0 )]
		Meter,
		[Names( "mm", "millimeters" )]
		[ConversionFactors( 0.001, 0 )]
		[DefaultUnit( UnitSystem.Metric )]
		MilliMeter,
		[Names( "cm", "centimeters" )]
		[ConversionFactors( 0.01, 0 )]
		CentiMeter,
		/// <summary>
		/// 25 in × 0.0254 = 0.635 m.
		/// </summary>
		[Names( "in", "inches" )]
		[ConversionFactors( 0.0254, 0 )]
		[DefaultUnit( UnitSystem.English )]
		Inch,
		[Names( "ft", "feet" )]
		[ConversionFactors( 0.3048, 0 )]
		Feet
	}
}
