using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.IO.IsolatedStorage;
using CarBloke.LanguageResources;
using System.Globalization;



namespace CarBloke
{
    /// <summary>
    /// Holds the app-wide settings for efficiency, distance and volume units
    /// </summary>
    /// <remarks>Settings are persisted in isolated storage</remarks>
    public class ApplicationSettings
    {
        /// <summary>
        /// All possible distance units
        /// </summary>
        public enum DistanceUnits
        {
            /// <summary>
            /// distance units are measured in kilometers
            /// </summary>
            Kilometers,

            /// <summary>
            /// distance units are measured in miles
            /// </summary>
            Miles
        };

        /// <summary>
        /// All possible efficiency units
        /// </summary>
        public enum EfficiencyUnits
        {
            /// <summary>
            /// efficiency unit is measured in miles per gallon (US)
            /// </summary>
            MilesPerGallon,

            /// <summary>
            /// efficiency unit is measured in miles per imperial gallon (UK)
            /// </summary>
            MilesPerImperialGallon,

            /// <summary>
            /// efficiency unit is measured in kilometers per liter (rest of the world besides US and UK)
            /// </summary>
            KilometersPerLiter,

            /// <summary>
            /// efficiency unit is measured in liters per 100 kilometers (rest of the world besides US and UK)
            /// </summary>
            LiterPer100Kilometers
        };

        /// <summary>
        /// All possible volume units
        /// </summary>
        public enum VolumeUnits
        {
            /// <summary>
            /// volume unit is measured in liters
            /// </summary>
            Liter,

            /// <summary>
            /// volume unit is measured in gallons (us)
            /// </summary>
            Gallon,

            /// <summary>
            /// volume unit is measured in imperial gallons (uk)
            /// </summary>
            ImperialGallon
        };

        #region instance of ApplicationSettings

        /// <summary>
        /// Holds the one shared instance. The constructor is private, so Current is the only way to
        /// get it.
        /// </summary>
        private static ApplicationSettings settings;
        private ApplicationSettings() { }

        /// <summary>
        /// Returns the instance of ApplicationSettings
        /// </summary>
        public static ApplicationSettings Current
        {
            // Creates the instance on first access and returns that same object on every later
            // call.
            get
            {
                if (settings == null)
                {
                    settings = new ApplicationSettings();
                }

                return settings;
            }
        }

        #endregion


        #region Properties for units used in the app

        /// <summary>
        /// All three unit properties read and write this one app-wide store, under the keys
        /// "EfficiencyUnit", "VolumeUnit" and "DistanceUnit".
        /// </summary>
        IsolatedStorageSettings isolatedStorageSettings = IsolatedStorageSettings.ApplicationSettings;

        /// <summary>
        /// Gets and sets efficiency units
        /// </summary>
        public EfficiencyUnits EfficiencyUnit
        {
            // Reading never returns a value without storing it. On the first read the region
            // default is written through the setter, so it becomes fixed. A later change of the
            // phone's region does not change a unit that was already stored. Each first read also
            // triggers a Save.
            get
            {
                // get default value if not yet created
                EfficiencyUnits result = defaultEfficiencyUnit();

                // test if settion already exists and has a value otherwise leave default value
                if (isolatedStorageSettings.Contains("EfficiencyUnit"))
                {
                    // Unboxing cast. It relies on the stored value being an EfficiencyUnits, which
                    // is the only type the setter writes under this key.
                    result = (EfficiencyUnits)isolatedStorageSettings["EfficiencyUnit"];
                }
                else
                {
                    EfficiencyUnit = result;
                }

                return result;
            }
            // Add on a key that already exists throws. Existing keys are therefore overwritten by
            // index and new ones are added. Every assignment writes the whole settings store to
            // disk.
            set
            {
                // set value if exists in contrast to create a new one
                if (isolatedStorageSettings.Contains("EfficiencyUnit"))
                {
                    isolatedStorageSettings["EfficiencyUnit"] = value;
                }
                else
                {
                    isolatedStorageSettings.Add("EfficiencyUnit", value);
                }

                // save setting to isolated storage
                isolatedStorageSettings.Save();
            }
        }


        /// <summary>
        /// Matches the exact culture name only. "en-US" gives US mpg, "en-GB" gives UK mpg, and
        /// every other name, including "en-AU" or a neutral "en", gives litres per 100 km.
        /// KilometersPerLiter is never picked as a default.
        /// </summary>
        private EfficiencyUnits defaultEfficiencyUnit()
        {
            EfficiencyUnits result = EfficiencyUnits.LiterPer100Kilometers;

            string currentCulture = CultureInfo.CurrentCulture.Name;

            switch (currentCulture)
            {
                case "en-US":
                    result = EfficiencyUnits.MilesPerGallon;
                    break;
                case "en-GB":
                    result = EfficiencyUnits.MilesPerImperialGallon;
                    break;
                default:
                    break;
            }

            return result;
        }


        /// <summary>
        /// Gets and sets volume units
        /// </summary>
        public VolumeUnits VolumeUnit
        {
            // Works like EfficiencyUnit: the first read stores the region default, so later reads
            // return the stored value even if the region changes.
            get
            {
                // get default value if not yet created
                VolumeUnits result = defaultVolumeUnit();

                // test if settion already exists and has a value otherwise leave default value
                if (isolatedStorageSettings.Contains("VolumeUnit"))
                {
                    // Unboxing cast that relies on the setter having stored a VolumeUnits under
                    // this key.
                    result = (VolumeUnits)isolatedStorageSettings["VolumeUnit"];
                }
                else
                {
                    VolumeUnit = result;
                }

                return result;
            }
            set
            {
                // set value if exists in contrast to create a new one
                if (isolatedStorageSettings.Contains("VolumeUnit"))
                {
                    isolatedStorageSettings["VolumeUnit"] = value;
                }
                else
                {
                    isolatedStorageSettings.Add("VolumeUnit", value);
                }

                // save setting to isolated storage
                isolatedStorageSettings.Save();
            }
        }


        /// <summary>
        /// Kept consistent with defaultEfficiencyUnit. For example, "en-GB" yields imperial gallons
        /// here and miles per imperial gallon there, and any unlisted culture yields litres.
        /// </summary>
        private VolumeUnits defaultVolumeUnit()
        {
            VolumeUnits result = VolumeUnits.Liter;

            string currentCulture = CultureInfo.CurrentCulture.Name;

            switch (currentCulture)
            {
                case "en-US":
                    result = VolumeUnits.Gallon;
                    break;
                case "en-GB":
                    result = VolumeUnits.ImperialGallon;
                    break;
                default:
                    break;
            }

            return result;
        }


        /// <summary>
        /// Gets and sets distance units
        /// </summary>
        public DistanceUnits DistanceUnit
        {
            // Works like EfficiencyUnit: the first read stores the region default, so later reads
            // return the stored value even if the region changes.
            get
            {
                // get default value if not yet created
                DistanceUnits result = defaultDistanceUnit();

                // test if settion already exists and has a value otherwise leave default value
                if (isolatedStorageSettings.Contains("DistanceUnit"))
                {
                    // Unboxing cast that relies on the setter having stored a DistanceUnits under
                    // this key.
                    result = (DistanceUnits)isolatedStorageSettings["DistanceUnit"];
                }
                else
                {
                    DistanceUnit = result;
                }

                return result;
            }
            set
            {
                // set value if exists in contrast to create a new one
                if (isolatedStorageSettings.Contains("DistanceUnit"))
                {
                    isolatedStorageSettings["DistanceUnit"] = value;
                }
                else
                {
                    isolatedStorageSettings.Add("DistanceUnit", value);
                }

                // save setting to isolated storage
                isolatedStorageSettings.Save();
            }
        }


        /// <summary>
        /// Both English regions use miles. Only the volume, US versus imperial gallon, tells them
        /// apart.
        /// </summary>
        private DistanceUnits defaultDistanceUnit()
        {
            DistanceUnits result = DistanceUnits.Kilometers;

            string currentCulture = CultureInfo.CurrentCulture.Name;

            switch (currentCulture)
            {
                case "en-US":
                case "en-GB":
                    result = DistanceUnits.Miles;
                    break;
                default:
                    break;
            }

            return result;
        }


        #endregion


        #region Methods for transforming units into string values localized


        /// <summary>
        /// Transforms a VolumneUnits enumeration value into a long localized string representation
        /// </summary>
        /// <param name="units">the VolumeUnits enumeration value as an input</param>
        /// <param name="plural">if true, returns plural string as result</param>
        /// <returns>A localized long name of the volume unit.</returns>
        public static string ToLongString(VolumeUnits units, bool plural)
        {
            // A value outside the enum, such as an int cast to VolumeUnits, falls through and
            // returns an empty string rather than throwing.
            string result = string.Empty;

            switch (units)
            {
                case VolumeUnits.Gallon:
                    result = plural ? Resources._gallonsUS : Resources._gallonUS;
                    break;
                case VolumeUnits.ImperialGallon:
                    result = plural ? Resources._gallonsUK : Resources._gallonUK;
                    break;
                case VolumeUnits.Liter:
                    result = plural ? Resources._liters : Resources._liter;
                    break;
                default:
                    break;
            }

            return result;
        }




        /// <summary>
        /// Transforms a VolumneUnits enumeration value into a short localized string representation
        /// </summary>
        /// <param name="units">the VolumeUnits enumeration value as an input</param>
        /// <returns>A localized short name of the volume unit.</returns>
        public static string ToShortString(VolumeUnits units)
        {
            // An undefined VolumeUnits value returns an empty string.
            string result = string.Empty;

            switch (units)
            {
                case VolumeUnits.Gallon:
                    result = Resources._gallonShortUS;
                    break;
                case VolumeUnits.ImperialGallon:
                    result = Resources._gallonShortUK;
                    break;
                case VolumeUnits.Liter:
                    result = Resources._literShort;
                    break;
                default:
                    break;
            }

            return result;
        }




        /// <summary>
        /// Transforms a DistanceUnits enumeration value into a long localized string representation
        /// </summary>
        /// <param name="units">the DistanceUnits enumeration value as an input</param>
        /// <param name="plural">if true, returns plural string as result</param>
        /// <returns>A localized long name of the distance unit.</returns>
        public static string ToLongString(DistanceUnits units, bool plural)
        {
            // An undefined DistanceUnits value returns an empty string.
            string result = string.Empty;

            switch (units)
            {
                case DistanceUnits.Miles:
                    result = plural ? Resources._miles : Resources._mile;
                    break;
                case DistanceUnits.Kilometers:
                    result = plural ? Resources._kilometers : Resources._kilometer;
                    break;
                default:
                    break;
            }

            return result;
        }




        /// <summary>
        /// Transforms a DistanceUnits enumeration value into a short localized string representation
        /// </summary>
        /// <param name="units">the DistanceUnits enumeration value as an input</param>
        /// <returns>A localized short name of the distance unit.</returns>
        public static string ToShortString(DistanceUnits units)
        {
            // An undefined DistanceUnits value returns an empty string.
            string result = string.Empty;

            switch (units)
            {
                case DistanceUnits.Miles:
                    result = Resources._mileShort;
                    break;
                case DistanceUnits.Kilometers:
                    result = Resources._kilometerShort;
                    break;
                default:
                    break;
            }

            return result;
        }



        
        /// <summary>
        /// Transforms a EfficiencyUnits enumeration value into a localized string representation
        /// </summary>
        /// <param name="units">the EfficiencyUnits enumeration value as an input</param>
        /// <returns>A localized name of the efficiency unit.</returns>
        public static string ToString(EfficiencyUnits units)
        {
            // An undefined EfficiencyUnits value returns an empty string.
            string result = string.Empty;

            switch (units)
            {
                case EfficiencyUnits.MilesPerGallon:
                    result = Resources._mpgUS;
                    break;
                case EfficiencyUnits.MilesPerImperialGallon:
                    result = Resources._mpgUK;
                    break;
                case EfficiencyUnits.LiterPer100Kilometers:
                    result = Resources._lPer100Km;
                    break;
                case EfficiencyUnits.KilometersPerLiter:
                    result = Resources._kmPerL;
                    break;
                default:
                    break;
            }

            return result;
        }


        #endregion
    }
}
