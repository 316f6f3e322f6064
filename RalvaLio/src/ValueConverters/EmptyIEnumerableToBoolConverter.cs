/*
 * Turns a bound value into a flag that is true only for a non-null enumerable that yields at least
 * one item, in one direction only.
 */
using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace RalvaLio.ValueConverters
{
    /// <summary>
    /// True when the list holds at least one item.
    /// </summary>
    public class EmptyIEnumerableToBoolConverter : IValueConverter
    {
        /// <summary>
        /// Only the first MoveNext runs, so a long or lazy sequence is not walked; strings count
        /// too, so "" gives false.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is IEnumerable items && items.GetEnumerator().MoveNext();

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
