/*
 * Shows one vehicle's details and a six-month cost and fuel-efficiency table, and routes app bar
 * actions to the related pages. When the page is navigated to, it reads the vehicle ID from the
 * query string, loads the vehicle and its stats through App, and fills the header fields. It then
 * builds the table month by month, with configureList setting one row at a time. The loaded
 * vehicle is kept in _vehicle so the button and menu handlers can pass its ID on, or skip
 * vehicle-specific actions when none was loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Collections.Generic;
using System.Windows.Navigation;
using System.Linq;
using CarBloke.LanguageResources;
using System.Globalization;


namespace CarBloke.Pages
{
    public partial class VehiclePage : PhoneApplicationPage
    {
        /// <summary>
        /// Set only when OnNavigatedTo finds a vehicle; the handlers check it for null before using
        /// its ID.
        /// </summary>
        private Vehicle _vehicle = null;

        public VehiclePage()
        {
            InitializeComponent();

            // Buttons and menu items are looked up by index, so their order in the page markup
            // must stay log, info and then edit, delete, or the wrong captions will be set.
            var logAppBarButton = ApplicationBar.Buttons[0] as Microsoft.Phone.Shell.ApplicationBarIconButton;
            var statsAppBarButton = ApplicationBar.Buttons[1] as Microsoft.Phone.Shell.ApplicationBarIconButton;
            logAppBarButton.Text = LanguageResources.Resources._log;
            statsAppBarButton.Text = LanguageResources.Resources._info;
            var editMenuItem = ApplicationBar.MenuItems[0] as Microsoft.Phone.Shell.ApplicationBarMenuItem;
            var deleteMenuItem = ApplicationBar.MenuItems[1] as Microsoft.Phone.Shell.ApplicationBarMenuItem;
            editMenuItem.Text = LanguageResources.Resources._edit;
            deleteMenuItem.Text = LanguageResources.Resources._delete;

            BackgroundImageBrush.ImageSource = ZodiacImage.GetZodiacImage(DateTime.Now);

        }


        /// <summary>
        /// Runs on every arrival at the page, so the header and table are rebuilt from freshly
        /// loaded data each time.
        /// </summary>
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            Vehicle vehicle = null;

            string queryID = "";
            if (NavigationContext.QueryString.TryGetValue("vehicleID", out queryID))
            {
                // The Guid constructor throws FormatException if the query value is not a
                // well-formed GUID.
                Guid guid = new System.Guid(queryID);
                vehicle = App.LoadVehicle(guid);
            }

            // If no ID was given or nothing was loaded, every control keeps its markup state and
            // _vehicle stays as it was.
            if (vehicle != null)
            {
                _vehicle = vehicle;
                VehicleName.Text = vehicle.Name;
                VehicleYear.Text = vehicle.Year.ToString();
                if (string.IsNullOrEmpty(vehicle.Notes))
                {
                    VehicleNotes.Visibility = Visibility.Collapsed;
                }
                else
                {
                    VehicleNotes.Visibility = Visibility.Visible;
                    VehicleNotes.Text = vehicle.Notes;
                }
                // Starts from the "add more logs" prompt; the converted value replaces it only
                // when the latest efficiency is a finite number.
                FuelEfficiency.Text = "";
                FuelEfficiencyUnits.Text = LanguageResources.Resources.AddMoreLogsLabel;

                // Hidden first so that the highlight appears only if the chart loop below finds
                // the current month in its window.
                currentDateBackground.Visibility = Visibility.Collapsed;

                

                var stats = App.LoadVehicleStats(vehicle.ID);
                if (stats != null)
                {
                    // NaN or infinity can come from missing or zero-distance data; either one
                    // leaves the prompt showing instead of a meaningless number.
                    if (!double.IsNaN(stats.MostRecentFuelEfficiency) && 
                        !double.IsInfinity(stats.MostRecentFuelEfficiency))
                    {
                        double converted = UnitConversions.Efficiency(stats.MostRecentFuelEfficiency, ApplicationSettings.Current.EfficiencyUnit);
                        FuelEfficiency.Text = converted.ToString("f", CultureInfo.CurrentCulture);
                        FuelEfficiencyUnits.Text = ApplicationSettings.ToString(ApplicationSettings.Current.EfficiencyUnit);
                    }
                    
                    InitializeMileageCostChart(stats);
                }
            }
        }

        /// <summary>
        /// Fills six rows covering the six months that end at the newest cost or efficiency entry,
        /// or at the current month when neither list has entries.
        /// </summary>
        private void InitializeMileageCostChart(VehicleStats stats)
        {
            var date = DateTime.Now;

            var values = new List<DateValue<double>>();
            values.AddRange(stats.Cost);
            values.AddRange(stats.FuelEfficiency);

            if (values.Count > 0)
            {
                date = values.Max(dv => dv.Date);
            }

            // Going back a year and forward six months nets minus six months. The loop adds one
            // month before each row, so the rows cover the anchor month and the five before it.
            // For example, an anchor in March starts at September, i=6 gets October, and i=1 gets
            // March.
            date = date.AddYears(-1);

            date = date.AddMonths(6);

            // Carries across iterations, oldest month first, so leading months with no data are
            // hidden until the first month that has some.
            bool shown = false;

            for (int i = 6; i > 0; i--)
            {
                date = date.AddMonths(1);
                var monthlyCost = double.NaN;
                if (stats.CostMonthlyTotal != null)
                {
                    // Matches on year and month only. If several entries share a month, only the
                    // first one found is used.
                    var c = stats.CostMonthlyTotal.Where(dv => dv.Date.Year == date.Year && dv.Date.Month == date.Month).FirstOrDefault();
                    if (c != null)
                    {
                        monthlyCost = c.Value;
                    }
                }

                var monthlyEfficiency = double.NaN;
                if (stats.FuelEfficiencyMonthlyAverage != null)
                {
                    var e = stats.FuelEfficiencyMonthlyAverage.Where(dv => dv.Date.Year == date.Year && dv.Date.Month == date.Month).FirstOrDefault();
                    if (e != null)
                    {
                        // Monthly averages are converted to the user's chosen unit here, the same
                        // way the header value is.
                        monthlyEfficiency = UnitConversions.Efficiency(e.Value, ApplicationSettings.Current.EfficiencyUnit);
                    }
                }

                // i=1 is the newest month and maps to grid row 0, so the highlight moves onto the
                // row that holds the current calendar month.
                if (date.Month == DateTime.Now.Month)
                {
                    if (date.Year == DateTime.Now.Year)
                    {
                        Grid.SetRow(currentDateBackground, i - 1);
                        currentDateBackground.Visibility = Visibility.Visible;
                    }
                }
                switch (i)
                {
                    case 1:
                        shown = configureList(oneMonth, oneCost, oneEfficiency, oneEfficiencyUnits, monthlyCost, monthlyEfficiency, shown, date);
                        break;
                    case 2:
                        shown = configureList(twoMonth, twoCost, twoEfficiency, twoEfficiencyUnits, monthlyCost, monthlyEfficiency, shown, date);
                        break;
                    case 3:
                        shown = configureList(threeMonth, threeCost, threeEfficiency, threeEfficiencyUnits, monthlyCost, monthlyEfficiency, shown, date);
                        break;
                    case 4:
                        shown = configureList(fourMonth, fourCost, fourEfficiency, fourEfficiencyUnits, monthlyCost, monthlyEfficiency, shown, date);
                        break;
                    case 5:
                        shown = configureList(fiveMonth, fiveCost, fiveEfficiency, fiveEfficiencyUnits, monthlyCost, monthlyEfficiency, shown, date);
                        break;
                    case 6:
                        shown = configureList(sixMonth, sixCost, sixEfficiency, sixEfficiencyUnits, monthlyCost, monthlyEfficiency, shown, date);
                        break;
                    case 7:
                        shown = configureList(sevenMonth, sevenCost, sevenEfficiency, sevenEfficiencyUnits, monthlyCost, monthlyEfficiency, shown, date);
                        break;
                    case 8:
                        shown = configureList(eightMonth, eightCost, eightEfficiency, eightEfficiencyUnits, monthlyCost, monthlyEfficiency, shown, date);
                        break;
                    case 9:
                        shown = configureList(nineMonth, nineCost, nineEfficiency, nineEfficiencyUnits, monthlyCost, monthlyEfficiency, shown, date);
                        break;
                    case 10:
                        shown = configureList(tenMonth, tenCost, tenEfficiency, tenEfficiencyUnits, monthlyCost, monthlyEfficiency, shown, date);
                        break;
                    case 11:
                        shown = configureList(elevenMonth, elevenCost, elevenEfficiency, elevenEfficiencyUnits, monthlyCost, monthlyEfficiency, shown, date);
                        break;
                    case 12:
                        shown = configureList(twelveMonth, twelveCost, twelveEfficiency, twelveEfficiencyUnits, monthlyCost, monthlyEfficiency, shown, date);
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the updated shown flag. A row is collapsed while no earlier row has been shown
        /// and it has no data. It shows only the month name once an earlier row has appeared, and
        /// shows every field when either value is present.
        /// </summary>
        private bool configureList(TextBlock month, TextBlock cost, TextBlock efficiency, TextBlock efficiencyUnits,
            double totalCost, double averageMonthEfficiency, bool shown, DateTime date)
        {
            if (double.IsNaN(totalCost) && double.IsNaN(averageMonthEfficiency) && !shown)
            {
                month.Visibility = Visibility.Collapsed;
                cost.Visibility = Visibility.Collapsed;
                efficiency.Visibility = Visibility.Collapsed;
                efficiencyUnits.Visibility = Visibility.Collapsed;
            }
            else
            {
                shown = true;
                // Reached either when this row has data or when an earlier row did. An empty row
                // after data keeps its month name so that gaps stay visible.
                if (double.IsNaN(totalCost) && double.IsNaN(averageMonthEfficiency))
                {
                    month.Visibility = Visibility.Visible;
                    cost.Visibility = Visibility.Collapsed;
                    efficiency.Visibility = Visibility.Collapsed;
                    efficiencyUnits.Visibility = Visibility.Collapsed;
                }
                else
                {
                    month.Visibility = Visibility.Visible;
                    cost.Visibility = Visibility.Visible;
                    efficiency.Visibility = Visibility.Visible;
                    efficiencyUnits.Visibility = Visibility.Visible;
                    // Cleared because only one of cost or efficiency may be present, and the empty
                    // one must not keep text from a previous navigation.
                    cost.Text = string.Empty;
                    efficiency.Text = string.Empty;
                    efficiencyUnits.Text = string.Empty;
                }

                // MonthNames is zero-based, so month 1 maps to index 0.
                month.Text = CultureInfo.CurrentCulture.DateTimeFormat.MonthNames[date.Month-1];
                if (!double.IsNaN(totalCost))
                {
                    // The "c" format uses the current culture's currency symbol and decimal rules.
                    cost.Text = totalCost.ToString("c");
                }

                if (!double.IsNaN(averageMonthEfficiency))
                {
                    efficiency.Text = averageMonthEfficiency.ToString("f");
                    efficiencyUnits.Text = ApplicationSettings.ToString(ApplicationSettings.Current.EfficiencyUnit);
                }
            }
            return shown;
        }

        /// <summary>
        /// Without a loaded vehicle, the log page is opened with no vehicleID, leaving it to that
        /// page to handle the missing ID.
        /// </summary>
        private void appbar_logButton_Click(object sender, EventArgs e)
        {
            if (_vehicle != null)
            {
                NavigationService.Navigate(new Uri(PageRegistry.VehicleLogPage + "?vehicleID=" + _vehicle.ID.ToString(), UriKind.Relative));
            }
            else
            {
                NavigationService.Navigate(new Uri(PageRegistry.VehicleLogPage, UriKind.Relative));
            }
        }

        /// <summary>
        /// Mirrors the log button: passes the vehicle ID to the stats page when one is loaded.
        /// </summary>
        private void appbar_infoButton_Click(object sender, EventArgs e)
        {
            if (_vehicle != null)
            {
                NavigationService.Navigate(new Uri(PageRegistry.VehicleStatsPage + "?vehicleID=" + _vehicle.ID.ToString(), UriKind.Relative));
            }
            else
            {
                NavigationService.Navigate(new Uri(PageRegistry.VehicleStatsPage, UriKind.Relative));
            }
        }

        /// <summary>
        /// Goes to the vehicle selection page and does not pass the current vehicle.
        /// </summary>
        private void appbar_editButton_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri(PageRegistry.SelectVehiclePage, UriKind.Relative));
        }

        private void deleteMenuItem_Click(object sender, EventArgs e)
        {
             // The confirmation dialog is shown only when a vehicle is loaded, and anything other
             // than OK cancels the delete.
             if( _vehicle != null &&
                 MessageBox.Show( LanguageResources.Resources.DeleteVehicleWarning, 
                                  LanguageResources.Resources.DeleteVehicleTitle, 
                                  MessageBoxButton.OKCancel ) == MessageBoxResult.OK )
             {
                 // The vehicle is deleted before going back so that the previous page no longer
                 // finds it when it reloads.
                 App.DeleteVehicle( _vehicle.ID );
                 NavigationService.GoBack();
             }
        }

        /// <summary>
        /// Does nothing when no vehicle is loaded, because the edit page is always opened with an
        /// ID.
        /// </summary>
        private void editMenuItem_Click(object sender, EventArgs e)
        {
            if (_vehicle != null)
            {
                this.NavigationService.Navigate(new Uri(PageRegistry.VehicleEditPage + "?vehicleID=" + _vehicle.ID.ToString(), UriKind.Relative));
            }
        }  


    }
}
