/*
 * Mass units with labels and factors into kilograms.
 */
namespace Garvaren.MotorSizer
{
	public enum MassUnit
	{
		[Names( "kg", "kilograms" )]
		[ConversionFactors( 1.0d, 0 )]
		[DefaultUnit( UnitSystem.Metric )]
		Kilogram,
		[Names( "g", "grams" )]
		[ConversionFactors( 0.001d, 0 )]
		Gram,
		/// <summary>
		/// 10 lb × 0.45359237 ≈ 4.536 kg.
		/// </summary>
		[Names( "lb", "pounds (mass)" )]
		[ConversionFactors( 0.45359237, 0 )]
		[DefaultUnit( UnitSystem.English )]
		Pound
	}
}
