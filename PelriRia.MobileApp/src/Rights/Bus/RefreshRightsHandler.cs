/*
 * Handles RefreshRights by fetching access rights for the given product ids from the remote
 * request, throwing if the request reports an error, then storing each right locally under the
 * current account's id. Each returned right becomes a ProductRightsModel with its level and
 * product id, written through the repository's Update.
 */
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Rights.Commands;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.Infrastructure.Persistence.Repositories;
using PelriRia.Rest;

namespace PelriRia.MobileApp.Rights.Bus
{
    public class RefreshRightsHandler : ICommandHandler<RefreshRights>
    {
        private readonly IProductRightsRepository rightsRepository;
        private readonly IAccountProvider accountProvider;
        private readonly IProductRequest request;

        public RefreshRightsHandler(IProductRightsRepository rightsRepository, IAccountProvider accountProvider, IProductRequest request)
        {
            this.rightsRepository = rightsRepository;
            this.accountProvider = accountProvider;
            this.request = request;
        }

        public async Task Handle(RefreshRights message)
        {
            var rights = await request.GetRightAsync(message.ProductsIds);

            // Only the first error message is raised, and the check runs before any right is
            // written, so a reported error leaves the repository unchanged.
            if (request.Error != null && request.Error.Messages.Any())
                throw new System.Exception(request.Error.Messages.First());
            int userId = accountProvider.CurrentAccount.Id;
            foreach (var right in rights)
                rightsRepository.Update(new ProductRightsModel { Level = right.Level, ProductId = right.Id, UserId = userId });
        }

    }
}
