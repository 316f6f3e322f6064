/*
 * Handles SaveRights by writing each supplied rights model to the repository one at a time,
 * synchronously, then returning a completed task; an empty list writes nothing.
 */
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Rights.Commands;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.Infrastructure.Persistence.Repositories;

namespace PelriRia.MobileApp.Rights.Bus
{
    public class SaveRightsHandler : ICommandHandler<SaveRights>
    {
        private readonly IProductRightsRepository rightsRepository;
        
        public SaveRightsHandler(IProductRightsRepository rightsRepository)
        {
            this.rightsRepository = rightsRepository;
        }

        public Task Handle(SaveRights message)
        {
            // Models are stored as given: no user id is filled in here, unlike the refresh
            // handler.
            foreach (var rightModel in message.RightsModels)
                rightsRepository.Update(rightModel);

            return Task.CompletedTask;
        }
    }
}
