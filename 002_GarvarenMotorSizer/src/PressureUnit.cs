/*
 * Pressure units with factors into pascals.
 */
namespace Garvaren.MotorSizer
{
	public enum PressureUnit
	{
		[Names( "Pa", "pascal" )]
		[ConversionFactors( 1.0, 0.0 )]
		[DefaultUnit( UnitSystem.Metric )]
		Pascal,
		/// <summary>
		/// 30 PSI × 6894.75729 ≈ 206,843 Pa.
		/// </summary>
		[Names( "PSI", "pounds per square inch" )]
		[ConversionFactors( 6894.75729, 0.0 )]
		[DefaultUnit( UnitSystem.English )]
		PSI
	}
}
