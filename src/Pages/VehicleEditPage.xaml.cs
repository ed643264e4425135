/*
 * Edits an existing vehicle or creates a new one from three text boxes: name, year and notes. On
 * arrival the page loads the vehicle named by the vehicleID query value, fills the boxes, and then
 * lays any text kept in the phone's transient page state over them. Saving validates name and
 * year, builds a fresh Vehicle and passes it to App.SaveVehicle. On leaving, the _saveState flag
 * decides whether the box text is written to state or removed; save, cancel and the back key all
 * set it false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Collections.Generic;
using Microsoft.Phone.Shell;

namespace CarBloke.Pages
{
    public partial class VehicleEditPage : PhoneApplicationPage
    {
        /// <summary>
        /// Keys into PhoneApplicationService state, which is one dictionary for the whole app, so
        /// they carry the page name as a prefix.
        /// </summary>
        const string _nameKey = "VehicleEditPageName";
        const string _yearKey = "VehicleEditPageYear";
        const string _notesKey = "VehicleEditPageNotes";

        /// <summary>
        /// Stays true unless save, cancel or the back key cleared it; while true, leaving the page
        /// stores the box text so it can be restored on return.
        /// </summary>
        bool _saveState = true;

        Vehicle _vehicle;

        /// <summary>
        /// Set by the first save attempt; from then on each text change revalidates its own field,
        /// so error borders update as the user types.
        /// </summary>
        bool initialValidation;
        


        // Constructor
        public VehicleEditPage()
        {
            InitializeComponent();

            // Relies on the application bar declaring save first and cancel second; only their
            // captions are localized here.
            ApplicationBarIconButton saveButton = ApplicationBar.Buttons[0] as ApplicationBarIconButton;
            ApplicationBarIconButton cancelButton = ApplicationBar.Buttons[1] as ApplicationBarIconButton;

            saveButton.Text = LanguageResources.Resources._save;
            cancelButton.Text = LanguageResources.Resources._cancel;
        }




        // user navigates away from the page
        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);

            if (_saveState)
            {
                saveState();
            }
            else
            {
                clearState();
            }
        }




        // user is navigating to the page
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            string vehicleIDString = string.Empty;
            // Without a vehicleID, _vehicle stays null, the boxes start empty and saving creates a
            // new vehicle.
            if (NavigationContext.QueryString.TryGetValue("vehicleID", out vehicleIDString))
            {
                // A malformed ID string makes the Guid constructor throw a FormatException.
                Guid vehicleID = new Guid(vehicleIDString);
                _vehicle = App.LoadVehicle(vehicleID);
            }

            initalizeUserInterface();
            // Runs after the boxes are filled from the vehicle, so stored text takes precedence
            // over the loaded values.
            restoreState();
        }





        private void initalizeUserInterface()
        {
            if (_vehicle != null)
            {
                nameTextBox.Text = _vehicle.Name;
                yearTextBox.Text = _vehicle.Year.ToString();
                notesTextBox.Text = _vehicle.Notes;
            }
        }





        private void appbar_saveButton_Click(object sender, EventArgs e)
        {
            if (performValidation())
            {
                // Cleared before GoBack so that OnNavigatedFrom removes the stored text instead of
                // keeping it.
                _saveState = false;
                SaveVehicle();
                NavigationService.GoBack();
            }

        }

        private void appbar_cancelButton_Click(object sender, EventArgs e)
        {
            _saveState = false;
            NavigationService.GoBack();
        }


        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            _saveState = false;

            base.OnBackKeyPress(e);
        }



        private void SaveVehicle()
        {
            // Keeps the loaded vehicle's ID; a new vehicle gets a fresh Guid.
            Guid vehicleID = (_vehicle != null) ? _vehicle.ID : Guid.NewGuid();

            // int.Parse cannot fail here because performValidation has already accepted the year
            // text.
            Vehicle vehicle = new Vehicle()
            {
                ID = vehicleID,
                Name = nameTextBox.Text,
                Year = int.Parse(yearTextBox.Text),
                Notes = notesTextBox.Text
            };


            App.SaveVehicle(vehicle);
            
        }








        // checks if the user input is of a correct format and range
        private bool performValidation()
        {
            initialValidation = true;

            bool ok = true;

            // The &= operator does not short-circuit, so both validators run and both invalid
            // fields are marked, even when the name has already failed.
            ok &= validateName();
            ok &= validateYear();
            
            return ok;
        }

        private bool validateName()
        {
            bool ok = true;

            clearWarning(nameBorder);
            if (string.IsNullOrEmpty(nameTextBox.Text))
            {
                ok = false;
                setError(nameBorder);
            }

            return ok;
        }


        private bool validateYear()
        {
            bool ok = true;

            clearWarning(yearBorder);
            int year;
            // Rejects empty, non-numeric and negative input: "-1" fails, while "0" and "2010"
            // pass.
            if (string.IsNullOrEmpty(yearTextBox.Text) || !int.TryParse(yearTextBox.Text, out year) || year < 0)
            {
                ok = false;
                setError(yearBorder);
            }

            return ok;
        }





        private void nameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (initialValidation)
            {
                validateName();
            }
        }

        private void yearTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (initialValidation)
            {
                validateYear();
            }
        }



        private void setError(Border border)
        {
            Color color = Colors.Red;
            // An alpha of 170 out of 255 gives a partly transparent red behind the field.
            color.A = 170;
            border.Background = new SolidColorBrush(color);
        }

        private void clearWarning(Border border)
        {
            border.Background = null;
        }

        private void nameTextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            nameTextBox.Focus();
            // Marking the event handled stops it from bubbling to parent elements after the focus
            // moves.
            e.Handled = true;
        }

        private void yearTextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            yearTextBox.Focus();
            e.Handled = true;
        }

        private void notesTextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            notesTextBox.Focus();
            e.Handled = true;
        }


        #region Save State
        private void saveState()
        {
            // Dictionary Add throws when the key is already present, so each old entry is removed
            // first.
            clearState(_nameKey);
            PhoneApplicationService.Current.State.Add(_nameKey, nameTextBox.Text);

            clearState(_yearKey);
            PhoneApplicationService.Current.State.Add(_yearKey, yearTextBox.Text);

            clearState(_notesKey);
            PhoneApplicationService.Current.State.Add(_notesKey, notesTextBox.Text);
        }


        private void restoreState()
        {
            if (PhoneApplicationService.Current.State.ContainsKey(_nameKey))
            {
                string value = PhoneApplicationService.Current.State[_nameKey] as string;
                // Empty stored values are skipped, so a blank saved box never overwrites text
                // loaded from the vehicle.
                if (!string.IsNullOrEmpty(value))
                {
                    nameTextBox.Text = value;
                }
            }

            if (PhoneApplicationService.Current.State.ContainsKey(_yearKey))
            {
                string value = PhoneApplicationService.Current.State[_yearKey] as string;
                if (!string.IsNullOrEmpty(value))
                {
                    yearTextBox.Text = value;
                }
            }

            if (PhoneApplicationService.Current.State.ContainsKey(_notesKey))
            {
                string value = PhoneApplicationService.Current.State[_notesKey] as string;
                if (!string.IsNullOrEmpty(value))
                {
                    notesTextBox.Text = value;
                }
            }
        }

        private void clearState()
        {
            clearState(_nameKey);
            clearState(_yearKey);
            clearState(_notesKey);
        }

        private void clearState(string key)
        {
            if (PhoneApplicationService.Current.State.ContainsKey(key))
            {
                PhoneApplicationService.Current.State.Remove(key);
            }
        }
        #endregion
    }
}
