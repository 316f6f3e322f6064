/*
 * Forwards a PageRead event to the reading-statistics service: the event's fields are copied
 * one-to-one into a ReadingStatsModel, which is then sent asynchronously.
 */
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Reader.Events;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.Services;
using PelriRia.Rest.MobileApp.Models;

namespace PelriRia.MobileApp.ReaderPage.Bus.Events.Handlers
{
    public class PageReadHandler : IEventHandler<PageRead>
    {
        private readonly IReaderStatService readerRemoteService;

        public PageReadHandler(IReaderStatService readerRemoteService)
        {
            this.readerRemoteService = readerRemoteService;
        }

        public async Task Handle(PageRead message)
        {
            // Every field keeps its event name, so a field added to the event must also be copied
            // here to reach the service.
            var model = new ReadingStatsModel()
            {
                Count = message.Count,
                EventDate = message.EventDate,
                FromPart = message.FromPart,
                ProductId = message.ProductId,
                Second = message.Second,
                ToPart = message.ToPart,
                TrackingId = message.TrackingId,
                UserId = message.UserId
            };

            // Awaited, so a failed send faults this handler's task.
            await readerRemoteService.SendReadStatsAsync(model);
        }
    }
}
