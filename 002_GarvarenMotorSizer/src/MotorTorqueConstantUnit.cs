/*
 * Torque-per-peak-ampere units with labels and factors into N·m/A.
 */
namespace Garvaren.MotorSizer
{
	public enum MotorTorqueConstantUnit
	{
		[Names( "N*m/ A(peak)", "newtons*meters / ampere(peak)" )]
		[ConversionFactors( 1.0, 0 )]
		[DefaultUnit( UnitSystem.Metric )]
		NewtonMetersPerAmpere,
		/// <summary>
		/// 1.3558180656 is the newton-meters in one pound-foot, the same factor TorqueUnit uses.
		/// </summary>
		[Names( "lb*ft/ A(peak)", "pounds*feet / ampere(peak)" )]
		[ConversionFactors( 1.3558180656, 0 )]
		[DefaultUnit( UnitSystem.English )]
		LbFeetPerAmpere
	}
}
