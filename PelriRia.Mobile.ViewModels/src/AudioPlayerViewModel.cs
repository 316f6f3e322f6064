/*
 * Plays an audiobook either by streaming chapters from a remote service or from a
 * password-protected zip that is unpacked into per-chapter mp3 files, and keeps the player UI
 * state in sync with the shared media manager. Init supplies the product, file path and password,
 * and Initialize attaches the player event handlers. SelectPlayingStrategy must run before
 * StartPlayer, which branches on the chosen strategy. StartPlayer builds ChaptersList and
 * MediaItems, restores the saved auto bookmark, queues the items and seeks to the bookmark. Event
 * handlers then update chapter, progress and state and enforce extract limits, while the commands
 * drive the media manager directly. ChaptersList is held by AudioBookmarkSaver, so both objects
 * see the same chapter list.
 */
using MediaManager;
using MediaManager.Library;
using MediaManager.Media;
using MediaManager.Playback;
using Newtonsoft.Json;
using MvvmCross.Commands;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Bookmarks;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Business.Products.RemoteModels;
using PelriRia.MobileApp.Business.Products.Services;
using PelriRia.MobileApp.Business.Reader.Events;
using PelriRia.MobileApp.Business.Reporting;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Bookmarks.Services;
using PelriRia.MobileApp.EventSourcing.Messaging.Services;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;
using PelriRia.MobileApp.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using PelriRia.Mobile.ViewModels.AudioStrategies;
using PelriRia.Mobile.ViewModels.Helpers;
using PelriRia.Mobile.ViewModels.Parameters;
using PelriRia.Mobile.ViewModels.Resources;
using BookmarkModel = PelriRia.MobileApp.Business.Bookmarks.BookmarkModel;
using PositionChangedEventArgs = MediaManager.Playback.PositionChangedEventArgs;
using System.Text.RegularExpressions;

namespace PelriRia.Mobile.ViewModels
{
    public class AudioPlayerViewModel : BaseViewModel
    {
        /// <summary>
        /// Streaming root that SetChaptersListFromAPI extends with the product id, document id and
        /// audio path to build each chapter's stream URL.
        /// </summary>
        public static string YsBaseUrl => PelriRia.MobileApp.Business.Helpers.Config.GetStreamingServiceUrl() + "/v2/products/";

        public const string YSAuthTokenHeader = "YS-AUTH";

        /// <summary>
        /// Scheme prepended to local chapter paths so the media manager treats them as file URIs.
        /// </summary>
        const string Prefix = "file://";

        private IInAppPurchaseService _inAppPurchaseService;
        private readonly IAccountProvider _accountProvider;
        private readonly IAppRatingService _appRatingService;
        private readonly IZipUnpackService _zipUnpackService;
        private readonly IProductRemoteService _productRemoteService;

        private IDialogService _dialogService;
        private IFileService _fileService;
        private IMessageSender _messageSender;
        private IReaderStatService _readerStatService;
        private IStorageDirectories _storageDirectories;
        private IBookmarkService _bookmarkService;
        private readonly IModelDataGateway _dataGateway;

        /// <summary>
        /// Gates progress and time updates in OnMediaPositionChanged; StartPlayer clears it while a
        /// streamed book is set up and sets it once setup ends, and ViewDestroy clears it when
        /// playback has stopped.
        /// </summary>
        public bool BookmarkSet { get; set; }
        /// <summary>
        /// Extract state comes from SetExtractRestrictionsOnPlaylist: the mode flag, the first
        /// chapter that is cut short, and the position at which playback of that chapter is
        /// stopped.
        /// </summary>
        private bool _isInExtractMode = false;
        private AudioChapterModel _extractChapter;
        private TimeSpan _extractStopTime;
        private DateTime _previousBookMarkTime;

        /// <summary>
        /// The auto bookmark chosen by SetBookMark; PageNumber is read as a zero-based chapter
        /// index and Progress as seconds into that chapter.
        /// </summary>
        private BookmarkModel _audioBookmark;
        private AudioBookmarkSaver _audioBookmarkSaver;
        /// <summary>
        /// Set when no bookmark is available so the first position event can clear the busy state
        /// that PlayAtBookMark left on.
        /// </summary>
        private bool _isInFirstPlayMode = false;


        #region observable

        private ObservableCollection<string> _chapterListNames;
        public ObservableCollection<string> ChapterListNames
        {
            get => _chapterListNames;
            set => SetProperty(ref _chapterListNames, value);
        }

        /// <summary>
        /// Shared player instance; its queue and events outlive this view model, which is why
        /// StartPlayer checks whether the queue already holds this book.
        /// </summary>
        public IMediaManager MediaManager { get; set; }

        /// <summary>
        /// Stored in the bookmark saver rather than here, so assigning or reading it goes through
        /// that object.
        /// </summary>
        public List<AudioChapterModel> ChaptersList
        {
            get { return _audioBookmarkSaver.ChaptersList; }
            set { _audioBookmarkSaver.ChaptersList = value; }
        }

        /// <summary>
        /// Queue items built in chapter order from ChaptersList, so a queue index equals a chapter
        /// index.
        /// </summary>
        public List<MediaItem> MediaItems { get; private set; }

        private int _currentChapter;

        /// <summary>
        /// Seconds into the bookmarked chapter at which playback resumes, taken from the bookmark's
        /// Progress.
        /// </summary>
        public double StartTimePositionInBook { get; set; }


        /// <summary>
        /// True only while UnpackChapter is extracting an entry; StartPlayer also clears it if
        /// unpacking fails.
        /// </summary>
        public bool IsZipFileBeingExtracted { get; set; }

        #endregion

        #region constructors

        /// <summary>
        /// Every player command except navigation and chapter picking is disabled while NewIsBusy
        /// is true, so user input can't collide with setup or bookmark seeking.
        /// </summary>
        public AudioPlayerViewModel(IMvxNavigationService navigationService,
           IModelDataGateway dataGateway,
           IAccountProvider accountProvider,
           IMessageSender messageSender,
           IReaderStatService readerStatService,
           IAppRatingService appRatingService,
           IZipUnpackService zipUnpackService,
           IFileService fileService,
           INetworkStatusService networkService,
           IDialogService dialogService,
           IProductRemoteService productRemoteService,
           IStorageDirectories storageDirectories,
           IMediaManager mediaManager,
           IBookmarkService bookmarkService,
           AudioBookmarkSaver audioBookmarkSaver,
           IInAppPurchaseService inAppPurchaseService
            ) : 
            base(navigationService)
        {
            _inAppPurchaseService = inAppPurchaseService;
            _audioBookmarkSaver = audioBookmarkSaver;
            _bookmarkService = bookmarkService;
            _dataGateway = dataGateway;
            _accountProvider = accountProvider;
            _messageSender = messageSender;
            _readerStatService = readerStatService;
            _appRatingService = appRatingService;
            _zipUnpackService = zipUnpackService;
            _fileService = fileService;
            _dialogService = dialogService;
            _productRemoteService = productRemoteService;
            _storageDirectories = storageDirectories;
            MediaManager = mediaManager;

            PreviousChapterCommand = new MvxAsyncCommand(GoToPreviousChapter, () => { return !NewIsBusy; });
            NextChapterCommand = new MvxAsyncCommand(GoToNextChapter, () => { return !NewIsBusy; });
            ShowChaptersListCommand = new MvxAsyncCommand(ShowChaptersList, () => { return !NewIsBusy; });
            MuteCommand = new MvxCommand(MuteUnMute, () => { return !NewIsBusy; });
            PlayPauseCommand = new MvxAsyncCommand(PlayPause, () => { return !NewIsBusy; });
            StepForwardCommand = new MvxAsyncCommand(StepForward, () => { return !NewIsBusy; });
            StepBackwardCommand = new MvxAsyncCommand(StepBackward, () => { return !NewIsBusy; });
            SeekCommand = new MvxAsyncCommand(Seek, () => { return !NewIsBusy; });

            NavigateBackCommand = new MvxAsyncCommand(() => navigationService.Close(this));
            ChapterSelectedCommand = new MvxAsyncCommand<string>((chapterName) => ChapterSelected(chapterName));
            CancelChapterSelectionCommand = new MvxCommand(CancelChapterSelection);

            ChapterListNames = new ObservableCollection<string>();
        }

        #endregion


        /// <summary>
        /// Errors from base initialization or event attachment are reported and swallowed, so the
        /// view still opens without player event handling.
        /// </summary>
        public async override Task Initialize()
        {
            try
            {
                await base.Initialize();

                SetMediaManagerProps();
            }
            catch (Exception e)
            {
                ErrorReportingUtility.Report(e, nameof(Initialize), nameof(AudioPlayerViewModel));
            }
        }




        /// <summary>
        /// Forwards CanSeek changes over MessagingCenter so views can enable or disable their seek
        /// control.
        /// </summary>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(CanSeek))
            {
                MessagingCenter.Instance.Send<AudioPlayerViewModel, bool>(this, "CanSeekChangedMessage", CanSeek);
            }
        }

        /// <summary>
        /// Deletes every passed bookmark, but only when there are at least two; a list with a
        /// single entry is left untouched.
        /// </summary>
        private void DeleteUselessBookMarks(List<BookmarkModel> bookmarkModels)
        {
            if (bookmarkModels.Count > 1)
            {
                foreach (var bm in bookmarkModels)
                {
                    _dataGateway.BookmarkRepository.Delete(bm);
                }
            }
        }

        private void DisplayBookMark(string message, BookmarkModel bookmark)
        {
        }

        /// <summary>
        /// Keeps the auto bookmark with the lowest RowId as the one to resume from and hands it to
        /// the bookmark saver. If no bookmark matches, _audioBookmark keeps whatever value it
        /// already had.
        /// </summary>
        private void SetBookMark()
        {
            // Only auto bookmarks for this user and product are considered.
            var bookmarks = _dataGateway.BookmarkRepository
              .Find(f => f.UserId == _accountProvider.CurrentAccount.Id
              && f.Type == MobileApp.Business.Bookmarks.BookmarkType.Auto && f.ProductId == Product.Id).ToArray();

            if (bookmarks != null && bookmarks.Any())
            {
                var personalBookmarks = bookmarks.Where(b => b.ProductId == Product.Id);

                _audioBookmark = bookmarks.OrderBy(p => p.RowId).FirstOrDefault(b => b.ProductId == Product.Id);

                // The kept bookmark is removed from the list first, so only the others are
                // candidates for deletion; with three matches, two are passed on and deleted.
                var toDelete = personalBookmarks.ToList();
                toDelete.Remove(_audioBookmark);
                DeleteUselessBookMarks(toDelete);
            }

            _audioBookmarkSaver.Initialize(this, _audioBookmark);
        }

        /// <summary>
        /// Runs on the main thread and returns at once, so callers can't await setup. There are
        /// three paths. If the queue already holds this product, identified by the first item's
        /// image and title, and it is playing, the view reattaches to the current chapter. A
        /// streamed book fetches chapters, clears the queue and resumes from the bookmark. A
        /// downloaded book unpacks mp3 files and resumes from the bookmark.
        /// </summary>
        public void StartPlayer()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // force state
                if (MediaManager.Queue != null && MediaManager.Queue.Any() && MediaManager.Queue.FirstOrDefault().ImageUri == Product.ImageUrl && MediaManager.Queue.FirstOrDefault().Title == Product.Title && MediaManager.IsPlaying())
                {
                    // Only the chapter list is rebuilt for streaming here; the queue is left
                    // alone, so playback continues without restarting.
                    CurrentChapter = MediaManager.Queue.CurrentIndex;
                    if (CurrentPlayingStrategy == StrategyTypeEnum.StreamStrategy)
                    {
                        await SetChaptersListFromAPI();
                    }
                }
                else if (CurrentPlayingStrategy == StrategyTypeEnum.StreamStrategy)
                {
                    // Progress updates stay off until the queue is rebuilt and the bookmark seek
                    // is done, so the bar doesn't show the wrong chapter's position.
                    BookmarkSet = false;

                    await SetChaptersListFromAPI();

					// Clearing after SetChaptersListFromAPI keeps the old queue until the new
					// MediaItems exist.
					if (MediaManager.Queue != null && MediaManager.Queue.Any()) MediaManager.Queue.Clear();

					SetBookMark();
                    CurrentChapter = 0;
                    
                    await MediaManager.Play(MediaItems);

                    if (_audioBookmark != null)
                    {
                        var currentChapter = _audioBookmark.PageNumber;

                        await PlayAtBookMark(currentChapter);                       
                    }
                }
                else if (CurrentPlayingStrategy == StrategyTypeEnum.DownloadStrategy)
                {
                    NewIsBusy = true;
                    // Chapters are extracted into a folder named after the product id, next to the
                    // zip file.
                    var rootDirectory = _fileService.GetDirectoryFromFilePath(FilePath);
                    AudioFilesDirectory = rootDirectory + "/" + Product.Id;
                    if (!_fileService.DirectoryExists(AudioFilesDirectory))
                    {
                        _fileService.CreateDirectory(AudioFilesDirectory);
                    }

                    _audioBookmarkSaver.Initialize(this, _audioBookmark);
                    // Counted before unpacking so it can be compared with the number of zip
                    // entries below.
                    var files = _fileService.GetFilesInDirectory(AudioFilesDirectory, "mp3");
                    
                    var zipEntries = await Task.Run(() => _zipUnpackService.GetAllZipEntries(FilePath, Password));                    
                    MediaManager.Queue.Clear();
                    // Entries are sorted by name so that chapter order, queue order and bookmark
                    // PageNumber all agree.
                    SetChaptersListLocally(zipEntries.OrderBy(ze => ze).ToList());

                    SetBookMark();

                    if (_audioBookmark != null)
                    {
                        CurrentChapter = _audioBookmark.PageNumber;
                    }
                    else
                    {
                        CurrentChapter = 0;
                    }
                  
                    try
                    {
                        // A count mismatch between existing mp3 files and zip entries triggers a
                        // full pass; UnpackChapter itself skips chapters whose file already
                        // exists.
                        if (files.Count != zipEntries.Count())
                        {

                            foreach (var chapterModel in ChaptersList)
                            {
                                await UnpackChapter(chapterModel);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        var msg = $"### Error while unpacking chapters locally." +
                            $"ExceptionMessage: {ex.Message} StackTrace: {ex.StackTrace}";
                        ErrorReportingUtility.Report(msg, nameof(StartPlayer), nameof(AudioPlayerViewModel), LogLevel.Info);
                        // After reporting, the busy state is cleared and playback is not started.
                        IsZipFileBeingExtracted = false;
                        NewIsBusy = false;
                        return;
                    }

                    await MediaManager.Play(MediaItems);
                    if (_audioBookmark != null) await PlayAtBookMark(_audioBookmark.PageNumber);

                    NewIsBusy = false;
                }
                // Reached after any of the three branches, but not after an unpacking failure,
                // because that path returns early.
                _readerStatService.StartReading(Product.Id, ProductExtension.Mp3);

                BookmarkSet = true;
                OnBookOpened();
            });
        }

        /// <summary>
        /// Jumps to the given chapter and the bookmark's second offset. For streaming, audio is
        /// silenced first (muted on Android, paused elsewhere), then fixed waits of 2s or 3s give
        /// the player time to load before PlayQueueItem and SeekTo. A bookmark with PageNumber 3
        /// and Progress 75.5 plays queue item 3 and seeks to 00:01:15.5.
        /// </summary>
        private async Task PlayAtBookMark(int currentChapter)
		{
            NewIsBusy = true;

            if (CurrentPlayingStrategy == StrategyTypeEnum.StreamStrategy)
			{
                // Mute or Pause
                if (Device.RuntimePlatform == Device.Android) MediaManager.Volume.Muted = true; else await MediaManager.Pause();

				if (_audioBookmark != null)
				{
					// Wait for MediaManager to be ready
					if (Device.RuntimePlatform == Device.Android)
					{
						await Task.Delay(2000);
					}
					else
					{
						await Task.Delay(3000);
					}


					CurrentChapter = currentChapter;
					StartTimePositionInBook = decimal.ToDouble(_audioBookmark.Progress);

					await MediaManager.PlayQueueItem(currentChapter);
					TimeSpan bookMarkPosition = TimeSpan.FromSeconds(decimal.ToDouble(_audioBookmark.Progress));


					// Wait for MediaManager to run chapter
					if (Device.RuntimePlatform == Device.Android)
					{
						await Task.Delay(2000); // Wait at least 1 second to not jump progress bar to the beginning
					}
					else
					{
						await MediaManager.Pause();
						await Task.Delay(3000);
					}


					await MediaManager.SeekTo(bookMarkPosition);

					NewIsBusy = false;


                    // Un-mute or Play
                    if (Device.RuntimePlatform == Device.Android) MediaManager.Volume.Muted = false; else await MediaManager.Play();
				}
				else
				{
					// With no bookmark, busy stays on until the first position event from the
					// player clears it via _isInFirstPlayMode.
					NewIsBusy = true;
					_isInFirstPlayMode = true;
				}
			}
			else
			{
				// Local files load quickly, so no waits or muting are used before seeking.
				if (_audioBookmark != null)
				{
					CurrentChapter = currentChapter;
					StartTimePositionInBook = decimal.ToDouble(_audioBookmark.Progress);

					await MediaManager.PlayQueueItem(currentChapter);
					TimeSpan bookMarkPosition = TimeSpan.FromSeconds(decimal.ToDouble(_audioBookmark.Progress));

					await MediaManager.SeekTo(bookMarkPosition);
					NewIsBusy = false;
				}
				else
				{
					NewIsBusy = true;
					_isInFirstPlayMode = true;
				}
			}
		}

		/// <summary>
		/// Detaching first means a repeated call doesn't attach each handler twice. Failed items
		/// are skipped, and the queue repeats as a whole.
		/// </summary>
		private void SetMediaManagerProps()
        {
            ClearPlayerEvents();

            MediaManager.PositionChanged += OnMediaPositionChanged;
            MediaManager.MediaItemFailed += OnMediaItemFailed;
            MediaManager.MediaItemFinished += OnMediaItemFinished;
            MediaManager.MediaItemChanged += OnMediaItemChanged;

            MediaManager.PlayNextOnFailed = true;
            MediaManager.RepeatMode = RepeatMode.All;
        }

        /// <summary>
        /// Every chapter item carries the product's title and cover, which StartPlayer later
        /// compares to recognize an already playing book.
        /// </summary>
        private MediaItem MediaItemFromChapter(AudioChapterModel chapter)
        {
            var mediaItem = new MediaItem(chapter.MediaUrl)
            {
                ImageUri = Product.ImageUrl,
                DisplayImageUri = Product.ImageUrl,
                Image = Product.ImageUrl,
                AlbumImageUri = Product.ImageUrl,
                DisplayTitle = Product.Title,
                Title = Product.Title,
                DisplayImage = Product.ImageUrl,
            };
            return mediaItem;
        }

		/// <summary>
		/// Syncs CurrentChapter to the queue index whenever the player moves to another item, and
		/// restarts playback if the change left it stopped. Play is not awaited.
		/// </summary>
		private void OnMediaItemChanged(object sender, MediaItemEventArgs e)
		{
			CurrentChapter = MediaManager.Queue.CurrentIndex;
			if (!MediaManager.IsPlaying())
			{
				MediaManager.Play();
			}
			PlayingState = PlayingState.Playing;
		}

        /// <summary>
        /// When the last chapter ends, the player is stopped and the user is told the book is
        /// finished.
        /// </summary>
        void OnMediaItemFinished(object sender, MediaItemEventArgs e)
        {
            CurrentChapter = MediaManager.Queue.CurrentIndex;

            if (!MediaManager.Queue.HasNext)
            {
                _dialogService.ShowAlertDialog(string.Empty, LocalizedText("AudioBookEndReached"), LocalizedText("Ok"));
                PlayingState = PlayingState.Paused;
                MediaManager.Stop();
            }
        }
        /// <summary>
        /// Refreshes play state and the progress bar from the player when the view returns, since
        /// position events may have been ignored while it was hidden.
        /// </summary>
        public override void ViewAppearing()
        {
            if (MediaManager.IsPlaying()) PlayingState = PlayingState.Playing;

            ProgressPercentage = GetProgressPercentFromCurrentMedia(MediaManager.Position, MediaManager.Duration);

            base.ViewAppearing();
        }

        /// <summary>
        /// Any item failure stops playback and clears busy. If streaming without a connection, a
        /// connection-lost alert is shown, otherwise an access error is reported and shown. Both
        /// dialogs close the view on confirm.
        /// </summary>
        void OnMediaItemFailed(object sender, MediaItemFailedEventArgs e)
        {
            var errorReport = $"### Media Item Failed for product: {Product.Id} At Chapter: {_currentChapter} Message: {e.Message}, Is Internet connection available: {IsInternetAvailable}";
            ErrorReportingUtility.Report(errorReport, LogLevel.Info);

            MediaManager.Stop();
            NewIsBusy = false;
            PlayingState = PlayingState.Stopped;
            if (!IsInternetAvailable && CurrentPlayingStrategy == StrategyTypeEnum.StreamStrategy)
            {
                _dialogService.ShowAlertDialog(LocalizedText("ErrorOccured"),
                  LocalizedText("InternetConnectionLost"), LocalizedText("Ok"), async () =>
                  {
                      await _navigationService.Close(this);
                  });

            }
            else
            {
                var errorMessage = $"### Error playing media item {e.MediaItem.DisplayTitle } with Id: {e.MediaItem.Id} Exception: {JsonConvert.SerializeObject(e.Exeption)}";
                ErrorReportingUtility.Report(errorMessage, LogLevel.Info);

                _dialogService.ShowAlertDialog(LocalizedText("ErrorOccured"),
                    LocalizedText("AccessError"), LocalizedText("Ok"), 
                    async () => { await _navigationService.Close(this); }); 
            }
        }

		void OnMediaPositionChanged(object sender, PositionChangedEventArgs e)
		{
			// Disable async to false at downloaded files as for first chapter loading
			
			if (_isInFirstPlayMode)
			{
				NewIsBusy = false;
				_isInFirstPlayMode = false;
			}
			

			// In extract mode, playback of the cut-short chapter stops within 5 seconds of its
			// allowed length; with ChapterDuration 120, it stops once the position reaches 115s,
			// and then the purchase flow starts.
			if (CurrentPlayingStrategy == StrategyTypeEnum.StreamStrategy)
            {
                if (_isInExtractMode && _extractChapter == ChaptersList[CurrentChapter])
                {
                    if ((_extractStopTime - MediaManager.Position).TotalSeconds <= 5)
                    {
                        MediaManager.Stop();
                        PlayingState = PlayingState.Stopped;
                        _dialogService.ShowAlertDialog(string.Empty, TextResources.ExtractTerminated, TextResources.Ok, () => 
                        { });
                        InvokeInAppPurchases();
                    }
                }
            }

            // Progress is only updated while playing and after setup, so seeks during bookmark
            // restore don't move the bar.
            if (BookmarkSet && MediaManager.IsPlaying())
            {
                TotalDuration = MediaManager.Duration.ToString(@"mm\:ss");
                TotalPlayed = MediaManager.Position.ToString(@"mm\:ss");
                ProgressPercentage = GetProgressPercentFromCurrentMedia(e.Position, MediaManager.Duration);
            }
        }

        /// <summary>
        /// Sends the negation of NewIsBusy, so listeners receive true when the player is ready for
        /// input.
        /// </summary>
        protected override void OnBusySet(bool busyValue)
        {
            MessagingCenter.Instance.Send<AudioPlayerViewModel, bool>(this, "IsBusyChangedMessage", !NewIsBusy);
        }

        void ClearPlayerEvents()
        {
			MediaManager.PositionChanged -= OnMediaPositionChanged;
			MediaManager.MediaItemFailed -= OnMediaItemFailed;
			MediaManager.MediaItemFinished -= OnMediaItemFinished;
			MediaManager.MediaItemChanged -= OnMediaItemChanged;
		}

		/// <summary>
		/// Handlers are always detached, but the player is stopped and the saver's event cleared
		/// only when nothing is playing, so audio keeps running after the view closes if it was
		/// playing.
		/// </summary>
		public override void ViewDestroy(bool viewFinishing = true)
        {
            ClearPlayerEvents();
            
            if(!MediaManager.IsPlaying())
            {
                MediaManager.Stop();
                BookmarkSet = false;

                _audioBookmarkSaver.ClearEvent();
            }
            
            base.ViewDestroy(viewFinishing);
        }

        private bool SetChaptersListLocally(List<string> chaptersName)
        {
            ChaptersList = new List<AudioChapterModel>();
            var index = 0;
            foreach (var cn in chaptersName)
            {
                ChaptersList.Add(new AudioChapterModel
                {
                    ChapterFileName = cn,
                    OrderId = index,
                    MediaUrl = Prefix + AudioFilesDirectory + "/" + RemoveSpecialChars(cn)
                });
                index++;
            }

            SetChapterListNamesFromChapterList();

            CurrentChapter = 0;

            MediaItems = ChaptersList.Select(MediaItemFromChapter).ToList();

            return ChaptersList.Any();
        }

        /// <summary>
        /// Returns immediately if the chapter's file already exists. Otherwise the entry is
        /// extracted off the UI thread and renamed so its name matches the MediaUrl built in
        /// SetChaptersListLocally.
        /// </summary>
        public async Task UnpackChapter(AudioChapterModel chapter)
        {
            if (_fileService.FileExists(chapter.MediaUrl)) return;

            IsZipFileBeingExtracted = true;
            await Task.Run(() => _zipUnpackService.UnpackZipEntry(FilePath, chapter.ChapterFileName, AudioFilesDirectory,
                                                   Password));
            IsZipFileBeingExtracted = false;
            chapter.ChapterFileName = RenameIfNeeded(chapter.ChapterFileName);
        }

        /// <summary>
        /// Renames only if the original file exists and the cleaned name is not taken yet; the
        /// cleaned name is returned either way so the model matches MediaUrl.
        /// </summary>
        private string RenameIfNeeded(string chapterName)
        {
            var cleanName = RemoveSpecialChars(chapterName);

            if (cleanName == chapterName) return chapterName;

            if (_fileService.FileExists(AudioFilesDirectory + "/" + chapterName) &&
                !_fileService.FileExists(AudioFilesDirectory + "/" + cleanName))
            {
                _fileService.RenameFile(AudioFilesDirectory + "/" + chapterName,
                    AudioFilesDirectory + "/" + cleanName);
            }

            return cleanName;
        }

        /// <summary>
        /// Keeps only ASCII letters, digits, dot, underscore and slash; "Ch 2-a.mp3" becomes
        /// "Ch2a.mp3".
        /// </summary>
        public string RemoveSpecialChars(string input)
        {
            return Regex.Replace(input, "[^0-9a-zA-Z\\._/]", string.Empty);
        }

        /// <summary>
        /// Fetches the playlist with the account token and applies extract limits before the
        /// chapters are renamed and given stream URLs. Each chapter URL is the base URL followed by
        /// product id, "/documents/", its document id and "/audio/stream".
        /// </summary>
        private async Task SetChaptersListFromAPI()
        {
            var productStreamingInfo = 
                await _productRemoteService.GetAudioBookInfoFromStreamingAPI(YsBaseUrl, Product.Id, _accountProvider.CurrentAccount.Token);
            
			SetExtractRestrictionsOnPlaylist(productStreamingInfo.PlaylistModel.ToList());
            
            ChaptersList = productStreamingInfo.PlaylistModel.ToList();
            SetChapterListNamesFromChapterList();
            foreach (var chapter in ChaptersList)
            {
                chapter.MediaUrl = YsBaseUrl + Product.Id + "/documents/" + chapter.DocumentId + "/audio/stream";
            }
            MediaItems = ChaptersList.Select(MediaItemFromChapter).ToList();
        }

        /// <summary>
        /// A chapter counts as an extract when its allowed duration is shorter than its real
        /// duration or is zero. The first such chapter sets the stop time, and notification skip
        /// controls are hidden only in that case.
        /// </summary>
        private void SetExtractRestrictionsOnPlaylist(List<AudioChapterModel> playlist)
        {
			Func<AudioChapterModel, bool> isExtractChapter = pl => pl.ChapterDuration < pl.ChapterRealDuration || pl.ChapterDuration == 0;

			_isInExtractMode = playlist.Any(isExtractChapter);
            _extractChapter = playlist.FirstOrDefault(isExtractChapter);
            if (_extractChapter != null)
            {
				_extractStopTime = TimeSpan.FromSeconds(_extractChapter.ChapterDuration);
				
                MediaManager.Notification.ShowNavigationControls = !_isInExtractMode;
            }
        }

        /// <summary>
        /// Renumbers OrderId from zero and appends zero-based display names that ChapterSelected
        /// later looks up by position.
        /// </summary>
        private void SetChapterListNamesFromChapterList()
        {
            var index = 0;
            foreach (var chapter in ChaptersList)
            {
                chapter.OrderId = index;
                ChapterListNames.Add($"{LocalizedText("Chapter_Prefix")} {index}");
                index++;
            }
        }

        /// <summary>
        /// Converts the slider percentage to seconds: 25% of a 360s chapter seeks to 90s. Seeking
        /// is refused in extract mode.
        /// </summary>
        private async Task Seek()
        {
            if (!_isInExtractMode)
            {
                var position = (ProgressPercentage / 100f) * MediaManager.Duration.TotalSeconds;
                var currentPosition = TimeSpan.FromSeconds(position);
                await MediaManager.SeekTo(currentPosition);
            }
            else
            {
                _dialogService.ShowAlertDialog(string.Empty, TextResources.CannotSeekExtract, TextResources.Ok);
            }
        }

        public void OnBookOpened()
        {
            _messageSender.Publish(new BookOpened { ProductId = Product.Id });
        }


        /// <summary>
        /// With a connection, a local file at FilePath selects download playback and its absence
        /// selects streaming; without a connection, download playback is always chosen, even if no
        /// file exists.
        /// </summary>
        public void SelectPlayingStrategy()
        {
            if (IsInternetAvailable)
            {
                if (!_fileService.FileExists(FilePath))
                    CurrentPlayingStrategy = StrategyTypeEnum.StreamStrategy;
                else CurrentPlayingStrategy = StrategyTypeEnum.DownloadStrategy;
            }
            else
            {
                CurrentPlayingStrategy = StrategyTypeEnum.DownloadStrategy;
            }
        }

        #region commands property public

        public MvxAsyncCommand PlayPauseCommand { get; private set; }

        public MvxAsyncCommand StepForwardCommand { get; private set; }

        public MvxAsyncCommand StepBackwardCommand { get; private set; }

        public MvxAsyncCommand NextChapterCommand { get; private set; }

        public MvxCommand MuteCommand { get; private set; }

        public MvxAsyncCommand ShowChaptersListCommand { get; private set; }

        public MvxAsyncCommand PreviousChapterCommand { get; private set; }

        public MvxAsyncCommand SeekCommand { get; private set; }

        public MvxAsyncCommand NavigateBackCommand { get; private set; }

        public MvxCommand CancelChapterSelectionCommand { get; private set; }

        public MvxAsyncCommand<string> ChapterSelectedCommand { get; private set; }

        #endregion

        public StrategyTypeEnum CurrentPlayingStrategy { get; private set; }

        #region notifyers
        public int CurrentChapter
        {
            get => _currentChapter;
            set
            {
                SetProperty(ref _currentChapter, value);
            }
        }

        private float _progressPercentage;
        public float ProgressPercentage
        {
            get { return _progressPercentage; }
            set
            {
                _progressPercentage = value;
                RaisePropertyChanged(() => ProgressPercentage);
            }
        }

        private PlayingState _playingState;
        public PlayingState PlayingState
        {
            get => _playingState;
            set
            {
                _playingState = value;
                RaisePropertyChanged(() => PlayingState);
            }
        }

        private bool _isMuted;
        public bool IsMuted
        {
            get => _isMuted;
            set
            {
                _isMuted = value;
                RaisePropertyChanged(() => IsMuted);
            }
        }

        /// <summary>
        /// Also stores the result in ProgressPercentage. At 90s of a 360s chapter the result is 25.
        /// A zero duration gives NaN or infinity from the double division rather than an exception.
        /// </summary>
        public float GetProgressPercentFromCurrentMedia(TimeSpan position, TimeSpan duration)
        {
            return ProgressPercentage = (float)((position.TotalSeconds / duration.TotalSeconds) * 100);
        }
        #endregion

        private bool _canSeek;
        public bool CanSeek
        {
            get => _canSeek;
            set
            {
                SetProperty(ref _canSeek, value);
            }
        }

        private string _totalDuration;
        public string TotalDuration
        {
            get => _totalDuration;
            set
            {
                SetProperty(ref _totalDuration, value);
            }
        }

        private string _totalPlayed;

        public string TotalPlayed
        {
            get => _totalPlayed;
            set
            {
                SetProperty(ref _totalPlayed, value);
            }
        }

        private bool _canDisplayBottomChapterList;
        public bool CanDisplayBottomChapterList
        {
            get => _canDisplayBottomChapterList;
            set
            {
                SetProperty(ref _canDisplayBottomChapterList, value);
            }
        }


        /// <summary>
        /// Restarts the current chapter or moves to the previous one, as decided by the media
        /// manager.
        /// </summary>
        private Task GoToPreviousChapter()
        {
            return MediaManager.PlayPreviousOrSeekToStart();
        }

        /// <summary>
        /// In streaming mode the next chapter is checked against extract limits before moving; a
        /// blocked chapter opens the purchase flow instead.
        /// </summary>
        private async Task GoToNextChapter()
        {
            var nextChapter = CurrentChapter + 1;

            if (CurrentPlayingStrategy == StrategyTypeEnum.StreamStrategy
                && IsChapterNotReadableInExtractMode(nextChapter))
            {
                _dialogService.ShowAlertDialog(string.Empty, TextResources.CannotReadThisChapterExtract, TextResources.Ok, () => { });
                InvokeInAppPurchases();
                return;
            }

	        await MediaManager.PlayNext();
        }

        /// <summary>
        /// Position events don't update progress while paused, so the bar is recalculated here
        /// after stepping.
        /// </summary>
        private async Task StepForward()
        {
            if (_isInExtractMode)
            {
                _dialogService.ShowAlertDialog(string.Empty, TextResources.CannotSeekExtract, TextResources.Ok);
            }
            else
            {
                await MediaManager.StepForward();
                if (!MediaManager.IsPlaying()) ProgressPercentage = GetProgressPercentFromCurrentMedia(MediaManager.Position, MediaManager.Duration);
            }
        }

        private async Task StepBackward()
        {
            if (_isInExtractMode)
            {
                _dialogService.ShowAlertDialog(string.Empty, TextResources.CannotSeekExtract, TextResources.Ok);
            }
            else
            {
                await MediaManager.StepBackward();
                if (!MediaManager.IsPlaying()) ProgressPercentage = GetProgressPercentFromCurrentMedia(MediaManager.Position, MediaManager.Duration);
            }
        }

        private async Task PlayPause()
        {
            if (PlayingState == PlayingState.Playing)
            {
                await MediaManager.Pause();
                PlayingState = PlayingState.Paused;
            }
            else if (PlayingState == PlayingState.Paused)
            {
                await MediaManager.Play();
                PlayingState = PlayingState.Playing;
            }
        }

        /// <summary>
        /// Toggles the local flag and the player volume together so the mute button mirrors the
        /// player.
        /// </summary>
        private void MuteUnMute()
        {
            IsMuted = MediaManager.Volume.Muted = !IsMuted;
        }

        /// <summary>
        /// Maps the tapped name back to its chapter index by position in ChapterListNames.
        /// </summary>
        private async Task ChapterSelected(string chapterName)
        {
            CanDisplayBottomChapterList = false;
            var index = ChapterListNames.IndexOf(chapterName);
            await SwitchChapter(index);
        }

        private void CancelChapterSelection()
        {
            CanDisplayBottomChapterList = false;
        }

        /// <summary>
        /// iOS tablets show the inline chapter list, while other devices show an action sheet. In
        /// streaming mode, chapters blocked by extract limits are labeled and, if chosen, open the
        /// purchase flow. Errors, including a chapter with no queue item, are reported and
        /// swallowed.
        /// </summary>
        private async Task ShowChaptersList()
        {
            try
            {
                if (Device.RuntimePlatform == Device.iOS && Device.Idiom == TargetIdiom.Tablet)
                {
                    CanDisplayBottomChapterList = true;
                }
                else
                {
                    var chapterList = new List<string>();
                    for (var index = 0; index < ChaptersList.Count; index++)
                    {

                        var title = $"{LocalizedText("Chapter_Prefix")} {index}";
                        if (CurrentPlayingStrategy == StrategyTypeEnum.StreamStrategy
                            && IsChapterNotReadableInExtractMode(index))
                        {
                            title += $" {TextResources.NotAvailable}";
                        }
                        chapterList.Add(title);
                    }

                    var selected = await _dialogService.ShowSingleChoiceActionSheetDialog(LocalizedText("EveryChapter"),
                            chapterList, LocalizedText("Cancel"), () => {});
                    if (!string.IsNullOrEmpty(selected))
                    {
                        var idx = chapterList.IndexOf(selected);
                        if (CurrentPlayingStrategy == StrategyTypeEnum.StreamStrategy
                            && IsChapterNotReadableInExtractMode(idx))
                        {
                            _dialogService.ShowAlertDialog(string.Empty, TextResources.CannotReadThisChapterExtract, TextResources.Ok, () => { });
                            InvokeInAppPurchases();
                        }
                        else
                        {
                            await SwitchChapter(idx);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ErrorReportingUtility.Report(e, nameof(ShowChaptersList), nameof(AudioPlayerViewModel));
            }
        }

        /// <summary>
        /// Android starts the subscription directly; iOS sends a message for another component to
        /// handle.
        /// </summary>
        private void InvokeInAppPurchases()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await _inAppPurchaseService.Subscribe();
                });
            }
            else if (Device.RuntimePlatform == Device.iOS)
            {
                MessagingCenter.Instance.Send(this, "InappPurchaseMessage");
            }
        }

        /// <summary>
        /// An index past the end is moved back by one, so for 5 chapters index 5 checks chapter 4;
        /// this lets GoToNextChapter call it from the last chapter.
        /// </summary>
        private bool IsChapterNotReadableInExtractMode(int idx)
        {
            var index = idx >= ChaptersList.Count ? idx - 1 : idx;

            return (ChaptersList[index].ChapterDuration < ChaptersList[index].ChapterRealDuration) || (ChaptersList[index].ChapterDuration == 0);    
            
        }

        /// <summary>
        /// Looks up the queue item by URL instead of index; First throws if no queue item has the
        /// chapter's URL.
        /// </summary>
        private async Task SwitchChapter(int idx)
        {
            var chapter = ChaptersList[idx];
            await MediaManager.PlayQueueItem(MediaManager.Queue.First(item => item.MediaUri == chapter.MediaUrl));
        }

        #region methods

        private static List<BookmarkModel> _bookmarksFakeDB = new List<BookmarkModel>();
        #endregion

        /// <summary>
        /// Called with the navigation parameters before StartPlayer; a null parameter object leaves
        /// Product, FilePath and Password unchanged.
        /// </summary>
        public void Init(ReaderViewModelParameters parameters)
        {
            if (parameters != null)
            {
                Product = parameters.DeserializeProduct();
                FilePath = parameters.FilePath;
                Password = parameters.Password;
            }
        }

        public ProductModel Product { get; set; }

        public string FilePath { get; set; }

        public string AudioFilesDirectory { get; set; }

        public string Password { get; set; }
    }
}
