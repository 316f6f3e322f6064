// Replacement of the app's REST back end for local runs: the catalog read from its folder and the stored state (accounts, library, bookmarks, devices, reports).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PelriRiaApi
{
    public class Catalog
    {
        public List<CatalogAccount> Accounts { get; set; } = new List<CatalogAccount>();
        public List<Book> Books { get; set; } = new List<Book>();
        public List<Theme> Themes { get; set; } = new List<Theme>();
        public List<Shelf> Shelves { get; set; } = new List<Shelf>();
        public List<Editorial> Editorials { get; set; } = new List<Editorial>();
        public JObject Country { get; set; }
        public JObject RatingPopin { get; set; }
    }

    public class CatalogAccount
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public string UserName { get; set; }
    }

    public class Book
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Author { get; set; }
        public string Narrator { get; set; }
        public string Publisher { get; set; }
        public string Description { get; set; }
        /// <summary>epub, pdf or mp3.</summary>
        public string Format { get; set; }
        /// <summary>Free, Subscription, Buy or Rental.</summary>
        public string Offer { get; set; }
        public string File { get; set; }
        public string ExtractFile { get; set; }
        public string Cover { get; set; }
        public string Language { get; set; } = "fra";
        public int? ThemeId { get; set; }
        public int Pages { get; set; }
        /// <summary>Password of a protected file, as the app hands it to its reader (base64 text of the key bytes).</summary>
        public string Key { get; set; }
        public List<Chapter> Chapters { get; set; } = new List<Chapter>();

        [JsonIgnore] public int FormatId => Id * 10 + 1;
        [JsonIgnore] public int CoverWidth { get; set; }
        [JsonIgnore] public int CoverHeight { get; set; }
    }

    public class Chapter
    {
        public string Title { get; set; }
        public string File { get; set; }
        /// <summary>Seconds.</summary>
        public double Duration { get; set; }
    }

    public class Theme
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class Shelf
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public List<int> Books { get; set; } = new List<int>();
    }

    /// <summary>A home editorial: two catalog images, each with a link (relative links are on this server's site).</summary>
    public class Editorial
    {
        public int TypeId { get; set; }
        public int Order { get; set; }
        public string FirstImage { get; set; }
        public string FirstLink { get; set; }
        public string SecondImage { get; set; }
        public string SecondLink { get; set; }
    }

    public class Account
    {
        public int Id { get; set; }
        public string Email { get; set; }
        public string UserName { get; set; }
        public Guid TrackingId { get; set; }
        public string PasswordSalt { get; set; }
        public string PasswordHash { get; set; }
        public List<string> Tokens { get; set; } = new List<string>();
        public Dictionary<int, DateTime> Favorites { get; set; } = new Dictionary<int, DateTime>();
        public Dictionary<int, DateTime> Offlines { get; set; } = new Dictionary<int, DateTime>();
        public List<Bookmark> Bookmarks { get; set; } = new List<Bookmark>();
        public List<Device> Devices { get; set; } = new List<Device>();
        public string PushToken { get; set; }
        public string CountryCode { get; set; }
        public string Language { get; set; }
    }

    public enum BookmarkType { Auto = 0, User = 1 }

    public class Bookmark
    {
        public int? Id { get; set; }
        public BookmarkType Type { get; set; }
        public int ProductId { get; set; }
        public string IdRef { get; set; }
        public string Note { get; set; }
        public string ContentCFI { get; set; }
        public DateTime? Date { get; set; }
        public decimal Progress { get; set; }
        public int PageNumber { get; set; }
    }

    public class Device
    {
        public int Id { get; set; }
        public string DeviceId { get; set; }
        public string DeviceTypeName { get; set; }
        public string Os { get; set; }
        public string OsVersion { get; set; }
        public DateTime LastSeen { get; set; }
        public string Label { get; set; }
        public string ModelName { get; set; }
    }

    public class View
    {
        public int ProductId { get; set; }
        public DateTime Date { get; set; }
    }

    /// <summary>A report the app sent (stats, trackings, notification reports, user data) or a mail the server "sent".</summary>
    public class Record
    {
        public string Kind { get; set; }
        public DateTime Received { get; set; }
        public int? AccountId { get; set; }
        public JToken Body { get; set; }
    }

    public class State
    {
        public int NextId { get; set; } = 1;
        public List<Account> Accounts { get; set; } = new List<Account>();
        public Dictionary<Guid, List<View>> LastViews { get; set; } = new Dictionary<Guid, List<View>>();
        public List<Record> Records { get; set; } = new List<Record>();
    }

    public class Store
    {
        public const int StreamingRight = 110;

        public readonly object Lock = new object();
        public readonly string CatalogFolder;
        public readonly Catalog Catalog;
        public readonly State State;
        readonly string statePath;
        readonly Dictionary<string, int> downloadTickets = new Dictionary<string, int>();

        public Store(string catalogFolder, string dataFolder)
        {
            CatalogFolder = Path.GetFullPath(catalogFolder);
            Catalog = JsonConvert.DeserializeObject<Catalog>(System.IO.File.ReadAllText(Path.Combine(CatalogFolder, "catalog.json")));
            foreach (var book in Catalog.Books)
            {
                ReadPngSize(book);
            }

            if (dataFolder != null)
            {
                Directory.CreateDirectory(dataFolder);
                statePath = Path.Combine(dataFolder, "state.json");
            }
            State = statePath != null && System.IO.File.Exists(statePath)
                ? JsonConvert.DeserializeObject<State>(System.IO.File.ReadAllText(statePath))
                : new State();

            foreach (var start in Catalog.Accounts.Where(c => FindAccount(c.Email) == null))
            {
                AddAccount(start.Email, start.UserName, start.Password);
            }
            Save();
        }

        void ReadPngSize(Book book)
        {
            var path = CatalogFile(book.Cover);
            if (path == null) return;
            var head = new byte[24];
            using (var stream = System.IO.File.OpenRead(path))
            {
                if (stream.Read(head, 0, 24) < 24) return;
            }
            book.CoverWidth = (head[16] << 24) | (head[17] << 16) | (head[18] << 8) | head[19];
            book.CoverHeight = (head[20] << 24) | (head[21] << 16) | (head[22] << 8) | head[23];
        }

        /// <summary>Full path of a file of the catalog folder, or null. Only plain file names are taken.</summary>
        public string CatalogFile(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            var path = Path.Combine(CatalogFolder, Path.GetFileName(name));
            return System.IO.File.Exists(path) ? path : null;
        }

        public void Save()
        {
            if (statePath == null) return;
            lock (Lock)
            {
                var temp = statePath + ".tmp";
                System.IO.File.WriteAllText(temp, JsonConvert.SerializeObject(State, Formatting.Indented));
                System.IO.File.Move(temp, statePath, true);
            }
        }

        public Account FindAccount(string userNameOrEmail)
        {
            if (string.IsNullOrWhiteSpace(userNameOrEmail)) return null;
            var key = userNameOrEmail.Trim();
            lock (Lock)
            {
                return State.Accounts.FirstOrDefault(a => string.Equals(a.Email, key, StringComparison.OrdinalIgnoreCase))
                    ?? State.Accounts.FirstOrDefault(a => string.Equals(a.UserName, key, StringComparison.OrdinalIgnoreCase));
            }
        }

        public Account AccountByToken(string token)
        {
            if (string.IsNullOrEmpty(token)) return null;
            lock (Lock)
            {
                return State.Accounts.FirstOrDefault(a => a.Tokens.Contains(token));
            }
        }

        public Account AddAccount(string email, string userName, string password)
        {
            lock (Lock)
            {
                var salt = RandomNumberGenerator.GetBytes(16);
                var account = new Account
                {
                    Id = State.NextId++,
                    Email = email.Trim(),
                    UserName = string.IsNullOrWhiteSpace(userName) ? email.Trim().Split('@')[0] : userName,
                    TrackingId = Guid.NewGuid(),
                    PasswordSalt = Convert.ToBase64String(salt),
                    PasswordHash = Hash(password, salt),
                };
                State.Accounts.Add(account);
                return account;
            }
        }

        static string Hash(string password, byte[] salt)
        {
            return Convert.ToBase64String(Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(password), salt, 10000, HashAlgorithmName.SHA256, 32));
        }

        public bool CheckPassword(Account account, string password)
        {
            var expected = Convert.FromBase64String(account.PasswordHash);
            var given = Convert.FromBase64String(Hash(password ?? string.Empty, Convert.FromBase64String(account.PasswordSalt)));
            return CryptographicOperations.FixedTimeEquals(expected, given);
        }

        public string NewToken(Account account)
        {
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
            lock (Lock)
            {
                account.Tokens.Add(token);
            }
            return token;
        }

        public static string NewPassword()
        {
            const string letters = "abcdefghjkmnpqrstuvwxyz23456789";
            return new string(Enumerable.Range(0, 10).Select(_ => letters[RandomNumberGenerator.GetInt32(letters.Length)]).ToArray());
        }

        public void AddRecord(string kind, Account account, JToken body)
        {
            lock (Lock)
            {
                State.Records.Add(new Record { Kind = kind, Received = DateTime.UtcNow, AccountId = account?.Id, Body = body });
            }
        }

        /// <summary>Logs a mail as the back end would send it, and keeps it with the records.</summary>
        public void SendMail(Account account, string subject, string text)
        {
            AddRecord("mail", account, JObject.FromObject(new { To = account.Email, Subject = subject, Text = text }));
            Console.WriteLine($"mail to {account.Email}: {subject}: {text}");
        }

        public Book FindBook(int id) => Catalog.Books.FirstOrDefault(b => b.Id == id);

        /// <summary>No subscription is sold by this back end, so no account is a subscriber.</summary>
        public static bool IsSubscriber(Account account) => false;

        /// <summary>Right level of an account on a book: free books are open to all, subscription books to subscribers.</summary>
        public static int Right(Book book, Account account)
        {
            switch ((book.Offer ?? string.Empty).ToLowerInvariant())
            {
                case "free":
                    return StreamingRight;
                case "subscription":
                    return IsSubscriber(account) ? StreamingRight : 0;
                default:
                    return 0;
            }
        }

        public string NewDownloadTicket(Book book)
        {
            var ticket = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
            lock (Lock)
            {
                downloadTickets[ticket] = book.Id;
            }
            return ticket;
        }

        public Book BookByTicket(string ticket)
        {
            lock (Lock)
            {
                return downloadTickets.TryGetValue(ticket ?? string.Empty, out var id) ? FindBook(id) : null;
            }
        }

        public static string OfferWireName(string offer)
        {
            switch ((offer ?? string.Empty).ToLowerInvariant())
            {
                case "buy": return "PURCHASE";
                case "rental": return "RENTAL";
                default: return offer.ToUpperInvariant();
            }
        }

        static int DocumentId(Book book, int index) => book.Id * 100 + index + 1;

        public object Product(Book book, Account account, string baseUrl)
        {
            var extractExtension = book.ExtractFile == null ? null : Path.GetExtension(book.ExtractFile).TrimStart('.').ToLowerInvariant();
            var duration = book.Chapters.Sum(c => c.Duration);
            return new
            {
                book.Id,
                book.Title,
                book.Description,
                ImageUrls = CatalogFile(book.Cover) == null
                    ? new object[0]
                    : new object[] { new { Width = book.CoverWidth, Height = book.CoverHeight, Url = $"{baseUrl}/covers/{Uri.EscapeDataString(book.Cover)}" } },
                book.Author,
                book.Narrator,
                LanguagesIsoCode = new[] { book.Language },
                Extensions = new[] { book.Format },
                Offers = new[] { new { Type = OfferWireName(book.Offer) } },
                Extract = extractExtension == null ? null : new { book.Id, Extensions = new[] { extractExtension } },
                Right = Right(book, account),
                EstimatedReadTime = book.Format == "mp3" ? TimeSpan.FromSeconds(duration) : TimeSpan.FromMinutes(2 * book.Pages),
                OwnerDisplayableUserName = book.Publisher,
                OwnerUserName = book.Publisher,
                RentalPriceByPages = (decimal?)null,
                // The category ids the app's type badges read: 1 e-book, 2 PDF, 5 audio.
                CategoryId = book.Format == "pdf" ? 2 : book.Format == "mp3" ? 5 : 1,
                book.ThemeId,
                RootThemeId = book.ThemeId,
                DocumentProtectionTypeName = book.Key == null ? null : "Password",
                VoteEligibility = false,
                VoteValue = 0,
                VoteCampainLabel = (string)null,
                PlaylistModel = book.Chapters.Select((c, i) => new { DocumentId = DocumentId(book, i), c.Title, OrderId = i + 1, ChapterDuration = c.Duration }).ToList(),
                TotalDuration = duration,
                NbParts = book.Chapters.Count,
                NumberOfPages = book.Pages,
            };
        }

        /// <summary>Audiobook info as the streaming service gives it; without a right every chapter is cut to nothing.</summary>
        public object AudioInfo(Book book, Account account, string baseUrl)
        {
            var allowed = Right(book, account) >= StreamingRight;
            return new
            {
                ProductId = book.Id,
                PlaylistModel = book.Chapters.Select((c, i) => new
                {
                    DocumentId = DocumentId(book, i),
                    c.Title,
                    OrderId = i + 1,
                    ChapterDuration = allowed ? c.Duration : 0,
                    Size = (double)FileLength(c.File),
                    ChapterRealDuration = c.Duration,
                }).ToList(),
                TotalSize = (double)book.Chapters.Sum(c => FileLength(c.File)),
                TotalDuration = book.Chapters.Sum(c => c.Duration),
                Thumbnail = CatalogFile(book.Cover) == null ? null : $"{baseUrl}/covers/{Uri.EscapeDataString(book.Cover)}",
                book.Author,
                book.Title,
                IsExtract = !allowed,
                book.Narrator,
                NbParts = book.Chapters.Count,
            };
        }

        public string ChapterFile(Book book, int documentId)
        {
            var index = documentId - book.Id * 100 - 1;
            return index >= 0 && index < book.Chapters.Count ? CatalogFile(book.Chapters[index].File) : null;
        }

        /// <summary>An audiobook's download as the app unpacks it: a zip of its chapter files, under their names, with the book's key as password if it has one.</summary>
        public byte[] AudioZip(Book book)
        {
            using (var zip = new Ionic.Zip.ZipFile { Password = book.Key })
            using (var output = new MemoryStream())
            {
                foreach (var chapter in book.Chapters)
                    zip.AddFile(CatalogFile(chapter.File), string.Empty);
                zip.Save(output);
                return output.ToArray();
            }
        }

        long FileLength(string name)
        {
            var path = CatalogFile(name);
            return path == null ? 0 : new FileInfo(path).Length;
        }

        public static Guid ShelfId(Shelf shelf) => new Guid(MD5.HashData(Encoding.UTF8.GetBytes("shelf:" + shelf.Name)));

        public IEnumerable<Book> ShelfBooks(Shelf shelf) => shelf.Books.Select(FindBook).Where(b => b != null);

        public IEnumerable<Book> Search(string quickSearch)
        {
            var words = (quickSearch ?? string.Empty).Split(' ', StringSplitOptions.RemoveEmptyEntries);
            return Catalog.Books.Where(b => words.All(w =>
                (b.Title ?? string.Empty).Contains(w, StringComparison.OrdinalIgnoreCase)
                || (b.Author ?? string.Empty).Contains(w, StringComparison.OrdinalIgnoreCase)
                || (b.Description ?? string.Empty).Contains(w, StringComparison.OrdinalIgnoreCase)));
        }
    }
}
