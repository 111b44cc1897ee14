/*
 * Temperature units whose factor pairs hold an offset as well as a scale.
 */
namespace Garvaren.MotorSizer
{
	public enum TemperatureUnit
	{
		[Names( "°C", "degrees Celcius" )]
		[ConversionFactors( 1.0d, 0.0d )]
		[DefaultUnit( UnitSystem.Metric )]
		Celcius,
		/// <summary>
		/// The pair fits 212 × 5/9 − 5/9 × 32 = 100.
		/// </summary>
		[Names( "°F", "degrees Fahrenheit" )]
		[ConversionFactors( 5.0d/9, -5.0d/9*32 )]
		[DefaultUnit( UnitSystem.English )]
		Fahrenheit,
		[Names( "K", "kelvin" )]
		[ConversionFactors( 1.0d, -273.15d )]
		Kelvin,
	}
}
