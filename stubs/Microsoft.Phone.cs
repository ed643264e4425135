// Stand-in for the pieces of the Windows Phone 7.1 SDK (Microsoft.Phone) that App calls: the root
// frame, which only raises Navigated when it is told to navigate, and the lifetime event args.
using System;
using System.Windows;
using System.Windows.Navigation;

namespace Microsoft.Phone.Controls
{
    /// <summary>
    /// The frame that hosts the app's pages. No page is created or shown.
    /// </summary>
    public class PhoneApplicationFrame : UIElement
    {
        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public void Navigate(Uri source)
        {
            if (Navigated != null)
            {
                Navigated(this, new NavigationEventArgs());
            }
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }
}
