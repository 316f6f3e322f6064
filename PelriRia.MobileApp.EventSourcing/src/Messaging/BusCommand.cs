/*
 * Base for bus commands, named by their runtime type's full name.
 */
namespace PelriRia.MobileApp.EventSourcing.Messaging
{
    public class BusCommand
    {
        public string Name
        {
            get { return GetType().FullName; }
        }
    }
}
