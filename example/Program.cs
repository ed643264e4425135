using System;
using CarBloke;
using CarBloke.LanguageResources;
using CarBloke.Pages;

namespace Example
{
    /// <summary>
    /// Does the phone's part for App: creates it, navigates its root frame to the start page, which
    /// completes App's start, then prints what the start page opens with.
    /// </summary>
    public class Program
    {
        public static int Main()
        {
            App app = new App();
            app.RootFrame.Navigate(new Uri(PageRegistry.SelectVehiclePage, UriKind.Relative));
            if (app.RootVisual != app.RootFrame)
            {
                Console.Error.WriteLine("App did not complete its start.");
                return 1;
            }

            int days = App.GetRemainingTrialDays();
            Console.WriteLine(days < 0 ? Resources._expired : days + " " + Resources._daysleft);

            Console.WriteLine(Resources._vehicles + ":");
            foreach (Vehicle vehicle in App.LoadVehicles())
            {
                Console.WriteLine(vehicle.Name + " (" + vehicle.Year + ")");
                Console.WriteLine("  " + vehicle.MostRecentFuelEfficiency);
                Console.WriteLine("  " + vehicle.MilesSinceLastOilChange);
            }
            return 0;
        }
    }
}
