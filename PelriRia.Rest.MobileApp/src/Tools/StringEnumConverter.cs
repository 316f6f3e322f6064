/*
 * A Json.NET converter for enums and nullable enums. Writing and reading share GetText, so the
 * written text is always one that reads back.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace PelriRia.Rest.MobileApp.Tools
{
    /// <summary>
    /// Writes an enum value as the text of its [Description] (its name when it has none), and
    /// reads it back from that text, or from the name or number.
    /// </summary>
    public class StringEnumConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return (Nullable.GetUnderlyingType(objectType) ?? objectType).IsEnum;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            // The value's name leads to its field; for Red carrying [Description("red")] the
            // output is "red".
            writer.WriteValue(GetText(value.GetType().GetField(value.ToString())));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var enumType = Nullable.GetUnderlyingType(objectType) ?? objectType;
            if (reader.TokenType == JsonToken.Null)
                return Nullable.GetUnderlyingType(objectType) != null ? null : Activator.CreateInstance(enumType);
            if (reader.TokenType == JsonToken.Integer)
                return Enum.ToObject(enumType, reader.Value);

            var text = reader.Value?.ToString();
            // A field matches on its Description text or its name, ignoring case, and the first
            // field returned that matches wins.
            var field = enumType.GetFields(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(f => string.Equals(GetText(f), text, StringComparison.OrdinalIgnoreCase)
                                     || string.Equals(f.Name, text, StringComparison.OrdinalIgnoreCase));
            if (field == null)
                throw new JsonSerializationException($"Unknown value '{text}' for {enumType.Name}.");
            return field.GetValue(null);
        }

        private static string GetText(FieldInfo field)
        {
            return field.GetCustomAttribute<DescriptionAttribute>()?.Description ?? field.Name;
        }
    }
}
