/*
 * Generic base that pairs an identifier of type T with an action date.
 */
using System;

namespace PelriRia.Rest.Internal.Analytics.Models.v1
{
    public class ActionBase<T>
    {
        public T RessourceIdentifier { get; set; }

        public DateTime ActionDate { get; set; }
    }
}
