/*
 * Resistance has one unit, ohms, tagged default for both systems.
 */
namespace Garvaren.MotorSizer
{
	public enum ResistanceUnit
	{
		[Names( "Ω", "Ohms" )]
		[ConversionFactors( 1.0d, 0.0d )]
		[DefaultUnit( UnitSystem.Metric )]
		[DefaultUnit( UnitSystem.English )]
		Ohms,
	}
}
