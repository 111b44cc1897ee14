/*
 * A single identity unit, factor 1.0 and offset 0, default in both systems.
 */
namespace Garvaren.MotorSizer
{
	public enum NoneUnit
	{
		[Names( "", "" )]
		[ConversionFactors( 1.0, 0.0 )]
		[DefaultUnit( UnitSystem.Metric )]
		[DefaultUnit( UnitSystem.English )]
		None
	}
}
