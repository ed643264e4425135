// Stand-in for Silverlight's BitmapImage: it keeps the image's address and decodes nothing.
using System;

namespace System.Windows.Media.Imaging
{
    public class BitmapImage
    {
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; set; }
    }
}
