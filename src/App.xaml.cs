using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.IO.IsolatedStorage;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.Xml.Serialization;
using System.IO;

namespace CarBloke
{
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    public partial class App : Application
    {
        /// <summary>
        /// Provides easy access to the root frame of the Phone Application.
        /// </summary>
        /// <returns>The root frame of the Phone Application.</returns>
        public PhoneApplicationFrame RootFrame
        {
            get;
            private set;
        }

        /// <summary>
        /// Constructor for the Application object.
        /// </summary>
        public App()
        {
            // Global handler for uncaught exceptions. 
            this.UnhandledException += Application_UnhandledException;

            // Standard Silverlight initialization
            InitializeComponent();

            // Phone-specific initialization
            InitializePhoneApplication();

        }

        #region Phone application initialization
        // Avoid double-initialization
        private bool phoneApplicationInitialized = false;

        /// <summary>
        /// Code to execute when the application is launching (eg, from Start)
        /// This code will not execute when the application is reactivated
        /// </summary>
        /// <param name="sender">The source of the event; this will be the app instance</param>
        /// <param name="e">Details about the launch request and process.</param>
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }

        /// <summary>
        /// Code to execute when the application is activated (brought to foreground)
        /// This code will not execute when the application is first launched
        /// </summary>
        /// <param name="sender">The source of the event; this will be the app instance</param>
        /// <param name="e">Details about the activated event.</param>
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        /// <summary>
        /// Code to execute when the application is deactivated (sent to background)
        /// This code will not execute when the application is closing
        /// </summary>
        /// <param name="sender">The source of the event; this will be the app instance</param>
        /// <param name="e">Details about the deactivated event.</param>
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        /// <summary>
        /// Code to execute when the application is closing (eg, user hit Back)
        /// This code will not execute when the application is deactivated
        /// </summary>
        /// <param name="sender">The source of the event; this will be the app instance</param>
        /// <param name="e">Details about the closing event.</param>
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        // Code to execute if a navigation fails
        private void RootFrame_NavigationFailed(object sender, System.Windows.Navigation.NavigationFailedEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // A navigation has failed; break into the debugger
                Debugger.Break();
            }
        }

        // Code to execute on Unhandled Exceptions
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // An unhandled exception has occurred; break into the debugger
                Debugger.Break();
            }
        }

        // Do not add any additional code to this method
        private void InitializePhoneApplication()
        {
            if (phoneApplicationInitialized)
                return;

            // Create the frame but don't set it as RootVisual yet; this allows the splash
            // screen to remain active until the application is ready to render.
            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Handle navigation failures
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // Ensure we don't initialize again
            phoneApplicationInitialized = true;
        }

        // Do not add any additional code to this method
        private void CompleteInitializePhoneApplication(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            // Set the root visual to allow the application to render
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
        /// <summary>
        /// The breadcrumb file holds the serialized trial end time, not the start.
        /// </summary>
        private const int TRIAL_DURATION_DAYS = 20;
        private const string TRIAL_START_BREADCRUMB_FILE = "trial";
        /// <summary>
        /// The first call creates the breadcrumb and returns the full duration. Later calls count
        /// days toward the stored end time, and the result turns negative once that time has
        /// passed.
        /// </summary>
        internal static int GetRemainingTrialDays()
        {
            int retVal = 0;
            XmlSerializer ser = new XmlSerializer(typeof(DateTime));
            using (var iFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                string storageFile = TRIAL_START_BREADCRUMB_FILE;
                if (iFile.FileExists(storageFile))
                {
                    using (var rStream = new IsolatedStorageFileStream(storageFile, FileMode.Open, iFile))
                    {
                        DateTime endTime = (DateTime)ser.Deserialize(rStream);
                        DateDifference dd = new DateDifference(DateTime.Now, endTime);
                        retVal = dd.Days;
                        // Makes the day count negative once the trial has ended.
                        if (endTime < DateTime.Now)
                        {
                            retVal = Math.Min(-1, (endTime.Date - DateTime.Now.Date).Days);
                        }
                    }
                }
                else
                {
                    using (var wStream = new IsolatedStorageFileStream(storageFile, FileMode.Create, iFile))
                    {
                        retVal = TRIAL_DURATION_DAYS;
                        DateTime endTime = DateTime.Now.AddDays(retVal);
                        ser.Serialize(wStream, endTime);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Per-vehicle files are named by prefix plus GUID: "vehicle.", "logbook." and "stats.".
        /// getVehicleFiles treats any file starting with "vehicle." as a vehicle, so other prefixes
        /// must not start with it.
        /// </summary>
        private const string VEHICLE_STORAGE_FILE_PREFIX = "vehicle.";
        internal static void SaveVehicle(Vehicle vehicle)
        {
            var ser = new XmlSerializer(typeof(Vehicle));

            using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
            {
                string storageFile = getVehicleFile(vehicle.ID);

                // FileMode.Create overwrites any earlier copy of this vehicle.
                using (var stream = new IsolatedStorageFileStream(storageFile, FileMode.Create, file))
                {
                    ser.Serialize(stream, vehicle);
                }
            }
        }

        /// <summary>
        /// Returns null when no file exists for the ID.
        /// </summary>
        internal static Vehicle LoadVehicle(Guid id)
        {
            Vehicle retVal = null;
            var ser = new XmlSerializer(typeof(Vehicle));
            using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
            {
                string storageFile = getVehicleFile(id);
                if (file.FileExists(storageFile))
                {
                    using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(storageFile, FileMode.Open, file))
                    {
                        retVal = (Vehicle)ser.Deserialize(stream);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Deserializes every file with the vehicle prefix. One unreadable file makes the whole
        /// load throw.
        /// </summary>
        internal static List<Vehicle> LoadVehicles()
        {
            List<Vehicle> retVal = new List<Vehicle>();
            var ser = new XmlSerializer(typeof(Vehicle));
            using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
            {
                foreach (var key in getVehicleFiles())
                {
                    using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(key, FileMode.Open, file))
                    {
                        Vehicle vehicle = (Vehicle)ser.Deserialize(stream);
                        retVal.Add(vehicle);
                    }
                }
            }
            return retVal;
        }

        internal static void DeleteVehicle(Guid id)
        {
            using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
            {
                string storageFile = getVehicleFile(id);
                file.DeleteFile(storageFile);
            }
        }

        /// <summary>
        /// Replaces the entry with the same ID, or appends it if there is none. The list is the
        /// cached instance, so the cache changes in place before the file is written.
        /// </summary>
        internal static void SaveLogEntry(LogEntry logEntry)
        {
            var logs = LoadLogEntries(logEntry.VehicleID);

            LogEntry oldLog = logs.FirstOrDefault(log => log.ID == logEntry.ID);
            if (oldLog != null)
            {
                int idx = logs.IndexOf(oldLog);
                logs[idx] = logEntry;
            }
            else
            {
                logs.Add(logEntry);
            }

            // The whole logbook is rewritten each time, then the stats file is recomputed from the
            // updated cached list.
            string filename = getLogFile(logEntry.VehicleID);
            using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
            {
                XmlSerializer ser = new XmlSerializer(typeof(List<LogEntry>));
                using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(filename, FileMode.Create, file))
                {
                    ser.Serialize(stream, logs);
                }
            }

            saveVehicleStats(logEntry.VehicleID);
        }

        /// <summary>
        /// An unknown ID leaves the list unchanged, but the file and stats are still rewritten.
        /// </summary>
        internal static void DeleteLogEntry(LogEntry logEntry)
        {
            var logs = LoadLogEntries(logEntry.VehicleID);

            LogEntry oldLog = logs.FirstOrDefault(log => log.ID == logEntry.ID);
            if (oldLog != null)
            {
                int idx = logs.IndexOf(oldLog);
                logs.RemoveAt(idx);
            }

            string filename = getLogFile(logEntry.VehicleID);
            using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
            {
                XmlSerializer ser = new XmlSerializer(typeof(List<LogEntry>));
                using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(filename, FileMode.Create, file))
                {
                    ser.Serialize(stream, logs);
                }
            }

            saveVehicleStats(logEntry.VehicleID);
        }

        /// <summary>
        /// Sorted newest first, so entries after the searched one are older. Returns the nearest
        /// older entry of the given type, or null if the ID is unknown or no such entry exists.
        /// </summary>
        internal static LogEntry LoadPriorLogEntry(Guid vehicleID, Guid logID, LogEntry.LogTypes logType)
        {
            LogEntry priorLog = null;
            var logs = (from log in LoadLogEntries(vehicleID) orderby log.LogTime descending select log).ToList();
            var srchLog = logs.Where(log => log.ID == logID).FirstOrDefault();
            if (srchLog != null)
            {
                int idx = logs.IndexOf(srchLog) + 1;
                while(idx < logs.Count)
                {
                    LogEntry log = logs.ElementAt(idx++);
                    if (log.LogType == logType)
                    {
                        priorLog = log;
                        break;
                    }
                }
            }
            return priorLog;
        }

        internal static LogEntry LoadLogEntry(Guid vehicleID, Guid logID)
        {
            return LoadLogEntries(vehicleID).FirstOrDefault(log => log.ID == logID);
        }

        /// <summary>
        /// Caches logbooks per vehicle for the life of the process. Entries are only ever added,
        /// never removed.
        /// </summary>
        static Dictionary<Guid, List<LogEntry>> cachedLogEntries = new Dictionary<Guid,List<LogEntry>>();
        /// <summary>
        /// Callers get the cached list itself, so any change they make alters what later calls
        /// return. A missing logbook caches an empty list.
        /// </summary>
        internal static List<LogEntry> LoadLogEntries(Guid vehicleID)
        {
            if (cachedLogEntries.ContainsKey(vehicleID))
            {
                return cachedLogEntries[vehicleID];
            }
            List<LogEntry> retVal = new List<LogEntry>();
            using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
            {
                string filename = getLogFile(vehicleID);

                if (file.FileExists(filename))
                {
                    XmlSerializer ser = new XmlSerializer(typeof(List<LogEntry>));
                    using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(filename, FileMode.Open, file))
                    {
                        retVal = (List<LogEntry>)ser.Deserialize(stream);
                    }
                }
            }
            cachedLogEntries.Add(vehicleID, retVal);
            return retVal;
        }

        /// <summary>
        /// Returns null until a log entry for this vehicle has been saved or deleted. Only
        /// saveVehicleStats writes this file.
        /// </summary>
        internal static VehicleStats LoadVehicleStats(Guid vehicleID)
        {
            VehicleStats retVal = null;
            using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
            {
                string filename = getStatsFile(vehicleID);

                if (file.FileExists(filename))
                {
                    XmlSerializer ser = new XmlSerializer(typeof(VehicleStats));
                    using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(filename, FileMode.Open, file))
                    {
                        retVal = (VehicleStats)ser.Deserialize(stream);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Recomputes all statistics from the cached logbook and overwrites the stats file.
        /// </summary>
        private static void saveVehicleStats(Guid vehicleID)
        {
            VehicleStats stats = VehicleMath.CalculateVehicleStats(vehicleID);
            string filename = getStatsFile(vehicleID);
            using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
            {
                XmlSerializer ser = new XmlSerializer(typeof(VehicleStats));
                using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(filename, FileMode.Create, file))
                {
                    ser.Serialize(stream, stats);
                }
            }
        }

        private const string VEHICLE_STATS_STORAGE_FILE_PREFIX = "stats.";
        private static string getVehicleFile(Guid vehicleID)
        {
            return VEHICLE_STORAGE_FILE_PREFIX + vehicleID.ToString();
        }
        private static string getStatsFile(Guid vehicleID)
        {
            return VEHICLE_STATS_STORAGE_FILE_PREFIX + vehicleID.ToString();
        }
        private static List<string> getVehicleFiles()
        {
            List<string> retVal = new List<string>();
            using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
            {
                string[] keys = file.GetFileNames();
                foreach (var key in keys)
                {
                    if (key.StartsWith(VEHICLE_STORAGE_FILE_PREFIX))
                    {
                        retVal.Add(key);
                    }
                }
            }
            return retVal;
        }

        private const string VEHICLE_LOG_STORAGE_FILE_PREFIX = "logbook.";
        private static string getLogFile(Guid vehicleID)
        {
            return VEHICLE_LOG_STORAGE_FILE_PREFIX + vehicleID.ToString();
        }

        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;
            Application.LoadComponent(this, new Uri("/CarBloke;component/App.xaml", UriKind.Relative));
        }

        private bool _contentLoaded;

    }
}
