/*
 * Lets the user pick distance, volume and fuel efficiency units, and writes each choice straight
 * into ApplicationSettings.Current. The constructor stores the matching enum value in each radio
 * button's Tag. Navigation then checks the buttons that match the current settings, and the
 * Checked handlers cast the sender's Tag back to its enum. The initialSetup flag stops the
 * handlers from writing settings while the page itself is checking buttons.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;

namespace CarBloke.Pages
{
    public partial class SettingsPage : PhoneApplicationPage
    {
        public SettingsPage()
        {
            InitializeComponent();

            // Each handler unboxes Tag directly to its enum type, so the tags must be set before
            // any handler runs with initialSetup false. A null Tag would make that cast throw.
            mpgUSRadioButton.Tag = ApplicationSettings.EfficiencyUnits.MilesPerGallon;
            mpgUKRadioButton.Tag = ApplicationSettings.EfficiencyUnits.MilesPerImperialGallon;
            kmlRadioButton.Tag = ApplicationSettings.EfficiencyUnits.KilometersPerLiter;
            l100kmRadioButton.Tag = ApplicationSettings.EfficiencyUnits.LiterPer100Kilometers;

            milesRadioButton.Tag = ApplicationSettings.DistanceUnits.Miles;
            kilometersRadioButton.Tag = ApplicationSettings.DistanceUnits.Kilometers;

            gallonsUSRadioButton.Tag = ApplicationSettings.VolumeUnits.Gallon;
            gallonsUKRadioButton.Tag = ApplicationSettings.VolumeUnits.ImperialGallon;
            litersRadioButton.Tag = ApplicationSettings.VolumeUnits.Liter;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            initalizeUserInterface();
        }

        private void initalizeUserInterface()
        {
            // A unit value that no case lists leaves every button in that group as it was.
            switch (ApplicationSettings.Current.DistanceUnit)
            {
                case ApplicationSettings.DistanceUnits.Kilometers:
                    kilometersRadioButton.IsChecked = true;
                    break;
                case ApplicationSettings.DistanceUnits.Miles:
                    milesRadioButton.IsChecked = true;
                    break;
            }

            switch (ApplicationSettings.Current.VolumeUnit)
            {
                case ApplicationSettings.VolumeUnits.Gallon:
                    gallonsUSRadioButton.IsChecked = true;
                    break;
                case ApplicationSettings.VolumeUnits.ImperialGallon:
                    gallonsUKRadioButton.IsChecked = true;
                    break;
                case ApplicationSettings.VolumeUnits.Liter:
                    litersRadioButton.IsChecked = true;
                    break;
            }

            switch (ApplicationSettings.Current.EfficiencyUnit)
            {
                case ApplicationSettings.EfficiencyUnits.MilesPerGallon:
                    mpgUSRadioButton.IsChecked = true;
                    break;
                case ApplicationSettings.EfficiencyUnits.MilesPerImperialGallon:
                    mpgUKRadioButton.IsChecked = true;
                    break;
                case ApplicationSettings.EfficiencyUnits.KilometersPerLiter:
                    kmlRadioButton.IsChecked = true;
                    break;
                case ApplicationSettings.EfficiencyUnits.LiterPer100Kilometers:
                    l100kmRadioButton.IsChecked = true;
                    break;
            }

            // This is cleared only after all three groups are set, so any Checked events raised by
            // the assignments above are ignored. On a later navigation the flag is already false,
            // and the handlers write back the same units just read.
            initialSetup = false;
        }

        private bool initialSetup = true;

        private void efficiencyRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            if (!initialSetup)
            {
                // The sender must be one of the tagged efficiency buttons, or the cast fails.
                var unit = (ApplicationSettings.EfficiencyUnits)((sender as RadioButton).Tag);
                ApplicationSettings.Current.EfficiencyUnit = unit;
            }
        }

        private void fuelRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            if (!initialSetup)
            {
                var unit = (ApplicationSettings.VolumeUnits)((sender as RadioButton).Tag);
                ApplicationSettings.Current.VolumeUnit = unit;
            }
        }

        private void odometerRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            if (!initialSetup)
            {
                var unit = (ApplicationSettings.DistanceUnits)((sender as RadioButton).Tag);
                ApplicationSettings.Current.DistanceUnit = unit;
            }
        }
    }
}
