/*
 * Angle units with labels and factors into radians; degrees are tagged default for both unit
 * systems.
 */
using System;

namespace Garvaren.MotorSizer
{
	public enum AngleUnit
	{
		[Names( "rad", "radians" )]
		[ConversionFactors( 1.0d, 0.0d )]
		Radians,
		[Names( "deg", "degrees" )]
		[ConversionFactors( 1.0d / 180 * Math.PI, 0.0d )]
		[DefaultUnit( UnitSystem.English )]
		[DefaultUnit( UnitSystem.Metric )]
		Degrees,
		/// <summary>
		/// One revolution is 2π radians.
		/// </summary>
		[Names( "rev", "revolutions" )]
		[ConversionFactors( 2.0d * Math.PI, 0.0d )]
		Revolutions
	}
}
