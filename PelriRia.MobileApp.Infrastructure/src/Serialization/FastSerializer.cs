/*
 * Turns an object's properties into a name-to-string dictionary. The constructor compiles one
 * getter per runtime property of T, so reflection and expression building are paid once per
 * serializer instance. Serialize then calls each getter on the model and stores the value's
 * ToString, using an empty string for null values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace PelriRia.MobileApp.Infrastructure.Serialization
{
    public class FastSerializer<T>
    {
        readonly Dictionary<string, Func<T, object>> propertyGetters;

        public FastSerializer()
        {
            var type = typeof(T);
            // ToDictionary throws if two properties share a name.
            var selectExpressions =
                (from property in type.GetRuntimeProperties()
                 let instance = Expression.Parameter(type, "instance")
                 let expr = Expression.Property(instance, property.Name)
                 let body = GetBody(property, expr)
                 let lambda = Expression.Lambda<Func<T, object>>(body, instance)
                 select new
                 {
                     property,
                     getter = lambda.Compile()
                 }).ToDictionary(
                    i => i.property.Name,
                    i => i.getter);

            propertyGetters = selectExpressions;

        }

        Expression GetBody(PropertyInfo property, MemberExpression expr)
        {
            // Value types must be boxed to fit Func<T, object>, while reference-type results are
            // already assignable to object.
            return (property.PropertyType.GetTypeInfo().IsValueType)
                ? Expression.Convert(expr, typeof(object))
                : (Expression)expr;
        }


        public Dictionary<string, string> Serialize(T model)
        {
            var kvp = new Dictionary<string, string>();
            foreach (var getter in propertyGetters)
            {
                object value = getter.Value(model);
                // Null becomes an empty string; numbers and dates are formatted by ToString with
                // the current culture.
                kvp.Add(getter.Key, value?.ToString() ?? String.Empty);
            }
            return kvp;
        }
    }
}
