/*
 * Vehicle record with display-ready text properties derived from its stored statistics. Each of
 * the three derived getters loads the statistics again through App.LoadVehicleStats by ID and
 * falls back to a default when none exist.
 */
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using CarBloke.LanguageResources;
using System;
using System.Windows.Resources;

namespace CarBloke
{
    public class Vehicle
    {
        public Guid ID { get; set; }         // unique ID

        public string Name { get; set; }
        public int Year { get; set; }

        public string Notes { get; set; }

        public string MilesSinceLastOilChange
        {
            get
            {
                // Default text used when there are no statistics or the distance is NaN or
                // infinite.
                string label = Resources._lastOilChange + ": " + Resources._unknown;
                VehicleStats vehicleStats = App.LoadVehicleStats(this.ID);
                if (vehicleStats != null)
                {
                    double distanceSinceOilChange = vehicleStats.DistanceSinceOilChange;
                    if (!(double.IsNaN(distanceSinceOilChange)|| double.IsInfinity(distanceSinceOilChange)))
                    {
                        // The stored distance is in kilometres; it is converted to the user's
                        // chosen unit and rounded, so 12.6 km shown in kilometres reads as 13.
                        double distanceVal = UnitConversions.Convert(distanceSinceOilChange, ApplicationSettings.DistanceUnits.Kilometers, ApplicationSettings.Current.DistanceUnit);
                        int distance = (int)Math.Round(distanceVal);
                        label = Resources._lastOilChange + ": "
                                + distance.ToString()
                                + " " + ApplicationSettings.ToLongString(ApplicationSettings.Current.DistanceUnit, true);
                    }
                }

                return label;
            }
        }

        public string MostRecentFuelEfficiency
        {
            get
            {
                // Returned empty when there are no statistics or the value is NaN or infinite.
                string efficiency = string.Empty;
                VehicleStats vehicleStats = App.LoadVehicleStats(this.ID);
                if (vehicleStats != null)
                {
                    double fuelEfficiency = vehicleStats.MostRecentFuelEfficiency;
                    if (!( double.IsNaN(fuelEfficiency) || double.IsInfinity(fuelEfficiency)))
                    {
                        // The stored value is converted to the chosen efficiency unit and rounded
                        // to a whole number before the unit text is appended.
                        fuelEfficiency = UnitConversions.Efficiency(fuelEfficiency, ApplicationSettings.Current.EfficiencyUnit);
                        efficiency = ((int)Math.Round(fuelEfficiency)).ToString() + " " + ApplicationSettings.ToString(ApplicationSettings.Current.EfficiencyUnit);
                    }
                }

                return efficiency;
            }
        }

        public DateTime MostRecentFuelEfficiencyDate
        {
            get
            {
                // DateTime.MinValue stands for no statistics.
                DateTime date = DateTime.MinValue;
                VehicleStats vehicleStats = App.LoadVehicleStats(this.ID);
                if (vehicleStats != null)
                    date = vehicleStats.MostRecentFuelEfficiencyDate;
                return date;
            }
        }
    }
}
