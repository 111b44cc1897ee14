/*
 * Force-per-peak-ampere units with labels and factors into N/A.
 */
namespace Garvaren.MotorSizer
{
	public enum MotorForceConstantUnit
	{
		[Names( "N/ A(peak)", "newtons / ampere(peak)" )]
		[ConversionFactors( 1.0, 0 )]
		[DefaultUnit( UnitSystem.Metric )]
		NewtonsPerAmpere,
		/// <summary>
		/// 2 lb/A × 4.448222 ≈ 8.896 N/A.
		/// </summary>
		[Names( "lb/ A(peak)", "pounds / ampere(peak)" )]
		[ConversionFactors( 4.448222, 0 )]
		[DefaultUnit( UnitSystem.English )]
		LbsPerAmpere,
	}
}
