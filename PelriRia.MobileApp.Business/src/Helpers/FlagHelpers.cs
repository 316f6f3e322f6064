/*
 * Converts between an int bit mask and models, through a dictionary from model to flag value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelriRia.MobileApp.Business.Helpers
{
    public static class FlagHelpers
    {
        public static IEnumerable<TModel> TransformFlagsToModels<TModel, TFlags>(this int flags, Dictionary<TModel, int> mappings)
        {
            var values = Enum.GetValues(typeof(TFlags));

            // Each TFlags value is unboxed to int, so TFlags needs an int underlying type. A value
            // matches when all its bits are set, so a zero value always matches. Example: flags 5
            // with values 1, 2 and 4 yields the models for 1 and 4.
            foreach (int val in values)
            {
                if ((flags & val) == val && mappings.ContainsValue(val))
                {
                    yield return mappings.First(kv => kv.Value == val).Key;
                }
            }
        }
        
        public static int TransformToFlags<T>( int defaultValue, Dictionary<T, int> mappings, IEnumerable<T> models)
        {
            var result = defaultValue;
            var defaultValueChecked = false;
            var eventsCount = models.Count();
            for (var i=0;i<eventsCount;i++)
            {
                var model = models.ElementAt(i);
                if (!mappings.ContainsKey(model))
                    continue;
                var value = mappings[model];
                // The first mapped model replaces defaultValue instead of being ORed into it:
                // default 8 with models mapped to 1 and 4 gives 5, not 13. With no mapped model,
                // defaultValue is returned.
                if (!defaultValueChecked)
                {
                    defaultValueChecked = true;
                    result = value;
                    continue;
                }

                result = result | value;
            }

            return result;
        }
    }
}
