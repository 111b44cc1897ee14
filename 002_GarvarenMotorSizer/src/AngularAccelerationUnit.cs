/*
 * Angular acceleration units with labels and factors into rad/s^2, with degrees per second squared
 * tagged default in both systems.
 */
using System;

namespace Garvaren.MotorSizer
{
	public enum AngularAccelerationUnit
	{
		[Names( "rad/s^2", "radians/second^2" )]
		[ConversionFactors( 1.0d, 0.0d )]
		RadiansPerSecond2,
		/// <summary>
		/// 90 deg/s^2 × π/180 ≈ 1.571 rad/s^2.
		/// </summary>
		[Names( "deg/s^2", "degrees/second^2" )]
		[ConversionFactors( 1.0d / 180 * Math.PI, 0.0d )]
		[DefaultUnit( UnitSystem.English )]
		[DefaultUnit( UnitSystem.Metric )]
		DegreesPerSecond2,
		[Names( "rev/s^2", "revolutions/second^2" )]
		[ConversionFactors( 2.0d * Math.PI, 0.0d )]
		RevolutionsPerSecond2
	}
}
