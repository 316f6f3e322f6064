// Replacement of SQLite.Net-PCL's [Default]: the value a column takes in existing rows when it is added.
// The other attributes of SQLite.Net.Attributes are sqlite-net-pcl's own, aliased by SQLite.Net.Attributes.props.
using System;

namespace SQLite.Net.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class DefaultAttribute : Attribute
    {
        public DefaultAttribute(bool usePropertyValue = false, object value = null)
        {
            Value = value;
        }

        public object Value { get; }
    }
}
