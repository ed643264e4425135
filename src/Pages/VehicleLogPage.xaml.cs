/*
 * Shows one vehicle's log entries split across three pivot lists (fuel, oil and other), each
 * newest first. Selecting an entry opens it for editing, and the New button starts an entry of the
 * type matching the visible pivot item.
 */
using Microsoft.Phone.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using System.Collections.Generic;
using Microsoft.Phone.Shell;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using CarBloke.LanguageResources;
using System.Linq;

namespace CarBloke.Pages
{
    public partial class VehicleLogPage : PhoneApplicationPage
    {
        /// <summary>
        /// Set only in OnNavigatedTo when the query string has a vehicleID; the New button reads
        /// its ID.
        /// </summary>
        Vehicle _vehicle;

        /// <summary>
        /// Constructor
        /// </summary>
        public VehicleLogPage()
        {
            InitializeComponent();

            ApplicationBarIconButton button = base.ApplicationBar.Buttons[0] as ApplicationBarIconButton;
            button.Text = LanguageResources.Resources._new;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            string strVehicleKey = string.Empty;
            if (NavigationContext.QueryString.TryGetValue("vehicleID", out strVehicleKey))
            {
                // The Guid constructor throws if the query value is not a valid Guid.
                Guid vehicleID = new Guid(strVehicleKey);           
                _vehicle = App.LoadVehicle(vehicleID);
                List<LogEntry> logEntries = App.LoadLogEntries(vehicleID);

                // Entries with any other log type appear in none of the three lists.
                var fuel = from log in logEntries where log.LogType == LogEntry.LogTypes.Fuel orderby log.LogTime select log;
                var oil = from log in logEntries where log.LogType == LogEntry.LogTypes.Oil orderby log.LogTime select log;
                var other = from log in logEntries where log.LogType == LogEntry.LogTypes.Other orderby log.LogTime select log;

                // Each query is sorted oldest first by LogTime and then reversed, so the newest
                // entry heads each list.
                FuelLogEntryListBox.ItemsSource = fuel.Reverse();
                OilLogEntryListBox.ItemsSource = oil.Reverse();
                MaintenanceLogEntryListBox.ItemsSource = other.Reverse();
            }
        }

        /// <summary>
        /// Shared by all three list boxes; sender tells which one fired.
        /// </summary>
        private void LogEntryListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBox listBox = sender as ListBox;
            if (listBox != null)
            {
                if (listBox.SelectedIndex == -1)
                    return;

                LogEntry logEntry = listBox.SelectedItem as LogEntry;
                if (logEntry != null)
                {
                    // The link carries logID to pick the existing entry, where the New button
                    // passes logType instead.
                    NavigationService.Navigate(new Uri(PageRegistry.LogEditPage + "?vehicleID=" + logEntry.VehicleID.ToString()
                                                   + "&logID=" + logEntry.ID.ToString(), UriKind.Relative));
                }

                // Reset so the same entry can be chosen again; the re-raised event stops at the -1
                // check.
                listBox.SelectedIndex = -1;
            }
        }

        private void appbar_newLogButton_Click(object sender, EventArgs e)
        {
            // Fuel is the default if none of the three pivot items is selected.
            LogEntry.LogTypes logType = LogEntry.LogTypes.Fuel;
            if (PivotControl.SelectedItem == FuelPivotItem)
                logType = LogEntry.LogTypes.Fuel;
            else if (PivotControl.SelectedItem == OilPivotItem)
                logType = LogEntry.LogTypes.Oil;
            else if (PivotControl.SelectedItem == MaintenancePivotItem)
                logType = LogEntry.LogTypes.Other;

            NavigationService.Navigate(new Uri(PageRegistry.LogEditPage + "?vehicleID=" + _vehicle.ID.ToString()
                                               + "&logType=" + logType.ToString(), UriKind.Relative));
        }
    }
}
