/*
 * Refreshes locally stored product rights from the server. ProductRightsCommandBus pairs three
 * rights commands with their handler types in its constructor. RefreshAllRightsHandler does the
 * full refresh: it gathers every product id in the local product repository, asks the product
 * request for the rights of all of them in one call, and writes one rights row per returned entry
 * for the current account.
 */
using System.Threading.Tasks;
using PelriRia.MobileApp.EventSourcing;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Monitoring;
using PelriRia.MobileApp.Business.Rights.Commands;
using PelriRia.MobileApp.Infrastructure.Persistence.Repositories;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Business.Tracking.Events;
using PelriRia.Rest;
using PelriRia.MobileApp.Business.Products.Services.Concretes;
using System;
using PelriRia.Rest.MobileApp;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Products.Services;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;

using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using System.Linq;

namespace PelriRia.MobileApp.Rights.Bus
{
	public class ProductRightsCommandBus : CommandsBus
	{
		public ProductRightsCommandBus(IMonitor monitor, IContainer container) : base(monitor, container)
		{
			Handle<RefreshAllRights, RefreshAllRightsHandler>();
			Handle<RefreshRights, RefreshRightsHandler>();
			Handle<SaveRights, SaveRightsHandler>();
		}
	}

	public class RefreshAllRightsHandler : ICommandHandler<RefreshAllRights>
	{
		private readonly IProductRightsRepository rightsRepository;
		private readonly IAccountProvider accountProvider;
		private readonly IProductRequest request;
		private readonly IProductRepository productRepository;

		public RefreshAllRightsHandler(IProductRightsRepository rightsRepository, IAccountProvider accountProvider, IProductRequest request, IProductRepository productRepository)
		{
			this.rightsRepository = rightsRepository;
			this.accountProvider = accountProvider;
			this.request = request;
			this.productRepository = productRepository;
		}

		public async Task Handle(RefreshAllRights message)
		{
			var productIds = productRepository.GetAllProductIds().ToArray();
			var rights = await request.GetRightAsync(productIds);
			// Failure is read from the request's Error property after the await, and only its
			// first message becomes the exception text. When Error is null or has no messages, the
			// returned rights are used as they are.
			if (request.Error != null && request.Error.Messages.Any())
				throw new Exception(request.Error.Messages.First());

			// Every row is stamped with the account that is current at this moment. If the
			// response is empty, no row is updated.
			var userId = accountProvider.CurrentAccount.Id;
			foreach (var right in rights)
			{
				rightsRepository.Update(new ProductRightsModel()
				{
					Level = right.Level,
					ProductId = right.Id,
					UserId = userId,
				});
			}
		}
	}
}
