/*
 * Loads the home page content, made of image pushes, shelf pushes with their products and
 * editorials, first from local storage and then from the remote CMS. The bus routes each of its
 * two commands to its handler. The local handler reads the repositories, shows the content if it
 * is not empty and sends the remote command one second later. If the local content is empty, it
 * sends the remote command at once. The remote handler fetches through CmsService, gives the
 * result to the presenter and replaces local storage under a static lock. A failure is flagged as
 * a download error only when the presenter has no home items.
 */
using PelriRia.MobileApp.EventSourcing;
using PelriRia.MobileApp.EventSourcing.Messaging;
using PelriRia.MobileApp.EventSourcing.Monitoring;
using PelriRia.MobileApp.Services;
using PelriRia.MobileApp.HomePage.ViewModel;
using PelriRia.MobileApp.Business.Products.Services;
using PelriRia.MobileApp.Infrastructure.Persistence.Repositories;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Business.Accounts.Services;
using System.Threading.Tasks;
using System;
using PelriRia.MobileApp.Business.Cms.Services.Concretes;
using PelriRia.Rest.MobileApp;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using System.Linq;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using PelriRia.MobileApp.Business.Cms;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Reporting;

namespace PelriRia.MobileApp.HomePage.Bus
{
    public class HomeCommandBus : CommandsBus
	{
		public HomeCommandBus(IMonitor monitor, IContainer container) : base(monitor, container)
		{
            // Each command type is bound to one handler type, which the base bus resolves through
            // the container.
            Handle<LoadLocalHomeProducts, LoadLocalHomeProductsHandler>();
            Handle<LoadRemoteHomeProducts, LoadRemoteHomeProductsHandler>();
        }
    }


	public class LoadLocalHomeProducts : BusCommand
	{
		/// <summary>
		/// Passed to IsEmpty when the local model is checked, and set to true by default.
		/// </summary>
		public bool MustHaveImagePushs { get; set; }

        public LoadLocalHomeProducts()
        {
            MustHaveImagePushs = true;
        }
	}

	public class LoadLocalHomeProductsHandler : ICommandHandler<LoadLocalHomeProducts>
	{
        readonly IProductRepository productStorage;
        readonly IHomePresenter presenter;
        readonly IMessageSender messageSender;
        readonly IImagePushRepository imagePushRepository;
        readonly IShelfPushRepository shelfPushRepository;
        readonly IEditorialRepository editorialRepository;
        /// <summary>
        /// Lazy caches filled on first read and reused for the life of this handler instance, so
        /// later repository changes are not picked up by that instance.
        /// </summary>
        IList<ShelfPushContentModel> _shelfPushs;
        IList<EditorialModel> _editorials;
        IList<ImagePushContentModel> _imagePushs;

        public LoadLocalHomeProductsHandler(IProductRepository productStorage, IHomePresenter presenter, IModelDataGateway dataGateway, IAccountProvider accountProvider, IMobileAppRequest mobileAppRequest, IMessageSender messageSender, IThreadManager threadManager, IImagePushRepository imagePushRepository, IShelfPushRepository shelfPushRepository, IEditorialRepository editorialRepository, IDialogService dialogManager)
        {
            this.productStorage = productStorage;
            this.presenter = presenter;
            this.messageSender = messageSender;
            this.imagePushRepository = imagePushRepository;
            this.shelfPushRepository = shelfPushRepository;
            this.editorialRepository = editorialRepository;
        }

        public async Task Handle(LoadLocalHomeProducts message)
		{
            try
            {
                var model = GetHomePageContentModel();

                // With nothing usable locally, the remote load is requested at once, with no
                // delay.
                if (model.IsEmpty(message.MustHaveImagePushs))
                {
                    messageSender.Send(new LoadRemoteHomeProducts());
                }
                else
                {
                    presenter.SetModels(model.ImagePushs.ToList(), model.ShelfPushs.ToList(), model.Editorials.ToList());
                    // The remote load is requested only after local content has been handed to the
                    // presenter and one second has passed. Because the continuation is awaited, a
                    // failure in Send reaches the catch below.
                    await Task.Delay(TimeSpan.FromSeconds(1)).ContinueWith(t =>
                    {
                        messageSender.Send(new LoadRemoteHomeProducts());
                    });
                }
            }
            catch (Exception ex)
            {
                // If reading local data fails, the error is reported and no remote load is sent
                // from here.
                ex.Report();
            }
        }

        /// <summary>
        /// The ObservableCollections are built from the cached lists, and the lists themselves stay
        /// in the handler caches.
        /// </summary>
        public HomePageContentModel GetHomePageContentModel()
        {
            var pushs = GetImagePushs();
            var editorials = GetEditorials();
            var shelfpushs = GetShelfPushs();

            var model = new HomePageContentModel
            {
                ImagePushs = new ObservableCollection<ImagePushContentModel>(pushs),
                ShelfPushs = new ObservableCollection<ShelfPushContentModel>(shelfpushs),
                Editorials = new ObservableCollection<EditorialModel>(editorials)
            };
            return model;
        }

        /// <summary>
        /// The products for each shelf push are looked up by its Id and set on the cached item
        /// itself, only on the first call.
        /// </summary>
        IList<ShelfPushContentModel> GetShelfPushs()
        {
            if (_shelfPushs == null)
            {
                _shelfPushs = shelfPushRepository.All();
                foreach (var shelfpush in _shelfPushs)
                {
                    var products = productStorage.FindProductsFormShelfPushId(shelfpush.Id);
                    shelfpush.Products = products;
                }
            }

            return _shelfPushs;
        }

        IList<EditorialModel> GetEditorials()
        {
            _editorials = _editorials ?? editorialRepository.All();
            return _editorials;
        }

        IList<ImagePushContentModel> GetImagePushs()
        {
            _imagePushs = _imagePushs ?? imagePushRepository.All();
            return _imagePushs;
        }
    }

    public class LoadRemoteHomeProducts : BusCommand
    {
      
    }

    public class LoadRemoteHomeProductsHandler : ICommandHandler<LoadRemoteHomeProducts>
    {
        /// <summary>
        /// Static, so Save calls from every handler instance run one at a time against the shared
        /// repositories.
        /// </summary>
        static readonly object locker = new object();
        readonly IProductRepository productStorage;
        readonly IHomePresenter presenter;
        readonly IAccountProvider accountProvider;
        readonly IMobileAppRequest mobileAppRequest;
        readonly IMessageSender messageSender;
        readonly IThreadManager threadManager;
        readonly IImagePushRepository imagePushRepository;
        readonly IShelfPushRepository shelfPushRepository;
        readonly IEditorialRepository editorialRepository;
        readonly IDialogService dialogManager;
        readonly IProductRemoteService productRemoteService;

        public LoadRemoteHomeProductsHandler(IProductRepository productStorage, IHomePresenter presenter, IAccountProvider accountProvider, IMobileAppRequest mobileAppRequest, IMessageSender messageSender, IThreadManager threadManager, IImagePushRepository imagePushRepository, IShelfPushRepository shelfPushRepository, IEditorialRepository editorialRepository, IDialogService dialogManager, IProductRemoteService productRemoteService)
        {
            this.productStorage = productStorage;
            this.presenter = presenter;
            this.accountProvider = accountProvider;
            this.mobileAppRequest = mobileAppRequest;
            this.messageSender = messageSender;
            this.threadManager = threadManager;
            this.imagePushRepository = imagePushRepository;
            this.shelfPushRepository = shelfPushRepository;
            this.editorialRepository = editorialRepository;
            this.dialogManager = dialogManager;
            this.productRemoteService = productRemoteService;
        }

        public async Task Handle(LoadRemoteHomeProducts message)
		{
            // A new CmsService is created for each remote load.
            var cmsService = new CmsService(accountProvider, mobileAppRequest, messageSender);
            try
            {
                // The error flag is cleared before each attempt, so an earlier failure does not
                // stay shown after a retry succeeds.
                presenter.HasDownloadError = false;
                var model = await cmsService.GetHomePageContentModelAsync();
                // The presenter is updated before storage, so the screen gets the new content even
                // if Save then throws.
                presenter.SetModels(model.ImagePushs.ToList(), model.ShelfPushs.ToList(), model.Editorials.ToList());
                Save(model);
            }
            catch(Exception ex)
            {
                ex.Report();
                // An error is raised to the UI only when nothing is shown. If local or freshly set
                // content is already visible, the failure is only reported.
                if(!presenter.HomeItems.Any())
                {
                    presenter.HasDownloadError = true;
                    presenter.OnDownloadError?.Invoke();
                }
            }
		}

        /// <summary>
        /// Each repository is replaced with the fetched lists, then the products of every shelf
        /// push are stored under its Id, all inside the lock so that concurrent saves cannot
        /// interleave.
        /// </summary>
        public void Save(HomePageContentModel homePage)
        {
            lock (locker)
            {
                imagePushRepository.Reset(homePage.ImagePushs);
                shelfPushRepository.Reset(homePage.ShelfPushs);
                editorialRepository.Reset(homePage.Editorials);

                foreach (var shelfpush in homePage.ShelfPushs)
                {
                    productStorage.SaveShelpushContent(shelfpush.Products, shelfpush.Id);
                }
            }
        }
	}
}
