/*
 * Turns a reading session into tracking events. StartReading sets the product and format and
 * restarts a stopwatch. Each PageChanged first publishes a PageRead for the page being left, if it
 * stayed on screen at least three seconds, then stores the new page and publishes PageTurned.
 * ResumeReading restarts the timing of the stored page, and StopReading publishes the pending page
 * and hands the stopwatch's total to the app rating service.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Models;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Reader.Events;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.Rest.MobileApp;
using PelriRia.Rest.MobileApp.Models;

namespace PelriRia.MobileApp.Services.Concretes
{
	public class ReaderStatService : IReaderStatService
	{
		private readonly IMessageSender messageSender;
		private readonly IAccountProvider accountProvider;
		private readonly IMobileAppRequest mobileAppRequest;
		private readonly IAppRatingService appRatingService;

		private const int unitOfTime = 3; // In seconds

		private int productId;
		/// <summary>
		/// Set once a PageRead has gone out for previousState, so the same page is not counted
		/// twice; ResumeReading and PageChanged clear it.
		/// </summary>
		private bool published;
		private ReaderStatsDataModel previousState;
		/// <summary>
		/// Static, so every instance shares one stopwatch; StartReading resets it.
		/// </summary>
		private static Stopwatch readingTime = new Stopwatch();

		public ReaderStatService(IAccountProvider accountProvider, IMessageSender messageSender, IMobileAppRequest mobileAppRequest, IAppRatingService appRatingService)
		{
			this.accountProvider = accountProvider;
			this.messageSender = messageSender;
			this.mobileAppRequest = mobileAppRequest;
			this.appRatingService = appRatingService;
		}


		public async Task SendReadStatsAsync(Rest.MobileApp.Models.ReadingStatsModel model)
		{
			await mobileAppRequest.SendReadingStatsAsync(model).ConfigureAwait(false);
		}

		ProductExtension extension;
		public void StartReading(int productId, ProductExtension extension)
		{
			this.productId = productId;
			this.extension = extension;
			previousState = null;

			readingTime.Reset();
			readingTime.Start();
		}

		public void ResumeReading()
		{
			if (previousState != null)
			{
				previousState.EventDate = DateTime.Now;
				published = false;
			}
		}

		public void StopReading()
		{
			publishCurrentState();
			readingTime.Stop();
			Task.Run(() => appRatingService.TrySetActionDoneForAppRating(readingTime.Elapsed));
		}

		public void PageChanged(ReaderStatsDataModel model)
		{
            var account = accountProvider.CurrentAccount;
			// Publishing before previousState is replaced credits the elapsed time to the page
			// being left, not to the new one.
			publishCurrentState();
			previousState = model;
			published = false;
			
			messageSender.Publish(new PageTurned()
			{
				Format = extension,
				PagePositionInBook = model.PagePosition,
				Percent = (int)model.Percent,
				ProductId = productId,
				TrackingId = account.TrackingId,
				UserId = account.Id,
				ContentCFI = model.ContentCFI,
				IdRef = model.IdRef,
			});
		}

		private void publishCurrentState()
		{
			var account = accountProvider.CurrentAccount;
			var now = DateTime.Now;
			if (previousState != null && !published)
			{
				var elapsed = now - previousState.EventDate;
				// Pages shown for under three seconds publish nothing. For example, Percent 12.3
				// and PageSize 0.8 give FromPart floor(24.6)=24 and ToPart floor(26.2)=26, clamped
				// to 0..200, and 10 seconds give Count 10/3=3 and Second 10.
				if (elapsed.TotalSeconds >= unitOfTime)
				{
					var fromPart = Math.Max(0, (int)Math.Floor(previousState.Percent * 2));
					var toPart = Math.Min(200, (int)Math.Floor((previousState.Percent + previousState.PageSize) * 2));
					messageSender.Publish(new PageRead()
					{
						FromPart = fromPart,
						ToPart = toPart,
						Count = (int)(elapsed.TotalSeconds / unitOfTime),
						Second = (int)elapsed.TotalSeconds,
						EventDate = now,
						TrackingId = account.TrackingId,
						UserId = account.Id,
						ProductId = productId,
					});
					published = true;
				}
			}
		}
	}
}
