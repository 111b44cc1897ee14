/*
 * Marks an enum member as the default unit for one unit system. AllowMultiple lets a single member
 * be the default for several systems, which UnitConverter.GetDefaultUnit searches.
 */
#region Using directives

using System;

#endregion

namespace Garvaren.MotorSizer
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class DefaultUnitAttribute : Attribute
    {
        UnitSystem unitSystem;

        public DefaultUnitAttribute(UnitSystem unitSystem)
        {
            this.unitSystem = unitSystem;
        }

        public UnitSystem UnitSystem
        {
            get { return unitSystem; }
        }
    }
}
