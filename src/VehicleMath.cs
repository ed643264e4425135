/*
 * Builds a VehicleStats for one vehicle from its log entries, which come from App.LoadLogEntries
 * and are ordered by LogTime. CalculateVehicleStats creates an empty stats object and passes the
 * same ordered sequence to four helpers. Each helper fills its own fields: fuel efficiency with
 * its averages, cost series with monthly totals, odometer series with monthly sums, and distance
 * since the last oil change. The oil-change step reads stats.Odometer, so it must run after
 * calculateOdometer. CalculateFuelEfficiency separately gives one figure for a pair of entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CarBloke
{
    public class VehicleMath
    {
        public static VehicleStats CalculateVehicleStats(Guid vehicleID)
        {
            // The query is deferred, so each helper below enumerates it again over the list that
            // LoadLogEntries returns.
            var vehicleLogs = from log in App.LoadLogEntries(vehicleID)
                              orderby log.LogTime
                              select log;

            VehicleStats stats = new VehicleStats(vehicleID);

            calculateFuelEfficiency(ref stats, vehicleLogs);

            calclateCost(ref stats, vehicleLogs);

            calculateOdometer(ref stats, vehicleLogs);

            // Must stay after calculateOdometer, because it takes the highest reading from
            // stats.Odometer, which is empty until that step runs.
            calculateDistanceSinceOiLChange(ref stats, vehicleLogs);

            return stats;
        }

        /// <summary>
        /// Splits fuel logs into intervals that each end at a full tank. Partial fills in between
        /// add their distance and fuel to the interval. Example: fills at 1000 (anchor), 1300 with
        /// 20 L, then 1500 with 15 L full give 500 km / 35 L ≈ 14.29 km/L.
        /// </summary>
        private static void calculateFuelEfficiency(ref VehicleStats stats, IEnumerable<LogEntry> logs)
        {
            // A is the interval's distance, B its km/L and C the time of the full-tank log that
            // closed it.
            List<Triple<double, double, DateTime>> weightedMileageAccumulator = new List<Triple<double, double, DateTime>>();
            LogEntry previousLog = null;
            double fuelAdded = 0.0;
            double odometerDelta = 0.0;

            var fuelLogs = (from log in logs
                            where log.LogType == LogEntry.LogTypes.Fuel
                            orderby log.LogTime
                            select log);

            foreach (LogEntry log in fuelLogs)
            {
                // A missed-log entry makes the open interval unreliable, so everything is
                // discarded and this entry is not used as an anchor either; the next fuel log
                // becomes the new anchor.
                if (log.MissedLogs)
                {
                    odometerDelta = 0.0;
                    fuelAdded = 0.0;
                    previousLog = null;
                    continue;
                }
                // The first usable log after a start or reset only anchors the odometer; its own
                // fuel is never counted.
                if (previousLog == null)
                {
                    previousLog = log;
                    continue;
                }

                // Distance is summed step by step, so previousLog must advance on partial fills as
                // well.
                odometerDelta += (log.OdometerReading - previousLog.OdometerReading);
                fuelAdded += log.FuelAdded;

                if (log.FullTank)
                {
                    // A zero-fuel full tank would divide by zero, so the interval is dropped
                    // instead, and this fill-up starts the next one.
                    if (fuelAdded == 0)
                    {
                        odometerDelta = 0.0;
                        fuelAdded = 0.0;
                        previousLog = log;
                        continue;
                    }
                    var kilometersPerLiter = odometerDelta / fuelAdded;

                    stats.FuelEfficiency.Add(new DateValue<double>(log.LogTime, kilometersPerLiter));
                    weightedMileageAccumulator.Add(
                        new Triple<double, double, DateTime>(
                            odometerDelta, kilometersPerLiter, log.LogTime));
                    odometerDelta = 0.0;
                    fuelAdded = 0.0;
                }

                // Moves the anchor forward so the next delta is measured from this reading.
                previousLog = log;
            }

            if (stats.FuelEfficiency.Count > 0)
            {
                // fuelLogs is ordered by LogTime, so the last entry added is the latest interval.
                var mostRecentFE = stats.FuelEfficiency.Last();
                stats.MostRecentFuelEfficiency = mostRecentFE.Value;
                stats.MostRecentFuelEfficiencyDate = mostRecentFE.Date;
            }

            // Stays NaN when no interval was closed or all intervals cover zero distance.
            double weightedMileage = double.NaN;

            if (weightedMileageAccumulator.Count > 0)
            {
                double accumulator = 0.0;
                foreach (var deltaMiles in weightedMileageAccumulator)
                {
                    accumulator += deltaMiles.A;
                }
                if (accumulator != 0.0)
                {
                    weightedMileage = 0.0;
                    foreach (var deltaMiles in weightedMileageAccumulator)
                    {
                        // A distance-weighted mean. Example: 500 km at 14 and 100 km at 10 give
                        // (500/600)*14 + (100/600)*10 ≈ 13.33.
                        weightedMileage += (deltaMiles.A / accumulator) * deltaMiles.B;
                    }
                }
            }
            stats.AverageFuelEfficiency = weightedMileage;


            // Compute Monthly Weights
            DateTime currentDate = DateTime.MinValue;
            double monthAccumulator = 0.0;
            List<Triple<double, double, DateTime>> monthList = null;

            // Walks the intervals in time order and groups them by calendar month of C.
            // currentDate starts at MinValue, so in practice the first interval opens a new group.
            foreach (Triple<double, double, DateTime> milesTriple in
                from x in weightedMileageAccumulator
                orderby x.C
                select x)
            {
                if (milesTriple.C.Year == currentDate.Year && milesTriple.C.Month == currentDate.Month)
                {
                    // Continue on;
                    monthAccumulator += milesTriple.A;
                    monthList.Add(milesTriple);
                    continue;
                }

                // On a month change the finished group is averaged, with weights relative to that
                // month's own total distance.
                if (monthList != null)
                {
                    // Complete last month..
                    double monthWeightedMileage = 0.0;
                    foreach (Triple<double, double, DateTime> o in monthList)
                    {
                        monthWeightedMileage += (o.A / monthAccumulator) * o.B;
                    }
                    // Each monthly entry is dated the first day of its month.
                    stats.FuelEfficiencyMonthlyAverage.Add(new DateValue<double>(
                        new DateTime(currentDate.Year, currentDate.Month, 1), monthWeightedMileage));
                }
                monthList = new List<Triple<double, double, DateTime>>();
                monthAccumulator = 0.0;
                currentDate = milesTriple.C;
                monthAccumulator += milesTriple.A;
                monthList.Add(milesTriple);
            }
            // The loop only flushes a group when a new month begins, so the final group is
            // completed here.
            if (monthList != null)
            {
                // Complete last month..
                double monthWeightedMileage = 0.0;
                foreach (Triple<double, double, DateTime> o in monthList)
                {
                    monthWeightedMileage += (o.A / monthAccumulator) * o.B;
                }
                stats.FuelEfficiencyMonthlyAverage.Add(new DateValue<double>(
                    new DateTime(currentDate.Year, currentDate.Month, 1), monthWeightedMileage));
            }
        }

        /// <summary>
        /// Copies every finite cost into stats.Cost and sums costs per calendar month. Example: 30
        /// and 20 in March and 50 in April give March 50 and April 50.
        /// </summary>
        private static void calclateCost(ref VehicleStats stats, IEnumerable<LogEntry> logs)
        {
            foreach (var log in logs)
            {
                if (!double.IsNaN(log.Cost) && !double.IsInfinity(log.Cost))
                {
                    stats.Cost.Add(new DateValue<double>(log.LogTime, log.Cost));
                }
            }

            // NaN here means no month is open yet, so the first finite cost starts a month instead
            // of flushing an empty one.
            double monthAccumulator = double.NaN;
            DateTime currentMonth = DateTime.MinValue;
            foreach (var log in from log in logs orderby log.LogTime select log)
            {
                if (double.IsNaN(log.Cost) || double.IsInfinity(log.Cost))
                {
                    continue;
                }
                if (log.LogTime.Year == currentMonth.Year && log.LogTime.Month == currentMonth.Month)
                {
                    monthAccumulator += log.Cost;
                }
                else
                {
                    if (!double.IsNaN(monthAccumulator))
                    {
                        stats.CostMonthlyTotal.Add(new DateValue<double>(
                            new DateTime(currentMonth.Year, currentMonth.Month, 1), monthAccumulator));
                        monthAccumulator = log.Cost;
                    }
                    else
                    {
                        monthAccumulator = log.Cost;
                    }
                }
                // Skipped entries never reach this line, so non-finite costs never move the
                // current month.
                currentMonth = log.LogTime;
            }
            if (!double.IsNaN(monthAccumulator))
            {
                // Complete previous month
                stats.CostMonthlyTotal.Add(new DateValue<double>(
                    new DateTime(currentMonth.Year, currentMonth.Month, 1), monthAccumulator));

            }
        }

        /// <summary>
        /// Same pattern as the cost helper. The monthly value is the sum of the readings
        /// themselves, not of the distance driven; readings 1000 and 1200 in one month give 2200.
        /// </summary>
        private static void calculateOdometer(ref VehicleStats stats, IEnumerable<LogEntry> logs)
        {
            foreach (var log in logs)
            {
                if (!double.IsNaN(log.OdometerReading) && !double.IsInfinity(log.OdometerReading))
                {
                    stats.Odometer.Add(new DateValue<double>(log.LogTime, log.OdometerReading));
                }
            }

            double monthAccumulator = double.NaN;
            DateTime currentMonth = DateTime.MinValue;
            foreach (var log in from log in logs orderby log.LogTime select log)
            {
                if (double.IsNaN(log.OdometerReading) || double.IsInfinity(log.OdometerReading))
                {
                    continue;
                }
                if (log.LogTime.Year == currentMonth.Year && log.LogTime.Month == currentMonth.Month)
                {
                    monthAccumulator += log.OdometerReading;
                }
                else
                {
                    if (!double.IsNaN(monthAccumulator))
                    {
                        stats.OdometerMonthlyTotal.Add(new DateValue<double>(
                            new DateTime(currentMonth.Year, currentMonth.Month, 1), monthAccumulator));
                        monthAccumulator = log.OdometerReading;
                    }
                    else
                    {
                        monthAccumulator = log.OdometerReading;
                    }
                }
                currentMonth = log.LogTime;
            }
            if (!double.IsNaN(monthAccumulator))
            {
                // Complete previous month
                stats.OdometerMonthlyTotal.Add(new DateValue<double>(
                    new DateTime(currentMonth.Year, currentMonth.Month, 1), monthAccumulator));

            }
        }

        /// <summary>
        /// Uses the most recent oil-change entry by LogTime and measures up to the highest odometer
        /// reading recorded. That reading may come from a log older than the oil change. With no
        /// finite reading recorded, the distance stays NaN.
        /// </summary>
        private static void calculateDistanceSinceOiLChange(ref VehicleStats stats, IOrderedEnumerable<LogEntry> vehicleLogs)
        {
            LogEntry mostRecentOilChange = (from log in vehicleLogs
                                            orderby log.LogTime descending
                                            select log).FirstOrDefault(log => log.LogType == LogEntry.LogTypes.Oil);
            if (mostRecentOilChange != null)
            {
                double odometerAtOilChange = mostRecentOilChange.OdometerReading;
                // DefaultIfEmpty keeps Max from throwing on an empty Odometer list and yields NaN
                // instead.
                double mostRecentOdometer = (from odo in stats.Odometer select odo.Value).DefaultIfEmpty(double.NaN).Max();
                stats.DistanceSinceOilChange = (mostRecentOdometer - odometerAtOilChange);
            }
        }

        /// <summary>
        /// Calculate fuel efficiency given two log entries
        /// Returns kilometers per liter
        /// </summary>
        internal static double CalculateFuelEfficiency(LogEntry olderLog, LogEntry newerLog)
        {
            double retVal = double.NaN;
            // The conditions match those of the interval loop. Fuel from partial fills between the
            // two entries is not summed, though: 1000 to 1400 with 25 L in the newer log gives 16
            // km/L.
            if ((olderLog != null) && (newerLog != null)
                && !newerLog.MissedLogs && newerLog.FullTank && (newerLog.FuelAdded != 0))
            {
                double odometerDelta = newerLog.OdometerReading - olderLog.OdometerReading;
                retVal = odometerDelta / newerLog.FuelAdded;
            }
            return retVal;
        }
    }
}
