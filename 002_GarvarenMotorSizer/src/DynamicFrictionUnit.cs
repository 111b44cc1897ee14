/*
 * Damping-force units with labels and factors into N/(m/s).
 */
namespace Garvaren.MotorSizer
{
	public enum DynamicFrictionUnit
	{
		[Names( "N/(m/s)", "newtons / (meter/second)" )]
		[ConversionFactors( 1.0d, 0.0d )]
		[DefaultUnit( UnitSystem.Metric )]
		NewtonsPerMeterPerSecond,
		/// <summary>
		/// 175.127 ≈ 4.448222 newtons per pound divided by 0.0254 meters per inch.
		/// </summary>
		[Names( "lb/(in/s)", "lb / (inch/second)" )]
		[ConversionFactors( 1.0d * 175.12683500000, 0.0d )]
		[DefaultUnit( UnitSystem.English )]
		PoundsPerInchPerSecond
	}
}
