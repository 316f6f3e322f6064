using System;
using System.Globalization;
using Xamarin.Forms;

namespace RalvaLio.ValueConverters
{
    /// <summary>
    /// True when there is a value: not null, and not an empty or blank string.
    /// </summary>
    public class EmptyValueToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is string text ? !string.IsNullOrWhiteSpace(text) : value != null;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
