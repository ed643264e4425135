using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using CarBloke.LanguageResources;

namespace CarBloke
{
    /// <summary>
    /// Provides localized string resources to enable lookup through StaticResource in XAML.
    /// </summary>
    public class LanguageProvider
    {
        public LanguageProvider()
        {
        }

        /// <summary>
        /// Static, so every provider instance, including each one created from XAML, hands out the
        /// same Resources object.
        /// </summary>
        private static Resources _strings = new Resources();
        /// <summary>
        /// Provides access to string resources.
        /// </summary>
        public Resources Strings
        {
            get { return _strings; }
        }
    }
}
