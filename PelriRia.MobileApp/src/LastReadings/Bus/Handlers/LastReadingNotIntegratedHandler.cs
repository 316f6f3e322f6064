/*
 * Clears the Integrated flag on the stored last-reading record for the product named in a
 * LastReadingNotIntegrated command.
 */
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.LastViews.Commands;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;

namespace PelriRia.MobileApp.LastReadings.Bus.Handlers
{
    public class LastReadingNotIntegratedHandler : ICommandHandler<LastReadingNotIntegrated>
    {
        private IModelDataGateway dataGateway;

        public LastReadingNotIntegratedHandler(IModelDataGateway dataGateway)
        {
            this.dataGateway = dataGateway;
        }

        public Task Handle(LastReadingNotIntegrated message)
        {
            // Only the first record matching the ProductId is changed; any other record with the
            // same ProductId keeps its flag.
            var entity = dataGateway.LastReadings.Find(e => e.ProductId == message.ProductId).FirstOrDefault();
            // An unknown product is ignored, and the command completes without error.
            if(entity == null)
                return Task.CompletedTask;
            entity.Integrated = false;
            // Only the flag change is written back, through UpdateIntegrated rather than a full
            // update.
            dataGateway.LastReadings.UpdateIntegrated(entity);

            return Task.CompletedTask;
        }
    }
}
