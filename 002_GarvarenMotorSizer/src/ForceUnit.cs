/*
 * Force units in newtons and pounds, each tagged default for one system.
 */
namespace Garvaren.MotorSizer
{
	public enum ForceUnit
	{
		[Names( "N", "newtons" )]
			[ConversionFactors( 1.0, 0 )]
			[DefaultUnit( UnitSystem.Metric )]
		Newtons,
		[Names( "lb", "pounds" )]
			[ConversionFactors( 4.448222, 0 )]
			[DefaultUnit( UnitSystem.English )]
		Lbs
	}
}
