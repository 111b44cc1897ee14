/*
 * Screw pitch units given as revolutions per length, with factors into rev/m.
 */
namespace Garvaren.MotorSizer
{
	public enum ScrewPitchUnit
	{
		[Names( "rev/m", "revolutions/meter" )]
		[ConversionFactors( 1.0, 0 )]
		RevPerMeter,
		/// <summary>
		/// Per-length units scale inversely: 1 rev/mm = 1000 rev/m, so 5 rev/mm becomes 5000.
		/// </summary>
		[Names( "rev/mm", "revolutions/millimeter" )]
		[ConversionFactors( 1000.0, 0 )]
		[DefaultUnit( UnitSystem.Metric )]
		RevPerMilliMeter,
		[Names( "rev/cm", "revolutions/centimeter" )]
		[ConversionFactors( 100.0, 0 )]
		RevPerCentiMeter,
		[Names( "rev/in", "revolutions/inch" )]
		[ConversionFactors( 1.0/0.0254, 0 )]
		[DefaultUnit( UnitSystem.English )]
		RevPerInch,
		[Names( "rev/ft", "revolutions/foot" )]
		[ConversionFactors( 1.0/0.3048, 0 )]
		RevPerFeet,
	}
}
