/*
 * Motor constant units with factors into N/√W.
 */
namespace Garvaren.MotorSizer
{
	public enum MotorConstantUnit
	{
		[Names( "N/ √W", "newtons / √watt" )]
		[ConversionFactors( 1.0, 0 )]
		[DefaultUnit( UnitSystem.Metric )]
		NewtonsPerSqrtWatt,
		/// <summary>
		/// Uses the same 4.448222 newtons per pound as ForceUnit.
		/// </summary>
		[Names( "lb/ √W", "pounds / √watt" )]
		[ConversionFactors( 4.448222, 0 )]
		[DefaultUnit( UnitSystem.English )]
		LbsPerSqrtWatt,
	}
}
