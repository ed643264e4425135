/*
 * Start page listing the saved vehicles, where tapping a vehicle opens its page and an item button
 * opens a new fuel entry for that vehicle. In trial mode it shows a purchase button and the
 * remaining days. Once the trial has run out it sets a flag that blocks both of those navigations,
 * while the new-vehicle and options commands stay available.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using CarBloke.LanguageResources;
using Microsoft.Phone.Marketplace;

namespace CarBloke.Pages
{
    public partial class SelectVehiclePage : PhoneApplicationPage
    {
        private Boolean isExpired = false;

        public SelectVehiclePage()
        {
            InitializeComponent();

            // The list is filled here and again in OnNavigatedTo; PopulateVehicles clears it
            // first, so the two calls do not duplicate entries.
            PopulateVehicles();

            // Application bar text is set from the localized resources; the code takes the first
            // button as New and the first menu item as Options.
            ApplicationBarIconButton newButton = base.ApplicationBar.Buttons[0] as ApplicationBarIconButton;
            ApplicationBarMenuItem settingsMenuItem = base.ApplicationBar.MenuItems[0] as ApplicationBarMenuItem;

            newButton.Text = LanguageResources.Resources._new;
            settingsMenuItem.Text = LanguageResources.Resources._options;

            LicenseInformation license = new LicenseInformation();
            if (license.IsTrial())
            {               
                PurchaseFullButton.Visibility = Visibility.Visible;
                TrailExpirationLabel.Visibility = Visibility.Visible;

                int days = App.GetRemainingTrialDays();
                // A negative count means the trial is over: the day label is emptied, the expired
                // overlay is shown and isExpired is set.
                if (days < 0)
                {
                    TrailExpirationLabel.Text = "";
                    ExpiredCanvas.Visibility = Visibility.Visible;
                    isExpired = true;
                }
                else
                    TrailExpirationLabel.Text = days.ToString(System.Globalization.CultureInfo.CurrentCulture) + " " + LanguageResources.Resources._daysleft;
            }
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // Reloads on every arrival so vehicles added or edited on other pages appear when the
            // user comes back.
            PopulateVehicles();        
        }

        private void PopulateVehicles()
        {
            LogEntryListBox.Items.Clear();
            foreach (Vehicle vehicle in App.LoadVehicles())
            {
                LogEntryListBox.Items.Add(vehicle);
            }
        }

        /// <summary>
        /// Handles new button click
        /// </summary>
        private void appbar_newButton_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri(PageRegistry.VehicleEditPage, UriKind.Relative));
        }

        private void LogEntryListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LogEntryListBox.SelectedIndex == -1)
                return;

            Vehicle vehicle = LogEntryListBox.SelectedItem as Vehicle;
            if (vehicle != null && isExpired == false)
            {
                NavigationService.Navigate(new Uri(PageRegistry.VehiclePage + "?vehicleID=" + vehicle.ID, UriKind.Relative));
            }

            // Clearing the selection lets the same vehicle be tapped again; this raises
            // SelectionChanged once more, which the -1 check above ignores.
            LogEntryListBox.SelectedIndex = -1;
        }

        private void settingsMenuItem_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri(PageRegistry.SettingsPage, UriKind.Relative));
        }

        private void ItemButton_Click(object sender, RoutedEventArgs e)
        {
            if (isExpired == false)
            {
                Button button = sender as Button;
                // The button's Tag must hold the vehicle's Guid; the cast fails on anything else.
                Guid vehicleID = (Guid)button.Tag;

                NavigationService.Navigate(new Uri(PageRegistry.LogEditPage +
                                                   "?vehicleID=" + vehicleID.ToString() +
                                                   "&logType=" + LogEntry.LogTypes.Fuel.ToString(), UriKind.Relative));
            }
        }

        private void PurchaseFullButton_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Phone.Tasks.MarketplaceDetailTask task = new Microsoft.Phone.Tasks.MarketplaceDetailTask();
            task.Show();
        }
    }
}
