/*
 * Listens to the media manager's position updates and saves an automatic bookmark through the data
 * gateway while playback runs and the view model has a bookmark set. Saves happen at most once
 * every five seconds. In extract mode it instead stops playback once the position reaches the
 * extract stop time in a chapter marked as cut short. Initialize must run first to set this state
 * and subscribe, and ClearEvent unsubscribes. ChaptersList must be filled before extract checks,
 * because they index into it.
 */
using MediaManager;
using MediaManager.Playback;
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Linq;
using PelriRia.Mobile.ViewModels.ViewModels;
using PelriRia.MobileApp.Bookmarks.Services;
using PelriRia.MobileApp.Business.Accounts.Services;
using PelriRia.MobileApp.Business.Bookmarks;
using PelriRia.MobileApp.Business.Products.RemoteModels;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;

namespace PelriRia.Mobile.ViewModels.Helpers
{
    public class AudioBookmarkSaver
    {
        private IBookmarkService _bookmarkService;
        private IModelDataGateway _dataGateway;

        private IMediaManager _mediaManager;
        private BookmarkModel _audioBookmark;
        /// <summary>
        /// Starts at the default DateTime, so the first qualifying position update saves at once.
        /// </summary>
        private DateTime _previousBookMarkTime;
        /// <summary>
        /// Minimum number of wall-clock seconds between two saves, measured with DateTime.Now.
        /// </summary>
        private const double BookMarkSpanSeconds = 5;
        private readonly IAccountProvider _accountProvider;

        /// <summary>
        /// The extract fields are set only by Initialize and are read on every position update.
        /// </summary>
        private bool _isInExtractMode = false;
        private AudioChapterModel _extractChapter;
        private TimeSpan _extractStopTime = TimeSpan.Zero;

        public List<AudioChapterModel> ChaptersList { get; set; }
        public AudioPlayerViewModel AudioVM { get; set; }

        /// <summary>
        /// Every dependency comes from the MvvmCross IoC container, so the services must be
        /// registered before this instance is constructed.
        /// </summary>
        public AudioBookmarkSaver()
        {
            _accountProvider = Mvx.IoCProvider.Resolve<IAccountProvider>();
            _mediaManager = Mvx.IoCProvider.Resolve<IMediaManager>();
            _bookmarkService = Mvx.IoCProvider.Resolve<IBookmarkService>();
            _dataGateway = Mvx.IoCProvider.Resolve<IModelDataGateway>();
        }

        /// <summary>
        /// A missing bookmark is replaced by a new BookmarkModel, so _audioBookmark is never null
        /// after this call. Each call adds one more PositionChanged subscription, and each
        /// ClearEvent removes one.
        /// </summary>
        public void Initialize(AudioPlayerViewModel audioPlayerViewModel, BookmarkModel bookmarkModel = null, AudioChapterModel chapter = null, bool isInExtract = false, TimeSpan extractStop = default(TimeSpan))
        {
            _isInExtractMode = isInExtract;
            _extractChapter = chapter;
            _extractStopTime = extractStop;
            if (bookmarkModel != null) _audioBookmark = bookmarkModel;
            else _audioBookmark = new BookmarkModel();


            AudioVM = audioPlayerViewModel;
            _mediaManager.PositionChanged += MediaManager_PositionChanged;
        }

        public void ClearEvent()
        {
            _mediaManager.PositionChanged -= MediaManager_PositionChanged;
        }

        private void MediaManager_PositionChanged(object sender, PositionChangedEventArgs e)
        {
            // The stop check comes first and short-circuits, so IsInExtractPosition runs only in
            // extract mode, and a stop takes the place of a save for that update.
            if (_isInExtractMode && IsInExtractPosition(_mediaManager.Queue.CurrentIndex) && e.Position >= _extractStopTime)
            {
                _mediaManager.Stop();
            }
            else if (AudioVM.BookmarkSet && _mediaManager.IsPlaying())
            {
                this.SaveBookmark(e.Position.TotalSeconds);
            }
        }

        /// <summary>
        /// Overwrites every tracked field of the kept bookmark and marks it Auto with a UTC update
        /// time. From SaveBookmark, Progress holds the position in seconds and PageNumber holds the
        /// queue index. For example, 125.4 s on queue item 2 stores Progress 125.4 and PageNumber
        /// 2. The same instance is returned so the caller can keep it.
        /// </summary>
        public BookmarkModel UpsertBookmark(int productId, int userId, decimal progress, int pageNumber)
        {

            BookmarkModel bookmark = _audioBookmark ?? new BookmarkModel();

            if (bookmark == null)
            {
                bookmark = new BookmarkModel();
            }

            bookmark.ProductId = productId;
            bookmark.PageNumber = pageNumber;
            bookmark.Deleted = false;
            bookmark.UserId = userId;
            bookmark.Type = BookmarkType.Auto;
            bookmark.Progress = progress;
            bookmark.DateUpdate = DateTime.UtcNow;
            _dataGateway.BookmarkRepository.UpsertBookmark(bookmark);

            return bookmark;
        }

        /// <summary>
        /// Throttles saves. If the last save was at 10:00:00, an update at 10:00:03 is skipped and
        /// one at 10:00:05 saves. A position of exactly 0 never saves.
        /// </summary>
        private void SaveBookmark(double position)
        {
            // save bookmark frequently.
            if ((DateTime.Now - _previousBookMarkTime).TotalSeconds >= BookMarkSpanSeconds && position != 0)
            {
                if (_audioBookmark != null)
                {
                    _audioBookmark = UpsertBookmark(
                        AudioVM.Product.Id, _accountProvider.CurrentAccount.Id, new decimal(position),
                        _mediaManager.Queue.CurrentIndex);

                }
                else
                {
                    _audioBookmark = UpsertBookmark(
                        AudioVM.Product.Id, _accountProvider.CurrentAccount.Id, new decimal(position),
                        _mediaManager.Queue.CurrentIndex);

                }

                // The timestamp is taken after the upsert, so the next five-second window counts
                // from the end of this save.
                _previousBookMarkTime = DateTime.Now;
            }
        }

        /// <summary>
        /// An index past the list falls back one step: with 3 chapters, index 3 reads chapter 2.
        /// The chapter counts as an extract when its ChapterDuration is below its
        /// ChapterRealDuration or equals 0.
        /// </summary>
        private bool IsInExtractPosition(int idx)
        {
            // if the current index out of chapter range select the last.
            int chapterIndex = (idx >= ChaptersList.Count) ? idx - 1 : idx;
            return ChaptersList[chapterIndex].ChapterDuration < ChaptersList[chapterIndex].ChapterRealDuration || ChaptersList[chapterIndex].ChapterDuration == 0;
        }

        private void DisplayBookMark(string message, BookmarkModel bookmark)
        {
        }
    }
}
