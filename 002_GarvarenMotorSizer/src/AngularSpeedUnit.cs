/*
 * Angular speed units with labels and factors into rad/s; deg/s is tagged default for both
 * systems.
 */
using System;

namespace Garvaren.MotorSizer
{
	public enum AngularSpeedUnit
	{
		[Names( "rad/s", "radians/second" )]
		[ConversionFactors( 1.0d, 0.0d )]
		RadiansPerSecond,
		[Names( "deg/s", "degrees/second" )]
		[ConversionFactors( 1.0d / 180 * Math.PI, 0.0d )]
		[DefaultUnit( UnitSystem.English )]
		[DefaultUnit( UnitSystem.Metric )]
		DegreesPerSecond,
		[Names( "rev/s", "revolutions/second" )]
		[ConversionFactors( 2.0d * Math.PI, 0.0d )]
		RevolutionsPerSecond,
		/// <summary>
		/// 1 rpm = 2π/60 ≈ 0.1047 rad/s, so 3000 rpm ≈ 314.2 rad/s.
		/// </summary>
		[Names( "rpm", "revolutions per minute" )]
		[ConversionFactors( 1.0d / 60.0d * 2.0d * Math.PI, 0.0d )]
		RPMs
	}
}
