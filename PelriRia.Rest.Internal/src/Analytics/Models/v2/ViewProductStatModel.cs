/*
 * Three plain data shapes: a read-part record with a TimeSpan offset, a wrapper around a
 * dictionary keyed by country string, and a product summary that nests that wrapper among
 * page-view, download, average-score and vote totals.
 */
using System;
using System.Collections.Generic;

namespace PelriRia.Rest.Internal.Analytics.Models.v2
{
    public class ProductReadPartModel {
         
        public int Part {get;set;}
 
        public int Count {get;set;}
 
        public int Second {get;set;}
 
        public TimeSpan RelativeDateEventFromNow {get;set;}
    }

    public class ViewReaderCountryStatsModel
    {
        // country / value
        public Dictionary<string,int> LastThirtyDaysStats {get;set;}
    }

    public class ProductStatsModel
    {

        public ViewReaderCountryStatsModel NbReadsByCountry {get;set;}

        public int TotalProductPageViews {get;set;}

        public int TotalDownload {get;set;}

        public double AvgScore {get;set;}
    
        public int NbVote {get;set;}
    }
}
