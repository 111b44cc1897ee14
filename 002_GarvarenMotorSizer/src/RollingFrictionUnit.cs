/*
 * Rotary damping units, torque per angular speed, with factors into N·m/(rad/s).
 */
using System;

namespace Garvaren.MotorSizer
{
	public enum RollingFrictionUnit
	{
		[Names( "N*m/(rad/s)", "newtons * meters / (radians / seconds)" )]
		[ConversionFactors( 1.0d, 0.0d )]
		[DefaultUnit( UnitSystem.Metric )]
		NewtonMetersPerRadPerSecond,
		/// <summary>
		/// Since one deg/s is π/180 rad/s, a coefficient per deg/s is 180/π ≈ 57.3 times larger per
		/// rad/s.
		/// </summary>
		[Names( "N*m/(deg/s)", "newtons * meters / (degrees / seconds)" )]
		[ConversionFactors( 1.0d * (180 / Math.PI), 0.0d )]
		NewtonMetersPerDegreePerSecond,
		/// <summary>
		/// One rpm is π/30 rad/s, so the factor is 30/π ≈ 9.549.
		/// </summary>
		[Names( "N*m/rpm", "newtons * meters / revolutions per minute" )]
		[ConversionFactors( 1.0d / Math.PI * 30, 0.0d )]
		NewtonMetersPerRPM,
		[Names( "lb*ft/(rad/s)", "pounds * feet / (radians / seconds)" )]
		[ConversionFactors( 1.0d * 1.3558180656, 0.0d )]
		[DefaultUnit( UnitSystem.English )]
		PoundFeetPerRadPerSecond,
		/// <summary>
		/// 77.6827 ≈ 1.3558180656 × 180/π, combining the pound-foot and degree conversions.
		/// </summary>
		[Names( "lb*ft/(deg/s)", "pounds * feet / (degrees / seconds)" )]
		[ConversionFactors( 77.68265294647138, 0.0d )]
		PoundFeetPerDegreePerSecond,
		[Names( "lb*ft/rpm", "pounds * feet / revolutions per minute" )]
		[ConversionFactors( 1.3558180656 / Math.PI * 30, 0.0d )]
		PoundFeetPerRPM,
	}
}
