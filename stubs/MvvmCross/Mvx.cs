// Replacement of MvvmCross's static entry point Mvx (the process-wide IoC container).
using MvvmCross.IoC;

namespace MvvmCross
{
    public static class Mvx
    {
        internal static readonly MvxIoCContainer Container = new MvxIoCContainer();

        public static IMvxIoCProvider IoCProvider => Container;

        public static T Resolve<T>() where T : class => Container.Resolve<T>();
    }
}
