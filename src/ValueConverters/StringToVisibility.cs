using System;
using System.Windows;
using System.Windows.Data;

namespace CarBloke.ValueConverters
{
    /// <summary>
    /// Hides elements bound to an empty string. Casting with as turns any non-string value,
    /// including null, into null, which also collapses the element.
    /// </summary>
    public class StringToVisibility : IValueConverter
    {
        /// <summary>
        /// On convert, we want to check if the given string is null or empty 
        /// and return the Visibilty.Something accordingly
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var s = value as string; // try-cast
            if (string.IsNullOrEmpty(s))
                return Visibility.Collapsed;
            else
                return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
