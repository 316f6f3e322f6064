// Replacement of MvvmCross's simple property dictionary helpers (objects to and from string bundles).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace MvvmCross.ViewModels
{
    public static class MvxSimplePropertyDictionaryExtensions
    {
        /// <summary>
        /// The object's public readable properties of simple type (string, number, bool, enum) as
        /// invariant strings; null values are left out.
        /// </summary>
        public static IDictionary<string, string> ToSimplePropertyDictionary(this object input)
        {
            var result = new Dictionary<string, string>();
            if (input == null)
                return result;
            foreach (var property in input.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0 || !IsSimple(property.PropertyType))
                    continue;
                var value = property.GetValue(input);
                if (value != null)
                    result[property.Name] = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            return result;
        }

        /// <summary>
        /// A value for a parameter of the given type from the bundle: a simple type is read under
        /// name, any other type is built with its parameterless constructor and gets each writable
        /// simple property found in the bundle.
        /// </summary>
        internal static object Read(IDictionary<string, string> values, Type type, string name, object defaultValue)
        {
            if (IsSimple(type))
                return values.TryGetValue(name, out var text) ? FromString(text, type) : defaultValue;

            var result = Activator.CreateInstance(type);
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanWrite && IsSimple(property.PropertyType) && values.TryGetValue(property.Name, out var text))
                    property.SetValue(result, FromString(text, property.PropertyType));
            }
            return result;
        }

        private static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal);
        }

        private static object FromString(string text, Type type)
        {
            if (text == null)
                return null;
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum)
                return Enum.Parse(type, text);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
