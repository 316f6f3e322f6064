using System;
using System.Globalization;
using Xamarin.Forms;

namespace RalvaLio.ValueConverters
{
    /// <summary>
    /// True becomes false and false becomes true, both ways.
    /// </summary>
    public class BooleanInverterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);
    }
}
