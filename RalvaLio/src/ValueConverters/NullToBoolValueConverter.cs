/*
 * Turns any bound value into whether it is present, for showing a view only when something is set.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace RalvaLio.ValueConverters
{
    /// <summary>
    /// True when the value is not null.
    /// </summary>
    public class NullToBoolValueConverter : IValueConverter
    {
        /// <summary>
        /// Only null gives false. An empty string or 0 still gives true.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value != null;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
