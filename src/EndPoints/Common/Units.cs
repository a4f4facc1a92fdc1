/*
 * Classifies a Rhino unit system as metric or imperial.
 */
using Grasshopper;
using Rhino;

namespace EndPoints.Common
{
    internal class Units
    {
        /// <summary>
        /// Returns true for the nine metric units listed and false for feet, inches, miles and
        /// yards. It returns null for any other UnitSystem value, such as UnitSystem.None, because
        /// the switch has no default and value starts as null, so callers must handle that third
        /// state.
        /// </summary>
        internal static bool? EvaluateSI(UnitSystem units)
        {
            bool? value = null;
            switch (units)
            {
                case UnitSystem.Meters: value = true; break;
                case UnitSystem.Centimeters: value = true; break;
                case UnitSystem.Millimeters: value = true; break;
                case UnitSystem.Microns: value = true; break;
                case UnitSystem.Nanometers: value = true; break;
                case UnitSystem.Kilometers: value = true; break;
                case UnitSystem.Megameters: value = true; break;
                case UnitSystem.Decimeters: value = true; break;
                case UnitSystem.Dekameters: value = true; break;
                case UnitSystem.Feet: value = false; break;
                case UnitSystem.Inches: value = false; break;
                case UnitSystem.Miles: value = false; break;
                case UnitSystem.Yards: value = false; break;
            }

            return value;

        }
    }
}
