// Stand-in for the pieces of Silverlight for Windows Phone (System.Windows) that App calls, so
// that the app's non-UI code builds and runs on .NET. It draws nothing and loads no XAML.
using System;

namespace System.Windows
{
    /// <summary>
    /// The application object: holds the element shown on screen and the unhandled-exception event.
    /// </summary>
    public class Application
    {
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public UIElement RootVisual { get; set; }

        /// <summary>
        /// The phone parses the XAML at resourceLocator into component; this stand-in has no XAML
        /// reader, so App.xaml is not loaded.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Base of everything that can be shown, such as the root frame.
    /// </summary>
    public class UIElement
    {
    }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
    }
}

// Namespaces that the app's files import without using anything from them.
namespace System.Windows.Controls
{
}

namespace System.Windows.Documents
{
}

namespace System.Windows.Ink
{
}

namespace System.Windows.Media.Animation
{
}

namespace System.Windows.Resources
{
}
