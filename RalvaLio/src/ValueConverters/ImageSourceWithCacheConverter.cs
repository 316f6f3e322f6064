using System;
using System.Globalization;
using Xamarin.Forms;

namespace RalvaLio.ValueConverters
{
    /// <summary>
    /// An image URL becomes an image source kept in the image cache for 60 days (the ImageCacheTimeSpan
    /// of the global styles); no URL gives no image.
    /// </summary>
    public class ImageSourceWithCacheConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is string url) || !Uri.TryCreate(url, UriKind.Absolute, out var uri))
                return null;

            return new UriImageSource
            {
                Uri = uri,
                CachingEnabled = true,
                CacheValidity = TimeSpan.FromDays(60)
            };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
