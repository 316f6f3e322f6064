using System;

namespace PelriRia.MobileApp.Business.Helpers
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The enum's number, as stored in the flag mappings.
        /// </summary>
        public static int Value(this Enum value)
        {
            return Convert.ToInt32(value);
        }
    }
}
