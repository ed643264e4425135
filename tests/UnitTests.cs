/*
 * Checks the factors of UnitConversions and how it handles zero and NaN, then the unit names read
 * from the language resources. It also checks the units of ApplicationSettings: the first read
 * stores the current culture's defaults, later reads keep them, and a set value is read back. Each
 * test begins on an empty store, so the first read really is the first.
 */
using System.Globalization;
using System.IO.IsolatedStorage;
using Xunit;

namespace CarBloke.Tests
{
    /// <summary>
    /// UnitConversions and the unit settings with their names.
    /// </summary>
    public class UnitTests : StoreTest
    {
        [Fact]
        public void EfficiencyConvertsFromKilometersPerLiter()
        {
            // Efficiency is given in km/L: 10 km/L is about 23.52 mpg (US) and 28.25 mpg (UK). The
            // last argument is the number of decimal places compared.
            Assert.Equal(23.5214583, UnitConversions.Efficiency(10, ApplicationSettings.EfficiencyUnits.MilesPerGallon), 6);
            Assert.Equal(28.2481053, UnitConversions.Efficiency(10, ApplicationSettings.EfficiencyUnits.MilesPerImperialGallon), 6);
            Assert.Equal(10, UnitConversions.Efficiency(10, ApplicationSettings.EfficiencyUnits.KilometersPerLiter));
            // L/100km is 100 over km/L, so 12.5 gives 8. Zero km/L gives 0 rather than infinity,
            // and NaN passes through.
            Assert.Equal(8, UnitConversions.Efficiency(12.5, ApplicationSettings.EfficiencyUnits.LiterPer100Kilometers));
            Assert.Equal(0, UnitConversions.Efficiency(0, ApplicationSettings.EfficiencyUnits.LiterPer100Kilometers));
            Assert.True(double.IsNaN(UnitConversions.Efficiency(double.NaN, ApplicationSettings.EfficiencyUnits.MilesPerGallon)));
        }

        [Fact]
        public void VolumesAndDistancesConvertBetweenEachPair()
        {
            var liter = ApplicationSettings.VolumeUnits.Liter;
            var gallon = ApplicationSettings.VolumeUnits.Gallon;
            var imperial = ApplicationSettings.VolumeUnits.ImperialGallon;
            // The factors follow 1 US gallon = 3.78541178 L and 1 imperial gallon = 4.54609188 L,
            // and each pair is checked in both directions.
            Assert.Equal(2.64172052, UnitConversions.Convert(10, liter, gallon), 8);
            Assert.Equal(2.19969157, UnitConversions.Convert(10, liter, imperial), 8);
            Assert.Equal(3.78541178, UnitConversions.Convert(1, gallon, liter), 8);
            Assert.Equal(0.83267384, UnitConversions.Convert(1, gallon, imperial), 8);
            Assert.Equal(4.54609188, UnitConversions.Convert(1, imperial, liter), 8);
            Assert.Equal(1.20095042, UnitConversions.Convert(1, imperial, gallon), 8);
            // The same unit on both sides returns the value unchanged.
            Assert.Equal(7, UnitConversions.Convert(7, gallon, gallon));

            var km = ApplicationSettings.DistanceUnits.Kilometers;
            var mi = ApplicationSettings.DistanceUnits.Miles;
            // 1 mile is 1.609344 km, so 5 mi is 8.04672 km.
            Assert.Equal(8.04672, UnitConversions.Convert(5, mi, km), 8);
            Assert.Equal(62.1371192, UnitConversions.Convert(100, km, mi), 6);
            Assert.Equal(7, UnitConversions.Convert(7, km, km));
        }

        [Fact]
        public void UnitNamesComeFromTheLanguageResources()
        {
            // The flag picks the plural long name when true and the singular when false.
            Assert.Equal("gallons (US)", ApplicationSettings.ToLongString(ApplicationSettings.VolumeUnits.Gallon, true));
            Assert.Equal("gallon (UK)", ApplicationSettings.ToLongString(ApplicationSettings.VolumeUnits.ImperialGallon, false));
            Assert.Equal("L", ApplicationSettings.ToShortString(ApplicationSettings.VolumeUnits.Liter));
            Assert.Equal("kilometer", ApplicationSettings.ToLongString(ApplicationSettings.DistanceUnits.Kilometers, false));
            Assert.Equal("mi", ApplicationSettings.ToShortString(ApplicationSettings.DistanceUnits.Miles));
            Assert.Equal("mpg (UK)", ApplicationSettings.ToString(ApplicationSettings.EfficiencyUnits.MilesPerImperialGallon));
            Assert.Equal("L/100km", ApplicationSettings.ToString(ApplicationSettings.EfficiencyUnits.LiterPer100Kilometers));
            // A value outside the enum gets an empty name rather than an exception.
            Assert.Equal("", ApplicationSettings.ToShortString((ApplicationSettings.VolumeUnits)7));
        }

        [Theory]
        [InlineData("en-US", ApplicationSettings.EfficiencyUnits.MilesPerGallon, ApplicationSettings.VolumeUnits.Gallon, ApplicationSettings.DistanceUnits.Miles)]
        [InlineData("en-GB", ApplicationSettings.EfficiencyUnits.MilesPerImperialGallon, ApplicationSettings.VolumeUnits.ImperialGallon, ApplicationSettings.DistanceUnits.Miles)]
        [InlineData("en-AU", ApplicationSettings.EfficiencyUnits.LiterPer100Kilometers, ApplicationSettings.VolumeUnits.Liter, ApplicationSettings.DistanceUnits.Kilometers)]
        public void FirstReadStoresTheCulturesDefault(string culture, ApplicationSettings.EfficiencyUnits efficiency,
            ApplicationSettings.VolumeUnits volume, ApplicationSettings.DistanceUnits distance)
        {
            // The culture is set before the first read, so it decides the defaults; the empty
            // store has no unit key yet.
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            Assert.False(IsolatedStorageSettings.ApplicationSettings.Contains("EfficiencyUnit"));

            // This first read stores the culture's default, as the raw store shows below.
            Assert.Equal(efficiency, ApplicationSettings.Current.EfficiencyUnit);
            Assert.Equal(volume, ApplicationSettings.Current.VolumeUnit);
            Assert.Equal(distance, ApplicationSettings.Current.DistanceUnit);

            // Stored: another region no longer changes them.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            // The raw value equals the enum only because the store brings it back as
            // EfficiencyUnits, not as a number.
            Assert.Equal(efficiency, IsolatedStorageSettings.ApplicationSettings["EfficiencyUnit"]);
            Assert.Equal(efficiency, ApplicationSettings.Current.EfficiencyUnit);
            Assert.Equal(volume, ApplicationSettings.Current.VolumeUnit);
            Assert.Equal(distance, ApplicationSettings.Current.DistanceUnit);
        }

        [Fact]
        public void AUnitSetIsReadBack()
        {
            // Setting a unit that already has a value replaces it, and the later value is the one
            // read back.
            ApplicationSettings.Current.VolumeUnit = ApplicationSettings.VolumeUnits.Liter;
            ApplicationSettings.Current.VolumeUnit = ApplicationSettings.VolumeUnits.ImperialGallon;

            Assert.Equal(ApplicationSettings.VolumeUnits.ImperialGallon, ApplicationSettings.Current.VolumeUnit);
        }
    }
}
