using System;
using System.Globalization;
using System.IO.IsolatedStorage;
using Xunit;

// The tests share the app's isolated store and App's logbook cache.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CarBloke.Tests
{
    /// <summary>
    /// Empties the isolated store and sets the culture to en-US before each test.
    /// </summary>
    public abstract class StoreTest
    {
        protected StoreTest()
        {
            // The phone's en-US writes "f" with two decimals; ICU's writes three.
            var culture = new CultureInfo("en-US");
            culture.NumberFormat.NumberDecimalDigits = 2;
            CultureInfo.CurrentCulture = culture;
            using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
            {
                foreach (string name in file.GetFileNames())
                {
                    file.DeleteFile(name);
                }
            }
        }

        /// <summary>
        /// Saves a log entry through App, as the log edit page does, and returns it.
        /// </summary>
        protected static LogEntry Log(Guid vehicleID, LogEntry.LogTypes type, DateTime time, double odometer,
            double fuel = 0, bool fullTank = true, double cost = double.NaN, bool missedLogs = false)
        {
            var entry = new LogEntry
            {
                ID = Guid.NewGuid(),
                VehicleID = vehicleID,
                LogType = type,
                LogTime = time,
                OdometerReading = odometer,
                FuelAdded = fuel,
                FullTank = fullTank,
                Cost = cost,
                MissedLogs = missedLogs
            };
            App.SaveLogEntry(entry);
            return entry;
        }
    }
}
