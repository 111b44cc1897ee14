/*
 * Rotational inertia units with labels and factors into kg·m^2, one default per unit system.
 */
namespace Garvaren.MotorSizer
{
	public enum InertiaUnit
	{
		[Names( "kg*m^2", "kilograms * meters^2" )]
		[ConversionFactors( 1.0d, 0 )]
		[DefaultUnit( UnitSystem.Metric )]
		KilogramsMeters2,
		/// <summary>
		/// A square centimeter is 1e-4 square meter.
		/// </summary>
		[Names( "kg*cm^2", "kilograms * centimeters^2" )]
		[ConversionFactors( 1.0d / 1.0e4, 0 )]
		KilogramsCentimeters2,
		[Names( "lb*in*s^2", "pounds * inches * seconds^2" )]
		[ConversionFactors( 0.11298482908, 0 )]
		[DefaultUnit( UnitSystem.English )]
		LbsInchesSeconds2,
		/// <summary>
		/// The factor is one sixteenth of the lb*in*s^2 factor: 0.11298/16 ≈ 0.0070616.
		/// </summary>
		[Names( "oz*in*s^2", "ounces * inches * seconds^2" )]
		[ConversionFactors( 0.007061551814, 0 )]
		OuncesInchesSeconds2,
		[Names( "slugs*in^2", "slugs * inches^2" )]
		[ConversionFactors( 0.009415402419, 0 )]
		OuncesInches2
	}
}
