/*
 * Converts numbers between units that are declared as enum members, using the ConversionFactors
 * attribute on each member. A value goes to the base unit as value × Multiplier + Offset and comes
 * back by the inverse. Attribute lookups are cached per enum field in static dictionaries. The
 * default unit for each enum type and unit system is found once by scanning DefaultUnit attributes
 * and then cached. DefaultUnitSystem, Metric at start, is the system used when a caller gives
 * none, and all state is static and shared by every caller.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Reflection;

#endregion

namespace Garvaren.MotorSizer
{
    internal static class UnitConverter
    {
        static Dictionary<FieldInfo, ConversionFactorsAttribute> conversionFactorsCache = new Dictionary<FieldInfo, ConversionFactorsAttribute>();
        static Dictionary<FieldInfo, NamesAttribute> namesCache = new Dictionary<FieldInfo, NamesAttribute>();
        static UnitSystem defaultUnitSystem = UnitSystem.Metric;
        static Dictionary<Type, Dictionary<UnitSystem, int>> defaultsCache = new Dictionary<Type, Dictionary<UnitSystem, int>>();

        #region Conversion Functions
        /// <summary>
        /// Goes through the base unit. For example, 2 in a unit with multiplier 1000 and offset 0,
        /// converted to a unit with multiplier 1 and offset 5, gives (2×1000 + 0 − 5) / 1 = 1995.
        /// </summary>
        public static double Convert<TUnitCategory>(double value, TUnitCategory fromUnit, TUnitCategory toUnit)
        {
            ConversionFactorsAttribute fromFactors = GetAttribute(fromUnit);

            ConversionFactorsAttribute toFactors = GetAttribute(toUnit);

            return (value * fromFactors.Multiplier + fromFactors.Offset - toFactors.Offset) / toFactors.Multiplier;
        }

        /// <summary>
        /// Inverse of ConvertToBase. For example, base value 1995 in a unit with multiplier 1 and
        /// offset 5 gives (1995 − 5) / 1 = 1990.
        /// </summary>
        public static double ConvertFromBase<TUnitCategory>(double value, TUnitCategory toUnit)
        {
            ConversionFactorsAttribute toFactors = GetAttribute(toUnit);

            return (value - toFactors.Offset) / (toFactors.Multiplier);
        }

        public static double ConvertToBase<TUnitCategory>(double value, TUnitCategory fromUnit)
        {
            ConversionFactorsAttribute fromFactors = GetAttribute(fromUnit);

            return value * fromFactors.Multiplier + fromFactors.Offset;
        }

        /// <summary>
        /// Looks up the enum field by the member name that ToString returns. Every unit member is
        /// expected to carry ConversionFactorsAttribute, and the first such attribute found is
        /// used.
        /// </summary>
        private static ConversionFactorsAttribute GetAttribute(object unit)
        {
            //
            // NOTE: this is a total hack but I'm not sure any other method would perform at all
            //
            FieldInfo fi = unit.GetType().GetField(unit.ToString());

            // The first request for a field reads the attribute by reflection, and later requests
            // are answered from the cache.
            if (!conversionFactorsCache.ContainsKey(fi))
                conversionFactorsCache[fi] = fi.GetCustomAttributes(typeof(ConversionFactorsAttribute), false)[0] as ConversionFactorsAttribute;

            return conversionFactorsCache[fi];
        }

        /// <summary>
        /// Works like GetAttribute but for NamesAttribute, with its own cache. Each unit member is
        /// expected to carry the attribute.
        /// </summary>
        public static NamesAttribute GetNamesAttribute(object unit)
        {
            //
            // NOTE: this is a total hack but I'm not sure any other method would perform at all
            //
            FieldInfo fi = unit.GetType().GetField(unit.ToString());

            if (!namesCache.ContainsKey(fi))
                namesCache[fi] = fi.GetCustomAttributes(typeof(NamesAttribute), false)[0] as NamesAttribute;

            return namesCache[fi];
        }
        #endregion

        public static UnitSystem DefaultUnitSystem
        {
            get { return UnitConverter.defaultUnitSystem; }
            set { UnitConverter.defaultUnitSystem = value; }
        }

        /// <summary>
        /// Two-level cache: one inner dictionary per enum type, to which a unit system is added
        /// only when it is first requested.
        /// </summary>
        public static int DefaultUnit(System.Type unitEnumType, UnitSystem unitSystem)
        {
            if (!defaultsCache.ContainsKey(unitEnumType))
                defaultsCache.Add(unitEnumType, new Dictionary<UnitSystem, int>());

            if (!defaultsCache[unitEnumType].ContainsKey(unitSystem))
                defaultsCache[unitEnumType].Add(unitSystem, GetDefaultUnit(unitEnumType, unitSystem));

            return defaultsCache[unitEnumType][unitSystem];
        }

        public static int DefaultUnit(System.Type unitEnumType)
        {
            return DefaultUnit(unitEnumType, defaultUnitSystem);
        }

        /// <summary>
        /// Returns the integer value of the first field, in GetFields order, that has a DefaultUnit
        /// attribute for the given system. It returns 0 when no field matches.
        /// </summary>
        private static int GetDefaultUnit(System.Type unitEnumType, UnitSystem unitSystem)
        {
            int defaultValue = 0;
            foreach (FieldInfo fi in unitEnumType.GetFields())
            {
                bool found = false;
                foreach (DefaultUnitAttribute attribute in fi.GetCustomAttributes(typeof(DefaultUnitAttribute), false))
                    if (attribute.UnitSystem == unitSystem)
                    {
                        found = true;
                        // Unboxes the raw constant as int, so the enum's underlying type is
                        // expected to be int.
                        defaultValue = (int)fi.GetRawConstantValue();
                        break;
                    }
                if (found)
                    break;
            }
            return defaultValue;
        }

        /// <summary>
        /// Returns the unit with the largest multiplier for MaximumSelectedUnit, and otherwise the
        /// one with the smallest. With no units given, it returns the enum's first value. For
        /// example, with multipliers 1, 1000 and 0.001 and Maximum, 1000 is returned.
        /// </summary>
        public static TUnitCategory GetExtremeUnit<TUnitCategory>(PlotWhichUnit which, params TUnitCategory[] units)
        {
            TUnitCategory returnValue = (TUnitCategory)Enum.GetValues(typeof(TUnitCategory)).GetValue(0);
            double extremeMultiplerValue = (which == PlotWhichUnit.MaximumSelectedUnit ? double.MinValue : double.MaxValue);
            double currentMultiplier;
            foreach (TUnitCategory unit in units)
            {
                currentMultiplier = UnitConverter.GetAttribute(unit).Multiplier;

                // CompareTo gives the sign of (current extreme − candidate), and the factor flips
                // it for Maximum. For example, MinValue against 1 gives −1 × −1 = 1, so 1 is
                // taken. A tie gives 0, so the earlier unit is kept.
                if (extremeMultiplerValue.CompareTo(currentMultiplier) * (which == PlotWhichUnit.MaximumSelectedUnit ? -1 : 1) > 0)
                {
                    returnValue = unit;
                    extremeMultiplerValue = currentMultiplier;
                }
            }

            return returnValue;
        }
    }
}
