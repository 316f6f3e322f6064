/*
 * One monitoring log entry: an id tying begin and end entries together, a name, message, retry
 * count, time and status.
 */
using System;
using System.Diagnostics;

namespace PelriRia.MobileApp.EventSourcing.Monitoring
{
    [DebuggerDisplay("Id={Id}, Name={Name} => {Status}")]
    public class WatchdogData
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Message { get; set; }

        public int RetryCount { get; set; }

        public DateTime Time { get; set; }

        public WatchdogStatus Status { get; set; }

        public override string ToString()
        {
            // Gives text such as "<Id>: <Name>; <Message> => Succeed".
            return string.Format("{0}: {1}; {2} => {3}", Id, Name, Message, Status);
        }
    }
}
