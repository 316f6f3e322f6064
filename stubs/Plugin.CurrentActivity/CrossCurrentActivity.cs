// Stand-in for Plugin.CurrentActivity's CrossCurrentActivity: the plugin that tracks the top activity.
namespace Plugin.CurrentActivity
{
    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();
    }
}
