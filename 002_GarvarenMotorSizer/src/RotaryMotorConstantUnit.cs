/*
 * Rotary motor constant units, torque per root watt, with factors into N·m/√W.
 */
namespace Garvaren.MotorSizer
{
	public enum RotaryMotorConstantUnit
	{
		[Names( "N*m/ √W", "newtons*meters / √watt" )]
		[ConversionFactors( 1.0d, 0 )]
		[DefaultUnit( UnitSystem.Metric )]
		NewtonMetersPerSqrtWatt,
		/// <summary>
		/// Scaled by newton-meters per pound-foot.
		/// </summary>
		[Names( "lb*ft/ √W", "pounds*feet / √watt" )]
		[ConversionFactors( 1.3558180656, 0 )]
		[DefaultUnit( UnitSystem.English )]
		LbFeetPerSqrtWatt,
	}
}
