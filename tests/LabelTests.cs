/*
 * Checks the text cells of LogEntry and the summary strings of Vehicle in miles, US gallons and
 * mpg. The entries are saved in kilometers and liters, so every cell shows a converted value.
 * Cells that need an interval depend on the earlier entry of the same type.
 */
using System;
using Xunit;

namespace CarBloke.Tests
{
    /// <summary>
    /// The labels that the log and vehicle lists show, in the chosen units.
    /// </summary>
    public class LabelTests : StoreTest
    {
        /// <summary>
        /// The base constructor has already emptied the store, so these units are the only ones
        /// stored.
        /// </summary>
        public LabelTests()
        {
            ApplicationSettings.Current.DistanceUnit = ApplicationSettings.DistanceUnits.Miles;
            ApplicationSettings.Current.VolumeUnit = ApplicationSettings.VolumeUnits.Gallon;
            ApplicationSettings.Current.EfficiencyUnit = ApplicationSettings.EfficiencyUnits.MilesPerGallon;
        }

        [Fact]
        public void FuelEntryCellsShowFuelEfficiencyAndCostInTheChosenUnits()
        {
            Guid vehicleID = Guid.NewGuid();
            LogEntry prior = Log(vehicleID, LogEntry.LogTypes.Fuel, new DateTime(2012, 1, 1), 1000, 40);
            // 378.54 km on 37.85 L (10 US gallons) is 10 km/L.
            LogEntry fuel = Log(vehicleID, LogEntry.LogTypes.Fuel, new DateTime(2012, 1, 20), 1378.541178, 37.8541178, true, 30);
            fuel.Notes = "highway";

            // 37.8541178 L is exactly 10 US gallons, shown with three decimals.
            Assert.Equal("10.000 gallons (US)", fuel.Row0Column0);
            // 10 km/L is 23.52 mpg (US), and a cost of 30 over 10 gallons gives $3.000 per gallon.
            Assert.Equal("23.52 mpg (US)", fuel.Row0Column1);
            Assert.Equal("$3.000/gal (US)", fuel.Row0Column2);
            Assert.Equal("1/20/2012", fuel.Row1Column0);
            // This cell shows the odometer, not the interval: 1378.54 km is 856.6 mi, rounded to
            // 857.
            Assert.Equal("857 mi", fuel.Row1Column1);
            Assert.Equal("$30.00", fuel.Row1Column2);
            Assert.Equal("highway", fuel.Row2Column0);
            // The first fill-up has no efficiency, and its unknown cost shows nothing.
            Assert.Equal("", prior.Row0Column1);
            Assert.Equal("", prior.Row0Column2);
            Assert.Equal("", prior.Row1Column2);
        }

        [Fact]
        public void OilAndMaintenanceEntryCells()
        {
            Guid vehicleID = Guid.NewGuid();
            LogEntry first = Log(vehicleID, LogEntry.LogTypes.Oil, new DateTime(2012, 1, 15), 500);
            LogEntry oil = Log(vehicleID, LogEntry.LogTypes.Oil, new DateTime(2013, 3, 30), 2109.344);
            LogEntry tires = Log(vehicleID, LogEntry.LogTypes.Other, new DateTime(2013, 4, 2), 2200);
            tires.Description = "new tires";

            // 1 year, 2 months and 15 days, and 1609.344 km since the prior oil change.
            Assert.Equal("1000 mi", oil.Row0Column0);
            Assert.Equal("14.48 months", oil.Row0Column1);
            // The oil change has no cost, so its cost cell is empty.
            Assert.Equal("", oil.Row0Column2);
            // The first oil change has nothing to measure from, so both of its cells are empty.
            Assert.Equal("", first.Row0Column0);
            Assert.Equal("", first.Row0Column1);
            // A maintenance entry shows its description in the first cell.
            Assert.Equal("new tires", tires.Row0Column0);
            Assert.Equal("", tires.Row0Column1);
            Assert.Equal("", tires.Row1Column2);
        }

        [Fact]
        public void VehicleShowsItsDistanceSinceTheOilChangeAndLatestEfficiency()
        {
            var vehicle = new Vehicle { ID = Guid.NewGuid(), Name = "Car", Year = 2004 };
            // With no entries, and later with fuel entries but no oil change, the distance is
            // unknown and the efficiency is empty.
            Assert.Equal("last oil change: unknown", vehicle.MilesSinceLastOilChange);
            Assert.Equal("", vehicle.MostRecentFuelEfficiency);

            Log(vehicle.ID, LogEntry.LogTypes.Fuel, new DateTime(2012, 1, 2), 1000, 40);
            Assert.Equal("last oil change: unknown", vehicle.MilesSinceLastOilChange);

            // This entry is saved after the fuel entry but dated before it. The distance runs from
            // its 1000 km to the latest 2609.344 km: 1609.344 km, which is 1000 miles.
            Log(vehicle.ID, LogEntry.LogTypes.Oil, new DateTime(2012, 1, 1), 1000);
            Log(vehicle.ID, LogEntry.LogTypes.Fuel, new DateTime(2012, 1, 20), 2609.344, 160.9344);

            Assert.Equal("last oil change: 1000 miles", vehicle.MilesSinceLastOilChange);
            // 1609.344 km on 160.9344 L is 10 km/L, or 23.52 mpg, which this string rounds to 24.
            Assert.Equal("24 mpg (US)", vehicle.MostRecentFuelEfficiency);
            Assert.Equal(new DateTime(2012, 1, 20), vehicle.MostRecentFuelEfficiencyDate);
        }
    }
}
