/*
 * Exposes a single call that processes one given day.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Analytics.Models.v1;

namespace PelriRia.Rest.Internal.Analytics
{
    public interface IDataStudioRequest : IPelriRiaRequest
    {
        Task ProcessDayAsync(DateTime day);
    }
}
