/*
 * Thermal resistance has one unit, °C per watt, default in both systems.
 */
namespace Garvaren.MotorSizer
{
	public enum ThermalResistanceUnit
	{
		[Names( "°C/W", "degrees Celcius / watt" )]
		[ConversionFactors( 1.0d, 0 )]
		[DefaultUnit( UnitSystem.Metric )]
		[DefaultUnit( UnitSystem.English )]
		CelciusPerWatt
	}
}
