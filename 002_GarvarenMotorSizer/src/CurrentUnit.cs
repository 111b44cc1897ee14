/*
 * Current has one unit, amperes, tagged default for both systems.
 */
namespace Garvaren.MotorSizer
{
	public enum CurrentUnit
	{
		[Names( "A", "amperes" )]
		[ConversionFactors( 1.0d, 0.0d )]
		[DefaultUnit( UnitSystem.Metric )]
		[DefaultUnit( UnitSystem.English )]
		Amperes,
	}
}
