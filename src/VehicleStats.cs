/*
 * Holds the computed statistics for one vehicle. App serializes and deserializes it with
 * XmlSerializer, which needs the parameterless constructor. The Guid constructor fills the object
 * as VehicleMath expects, with empty lists and NaN in place of values not yet computed. DateValue
 * pairs a date with a value for each series.
 */
using System;
using System.Collections.Generic;

namespace CarBloke
{
    public class VehicleStats
    {
        /// <summary>
        /// Leaves the lists null and the numbers zero; XmlSerializer fills them from the stored
        /// file.
        /// </summary>
        public VehicleStats()
        {
        }

        public VehicleStats(Guid vehicleID)
        {
            this.VehicleID = vehicleID;
            this.FuelEfficiency = new List<DateValue<double>>();
            this.FuelEfficiencyMonthlyAverage = new List<DateValue<double>>();
            this.CostMonthlyTotal = new List<DateValue<double>>();
            this.Cost = new List<DateValue<double>>();
            this.Odometer = new List<DateValue<double>>();
            this.OdometerMonthlyTotal = new List<DateValue<double>>();
            // NaN marks that no value was computed; for example, MostRecentFuelEfficiency stays
            // NaN when no full-tank interval exists.
            this.MostRecentFuelEfficiency = double.NaN;
            // MinValue pairs with the NaN above to mean that no date was recorded.
            this.MostRecentFuelEfficiencyDate = DateTime.MinValue;
            this.AverageFuelEfficiency = double.NaN;
            this.DistanceSinceOilChange = double.NaN;
        }

        public Guid VehicleID { get; set; }
        public List<DateValue<double>> FuelEfficiency { get; set; }

        public List<DateValue<double>> FuelEfficiencyMonthlyAverage { get; set; }

        public List<DateValue<double>> Cost { get; set; }

        public List<DateValue<double>> CostMonthlyTotal { get; set; }

        public List<DateValue<double>> Odometer { get; set; }

        public List<DateValue<double>> OdometerMonthlyTotal { get; set; }

        public double MostRecentFuelEfficiency { get; set; }
        public DateTime MostRecentFuelEfficiencyDate { get; set; }
        public double AverageFuelEfficiency { get; set; }

        public double DistanceSinceOilChange { get; set; }
    }
    /// <summary>
    /// A date and value pair; monthly series put the first day of the month in Date.
    /// </summary>
    public class DateValue<T>
    {
        public DateValue() { }
        public DateValue(DateTime date, T value)
        {
            this.Date = date;
            this.Value = value;
        }
        public DateTime Date { get; set; }
        public T Value { get; set; }
    }
}
