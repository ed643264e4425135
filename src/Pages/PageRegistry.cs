/*
 * Holds the relative XAML paths of the app's pages. Each path sits in a private static string and
 * is exposed only through a static get-only property, so code outside this class can read a path
 * but cannot reassign it.
 */
namespace CarBloke.Pages
{
    public class PageRegistry
    {
        public static string LogEditPage { get { return (_logEditPage); } }
        public static string SelectVehiclePage { get { return (_selectVehiclePage); } }
        public static string SettingsPage { get { return (_settingsPage); } }
        public static string VehicleEditPage { get { return (_vehicleEditPage); } }
        public static string VehicleLogPage { get { return (_vehicleLogPage); } }
        public static string VehiclePage { get { return (_vehiclePage); } }
        public static string VehicleStatsPage { get { return (_vehicleStatsPage); } }
        /// <summary>
        /// These fields are not readonly, so only code inside this class could change a path; every
        /// property simply returns its field as it stands.
        /// </summary>
        private static string _logEditPage = "/Pages/LogEditPage.xaml";
        private static string _selectVehiclePage = "/Pages/SelectVehiclePage.xaml";
        private static string _settingsPage = "/Pages/SettingsPage.xaml";
        private static string _vehicleEditPage = "/Pages/VehicleEditPage.xaml";
        private static string _vehicleLogPage = "/Pages/VehicleLogPage.xaml";
        private static string _vehiclePage = "/Pages/VehiclePage.xaml";
        private static string _vehicleStatsPage = "/Pages/VehicleStatsPage.xaml";
    }
}
