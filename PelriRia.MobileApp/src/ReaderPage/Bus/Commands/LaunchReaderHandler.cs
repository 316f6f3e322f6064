/*
 * Handles the LaunchReader command by passing the message's product, file name and extract flag to
 * the book-reading service. The service call is not awaited, and the handler returns an already
 * completed task, so the bus sees success as soon as the call returns.
 */
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Reader.Commands;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Common;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Services;

namespace PelriRia.MobileApp.ReaderPage.Bus.Commands
{
    public class LaunchReaderHandler : ICommandHandler<LaunchReader>
    {
        private readonly IBookReadingService bookReadingService;

        public LaunchReaderHandler(IBookReadingService bookReadingService)
        {
            this.bookReadingService = bookReadingService;
        }

        public Task Handle(LaunchReader message)
        {
            bookReadingService.LaunchReader(message.Product, message.Filename, message.IsExtract);
            return Task.CompletedTask;
        }
    }
}
