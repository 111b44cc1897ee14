/*
 * Linear back-EMF units with labels and factors into V/(m/s).
 */
namespace Garvaren.MotorSizer
{
	public enum BackEmfUnit
	{
		[Names( "V/(m/s)", "Volts / meter per second" )]
		[ConversionFactors( 1.0d, 0 )]
		[DefaultUnit( UnitSystem.Metric )]
		VMS,
		/// <summary>
		/// 39.37 ≈ 1/0.0254, since one inch per second is 0.0254 m/s.
		/// </summary>
		[Names( "V/(in/s)", "Volts / inch per second" )]
		[ConversionFactors( 39.3700787, 0 )]
		[DefaultUnit( UnitSystem.English )]
		VInS,
	}
}
