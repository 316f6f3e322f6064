using System;
using System.Globalization;
using Xamarin.Forms;

namespace RalvaLio.ValueConverters
{
    /// <summary>
    /// True when the value differs from ExpectedValue (e.g. "is not zero").
    /// </summary>
    public class IsValueEqualToInverterConverter<T> : IValueConverter
    {
        public T ExpectedValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            !Equals(value is IConvertible ? System.Convert.ChangeType(value, typeof(T), culture) : value, ExpectedValue);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
