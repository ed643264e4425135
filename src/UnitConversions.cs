using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace CarBloke
{
    /// <summary>
    /// Provides static methods for converting quantities to and from SI units while
    /// using the current settings.
    /// </summary>
    public class UnitConversions
    {
        /// <summary>
        /// Converts kilometers/liter to other compound units containing measurements
        /// of distance and volume.
        /// </summary>
        /// <param name="kilometersPerLiter">
        /// Kilometers per liter units to be converted to another
        /// measurement of fuel efficiency.
        /// </param>
        /// <param name="efficiencyUnits">Fuel efficiency unit.</param>
        /// <returns>
        /// Fuel efficiency as measured by given EfficiencyUnit.
        /// </returns>
        public static double Efficiency(double kilometersPerLiter,
            ApplicationSettings.EfficiencyUnits efficiencyUnits)
        {
            // NaN and infinities pass through unchanged, so a missing efficiency stays NaN in
            // every unit.
            if (double.IsNaN(kilometersPerLiter) || double.IsInfinity(kilometersPerLiter))
                return kilometersPerLiter;
            // An EfficiencyUnits value not handled below returns NaN.
            double result = double.NaN;
            switch (efficiencyUnits)
            {
                case ApplicationSettings.EfficiencyUnits.MilesPerGallon:
                    // Example: 10 km/L × 3.78541178 L/gal × 0.621371192 mi/km ≈ 23.52 mpg (US).
                    // With imperial gallons the same 10 km/L gives about 28.25.
                    result = kilometersPerLiter * _litersPerGallon * _milesPerKilometer;
                    break;
                case ApplicationSettings.EfficiencyUnits.MilesPerImperialGallon:
                    result = kilometersPerLiter *
                        _litersPerImperialGallon * _milesPerKilometer;
                    break;
                case ApplicationSettings.EfficiencyUnits.KilometersPerLiter:
                    result = kilometersPerLiter;
                    break;
                case ApplicationSettings.EfficiencyUnits.LiterPer100Kilometers:
                    // L/100km runs the other way, so a higher km/L gives a lower figure: 12.5 km/L
                    // becomes 100 / 12.5 = 8. Zero km/L returns 0 instead of dividing by zero.
                    result = (kilometersPerLiter == 0)
                        ? 0
                        : 100 / kilometersPerLiter;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Converts the given value to the provided volume unit type
        /// and returns it as a double.
        /// </summary>
        /// <param name="value">
        /// Value of volume being converted.
        /// </param>
        /// <param name="from">
        /// Volume unit type of the given value.
        /// </param>
        /// <param name="to">
        /// Volume unit type to convert the given value to.
        /// </param>
        /// <returns>
        /// Double representation of the requested
        /// volume unit type.
        /// </returns>
        public static double Convert(double value, ApplicationSettings.VolumeUnits from, ApplicationSettings.VolumeUnits to)
        {
            // Non-finite input passes through, and a unit pair not handled below yields NaN.
            // Example: 10 L is 2.64172052 US gallons or 2.19969157 imperial gallons.
            if (double.IsNaN(value) || double.IsInfinity(value))
                return value;
            double result = double.NaN;
            switch (from)
            {
                case ApplicationSettings.VolumeUnits.Gallon:
                    double g = value;
                    switch (to)
                    {
                        case ApplicationSettings.VolumeUnits.Gallon:
                            result = g;
                            break;
                        case ApplicationSettings.VolumeUnits.ImperialGallon:
                            result = (g * _imperialGallonsPerGallon);
                            break;
                        case ApplicationSettings.VolumeUnits.Liter:
                            result = g * _litersPerGallon;
                            break;
                    }
                    break;
                case ApplicationSettings.VolumeUnits.ImperialGallon:
                    double ig = value;
                    switch (to)
                    {
                        case ApplicationSettings.VolumeUnits.Gallon:
                            result = (ig * _gallonsPerImperialGallon);
                            break;
                        case ApplicationSettings.VolumeUnits.ImperialGallon:
                            result = ig;
                            break;
                        case ApplicationSettings.VolumeUnits.Liter:
                            result = (ig * _litersPerImperialGallon);
                            break;
                    }
                    break;
                case ApplicationSettings.VolumeUnits.Liter:
                    double l = value;
                    switch (to)
                    {
                        case ApplicationSettings.VolumeUnits.Gallon:
                            result = (l * _gallonsPerLiter);
                            break;
                        case ApplicationSettings.VolumeUnits.ImperialGallon:
                            result = (l * _imperialGallonsPerLiter);
                            break;
                        case ApplicationSettings.VolumeUnits.Liter:
                            result = l;
                            break;
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Converts the given value to the provided distance unit type
        /// and returns it as a double.
        /// </summary>
        /// <param name="value">
        /// Value of distance being converted.
        /// </param>
        /// <param name="from">
        /// Distance unit type of the given value.
        /// </param>
        /// <param name="to">
        /// Distance unit type to convert the given value to.
        /// </param>
        /// <returns>
        /// Double representation of the requested
        /// distance unit type.
        /// </returns>
        public static double Convert(double value, ApplicationSettings.DistanceUnits from, ApplicationSettings.DistanceUnits to)
        {
            // Example: 5 mi × 1.609344 = 8.04672 km, and 100 km × 0.621371192 ≈ 62.14 mi. A unit
            // pair not handled below yields NaN.
            if (double.IsNaN(value) || double.IsInfinity(value))
                return value;
            double result = double.NaN;
            switch (from)
            {
                case ApplicationSettings.DistanceUnits.Kilometers:
                    double km = value;
                    switch (to)
                    {
                        case ApplicationSettings.DistanceUnits.Kilometers:
                            result = km;
                            break;
                        case ApplicationSettings.DistanceUnits.Miles:
                            result = (km * _milesPerKilometer);
                            break;
                    }
                    break;
                case ApplicationSettings.DistanceUnits.Miles:
                    double m = value;
                    switch (to)
                    {
                        case ApplicationSettings.DistanceUnits.Kilometers:
                            result = (m * _kilometersPerMile);
                            break;
                        case ApplicationSettings.DistanceUnits.Miles:
                            result = m;
                            break;
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Each to/from pair below are reciprocals to about eight significant figures: 0.264172052
        /// × 3.78541178 ≈ 1. Change both sides of a pair together, or round trips drift.
        /// </summary>
        private static double _gallonsPerLiter = 0.264172052;

        private static double _litersPerGallon = 3.78541178;

        private static double _imperialGallonsPerLiter = 0.219969157;

        private static double _litersPerImperialGallon = 4.54609188;

        /// <summary>
        /// One imperial gallon is 1.20095 US gallons.
        /// </summary>
        private static double _gallonsPerImperialGallon = 1.20095042;

        private static double _imperialGallonsPerGallon = 0.83267384;
        private static double _milesPerKilometer = 0.621371192;

        private static double _kilometersPerMile = 1.609344;
    }
}
