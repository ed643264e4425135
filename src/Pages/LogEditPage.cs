/*
 * Edits one vehicle log entry (fuel, oil or other maintenance) on a Windows Phone page.
 * OnNavigatedTo reads the vehicle ID and either a log ID (edit an entry loaded through App) or a
 * log type (a new entry) from the query string. It converts the stored kilometers, liters and
 * total cost into the user's units for the text boxes, then lays any form values kept in
 * PhoneApplicationService state over them. OnNavigatedFrom writes the form back to that state
 * unless save, cancel, delete or the back key cleared _saveState, in which case the state is
 * removed. Saving validates the fields, converts the entered values back to stored units and hands
 * the entry to App.SaveLogEntry.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using CarBloke.LanguageResources;
using System.Globalization;
using System.Windows.Media;
using Microsoft.Phone.Shell;
using System.ComponentModel;

namespace CarBloke.Pages
{
    public partial class LogEditPage : PhoneApplicationPage
    {
        // state
        private const string _descriptionKey = "LogEditPageDescription";
        /// <summary>
        /// Each of these keys names one control's slot in PhoneApplicationService state; saveState,
        /// restoreState and clearState all work over this same set.
        /// </summary>
        private const string _odometerKey = "LogEditPageOdometer";
        private const string _quantityKey = "LogEditPageFuelQuantity";
        private const string _costKey = "LogEditPageCost";
        private const string _notesKey = "LogEditPageNotes";
        private const string _fullTankKey = "LogEditPageFullTank";
        private const string _misseLogsKey = "LogEditPageMissedLogs";
        private const string _dateKey = "LogEditPageDate";
        /// <summary>
        /// Starts true and is set false by save, cancel, delete or the back key. OnNavigatedFrom
        /// then clears the kept form instead of saving it, so the next visit starts from the stored
        /// entry rather than stale edits. Any other navigation away leaves it true and the form is
        /// kept.
        /// </summary>
        private bool _saveState = true;

        /// <summary>
        /// Number format for the cost box: "f3" when it shows a fuel price per volume unit, "f"
        /// when it shows a total cost.
        /// </summary>
        private string costFormat = "f";
        /// <summary>
        /// Date chosen in the DatePicker, held by dateTextBox_ValueChanged until OnNavigatedTo
        /// applies it and resets it to null.
        /// </summary>
        private DateTime? dateTime = null;

        /// <summary>
        /// Created only when an existing entry is edited, so a new entry gets no delete button.
        /// </summary>
        private ApplicationBarIconButton deleteButton = null;
        private LogEntry _logEntry = null;
        /// <summary>
        /// Set by the first save attempt. After that the TextChanged handlers re-check their field
        /// on every change, so error highlights clear as the user corrects them.
        /// </summary>
        private bool initialValidation = false;

        public LogEditPage()
        {
            InitializeComponent();
            // Assumes the XAML declares save at index 0 and cancel at index 1; their labels are
            // taken from the resource strings here.
            ApplicationBarIconButton saveButton = ApplicationBar.Buttons[0] as ApplicationBarIconButton;
            ApplicationBarIconButton cancelButton = ApplicationBar.Buttons[1] as ApplicationBarIconButton;
            saveButton.Text = LanguageResources.Resources._save;
            cancelButton.Text = LanguageResources.Resources._cancel;
        }

        /// <summary>
        /// Called when we are navigating from this page.
        /// </summary>
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);

            // is save state requested?
            if (_saveState)
            {
                // Keeps the current form in application state so that restoreState can put it back
                // when the page is shown again.
                saveState();
                return;
            }

            // clear out state for the next time we come here
            clearState();
        }

        /// <summary>
        /// Called when we are navigating to this page.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // vehicle ID
            string strVehicleID = "";
            double? odometer = null;
            double? fuel = null;
            double? cost = null;

            if (NavigationContext.QueryString.TryGetValue("vehicleID", out strVehicleID))
            {
                Vehicle vehicle = App.LoadVehicle(new Guid(strVehicleID));
                VehicleName.Text = vehicle.Name;

                #region Log Entry
                string strLogEntryID = null;
                string strLogType = null;

                // log ID
                if (NavigationContext.QueryString.TryGetValue("logID", out strLogEntryID))
                {
                    // Editing: the entry is loaded by vehicle and log ID. Its readings are stored
                    // in kilometers and liters and are converted to the user's chosen units for
                    // display.
                    _logEntry = App.LoadLogEntry(new Guid(strVehicleID), new Guid(strLogEntryID));

                    // odometer
                    odometer = UnitConversions.Convert(_logEntry.OdometerReading, 
                        ApplicationSettings.DistanceUnits.Kilometers, 
                        ApplicationSettings.Current.DistanceUnit);

                    // quantity
                    fuel = UnitConversions.Convert(_logEntry.FuelAdded,
                        ApplicationSettings.VolumeUnits.Liter,
                        ApplicationSettings.Current.VolumeUnit);
                    #region Cost
                    // For fuel entries Cost holds the total paid, but the form shows the price per
                    // volume unit. For example, a Cost of 60 over 40.000 units is shown as 1.500,
                    // with three decimals. A NaN Cost means no cost was recorded; cost stays null
                    // and the box is left empty.
                    if (_logEntry.LogType == LogEntry.LogTypes.Fuel && !Double.IsNaN(this._logEntry.Cost))
                    {
                        // cost per volume
                        cost = this._logEntry.Cost / fuel;
                        costFormat = "f3";
                    }
                    else if (!Double.IsNaN(this._logEntry.Cost))
                    {
                        // total cost
                        cost = this._logEntry.Cost;
                        costFormat = "f";
                    }
                    #endregion
                    // The null check keeps the button from being added twice if OnNavigatedTo runs
                    // again on the same page instance.
                    if (deleteButton == null)
                    {
                        deleteButton = new ApplicationBarIconButton();
                        deleteButton.Text = LanguageResources.Resources._delete;
                        deleteButton.IconUri = new Uri("/Images/AppBar/delete.png", UriKind.Relative);
                        deleteButton.Click += new EventHandler(appbar_deleteButton_Click);
                        this.ApplicationBar.Buttons.Add(deleteButton);
                    }

                }
                else if (NavigationContext.QueryString.TryGetValue("logType", out strLogType))
                {
                    // New entry: the type name is parsed case-insensitively, and the entry gets a
                    // fresh ID, the current time and FullTank preset to true. Nothing is stored
                    // until save.
                    LogEntry.LogTypes logType = (LogEntry.LogTypes)Enum.Parse(typeof(LogEntry.LogTypes), strLogType, true);
                    _logEntry = new LogEntry()
                    {
                        ID = Guid.NewGuid(),
                        LogType = logType,
                        LogTime = DateTime.Now,
                        VehicleID = new Guid(strVehicleID)
                        // suggest full tank
                        , FullTank = true
                    };
                }
                #endregion
            }

            // initialize interface based on log type
            initalizeInterfaceToLogType();

            // show the converted saved state
            // odometer
            if (odometer.HasValue)
            {
                // The odometer uses the culture's default "f" decimals and fuel uses three. Both
                // are formatted with the current culture, which matches the Double.Parse calls
                // made on save.
                odometerTextBox.Text = odometer.Value.ToString("f", CultureInfo.CurrentCulture);
            }
            else odometerTextBox.Text = "";
            // quantity
            if (fuel.HasValue)
            {
                fuelQuantityTextBox.Text = fuel.Value.ToString("f3", CultureInfo.CurrentCulture);
            }
            else fuelQuantityTextBox.Text = "";
            // cost
            if (cost.HasValue && !double.IsNaN(cost.Value))
            {
                costTextBox.Text = cost.Value.ToString(costFormat, CultureInfo.CurrentCulture);
            }
            else costTextBox.Text = "";

            // description
            descriptionTextBox.Text = _logEntry.Description ?? "";
            // fuel tank
            fullCheckBox.IsChecked = _logEntry.FullTank;
            missedLogsCheckBox.IsChecked = _logEntry.MissedLogs;

            notesTextBox.Text = _logEntry.Notes ?? "";

            // Runs after the entry's values are written, so any form state kept from an earlier
            // visit overrides them.
            restoreState();

            // date
            if (dateTime.HasValue)
            {
                // A date picked while the page was away takes precedence over both the restored
                // state and the entry's LogTime. dateTime is reset so it is applied only once.
                this.dateTextBox.Value = dateTime;
                this.dateTime = null;
            }
            else this.dateTextBox.Value = _logEntry.LogTime;
        }

        #region AppBar Events
        private void appbar_deleteButton_Click(object sender, EventArgs e)
        {
            // Only on OK: state saving is turned off so the deleted entry's values are not kept,
            // then the entry is removed and the page goes back.
            if (MessageBox.Show(LanguageResources.Resources.DeleteLogWarning, LanguageResources.Resources.DeleteLogTitle, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                _saveState = false;
                App.DeleteLogEntry(this._logEntry);
                NavigationService.GoBack();
            }
        }
        #endregion

        #region Interface Initialization
        private void initalizeInterfaceToLogType()
        {
            // fields should ALWAYS have the maximum visibility / definition then update visibility here
            this.dateTextBlock.Text = LanguageResources.Resources._date + " (" + CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + ")";
            
            // Each case only collapses fields or sets labels. A type not listed here leaves the
            // page as declared in XAML.
            switch (this._logEntry.LogType)
            {
                case LogEntry.LogTypes.Fuel:
                    this.descriptionTextBlock.Visibility = Visibility.Collapsed;
                    this.descriptionTextBox.Visibility = Visibility.Collapsed;
                    this.PageTitle.Text = LanguageResources.Resources._fuel;
                    // Fuel labels carry the user's units. Cost is labelled as currency per volume
                    // unit because the box holds a unit price, not a total.
                    this.odometerTextBlock.Text = LanguageResources.Resources._odometer + " (" + ApplicationSettings.ToLongString(ApplicationSettings.Current.DistanceUnit, true) + ")";
                    this.fuelQuantityTextBlock.Text = LanguageResources.Resources._fuel + " (" + ApplicationSettings.ToLongString(ApplicationSettings.Current.VolumeUnit, true) + ")";
                    this.costTextBlock.Text = LanguageResources.Resources._cost + " (" + CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol + " / " + ApplicationSettings.ToShortString(ApplicationSettings.Current.VolumeUnit) + ")";
                    break;
                case LogEntry.LogTypes.Oil:
                    // Oil hides the quantity and full-tank inputs and the description.
                    this.fuelQuantityGrid.Visibility = Visibility.Collapsed;
                    this.fuelQuantityTextBlock.Visibility = Visibility.Collapsed;
                    this.fuelQuantityTextBox.Visibility = Visibility.Collapsed;
                    this.fullCheckBox.Visibility = Visibility.Collapsed;
                    this.descriptionTextBlock.Visibility = Visibility.Collapsed;
                    this.descriptionTextBox.Visibility = Visibility.Collapsed;
                    this.PageTitle.Text = LanguageResources.Resources._oil;
                    break;
                case LogEntry.LogTypes.Other:
                    // Other keeps the description visible, and validateDescription makes it
                    // required for this type.
                    this.fuelQuantityGrid.Visibility = Visibility.Collapsed;
                    this.fuelQuantityTextBlock.Visibility = Visibility.Collapsed;
                    this.fuelQuantityTextBox.Visibility = Visibility.Collapsed;
                    this.fullCheckBox.Visibility = Visibility.Collapsed;
                    this.PageTitle.Text = LanguageResources.Resources._maintenance;
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Updates the database with the new data.
        /// </summary>
        private void appbar_saveButton_Click(object sender, EventArgs e)
        {
            // basic input validation
            bool success = performValidation();
            // is validation complete?
            if (!success)
            {
                return;
            }
            // collapse state into log entry
            _saveState = false;

            // description
            this._logEntry.Description = this.descriptionTextBox.Text;

            // odometer
            double odometer = Double.Parse(this.odometerTextBox.Text, CultureInfo.CurrentCulture);
            // The entered odometer is in the user's distance unit and is stored in kilometers.
            // performValidation has already checked that the text parses.
            this._logEntry.OdometerReading = UnitConversions.Convert(odometer, 
                ApplicationSettings.Current.DistanceUnit, ApplicationSettings.DistanceUnits.Kilometers);

            // Fuel fields are written only for fuel entries; other types keep whatever FuelAdded,
            // FullTank and MissedLogs values the entry already had.
            if (this._logEntry.LogType == LogEntry.LogTypes.Fuel)
            {
                // fuel
                double fuel = Double.Parse(this.fuelQuantityTextBox.Text, CultureInfo.CurrentCulture);
                this._logEntry.FuelAdded = UnitConversions.Convert(fuel,
                    ApplicationSettings.Current.VolumeUnit, ApplicationSettings.VolumeUnits.Liter);

                // mark "full" tank flag
                this._logEntry.FullTank = this.fullCheckBox.IsChecked.Value;
                this._logEntry.MissedLogs = this.missedLogsCheckBox.IsChecked.Value;
            }
            // cost
            this._logEntry.Cost = Double.NaN;
            // Cost is reset to NaN first, so clearing the box removes a stored cost. For fuel the
            // entered unit price is multiplied back by the quantity: 1.500 × 40.000 gives a stored
            // total of 60.0.
            if (String.IsNullOrEmpty(this.costTextBox.Text) == false)
            {
                if (this._logEntry.LogType == LogEntry.LogTypes.Fuel)
                {
                    double fuel = Double.Parse(this.fuelQuantityTextBox.Text, CultureInfo.CurrentCulture);
                    this._logEntry.Cost = Double.Parse(this.costTextBox.Text, CultureInfo.CurrentCulture) * fuel;
                }
                else
                {
                    this._logEntry.Cost = Double.Parse(this.costTextBox.Text, CultureInfo.CurrentCulture);
                }
            }
            // log time
            if (this.dateTextBox.Value != null)
            {
                // If the date picker is cleared, the entry falls back to the current time.
                this._logEntry.LogTime = this.dateTextBox.Value.Value;
            }
            else
            {
                this._logEntry.LogTime = DateTime.Now;
            }
            // notes
            this._logEntry.Notes = this.notesTextBox.Text;

            // The entry is saved before going back. _saveState is already false, so leaving the
            // page clears the kept form state.
            App.SaveLogEntry(this._logEntry);
            this.NavigationService.GoBack();
        }

        /// <summary>
        /// Cancels the save process and returns the pavigation service to the main page.
        /// Any changes will not be committed to the database.
        /// </summary>
        private void appbar_cancelButton_Click(object sender, EventArgs e)
        {
            // Discards edits: with _saveState false, OnNavigatedFrom removes the kept form values
            // instead of saving them.
            this._saveState = false;
            this.NavigationService.GoBack();
        }

        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            // The hardware back key discards edits the same way cancel does.
            _saveState = false;
            base.OnBackKeyPress(e);
        }

        private void dateTextBox_ValueChanged(object sender, DateTimeValueChangedEventArgs e)
        {
            // Removes the kept date so restoreState cannot put an older value back over the new
            // one. The picked date waits in dateTime for OnNavigatedTo.
            clearState(_dateKey);
            dateTime = e.NewDateTime;
        }

        #region Validation
        /// <summary>
        /// Validates the input.
        /// </summary>
        private bool performValidation()
        {
            // From here on, each text change re-runs the check for its field.
            initialValidation = true;
            bool success = true;

            // &= rather than && runs every check, so all invalid fields are highlighted at once,
            // not just the first.
            success &= validateOdometer();
            success &= validateFuelQuantity();
            success &= validateDescription();
            success &= validateCost();

            return success;
        }

        private bool validateOdometer()
        {
            bool success = true;
            clearWarning(odometerBorder);

            // The odometer is required for every log type and must parse as a number of zero or
            // more.
            if (String.IsNullOrEmpty(this.odometerTextBox.Text))
            {
                setError(odometerBorder);
                success = false;
            }
            else
            {
                double value;
                if (!double.TryParse(odometerTextBox.Text, out value))
                {
                    setError(odometerBorder);
                    success = false;
                }
                else if (value < 0)
                {
                    setError(odometerBorder);
                    success = false;
                }
            }
            return success;
        }

        private bool validateFuelQuantity()
        {
            bool success = true;
            clearWarning(fuelQuantityBorder);

            // Quantity is checked only for fuel entries, where it must be greater than zero; other
            // types always pass.
            if (this._logEntry.LogType == LogEntry.LogTypes.Fuel)
            {
                if (String.IsNullOrEmpty(this.fuelQuantityTextBox.Text))
                {
                    setError(fuelQuantityBorder);
                    success = false;
                }
                else
                {
                    double value;
                    if (!double.TryParse(fuelQuantityTextBox.Text, out value))
                    {
                        setError(fuelQuantityBorder);
                        success = false;
                    }
                    else if (value <= 0)
                    {
                        setError(fuelQuantityBorder);
                        success = false;
                    }
                }
            }
            return success;
        }

        private bool validateDescription()
        {
            bool success = true;
            clearWarning(descriptionBorder);

            // A description is required only for Other entries.
            if (this._logEntry.LogType == LogEntry.LogTypes.Other && 
                String.IsNullOrEmpty(this.descriptionTextBox.Text))
            {
                setError(descriptionBorder);
                success = false;
            }
            return success;
        }

        private bool validateCost()
        {
            bool success = true;
            clearWarning(costBorder);

            // Cost is optional: an empty box passes; otherwise the text must parse and be zero or
            // more.
            if (!String.IsNullOrEmpty(costTextBox.Text))
            {
                double value;
                if (!double.TryParse(costTextBox.Text, out value))
                {
                    setError(costBorder);
                    success = false;
                }
                else if (value < 0)
                {
                    setError(costBorder);
                    success = false;
                }
            }
            return success;
        }

        private void setError(Border border)
        {
            // Red with alpha 0xAA (170 of 255, about two-thirds opaque), so the entered text stays
            // readable under the highlight.
            Color color = System.Windows.Media.Colors.Red;
            color.A = 0xAA;
            border.Background = new SolidColorBrush(color);
        }

        private void clearWarning(Border border)
        {
            // Removing the brush returns the border to its default look. Each validator calls this
            // first, so a corrected field loses its highlight.
            border.Background = null;
        }
        #endregion

        #region Text Changed Events
        private void descriptionTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Before the first save attempt, typing shows no errors.
            if (this.initialValidation) this.validateDescription();
        }

        private void odometerTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.initialValidation) this.validateOdometer();
        }

        private void fuelQuantityTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.initialValidation) this.validateFuelQuantity();
        }

        private void costTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.initialValidation) this.validateCost();
        }
        #endregion

        #region Keyboard Focus Handling
        private void fuelQuantityTextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Tapping a label moves focus to its input; setting Handled stops the tap from going
            // further up the element tree.
            fuelQuantityTextBox.Focus();
            e.Handled = true;
        }

        private void descriptionTextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            descriptionTextBox.Focus();
            e.Handled = true;
        }

        private void odometerTextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            odometerTextBox.Focus();
            e.Handled = true;
        }

        private void costTextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            costTextBox.Focus();
            e.Handled = true;
        }

        private void notesTextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            notesTextBox.Focus();
            e.Handled = true;
        }

        private void dateTextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dateTextBox.Focus();
            e.Handled = true;
        }
        #endregion

        #region State Management
        private void saveState()
        {
            // Every control is stored whatever the log type, so hidden fields are kept as well.
            saveState(_descriptionKey, this.descriptionTextBox);
            saveState(_odometerKey, this.odometerTextBox);
            saveState(_quantityKey, this.fuelQuantityTextBox);
            saveState(_costKey, this.costTextBox);
            saveState(_notesKey, this.notesTextBox);
            saveState(_fullTankKey, this.fullCheckBox);
            saveState(_misseLogsKey, this.missedLogsCheckBox);
            saveState(_dateKey, this.dateTextBox);
        }
        private void saveState(string key, TextBox textbox)
        {
            // State.Add throws when the key already exists, so the old value is removed first.
            clearState(key);
            PhoneApplicationService.Current.State.Add(key, textbox.Text);
        }
        private void saveState(string key, CheckBox checkBox)
        {
            clearState(key);
            PhoneApplicationService.Current.State.Add(key, checkBox.IsChecked);
        }
        private void saveState(string key, DatePicker datePicker)
        {
            clearState(key);
            PhoneApplicationService.Current.State.Add(key, datePicker.Value);
        }

        private void restoreState()
        {
            restoreState(_descriptionKey, this.descriptionTextBox);
            restoreState(_odometerKey, this.odometerTextBox);
            restoreState(_quantityKey, this.fuelQuantityTextBox);
            restoreState(_costKey, this.costTextBox);
            restoreState(_notesKey, this.notesTextBox);
            restoreState(_fullTankKey, this.fullCheckBox);
            restoreState(_misseLogsKey, this.missedLogsCheckBox);
            restoreState(_dateKey, this.dateTextBox);
        }
        private void restoreState(string key, TextBox textbox)
        {
            if (PhoneApplicationService.Current.State.ContainsKey(key))
            {
                string text = PhoneApplicationService.Current.State[key] as string;
                // An empty saved string is restored too, so a field the user cleared stays clear.
                if (text != null) textbox.Text = text;
            }
        }
        private void restoreState(string key, CheckBox checkBox)
        {
            if (PhoneApplicationService.Current.State.ContainsKey(key))
            {
                // A stored null, or a value that is not a bool, sets IsChecked to null.
                bool? value = PhoneApplicationService.Current.State[key] as bool?;
                checkBox.IsChecked = value;
            }
        }
        private void restoreState(string key, DatePicker datePicker)
        {
            if (PhoneApplicationService.Current.State.ContainsKey(key))
            {
                // A stored null leaves the picker without a date; saving then uses the current
                // time.
                DateTime? value = PhoneApplicationService.Current.State[key] as DateTime?;
                datePicker.Value = value;
            }
        }

        private void clearState()
        {
            // Called when the user leaves through save, cancel, delete or back, so the next open
            // starts from the stored entry.
            clearState(_descriptionKey);
            clearState(_odometerKey);
            clearState(_quantityKey);
            clearState(_costKey);
            clearState(_notesKey);
            clearState(_fullTankKey); 
            clearState(_misseLogsKey);
            clearState(_dateKey);
        }
        private void clearState(string key)
        {
            if (PhoneApplicationService.Current.State.ContainsKey(key))
            {
                PhoneApplicationService.Current.State.Remove(key);
            }
        }
        #endregion


        private void squirt()
        {
            Random r = new Random();
            // a date to begin
            DateTime logDate = new DateTime(2010, 2, 12);
            // start with around 50k odometer
            double odometer = 51412.0;
            for (int i = 0; i < 25; i++)
            {
                // every 1 to 2 weeks take the car in to get fueled up
                logDate = logDate.AddDays(r.Next(7, 14));
                // create a new log entry
                LogEntry entry = new LogEntry();
                entry.VehicleID = this._logEntry.VehicleID;
                entry.LogType = LogEntry.LogTypes.Fuel;
                entry.LogTime = logDate;
                entry.ID = Guid.NewGuid();

                // fuel efficiency between 10 and 13
                double mpg = r.NextDouble() * 3 + 10;
                double fuel = r.NextDouble() * (80) + (317);
                // every 2 weeks we travel around 300 miles
                odometer += fuel;
                // fuel
                entry.FuelAdded = fuel / mpg;
                // odometer
                entry.OdometerReading = odometer;
                // cost
                entry.Cost = (r.NextDouble() + 1.8) * entry.FuelAdded * 0.264172052;
                // just blatantly assume
                if (r.NextDouble() > 0.9)
                {
                    entry.FullTank = false;
                }
                else
                {
                    entry.FullTank = true;
                }
                if (r.NextDouble() > 0.97)
                {
                    entry.MissedLogs = true;
                }
                else
                {
                    entry.MissedLogs = false;
                }

                App.SaveLogEntry(entry);
                
            }
        }
    }
}
