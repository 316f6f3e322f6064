/*
 * Thin Json.NET wrappers that turn objects into JSON text and back.
 */
namespace PelriRia.MobileApp.Infrastructure.Helpers
{
    using System;
    using Newtonsoft.Json;

    public static class SerializationHelpers
    {
        public static string ToJson(this object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static object FromJson(Type propertyType, string json)
        {
            // A string target gets the raw text back unparsed, so a plain stored string need not
            // be a quoted JSON literal.
            if (propertyType == typeof(string))
                return json;
            return JsonConvert.DeserializeObject(json, propertyType);
        }

        public static T FromJson<T>(this string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
