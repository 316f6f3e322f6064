// Stand-in for java.io, java.net, java.text and java.util classes of Mono.Android that the parts call.
using System;
using System.Globalization;
using System.IO;
using System.Net.Http;

namespace Java.IO
{
    public class File : Lang.Object
    {
        public File(string pathname) { Path = pathname; }

        public string Path { get; }

        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
    }

    public class IOException : Lang.Throwable
    {
        public IOException(string message) : base(message) { }
    }
}

namespace Java.Net
{
    public class UnknownHostException : IO.IOException
    {
        public UnknownHostException(string message) : base(message) { }
    }

    public class InetAddress : Lang.Object
    {
        InetAddress() { }

        /// <summary>Throws UnknownHostException while the device is offline or the name does not resolve.</summary>
        public static InetAddress GetByName(string host)
        {
            try
            {
                if (!Android.App.AndroidHost.Online || System.Net.Dns.GetHostAddresses(host).Length == 0)
                    throw new UnknownHostException(host);
            }
            catch (System.Net.Sockets.SocketException)
            {
                throw new UnknownHostException(host);
            }
            return new InetAddress();
        }

        /// <summary>
        /// The timeout is ignored and only the host's online flag is returned, while Java probes
        /// the address.
        /// </summary>
        public bool IsReachable(int timeout) => Android.App.AndroidHost.Online;
    }

    public class URL : Lang.Object
    {
        readonly string spec;

        public URL(string spec) { this.spec = spec; }

        public URLConnection OpenConnection() => new HttpURLConnection(spec);
    }

    public class URLConnection : Lang.Object
    {
        protected readonly string url;
        Stream stream;

        internal URLConnection(string url) { this.url = url; }

        public bool DoInput { get; set; } = true;

        public void Connect()
        {
            if (!Android.App.AndroidHost.Online)
                throw new IO.IOException("offline");
            using var client = new HttpClient();
            // Connect downloads the whole body here, and failures surface as HttpRequestException,
            // not the IOException that HttpURLConnection throws.
            stream = new MemoryStream(client.GetByteArrayAsync(url).GetAwaiter().GetResult());
        }

        public Stream InputStream
        {
            get
            {
                if (stream == null)
                    Connect();
                return stream;
            }
        }
    }

    public class HttpURLConnection : URLConnection
    {
        internal HttpURLConnection(string url) : base(url) { }
    }
}

namespace Java.Util
{
    public class Locale : Lang.Object
    {
        static Locale current;

        public Locale(string language, string country)
        {
            Language = language;
            Country = country;
        }

        /// <summary>The .NET culture's language and region, else en_US.</summary>
        public static Locale Default
        {
            get
            {
                if (current == null)
                {
                    var name = CultureInfo.CurrentCulture.Name;
                    // Cultures whose name is not five characters, such as neutral ones, fall back
                    // to en_US here, where Java would keep the system language.
                    current = name.Length == 5 ? new Locale(name.Substring(0, 2), name.Substring(3)) : new Locale("en", "US");
                }
                return current;
            }
            set => current = value;
        }

        public string Language { get; }

        public string Country { get; }

        public string DisplayLanguage => Culture(c => c.EnglishName, Language);

        public string ISO3Language => Culture(c => c.ThreeLetterISOLanguageName, Language);

        public string DisplayCountry
        {
            get
            {
                try { return new RegionInfo(Country).EnglishName; }
                catch (ArgumentException) { return Country; }
            }
        }

        string Culture(Func<CultureInfo, string> part, string fallback)
        {
            try { return part(new CultureInfo(Language)); }
            catch (CultureNotFoundException) { return fallback; }
        }

        public override string ToString() => Language + "_" + Country;
    }

    public class TimeZone : Lang.Object
    {
        public static TimeZone Default => new TimeZone();

        public string DisplayName => TimeZoneInfo.Local.StandardName;

        public int GetOffset(long date) => (int)TimeZoneInfo.Local.GetUtcOffset(DateTimeOffset.FromUnixTimeMilliseconds(date)).TotalMilliseconds;
    }

    public class Date : Lang.Object
    {
        internal Date(DateTimeOffset time) { Value = time; }

        internal DateTimeOffset Value { get; }

        public long Time => Value.ToUnixTimeMilliseconds();
    }

    public class Calendar : Lang.Object
    {
        public static Calendar GetInstance(TimeZone zone, Locale aLocale) => new Calendar();

        /// <summary>
        /// Each read gives the current time, while a Java Calendar keeps the time it was created
        /// with.
        /// </summary>
        public Date Time => new Date(DateTimeOffset.Now);
    }
}
