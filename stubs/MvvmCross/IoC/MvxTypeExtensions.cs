// Replacement of MvvmCross MvxTypeExtensions (type scanning helpers).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MvvmCross.IoC
{
    public static class MvxTypeExtensions
    {
        /// <summary>
        /// The non-abstract classes of the assembly that have a public instance constructor.
        /// </summary>
        public static IEnumerable<System.Type> CreatableTypes(this Assembly assembly)
        {
            return assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && t.GetConstructors().Length > 0);
        }
    }
}
