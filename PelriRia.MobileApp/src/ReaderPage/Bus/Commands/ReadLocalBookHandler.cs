/*
 * Handles the ReadLocalBook command by handing the product, file name and password to the
 * book-reading service. Like the launch handler, it calls the service synchronously and returns a
 * completed task, so the bus gets no asynchronous result from it.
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
    public class ReadLocalBookHandler : ICommandHandler<ReadLocalBook>
    {
        private readonly IBookReadingService bookReadingService;

        public ReadLocalBookHandler(IBookReadingService bookReadingService)
        {
            this.bookReadingService = bookReadingService;
        }

        public Task Handle(ReadLocalBook message)
        {
            // The password goes from the message to the service unchanged.
            bookReadingService.ReadLocalBook(message.Product, message.Filename, message.Password);
            return Task.CompletedTask;
        }
    }
}
