/*
 * Generic base that keys a statistic by an identifier of type T and a day.
 */
using System;

namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class DayStat<T>
    {
        public T RessourceIdentifier { get; set; }
        public DateTime Day { get; set; }
    }
}
