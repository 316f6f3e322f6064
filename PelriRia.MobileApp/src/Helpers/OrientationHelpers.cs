/*
 * Holds a single static, app-wide orientation value that any code can read or replace, without
 * change notification.
 */
namespace PelriRia.MobileApp.Helpers
{
    public class OrientationHelpers
    {
        public static OrientationValue Orientation { get; set; }

        public enum OrientationValue
        {
            Portrait,
            Landscape
        }


    }
}
