/*
 * Torque units with labels and factors into newton-meters.
 */
namespace Garvaren.MotorSizer
{
	public enum TorqueUnit
	{
		[Names( "N*m", "newtons * meters" )]
		[ConversionFactors( 1.0, 0 )]
		[DefaultUnit( UnitSystem.Metric )]
		NewtonMeters,
		/// <summary>
		/// 50 lb*in × 0.1129848 ≈ 5.649 N·m.
		/// </summary>
		[Names( "lb*in", "pounds * inches" )]
		[ConversionFactors( 0.1129848388, 0 )]
		[DefaultUnit( UnitSystem.English )]
		LbsInches,
		[Names( "lb*ft", "pounds * feet" )]
		[ConversionFactors( 1.3558180656, 0 )]
		LbsFeet,
		/// <summary>
		/// 0.00706155 ≈ 0.11298/16, an ounce being one sixteenth pound.
		/// </summary>
		[Names( "oz*in", "ounces * inches" )]
		[ConversionFactors( 0.00706154825, 0 )]
		OuncesInches
	}
}
