/*
 * One queued event as a SQLite row: the auto-incremented Id gives insertion order, MessageId links
 * the row to its event, and LastDequeue holds UTC ticks.
 */
using System;
using SQLite.Net.Attributes;

namespace PelriRia.MobileApp.EventSourcing.Persistence.Concretes
{
    public class EventEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public Guid MessageId { get; set; }

        public int Retries { get; set; }

        public DateTime DateTime { get; set; }

        public string JsonContent { get; set; }

        public long LastDequeue { get; set; }
    }
}
