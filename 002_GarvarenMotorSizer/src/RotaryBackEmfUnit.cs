/*
 * Rotary back-EMF units, volts per angular speed, with factors into V/(rad/s); V/krpm is default
 * in both systems.
 */
using System;

namespace Garvaren.MotorSizer
{
	public enum RotaryBackEmfUnit
	{
		[Names( "V/(rad/s)", "Volts / (radians/second)" )]
		[ConversionFactors( 1.0, 0 )]
		VoltsPerRadiansPerSecond,
		[Names( "V/(deg/s)", "Volts / (degrees/second)" )]
		[ConversionFactors( 180/(Math.PI), 0 )]
		VoltsPerDegreesPerSecond,
		/// <summary>
		/// One rev/s is 2π rad/s, giving 1/(2π).
		/// </summary>
		[Names( "V/(rev/s)", "Volts / (revolutions/second)" )]
		[ConversionFactors( 1.0/(Math.PI*2), 0 )]
		VoltsPerRevolutionsPerSecond,
		/// <summary>
		/// 1 krpm = 1000 × 2π/60 ≈ 104.72 rad/s, so 1 V/krpm ≈ 0.00955 V/(rad/s).
		/// </summary>
		[Names( "V/krpm", "Volts / kilorevolutions per minute" )]
		[ConversionFactors( 1.0 / ( 1000.0 * ( 2 * Math.PI / 60.0 ) ), 0 )]
		[DefaultUnit( UnitSystem.English )]
		[DefaultUnit( UnitSystem.Metric )]
		VoltsPerKRPM,
		[Names( "V/rpm", "Volts / revolutions per minute" )]
		[ConversionFactors( 1.0/Math.PI*30, 0 )]
		VoltsPerRPM
	}
}
