/*
 * Tests App's start and its storage of vehicles, log entries and the trial's end time. Log entries
 * are checked together with the stats that each save and delete recompute. StoreTest empties the
 * isolated store before each test, so every file read here was written by the same test.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Xml.Serialization;
using CarBloke.Pages;
using Xunit;

namespace CarBloke.Tests
{
    public class AppTests : StoreTest
    {
        [Fact]
        public void StartShowsTheRootFrameOnceItHasNavigated()
        {
            var app = new App();
            Assert.Null(app.RootVisual);

            app.RootFrame.Navigate(new Uri(PageRegistry.SelectVehiclePage, UriKind.Relative));

            Assert.Same(app.RootFrame, app.RootVisual);
        }

        [Fact]
        public void VehiclesAreSavedLoadedAndDeleted()
        {
            var car = new Vehicle { ID = Guid.NewGuid(), Name = "Car", Year = 2004, Notes = "blue" };
            var van = new Vehicle { ID = Guid.NewGuid(), Name = "Van", Year = 2010 };
            App.SaveVehicle(car);
            App.SaveVehicle(van);

            // Names are sorted first, since the test does not rely on the order that LoadVehicles
            // returns.
            Assert.Equal(new[] { "Car", "Van" }, App.LoadVehicles().Select(v => v.Name).OrderBy(n => n));
            Vehicle loaded = App.LoadVehicle(car.ID);
            Assert.Equal(2004, loaded.Year);
            Assert.Equal("blue", loaded.Notes);
            Assert.Null(App.LoadVehicle(Guid.NewGuid()));

            App.DeleteVehicle(car.ID);

            Assert.Equal(new[] { van.ID }, App.LoadVehicles().Select(v => v.ID));
        }

        [Fact]
        public void LogEntriesAreAddedReplacedAndDeletedWithTheStatsRecomputed()
        {
            Guid vehicleID = Guid.NewGuid();
            // A vehicle with no entries has no stats at all, rather than empty ones.
            Assert.Null(App.LoadVehicleStats(vehicleID));

            LogEntry first = Log(vehicleID, LogEntry.LogTypes.Fuel, new DateTime(2012, 1, 1), 1000, 40);
            // A single fuel entry is already enough for its reading to appear in the odometer
            // series.
            Assert.Equal(new[] { 1000d }, App.LoadVehicleStats(vehicleID).Odometer.Select(dv => dv.Value));

            LogEntry oil = Log(vehicleID, LogEntry.LogTypes.Oil, new DateTime(2012, 1, 5), 1100);
            LogEntry second = Log(vehicleID, LogEntry.LogTypes.Fuel, new DateTime(2012, 1, 10), 1300, 30);
            LogEntry third = Log(vehicleID, LogEntry.LogTypes.Fuel, new DateTime(2012, 1, 20), 1500, 20);
            Assert.Equal(4, App.LoadLogEntries(vehicleID).Count);

            // The prior entry is the nearest older one of the same type.
            Assert.Same(second, App.LoadPriorLogEntry(vehicleID, third.ID, LogEntry.LogTypes.Fuel));
            Assert.Same(first, App.LoadPriorLogEntry(vehicleID, second.ID, LogEntry.LogTypes.Fuel));
            // The type asked for picks the prior entry, not the type of the given entry: the oil
            // change of 5 January comes before the third fuel entry.
            Assert.Same(oil, App.LoadPriorLogEntry(vehicleID, third.ID, LogEntry.LogTypes.Oil));
            // The oldest entry of its type gives null, and so does an ID the vehicle does not
            // have.
            Assert.Null(App.LoadPriorLogEntry(vehicleID, first.ID, LogEntry.LogTypes.Fuel));
            Assert.Null(App.LoadPriorLogEntry(vehicleID, Guid.NewGuid(), LogEntry.LogTypes.Fuel));

            // It has the same ID as third, so saving it replaces that entry and the count stays at
            // four.
            var edited = new LogEntry { ID = third.ID, VehicleID = vehicleID, LogType = LogEntry.LogTypes.Fuel, LogTime = third.LogTime, OdometerReading = 1600, FuelAdded = 20, FullTank = true };
            App.SaveLogEntry(edited);
            Assert.Equal(4, App.LoadLogEntries(vehicleID).Count);
            // Same, not Equal: the test expects the very object that was saved to come back.
            Assert.Same(edited, App.LoadLogEntry(vehicleID, third.ID));
            // The stats were recomputed on save, so the highest reading is now 1600 rather than
            // 1500.
            Assert.Equal(1600, App.LoadVehicleStats(vehicleID).Odometer.Max(dv => dv.Value));

            App.DeleteLogEntry(edited);
            Assert.Null(App.LoadLogEntry(vehicleID, third.ID));
            // With the edited entry gone, the highest reading falls back to 1300, the reading of
            // the second fill.
            Assert.Equal(1300, App.LoadVehicleStats(vehicleID).Odometer.Max(dv => dv.Value));
        }

        [Fact]
        public void TrialCountsDaysTowardItsStoredEndTime()
        {
            // With no trial file, the first call writes one and counts 20 days. The second call
            // reads that file and still gives 20.
            Assert.Equal(20, App.GetRemainingTrialDays());
            using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
            {
                Assert.True(file.FileExists("trial"));
            }
            Assert.Equal(20, App.GetRemainingTrialDays());

            // Each overwrite moves the stored end: 5 days ahead gives 5, and 3 days behind gives
            // -3.
            writeTrialEnd(DateTime.Now.AddDays(5));
            Assert.Equal(5, App.GetRemainingTrialDays());

            writeTrialEnd(DateTime.Now.AddDays(-3));
            Assert.Equal(-3, App.GetRemainingTrialDays());

            writeTrialEnd(DateTime.Now.AddMonths(-1));
            Assert.True(App.GetRemainingTrialDays() < 0);

            // Midnight today is at or before DateTime.Now, so the trial counts as expired.
            writeTrialEnd(DateTime.Today);
            Assert.True(App.GetRemainingTrialDays() < 0);
        }

        /// <summary>
        /// Writes the end time with XmlSerializer into the "trial" file; FileMode.Create drops
        /// whatever the file held before.
        /// </summary>
        private static void writeTrialEnd(DateTime endTime)
        {
            using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
            {
                using (var stream = new IsolatedStorageFileStream("trial", FileMode.Create, file))
                {
                    new XmlSerializer(typeof(DateTime)).Serialize(stream, endTime);
                }
            }
        }
    }
}
