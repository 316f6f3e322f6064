// Stand-in for Plugin.MediaManager's player: a queue played on a clock, with no sound output.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using MediaManager.Library;
using MediaManager.Media;
using MediaManager.Playback;

namespace MediaManager
{
    /// <summary>
    /// Plays the queue on a clock: the position advances with time while playing and
    /// PositionChanged is raised every second. An item's length is taken from the size of its file
    /// or of the HTTP answer (sent with RequestHeaders) at the bit rate of the MP3 frame header it
    /// starts with (else 128 kbit/s); an item that can't be opened raises MediaItemFailed.
    /// </summary>
    public class MediaManagerImplementation : IMediaManager
    {
        private static readonly TimeSpan UpdateInterval = TimeSpan.FromSeconds(1);
        private static readonly TimeSpan StepSize = TimeSpan.FromSeconds(10);
        private static readonly TimeSpan RestartThreshold = TimeSpan.FromSeconds(3);
        private static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        private readonly object sync = new object();
        private readonly Stopwatch clock = new Stopwatch();
        private readonly Timer timer;
        private TimeSpan startPosition;
        private bool loaded;
        private int version;
        private int ticking;

        public MediaManagerImplementation()
        {
            timer = new Timer(_ => Tick(), null, UpdateInterval, UpdateInterval);
        }

        public int NotificationIconResource { get; set; }

        public object Activity { get; set; }

        public MediaQueue Queue { get; } = new MediaQueue();

        public MediaPlayerState State { get; private set; }

        public TimeSpan Position
        {
            get { lock (sync) return CurrentPosition(); }
        }

        public TimeSpan Duration => Queue.Current?.Duration ?? TimeSpan.Zero;

        public VolumeManager Volume { get; } = new VolumeManager();

        public NotificationManager Notification { get; } = new NotificationManager();

        public Dictionary<string, string> RequestHeaders { get; } = new Dictionary<string, string>();

        public bool PlayNextOnFailed { get; set; }

        public RepeatMode RepeatMode { get; set; }

        public event EventHandler<PositionChangedEventArgs> PositionChanged;
        public event EventHandler<MediaItemEventArgs> MediaItemChanged;
        public event EventHandler<MediaItemEventArgs> MediaItemFinished;
        public event EventHandler<MediaItemFailedEventArgs> MediaItemFailed;

        public async Task Play()
        {
            lock (sync)
            {
                if (Queue.Current == null || State == MediaPlayerState.Playing || State == MediaPlayerState.Loading)
                    return;
                if (State == MediaPlayerState.Paused && loaded)
                {
                    version++;
                    State = MediaPlayerState.Playing;
                    clock.Restart();
                    return;
                }
            }
            await PlayQueueItem(Queue.CurrentIndex);
        }

        public async Task Play(IEnumerable<IMediaItem> items)
        {
            lock (sync)
            {
                version++;
                clock.Reset();
                startPosition = TimeSpan.Zero;
                State = MediaPlayerState.Stopped;
                Queue.Clear();
                foreach (var item in items)
                    Queue.Add(item);
            }
            await PlayQueueItem(0);
        }

        public Task Pause()
        {
            lock (sync)
            {
                if (State == MediaPlayerState.Playing || State == MediaPlayerState.Loading)
                {
                    version++;
                    startPosition = CurrentPosition();
                    clock.Reset();
                    State = MediaPlayerState.Paused;
                }
            }
            return Task.CompletedTask;
        }

        public Task Stop()
        {
            lock (sync)
            {
                version++;
                clock.Reset();
                startPosition = TimeSpan.Zero;
                State = MediaPlayerState.Stopped;
            }
            return Task.CompletedTask;
        }

        public async Task<bool> PlayQueueItem(int index)
        {
            IMediaItem item;
            int started;
            lock (sync)
            {
                if (index < 0 || index >= Queue.Count)
                    return false;
                Queue.CurrentIndex = index;
                item = Queue[index];
                started = ++version;
                clock.Reset();
                startPosition = TimeSpan.Zero;
                loaded = false;
                State = MediaPlayerState.Loading;
            }

            Exception error = null;
            try
            {
                // No media is decoded here: the length is estimated once, on the first play of an
                // item whose duration is zero or less, and a duration the app set is kept.
                if (item.Duration <= TimeSpan.Zero)
                    item.Duration = await ReadDuration(item.MediaUri);
            }
            catch (Exception e)
            {
                error = e;
            }

            lock (sync)
            {
                if (version != started)
                    return false;
                if (error != null)
                {
                    State = MediaPlayerState.Failed;
                }
                else
                {
                    loaded = true;
                    State = MediaPlayerState.Playing;
                    clock.Restart();
                }
            }

            if (error != null)
            {
                MediaItemFailed?.Invoke(this, new MediaItemFailedEventArgs(item, error, error.Message));
                if (PlayNextOnFailed && version == started && Queue.HasNext)
                    return await PlayQueueItem(index + 1);
                return false;
            }

            MediaItemChanged?.Invoke(this, new MediaItemEventArgs(item));
            return true;
        }

        public Task<bool> PlayQueueItem(IMediaItem item)
        {
            return PlayQueueItem(Queue.IndexOf(item));
        }

        public Task SeekTo(TimeSpan position)
        {
            lock (sync)
            {
                var duration = Duration;
                if (position < TimeSpan.Zero)
                    position = TimeSpan.Zero;
                if (duration > TimeSpan.Zero && position > duration)
                    position = duration;
                startPosition = position;
                if (State == MediaPlayerState.Playing)
                    clock.Restart();
                else
                    clock.Reset();
            }
            return Task.CompletedTask;
        }

        public Task StepForward()
        {
            return SeekTo(Position + StepSize);
        }

        public Task StepBackward()
        {
            return SeekTo(Position - StepSize);
        }

        public async Task<bool> PlayNext()
        {
            int next;
            lock (sync)
            {
                if (Queue.HasNext)
                    next = Queue.CurrentIndex + 1;
                else if (RepeatMode == RepeatMode.All && Queue.Count > 0)
                    next = 0;
                else
                    return false;
            }
            return await PlayQueueItem(next);
        }

        public async Task<bool> PlayPreviousOrSeekToStart()
        {
            if (Position > RestartThreshold || !Queue.HasPrevious)
            {
                await SeekTo(TimeSpan.Zero);
                return true;
            }
            return await PlayQueueItem(Queue.CurrentIndex - 1);
        }

        private TimeSpan CurrentPosition()
        {
            var position = startPosition + clock.Elapsed;
            var duration = Duration;
            return duration > TimeSpan.Zero && position > duration ? duration : position;
        }

        private async void Tick()
        {
            if (Interlocked.Exchange(ref ticking, 1) == 1)
                return;
            try
            {
                IMediaItem finished = null;
                TimeSpan position;
                int current;
                lock (sync)
                {
                    if (State != MediaPlayerState.Playing)
                        return;
                    position = CurrentPosition();
                    if (Duration > TimeSpan.Zero && position >= Duration)
                    {
                        finished = Queue.Current;
                        startPosition = position;
                        clock.Reset();
                        State = MediaPlayerState.Stopped;
                    }
                    current = version;
                }

                PositionChanged?.Invoke(this, new PositionChangedEventArgs(position));
                if (finished == null)
                    return;

                MediaItemFinished?.Invoke(this, new MediaItemEventArgs(finished));
                // A Stop, Play or Pause from a handler wins over moving on.
                if (version != current)
                    return;
                if (RepeatMode == RepeatMode.One)
                    await PlayQueueItem(Queue.CurrentIndex);
                else
                    await PlayNext();
            }
            finally
            {
                Interlocked.Exchange(ref ticking, 0);
            }
        }

        private async Task<TimeSpan> ReadDuration(string mediaUri)
        {
            long length;
            var head = new byte[3];
            if (Uri.TryCreate(mediaUri, UriKind.Absolute, out var uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                using (var request = new HttpRequestMessage(HttpMethod.Get, uri))
                {
                    foreach (var header in RequestHeaders)
                        request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    using (var response = await http.SendAsync(request, HttpCompletionOption.ResponseHeadersRead))
                    {
                        response.EnsureSuccessStatusCode();
                        // Without a Content-Length the length is 0, so the estimate is zero; such
                        // an item then never ends here, since CurrentPosition and Tick only stop
                        // at a positive Duration, and it is measured again on its next play.
                        length = response.Content.Headers.ContentLength ?? 0;
                        // Only the headers and the first three bytes are read before the response
                        // is disposed; no audio is fetched beyond them.
                        await (await response.Content.ReadAsStreamAsync()).ReadAtLeastAsync(head, head.Length, false);
                    }
                }
            }
            else
            {
                var path = uri != null && uri.IsFile ? uri.LocalPath : mediaUri;
                length = new FileInfo(path).Length;
                using (var stream = File.OpenRead(path))
                    stream.ReadAtLeast(head, head.Length, false);
            }
            // A constant bit rate is assumed from the first frame header: a 4,800,000-byte file at
            // 128 kbit/s gives 4,800,000 × 8 / 128000 = 300 s, and a file that opens with anything
            // else, such as an ID3 tag, falls back to 128 kbit/s.
            return TimeSpan.FromSeconds(length * 8.0 / BitRate(head));
        }

        /// <summary>Bits per second of an MPEG audio layer III frame header (MPEG-1 or MPEG-2/2.5 rates), else 128000.</summary>
        private static int BitRate(byte[] head)
        {
            var index = head[2] >> 4;
            if (head[0] != 0xFF || (head[1] & 0xE6) != 0xE2 || index == 0 || index == 15)
                return 128000;
            var kbits = (head[1] & 0x18) == 0x18
                ? new[] { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 }
                : new[] { 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160 };
            return kbits[index] * 1000;
        }
    }
}
