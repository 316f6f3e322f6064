/*
 * Opens book extracts and full books for the current account, downloading them first when no local
 * copy exists. OpenExtract and OpenBook each record the product as a last reading and stop while
 * the file service is still fetching that product. They then either read the local file or check
 * the network (and, for full books, the account's rights) before downloading. Once a file is
 * local, the reader is launched on the main thread; a failed launch offers to delete the file and
 * run the open flow again. An IsDownloading flag on the service keeps a second download from
 * starting while one is in flight.
 */
using System;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Analytics;
using PelriRia.MobileApp.Business.LastViews.Commands;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Products.Services;
using PelriRia.MobileApp.Business.Products.Services.Concretes;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Business.Tracking.Events;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Infrastructure.LocalBookStorage;
using PelriRia.MobileApp.Localization;
using PelriRia.Rest;
using PelriRia.Rest.MobileApp.Models;
using Ar = PelriRia.Rest.MobileApp.Models.ReadingStatsModel.AccessTypeEnum;
using ProductModel = PelriRia.MobileApp.Business.Products.ProductModel;
namespace PelriRia.MobileApp.Services.Concretes
{
	public class BookReadingService : IBookReadingService
	{
		private readonly IStorageDirectories storageDirectories;
		private readonly IZipUnpackService unpackServiceService;
		private readonly BookFilesCleaner filesCleaner;
		private readonly IDeviceSpecializations deviceSpecializations;
		private readonly IFileService fileService;
		private readonly IThreadManager threadManager;
		private readonly IEpubReaderPageLauncher readerPageLauncher;
		private readonly IDialogService dialogService;
		private readonly IAccountProvider accountProvider;
		private readonly IProductRequest productRequest;
		private readonly IMessageSender messageSender;
		private readonly IProductFileService productFileService;
		private readonly IAnalyticService analyticService;
		private readonly ICountryConfigService countryConfigService;
		private readonly IOsDetector osDetector;
		private ICryptographyService _cryptoService;
		private readonly IInAppPurchaseService inAppPurchaseService;

		/// <summary>
		/// The lock object is static and so shared by every instance, while the flag it guards
		/// belongs to each instance. Each get and set takes the lock on its own.
		/// </summary>
		private static readonly object locked = new object();
		private bool isDownloading;

		public BookReadingService(
			IStorageDirectories storageDirectories,
			IZipUnpackService unpackServiceService,
			BookFilesCleaner filesCleaner,
			IDeviceSpecializations deviceSpecializations,
			IFileService fileService,
			IThreadManager threadManager,
			IEpubReaderPageLauncher readerPageLauncher,
			IDialogService dialogService,
			IAccountProvider accountProvider,
			IProductRequest productRequest,
			IMessageSender messageSender,
			IProductFileService productFileService,
			IAnalyticService analyticService,
			ICountryConfigService countryConfigService,
			IOsDetector osDetector,
			ICryptographyService cryptographyService)
		{
			_cryptoService = cryptographyService;
			this.dialogService = dialogService;
			this.accountProvider = accountProvider;
			this.productRequest = productRequest;
			this.messageSender = messageSender;
			this.productFileService = productFileService;
			this.readerPageLauncher = readerPageLauncher;
			this.threadManager = threadManager;
			this.fileService = fileService;
			this.storageDirectories = storageDirectories;
			this.unpackServiceService = unpackServiceService;
			this.filesCleaner = filesCleaner;
			this.deviceSpecializations = deviceSpecializations;
			this.analyticService = analyticService;
			this.countryConfigService = countryConfigService;
			this.osDetector = osDetector;
		}

		/// <summary>
		/// Does nothing while a reader page is already open, so a repeated tap cannot open a second
		/// reader. Otherwise the launch is posted to the main thread and this returns at once.
		/// </summary>
		public void ReadLocalExtract(ProductModel product, string filename)
		{
			if (readerPageLauncher.IsUserReadingBook)
				return;
			UserContext.Current.AddInfo("ReadLocalBook", product.Id);
			threadManager.BeginInvokeOnMainThread(() => LaunchReader(product, filename, true));
		}

		/// <summary>
		/// LaunchReader looks up the password itself, so the reader is launched with only the
		/// product and file name.
		/// </summary>
		public void ReadLocalBook(ProductModel product, string filename, string password)
		{
			if (readerPageLauncher.IsUserReadingBook)
				return;
			UserContext.Current.AddInfo("ReadLocalBook", product.Id);
			threadManager.BeginInvokeOnMainThread(() => LaunchReader(product, filename, false));
		}

		/// <summary>
		/// Failures are reported rather than thrown, so callers learn of them only by checking
		/// afterwards whether the extract file is now local. The finally block clears IsDownloading
		/// even when the download throws, so later opens are not refused for good.
		/// </summary>
		private async Task DownloadExtract(ProductModel product)
		{
			try
			{
				IsDownloading = true;
				await productFileService.DownloadExtractAsync(product);
			}
			catch (Exception e)
			{
				ErrorReportingUtility.Report(e);
			}
			finally
			{
				IsDownloading = false;
			}
		}

		/// <summary>
		/// The last-reading message is sent before any check, so the product is recorded even when
		/// the open is then refused by a pending download or a missing network.
		/// </summary>
		public async Task OpenExtract(ProductModel product)
		{
			messageSender.Send(new AddToLocalLastReadings()
			{
				Product = product,
				UserId = this.accountProvider.CurrentAccount.Id
			});
			// This asks whether the file service is fetching this particular product. The
			// IsDownloading property, by contrast, covers any download started by this service.
			if (this.productFileService.IsDownloading(product.Id))
			{
				this.threadManager.BeginInvokeOnMainThread(() => this.dialogService.ShowAlertDialog(LocalizedText.PleaseWait, LocalizedText.Downloading, LocalizedText.Ok));
				return;
			}
			var isLocal = productFileService.IsExtractFileAvailableInLocal(product);
			var filePath = productFileService.GetFilePathForProductExtract(product);
			if (isLocal)
			{
				ReadLocalExtract(product, filePath);
			}
			else
			{
				// The network is checked only when no local copy exists, so a local extract opens
				// offline.
				bool isAvailable = await this.deviceSpecializations.NetworkStatus.IsNetworkAvailable();

				if (!isAvailable)
					this.dialogService.ShowAlertDialog(LocalizedText.NetworkUnreachable, LocalizedText.NeedNetworkForDownload, LocalizedText.Ok);
				else if (IsDownloading)
					this.dialogService.ShowAlertDialog(LocalizedText.PleaseWait, LocalizedText.TooManyDownloads, LocalizedText.Ok);
				else
					await this.TryDownloadAndOpenExtract(product);
			}

		}

		/// <summary>
		/// Passing itself to DownloadError makes the Retry button rerun this whole step. The
		/// password parameter lets the method match the callback type that DownloadError expects.
		/// </summary>
		private async Task TryDownloadAndOpenExtract(ProductModel product, string password = null)
		{
			await this.DownloadExtract(product);
			// Success is judged by whether the extract file now exists locally, because
			// DownloadExtract reports its errors instead of throwing them.
			var isLocal = productFileService.IsExtractFileAvailableInLocal(product);
			if (!isLocal)
				this.DownloadError(this.TryDownloadAndOpenExtract, product);
			else
			{
				var filePath = productFileService.GetFilePathForProductExtract(product);
				this.analyticService.SendEvent("Product", Ar.Read.ToString(), product.Id.ToString(), 1);
				this.ReadLocalExtract(product, filePath);
			}
		}

		public async Task OpenBook(ProductModel product)
		{
			messageSender.Send(new AddToLocalLastReadings()
			{
				Product = product,
				UserId = this.accountProvider.CurrentAccount.Id
			});
			if (this.productFileService.IsDownloading(product.Id))
			{
				this.threadManager.BeginInvokeOnMainThread(() => this.dialogService.ShowAlertDialog(LocalizedText.PleaseWait, LocalizedText.Downloading, LocalizedText.Ok));
				return;
			}

			var account = this.accountProvider.CurrentAccount;
			// Accounts that need an additional right are refused when it has no expiration or it
			// has already expired. For example, an expiration of yesterday blocks the open and one
			// of tomorrow lets it through; accounts without the requirement skip this check.
			if (account.AdditionnalRightRequired && (!account.AdditionnalRightExpiration.HasValue || account.AdditionnalRightExpiration.Value < DateTime.Now))
			{
				this.dialogService.ShowAlertDialog(LocalizedText.DGVNoCreditPopupTitle, LocalizedText.DGVNoCreditPopupText, "Ok");
				return;
			}

			ProductSecurityService productSecurityService = new ProductSecurityService(this.accountProvider, this.productRequest, _cryptoService);
			// The password is fetched before the local check, so the same value is handed to both
			// the local read and the streaming path.
			var password = await productSecurityService.GetPasswordV2(product, null);
			var isLocal = productFileService.IsProductFileAvailableInLocal(product);
			if (isLocal)
			{
				var filePath = productFileService.GetFilePathForProduct(product);
				this.ReadLocalBook(product, filePath, password);
			}
			else
			{
				var isNetworkAvailable = await this.deviceSpecializations.NetworkStatus.IsNetworkAvailable();

				if (!isNetworkAvailable)
					this.dialogService.ShowAlertDialog(LocalizedText.NetworkUnreachable, LocalizedText.NeedNetworkForDownload, LocalizedText.Ok);
				else
				{
					var error = false;
					try
					{
						// Without a right, a product whose formats include mp3 still goes on to
						// streaming. Any other product is refused with a dialog chosen in this
						// order: not a subscriber, only buyable, unsuitable DRM, then a generic
						// message.
						var hasRight = await productSecurityService.HasRightAsync(product.Id);
						if (!hasRight && !product.Extensions.HasMp3())
						{
							if (!accountProvider.CurrentAccount.IsSubscriber)
							{

								// Non-subscribers on Android see the country's register popup when
								// the country config forbids in-app purchase. With no config, or
								// when purchase is allowed, they get the same subscribe alert as
								// other platforms.
								if (osDetector.IsAndroid)
								{
									var config = countryConfigService.CountryConfig;
									if (config != null && !config.InAppPurchaseAllowed)
									{
										dialogService.ShowCustomUnsubscribedDialogForAndroid(config.RegisterPopup);
									}
									else
									{
										dialogService.ShowAlertDialog(LocalizedText.CannotOpenBookPopupTitle, LocalizedText.PleaseSubcribe, LocalizedText.Ok);
									}
								}
								else
									dialogService.ShowAlertDialog(LocalizedText.CannotOpenBookPopupTitle, LocalizedText.PleaseSubcribe, LocalizedText.Ok);

							}
							else if (product.IsOnlyBuyable())
							{
								this.dialogService.ShowAlertDialog(LocalizedText.CannotOpenBookPopupTitle, LocalizedText.ProductOnlyBuyable, LocalizedText.Ok);
							}
							else if (!product.HasGoodDrmForRead())
							{
								this.dialogService.ShowAlertDialog(LocalizedText.CannotOpenBookPopupTitle, LocalizedText.ProductBadDRM, LocalizedText.Ok);
							}
							else
							{
								this.dialogService.ShowAlertDialog(LocalizedText.CannotOpenBookPopupTitle, LocalizedText.CannotReadBook, LocalizedText.Ok);
							}

							// Every refusal ends the open here, after its dialog.
							return;
						}
					}
					catch (Exception e)
					{
						ErrorReportingUtility.Report(e);
						error = true;
					}

					// Errors are recorded in a flag and handled after the catch, so a failed
					// rights check shows one generic alert and nothing is downloaded.
					if (error)
					{
						this.dialogService.ShowAlertDialog(LocalizedText.ErrorOccured, LocalizedText.CannotAccessToBook, LocalizedText.Ok);
						return;
					}
					// Only one download per service runs at a time, so a second book is refused
					// while any download started here is still running.
					if (IsDownloading)
					{
						this.dialogService.ShowAlertDialog(LocalizedText.PleaseWait, LocalizedText.TooManyDownloads, LocalizedText.Ok);
						return;
					}
					// Audio books are streamed from the path a downloaded file would have, without
					// downloading first.
					if (product.HasMp3())
						StreamAudioBook(product, password);
					else
						await this.TryDownloadAndOpenBook(product, password);
				}
			}
		}

		private void StreamAudioBook(ProductModel product, string password)
		{
			var filepath = this.productFileService.GetFilePathForProduct(product);
			this.analyticService.SendEvent("Product", Ar.Read.ToString(), product.Id.ToString(), 1);
			StartStreamingAudioBook(product, filepath, password);
		}

		public void StartStreamingAudioBook(ProductModel product, string filepath, string password)
		{
			if (readerPageLauncher.IsUserReadingBook)
				return;
			UserContext.Current.AddInfo("StreamAudioBook", product.Id);
			threadManager.BeginInvokeOnMainThread(() => LaunchStreaming(product, filepath, password));
		}

		private async Task TryDownloadAndOpenBook(ProductModel product, string password)
		{
			// The download is only queued here and the reader opens from its completion. A download
			// that could not be queued (its failure is caught inside Download) shows DownloadError.
			await this.Download(product);
			if (!productFileService.IsDownloading(product.Id) && !productFileService.IsProductFileAvailableInLocal(product))
				this.DownloadError(this.TryDownloadAndOpenBook, product, password);
		}

		/// <summary>
		/// Reports the failure, shows a Retry/Cancel alert and publishes an
		/// InstallationProductError event with the product's title and theme ids. Retry calls the
		/// given download step again only if no download of this service is running at the moment
		/// of the tap; Cancel is given no action.
		/// </summary>
		public void DownloadError(Func<ProductModel, string, Task> tryDownload, ProductModel product, string password = null)
		{
			ErrorReportingUtility.Report("Error while downloading product " + product.Id);
			this.dialogService.ShowAlertDialog(LocalizedText.ErrorDuringDownloadTitle, LocalizedText.ErrorDuringDownloadMessage, LocalizedText.Retry,
				async () =>
				{
					if (!IsDownloading)
						await tryDownload(product, password);
				}, LocalizedText.Cancel, null);
			messageSender.Publish(new InstallationProductError()
			{
				ProductId = product.Id,
				ProductTitle = product.Title,
				ProductRootThemeId = product.RootThemeId,
				ProductThemeId = product.ThemeId
			});
		}


		public bool IsDownloading
		{
			get
			{
				lock (locked)
				{
					return isDownloading;
				}
			}
			set
			{
				lock (locked)
				{
					isDownloading = value;
				}
			}
		}

		/// <summary>
		/// Follows the same pattern as DownloadExtract: errors are reported, not thrown, and the
		/// flag is cleared in finally. Whether the file actually arrived is checked by the caller.
		/// </summary>
		private async Task Download(ProductModel product)
		{
			try
			{
				IsDownloading = true;
				await productFileService.DownloadProductAsync(product);
			}
			catch (Exception e)
			{
				ErrorReportingUtility.Report(e);
			}
			finally
			{
				IsDownloading = false;
			}


		}

		/// <summary>
		/// Launch failures are reported and swallowed. Unlike LaunchReader, this gives no result
		/// and no retry dialog.
		/// </summary>
		public void LaunchStreaming(ProductModel product, string filepath, string password, bool isExtract = false)
		{
			try
			{
				readerPageLauncher.StartStreaming(product, filepath, password, isExtract);
			}
			catch (Exception e)
			{
				ErrorReportingUtility.Report(e);
			}
		}

		/// <summary>
		/// Being async void, this hands control back to its caller at the first await, and the
		/// caller cannot observe the result. On a Failed result, the Retry action deletes the file
		/// and runs OpenExtract or OpenBook again on a pool thread, so the whole open flow,
		/// including a fresh download, repeats.
		/// </summary>
		public async void LaunchReader(ProductModel product, string filename, bool isExtract = false)
		{
			var result = await LaunchReader(filename, product, isExtract);
			try
			{
				if (result == ReaderPage.ResultStatus.Failed)
				{
					this.dialogService.ShowAlertDialog(LocalizedText.Error, LocalizedText.CorruptedBook, LocalizedText.Retry,
						() =>
						{
							fileService.DeleteFile(filename);
							if (isExtract)
								Task.Run(() => OpenExtract(product));
							else
								Task.Run(() => OpenBook(product));

						},
						LocalizedText.Cancel, null);
				}
			}
			catch (Exception ex)
			{
				ErrorReportingUtility.Report(ex);
			}
		}



		/// <summary>
		/// Picks the reader in a fixed order. A file name ending exactly in .pdf or .mp3 wins
		/// first; then the product's formats are tried as epub, pdf, mp3, using the extract's
		/// formats when isExtract is true. For example, book.PDF fails the case-sensitive extension
		/// test, so an epub product opens it in the epub reader. Extracts get an empty password,
		/// and full files get one from ProductSecurityService. When no format matches, the product
		/// is locked through the files cleaner and Failed is returned.
		/// </summary>
		public async Task<ReaderPage.ResultStatus> LaunchReader(string filePath, ProductModel product, bool isExtract = false)
		{
			try
			{
				ProductSecurityService securityService = new ProductSecurityService(accountProvider, productRequest, _cryptoService);
				var password = !isExtract ? await securityService.GetPasswordV2(product, null) : string.Empty;

				if (System.IO.Path.GetExtension(filePath) == ".pdf")
				{
					readerPageLauncher.StartPdfReader(filePath, password, product, isExtract);
					return ReaderPage.ResultStatus.Succeed;
				}

				if (System.IO.Path.GetExtension(filePath) == ".mp3")
				{
					readerPageLauncher.StartAudioReader(filePath, password, product, isExtract);
					return ReaderPage.ResultStatus.Succeed;
				}

				var hasEpub = isExtract ? product.Extract.Extensions.HasEpub() : product.HasEpub();
				if (hasEpub)
				{
					readerPageLauncher.Start(filePath, password, product, isExtract);
					return ReaderPage.ResultStatus.Succeed;
				}

				var hasPdf = isExtract ? product.Extract.Extensions.HasPdf() : product.HasPdf();
				if (hasPdf)
				{
					readerPageLauncher.StartPdfReader(filePath, password, product, isExtract);
					return ReaderPage.ResultStatus.Succeed;
				}

				var hasMp3 = isExtract ? product.Extract.Extensions.HasMp3() : product.HasMp3();
				if (hasMp3)
				{
					readerPageLauncher.StartAudioReader(filePath, password, product, isExtract);
					return ReaderPage.ResultStatus.Succeed;
				}


				ErrorReportingUtility.Report("No pdf, no epub, no mp3, product " + product.Id);

				filesCleaner.LockProduct(product.Id);
				return ReaderPage.ResultStatus.Failed;
			}
			catch (Exception ex)
			{
				// Any exception, including one from the password lookup, also yields Failed and
				// therefore the same retry dialog in the caller.
				ErrorReportingUtility.Report(ex);

				return ReaderPage.ResultStatus.Failed;
			}
		}
	}
}
