/*
 * Two reading events with plain settable properties: BookOpened holds a product id, a user id and
 * a Guid tracking id, and PageRead holds the same three plus a from/to part range, a count, a
 * seconds value and an event date.
 */
using System;
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Reader.Events
{
    public class BookOpened : Event
    {
        public int ProductId { get; set; }

        public int UserId { get; set; }

        public Guid TrackingId { get; set; }
    }

    public class PageRead : Event
    {
        public int FromPart { get; set; }

        public int ToPart { get; set; }

        public int Count { get; set; }

        public int Second { get; set; }

        public DateTime EventDate { get; set; }

        public Guid TrackingId { get; set; }

        public int UserId { get; set; }

        public int ProductId { get; set; }
    }
}
