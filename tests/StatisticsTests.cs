/*
 * Checks the figures that LoadVehicleStats returns after entries are saved. These are the
 * efficiency of each full-tank interval, its distance-weighted averages overall and per month, the
 * monthly cost totals, and the distance since the last oil change.
 */
using System;
using System.Linq;
using Xunit;

namespace CarBloke.Tests
{
    /// <summary>
    /// VehicleMath, through the stats file that App writes on each save.
    /// </summary>
    public class StatisticsTests : StoreTest
    {
        [Fact]
        public void FullTankIntervalsGiveEfficiencyAverageMonthlyFiguresAndOilDistance()
        {
            Guid vehicleID = Guid.NewGuid();
            // The first full tank only opens the chain, so its 40 L count toward no interval.
            Log(vehicleID, LogEntry.LogTypes.Fuel, new DateTime(2012, 1, 5), 1000, 40, true, 60);
            // A partial fill adds its distance and fuel to the open interval.
            Log(vehicleID, LogEntry.LogTypes.Fuel, new DateTime(2012, 1, 10), 1150, 20, false, 30);
            // This fill closes the interval: 300 km on 20 + 15 L, about 8.57 km/L.
            Log(vehicleID, LogEntry.LogTypes.Fuel, new DateTime(2012, 1, 20), 1300, 15, true, 25);
            Log(vehicleID, LogEntry.LogTypes.Oil, new DateTime(2012, 2, 1), 1350, 0, false, 40);
            // The oil entry in between does not break the chain: 100 km on 10 L gives 10.
            Log(vehicleID, LogEntry.LogTypes.Fuel, new DateTime(2012, 2, 10), 1400, 10, true);

            VehicleStats stats = App.LoadVehicleStats(vehicleID);

            Assert.Equal(new[] { 300 / 35d, 10d }, stats.FuelEfficiency.Select(dv => dv.Value));
            Assert.Equal(10d, stats.MostRecentFuelEfficiency);
            Assert.Equal(new DateTime(2012, 2, 10), stats.MostRecentFuelEfficiencyDate);
            // Weighted by distance: 300 km at 300/35 and 100 km at 10.
            Assert.Equal(0.75 * 300 / 35 + 0.25 * 10, stats.AverageFuelEfficiency, 10);
            // Monthly figures are dated the first day of their month.
            Assert.Equal(new[] { new DateTime(2012, 1, 1), new DateTime(2012, 2, 1) }, stats.FuelEfficiencyMonthlyAverage.Select(dv => dv.Date));
            Assert.Equal(new[] { 300 / 35d, 10d }, stats.FuelEfficiencyMonthlyAverage.Select(dv => dv.Value));
            // The unknown (NaN) cost of the last fill is left out.
            Assert.Equal(new[] { new DateTime(2012, 1, 1), new DateTime(2012, 2, 1) }, stats.CostMonthlyTotal.Select(dv => dv.Date));
            // January's costs of 60 + 30 + 25 make 115. February has only the oil change's 40, so
            // oil costs count as well.
            Assert.Equal(new[] { 115d, 40d }, stats.CostMonthlyTotal.Select(dv => dv.Value));
            // The latest reading, 1400, less the oil change's 1350.
            Assert.Equal(50d, stats.DistanceSinceOilChange);
        }

        [Fact]
        public void MonthlyAverageIsWeightedByDistanceWithinTheMonth()
        {
            Guid vehicleID = Guid.NewGuid();
            Log(vehicleID, LogEntry.LogTypes.Fuel, new DateTime(2012, 3, 1), 0, 50);
            Log(vehicleID, LogEntry.LogTypes.Fuel, new DateTime(2012, 3, 10), 300, 37.5);
            Log(vehicleID, LogEntry.LogTypes.Fuel, new DateTime(2012, 3, 20), 400, 8);

            VehicleStats stats = App.LoadVehicleStats(vehicleID);

            // 300 km at 8 and 100 km at 12.5.
            Assert.Equal(new[] { 9.125 }, stats.FuelEfficiencyMonthlyAverage.Select(dv => dv.Value));
            // No oil change was logged, so the distance is NaN.
            Assert.True(double.IsNaN(stats.DistanceSinceOilChange));
        }

        [Fact]
        public void OilChangeWithNoOdometerReadingLeavesTheDistanceUnknown()
        {
            Guid vehicleID = Guid.NewGuid();
            Log(vehicleID, LogEntry.LogTypes.Oil, new DateTime(2012, 2, 1), double.NaN, 0, false, 40);

            VehicleStats stats = App.LoadVehicleStats(vehicleID);

            Assert.True(double.IsNaN(stats.DistanceSinceOilChange));
        }

        [Fact]
        public void MissedLogsDropTheOpenIntervalAndRestartTheChain()
        {
            Guid vehicleID = Guid.NewGuid();
            Log(vehicleID, LogEntry.LogTypes.Fuel, new DateTime(2012, 1, 1), 1000, 40);
            Log(vehicleID, LogEntry.LogTypes.Fuel, new DateTime(2012, 1, 10), 1200, 20, false);
            // This fill is flagged with MissedLogs, so the open interval from 1000 to 1600 km,
            // with the partial fill at 1200 km, is dropped.
            Log(vehicleID, LogEntry.LogTypes.Fuel, new DateTime(2012, 1, 20), 1600, 30, true, double.NaN, true);
            Log(vehicleID, LogEntry.LogTypes.Fuel, new DateTime(2012, 1, 25), 1700, 10);
            Log(vehicleID, LogEntry.LogTypes.Fuel, new DateTime(2012, 1, 30), 1800, 8);

            VehicleStats stats = App.LoadVehicleStats(vehicleID);

            // Only the 100 km from 1700 to 1800 km on 8 L, which is 12.5, is counted; the stretch
            // from 1600 to 1700 km gives no figure either.
            Assert.Equal(new[] { 12.5 }, stats.FuelEfficiency.Select(dv => dv.Value));
        }
    }
}
