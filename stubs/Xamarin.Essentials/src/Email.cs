// Stand-in for Xamarin.Essentials.Email: records each message the app asks to compose, for the device to show.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class EmailMessage
    {
        public string Subject { get; set; }

        public List<string> To { get; set; }
    }

    public static class Email
    {
        public static List<EmailMessage> Composed { get; } = new List<EmailMessage>();

        public static Task ComposeAsync(EmailMessage message)
        {
            lock (Composed)
                Composed.Add(message);
            return Task.CompletedTask;
        }
    }
}
