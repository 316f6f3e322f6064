/*
 * A reading-position snapshot: a percentage, a page count and position, the event time, and two
 * string locators, IdRef and ContentCFI.
 */
using System;

namespace PelriRia.MobileApp.Business.Models
{
    public class ReaderStatsDataModel
    {
        public double Percent { get; set; }

        //Number of pages  fixed layout
        public double PageSize { get; set; }

        public double PagePosition { get; set; }

        public DateTime EventDate { get; set; }

        public string IdRef { get; set; }

        public string ContentCFI { get; set; }
    }
}
