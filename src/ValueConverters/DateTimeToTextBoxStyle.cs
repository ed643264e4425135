using System;
using System.Windows;
using System.Windows.Data;
using Microsoft.Phone.Controls;

namespace CarBloke.ValueConverters
{
    /// <summary>
    /// Converts a given DateTime to a text style.
    /// </summary>
    public class DateTimeToTextBoxStyle : IValueConverter
    {
        /// <summary>
        /// On convert, we check if the given date is today's date
        /// and return the accent style, else the subtle style.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The theme styles are added to the application's resources at run time.
            var app = Application.Current;
            Style s = app.Resources["PhoneTextSubtleStyle"] as Style;

            if (value is DateTime)
            {
                var dt = (DateTime) value;
                var currentDate = DateTime.Now;
                // Matches the calendar day only, ignoring time of day, against the device's local
                // clock. Any non-DateTime value, including null, keeps the subtle style.
                if (dt.Year == currentDate.Year && dt.Month == currentDate.Month && dt.Day == currentDate.Day)
                    s = app.Resources["PhoneTextAccentStyle"] as Style;
            }

            return s;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
