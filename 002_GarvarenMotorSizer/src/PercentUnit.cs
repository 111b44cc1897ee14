/*
 * Ratio units: a plain fraction, and percent, tagged default for both systems.
 */
namespace Garvaren.MotorSizer
{
	public enum PercentUnit
	{
		[Names( "fraction", "Fractions" )]
		[ConversionFactors( 1.0, 0.0 )]
		Fraction,
		/// <summary>
		/// 25% × 1/100 = 0.25 as a fraction.
		/// </summary>
		[Names( "%", "Percent" )]
		[ConversionFactors( 1.0 / 100, 0.0 )]
		[DefaultUnit( UnitSystem.Metric )]
		[DefaultUnit( UnitSystem.English )]
		Percent,
	}
}
