/*
 * Holds one vehicle log record and turns its stored values into display strings. Fuel is stored in
 * liters, distance in kilometers, and cost may be NaN. Each string uses the units set in
 * ApplicationSettings.Current. Labels that compare with an earlier record call
 * App.LoadPriorLogEntry with this entry's vehicle, ID and log type, so every read of such a label
 * repeats that lookup. The Row and Column properties choose which label fills each cell of a
 * three-column layout. They switch on LogType only in the first row.
 */
using System;
using System.Globalization;
using CarBloke.LanguageResources;

namespace CarBloke
{
    /// <summary>
    /// A single log entry of a vehicle (fuel, oil change or other)
    /// along with labels formatted for display in the current units.
    /// </summary>
    public class LogEntry
    {
        public LogEntry()
        {
        }

        public Guid ID { get; set; }

        public Guid VehicleID { get; set; }

        public DateTime LogTime { get; set; }

        public LogTypes LogType { get; set; }

        public double OdometerReading { get; set; }

        public double Cost { get; set; }

        public double FuelAdded { get; set; }

        public bool FullTank { get; set; }

        public bool MissedLogs { get; set; }

        public string Description { get; set; }

        public string Notes { get; set; }

        public string FuelAddedLabel
        {
            get
            {
                // FuelAdded is converted from liters and shown with three decimals. The flag
                // passed to ToLongString is false only when the converted amount is exactly 1.
                var fuel = UnitConversions.Convert(FuelAdded, ApplicationSettings.VolumeUnits.Liter, ApplicationSettings.Current.VolumeUnit);
                return fuel.ToString("f3", CultureInfo.CurrentCulture) + " " + ApplicationSettings.ToLongString(ApplicationSettings.Current.VolumeUnit, fuel != 1);
            }
        }

        public string MileageLabel
        {
            get
            {
                var prior = App.LoadPriorLogEntry(VehicleID, ID, LogType);
                if (prior != null)
                {
                    // The efficiency is in kilometers per liter. If it is NaN, the label is empty,
                    // just as when there is no prior entry.
                    var efficiency = VehicleMath.CalculateFuelEfficiency(prior, this);
                    if (!double.IsNaN(efficiency))
                        return UnitConversions.Efficiency(efficiency, ApplicationSettings.Current.EfficiencyUnit).ToString("f") + " " + ApplicationSettings.ToString(ApplicationSettings.Current.EfficiencyUnit);
                }
                return "";
            }
        }

        public string OdometerLabel
        {
            get
            {
                // Readings are kilometers, and the converted value is rounded to a whole number.
                // For example, 12345.6 km shown in miles is about 7671.2 and prints as 7671.
                var distance = UnitConversions.Convert(OdometerReading, ApplicationSettings.DistanceUnits.Kilometers, ApplicationSettings.Current.DistanceUnit);
                return ((int)Math.Round(distance)).ToString() + " " + ApplicationSettings.ToShortString(ApplicationSettings.Current.DistanceUnit);
            }
        }

        public string CostLabel
        {
            get
            {
                // A NaN cost shows as an empty string instead of a currency value.
                if (!double.IsNaN(Cost))
                    return Cost.ToString("c", CultureInfo.CurrentCulture);
                return string.Empty;
            }
        }

        public string CostPerUnitLabel
        {
            get
            {
                if (!double.IsNaN(Cost) && !double.IsNaN(FuelAdded))
                {
                    // Divides the cost by the fuel in the display unit and keeps three currency
                    // decimals. For example, a cost of 50 for 40 liters, shown in liters, reads
                    // 1.250 per liter.
                    var fuel = UnitConversions.Convert(FuelAdded, ApplicationSettings.VolumeUnits.Liter, ApplicationSettings.Current.VolumeUnit);
                    return (Cost / fuel).ToString("c3", CultureInfo.CurrentCulture) + "/" + ApplicationSettings.ToShortString(ApplicationSettings.Current.VolumeUnit);
                }
                return string.Empty;
            }
        }

        public string LogTimeLabel
        {
            get { return LogTime.ToString("d"); }
        }

        public string NotesLabel
        {
            get { return Notes; }
        }

        public string TimeSinceOilChangeLabel
        {
            get
            {
                var prior = App.LoadPriorLogEntry(VehicleID, ID, LogType);
                if (prior != null && LogTime > prior.LogTime)
                {
                    // Years are folded into months, and leftover days count as a fraction of a
                    // 31-day month. For example, 1 year, 2 months and 15 days gives 14 + 15/31,
                    // printed as 14.48 before the localized months text. The label stays empty
                    // unless the prior entry is strictly earlier.
                    var difference = new DateDifference(LogTime, prior.LogTime);
                    int months = difference.Months + 12 * difference.Years;
                    return (months + difference.Days / 31d).ToString("f") + " " + Resources._months;
                }
                return string.Empty;
            }
        }

        public string DistanceSinceOilChangeLabel
        {
            get
            {
                var prior = App.LoadPriorLogEntry(VehicleID, ID, LogType);
                if (prior != null)
                {
                    // The difference is taken in kilometers before conversion, so rounding happens
                    // once, in the display unit.
                    var distanceKm = OdometerReading - prior.OdometerReading;
                    var distance = UnitConversions.Convert(distanceKm, ApplicationSettings.DistanceUnits.Kilometers, ApplicationSettings.Current.DistanceUnit);
                    return ((int)Math.Round(distance)).ToString() + " " + ApplicationSettings.ToShortString(ApplicationSettings.Current.DistanceUnit);
                }
                return string.Empty;
            }
        }

        public string DescriptionLabel
        {
            get { return Description; }
        }

        public string Row0Column0
        {
            get
            {
                // In the first cell, fuel entries show the amount added, oil entries the distance
                // since the prior entry, and other entries their description.
                switch (LogType)
                {
                    case LogTypes.Fuel:
                        return FuelAddedLabel;
                    case LogTypes.Oil:
                        return DistanceSinceOilChangeLabel;
                    case LogTypes.Other:
                        return DescriptionLabel;
                    default:
                        return string.Empty;
                }
            }
        }

        public string Row0Column1
        {
            get
            {
                // Fuel entries show efficiency since the prior entry and oil entries show the time
                // since it. Other types leave this cell empty.
                switch (LogType)
                {
                    case LogTypes.Fuel:
                        return MileageLabel;
                    case LogTypes.Oil:
                        return TimeSinceOilChangeLabel;
                    case LogTypes.Other:
                        return string.Empty;
                    default:
                        return string.Empty;
                }
            }
        }

        public string Row0Column2
        {
            get
            {
                // Only fuel entries fill this cell, with the price per volume unit.
                switch (LogType)
                {
                    case LogTypes.Fuel:
                        return CostPerUnitLabel;
                    case LogTypes.Oil:
                        return string.Empty;
                    case LogTypes.Other:
                        return string.Empty;
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// The second row shows date, odometer and cost for every log type.
        /// </summary>
        public string Row1Column0
        {
            get { return LogTimeLabel; }
        }

        public string Row1Column1
        {
            get { return OdometerLabel; }
        }

        public string Row1Column2
        {
            get { return CostLabel; }
        }

        public string Row2Column0
        {
            get { return Notes; }
        }

        public enum LogTypes
        {
            Fuel = 0,
            Oil = 1,
            Other = 2
        }
    }
}
