/*
 * Attribute placed on a unit enum member that gives its linear relation to the base unit.
 * UnitConverter computes a base value as value × Multiplier + Offset.
 */
#region Using directives

using System;

#endregion

namespace Garvaren.MotorSizer
{
	public class ConversionFactorsAttribute : Attribute
	{
		#region Instance variables
		/// <summary>
		/// Stays 0 unless the two-argument constructor is used, which makes the unit a pure scaling
		/// of the base unit.
		/// </summary>
		double offset;
        double multiplier = 1;
		#endregion

		#region Constructor
        public ConversionFactorsAttribute(double multiplier)
		{
            this.multiplier = multiplier;
		}
        public ConversionFactorsAttribute(double multiplier, double offset)
		{
            this.multiplier = multiplier;
			this.offset = offset;
		}
		#endregion

		#region Public Properties
		public double Multiplier
		{
			get
			{
                return multiplier;
			}
		}
		public double Offset
		{
			get
			{
				return offset;
			}
		}
		#endregion
	}
}
