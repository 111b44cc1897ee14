/*
 * Voltage has one unit, volts, tagged default for both systems.
 */
namespace Garvaren.MotorSizer
{
	public enum VoltageUnit
	{
		[Names( "V", "volts" )]
		[ConversionFactors( 1.0d, 0.0d )]
		[DefaultUnit( UnitSystem.Metric )]
		[DefaultUnit( UnitSystem.English )]
		Volts,
	}
}
