/*
 * Holds a quantity stored in the base unit, together with a display unit of an enum type. Value
 * reads and writes through UnitConverter in that unit, while BaseValue is the stored number
 * itself. Changing Unit leaves the stored number unchanged, so Value then reports the same
 * quantity in the new unit.
 */
#region Using directives

using System;

#endregion

namespace Garvaren.MotorSizer
{
	public class Unitable<TUnitCategory>
	{
		#region Declarations
		protected double baseValue;
        /// <summary>
        /// Evaluated at each construction, so a new instance gets the default unit of whichever
        /// DefaultUnitSystem is current at that moment.
        /// </summary>
        protected TUnitCategory unit = (TUnitCategory)Enum.ToObject(typeof(TUnitCategory), UnitConverter.DefaultUnit(typeof(TUnitCategory)));
		#endregion

		#region Constructors
        public Unitable()
        {
        }
		/// <summary>
		/// The number is taken as already being in base units, and is written to the field without
		/// conversion.
		/// </summary>
		public Unitable(double value)
		{
            this.baseValue = value;
		}
		/// <summary>
		/// The unit is set first so the number is converted from that unit rather than from the
		/// default.
		/// </summary>
		public Unitable(double value, TUnitCategory unit)
		{
			this.unit = unit;
            // Value is virtual, so the overriding setters in derived classes run here, before
            // their constructor bodies have run.
            this.Value = value;
		}
		#endregion

		#region Properties
		public virtual TUnitCategory Unit
		{
			get
			{
				return unit;
			}
			set
			{
				this.unit = value;
			}
		}
		public virtual double BaseValue
		{
			get
			{
				return baseValue;
			}
			set
			{
				baseValue = value;
			}
		}
		public virtual double Value
		{
			get
			{
				return UnitConverter.ConvertFromBase(baseValue, unit);
			}
			set
			{
				baseValue = UnitConverter.ConvertToBase(value, unit);
			}
		}
		#endregion

		#region Functions
		/// <summary>
		/// The unit label is read directly by reflection from the member's NamesAttribute, not
		/// through UnitConverter's cache.
		/// </summary>
		public virtual string ToString( string format )
		{
			return Value.ToString(format) + " " + 
                (typeof(TUnitCategory).GetField(unit.ToString()).GetCustomAttributes(typeof(NamesAttribute), false)[0] as NamesAttribute).ShortName;
		}
		/// <summary>
		/// System.Object virtual ToString override.
		/// </summary>
		public override string ToString()
		{
			return Value.ToString() + " " +
                (typeof(TUnitCategory).GetField(unit.ToString()).GetCustomAttributes(typeof(NamesAttribute), false)[0] as NamesAttribute).ShortName;
		}
		#endregion

		#region Standard Operators
		/// <summary>
		/// Combines base values, so operands shown in different units still add correctly. The
		/// result takes the left operand's display unit.
		/// </summary>
		public static Unitable<TUnitCategory> operator +(Unitable<TUnitCategory> left, Unitable<TUnitCategory> right)
		{
			Unitable<TUnitCategory> returnValue = new Unitable<TUnitCategory>(left.BaseValue + right.BaseValue);
			returnValue.Unit = left.Unit;
			return returnValue;
		}

		public static Unitable<TUnitCategory> operator -(Unitable<TUnitCategory> left, Unitable<TUnitCategory> right)
		{
			Unitable<TUnitCategory> returnValue = new Unitable<TUnitCategory>(left.BaseValue - right.BaseValue);
			returnValue.Unit = left.Unit;
			return returnValue;
		}

		/// <summary>
		/// Multiplies the base numbers and labels the product with the left operand's unit. For
		/// example, base values 2 and 3 give a base value of 6.
		/// </summary>
		public static Unitable<TUnitCategory> operator *(Unitable<TUnitCategory> left, Unitable<TUnitCategory> right)
		{
			Unitable<TUnitCategory> returnValue = new Unitable<TUnitCategory>(left.BaseValue * right.BaseValue);
			returnValue.Unit = left.Unit;
			return returnValue;
		}

		public static Unitable<TUnitCategory> operator /(Unitable<TUnitCategory> left, Unitable<TUnitCategory> right)
		{
			Unitable<TUnitCategory> returnValue = new Unitable<TUnitCategory>(left.BaseValue / right.BaseValue);
			returnValue.Unit = left.Unit;
			return returnValue;
		}

        /// <summary>
        /// Explicit cast that yields the number in the current unit, not the base value.
        /// </summary>
        public static explicit operator double(Unitable<TUnitCategory> value)
        {
            return value.Value;
        }
        #endregion
	}
}
