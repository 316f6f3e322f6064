/*
 * Handles the OpenExtract command by awaiting the book-reading service's OpenExtract for the
 * message's product; it follows the same shape as the OpenBook handler but takes the extract path.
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
    public class OpenExtractHandler : ICommandHandler<OpenExtract>
    {
        private readonly IBookReadingService bookReadingService;

        public OpenExtractHandler(IBookReadingService bookReadingService)
        {
            this.bookReadingService = bookReadingService;
        }

        public async Task Handle(OpenExtract message)
        {
            // Awaiting here lets a failure in the service surface as a faulted task to whoever
            // sent the command.
            await bookReadingService.OpenExtract(message.Product);
        }
    }
}
