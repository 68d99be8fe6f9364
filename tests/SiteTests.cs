/*
 * Runs the program's uploaders end to end against local site objects, which are built from the
 * program's own accounts and reached through a proxy set as the default for WebRequest. Each test
 * drives an uploader, then reads what the target site stored and compares its fields, its file
 * data, the progress reports or the new log text. The sites are shared across the class and keep
 * their items, so tests read the last item or compare counts before and after. Titles carry a new
 * Guid so they can be told apart. Tests that change Accounts.list restore the original entry in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Sites;
using Xunit;

namespace TrafficSoftware.Tests
{
    /// <summary>
    /// Starts the stand-in sites with the accounts of data/Accounts.dat and points the program's
    /// requests at them, accepting only the stand-in's own certificate.
    /// </summary>
    public class StandInSites : IDisposable
    {
        /// <summary>
        /// Each site gets the single account that the program reads from Accounts.list, so only the
        /// configured username and password sign in.
        /// </summary>
        public readonly FormSite ClickPress = FormSite.ClickPress(AccountOf("ClickPress"));
        public readonly FormSite PRLog = FormSite.PRLog(AccountOf("PRLog"));
        public readonly FormSite FreePressRelease = FormSite.FreePressRelease(AccountOf("FreePressRelease"));
        public readonly FormSite EzineArticles = FormSite.EzineArticles(AccountOf("EzineArticles"));
        public readonly YouTube YouTube = new YouTube(AccountOf("Youtube"));
        public readonly Viddler Viddler = new Viddler(AccountOf("Viddler"));
        public readonly Vimeo Vimeo = new Vimeo(AccountOf("Vimeo"));
        public readonly Twitter Twitter = new Twitter(AccountOf("Twitter"));
        public readonly Proxy Proxy;
        private readonly IWebProxy previousProxy = WebRequest.DefaultWebProxy;

        public StandInSites()
        {
            Proxy = new Proxy(ClickPress, PRLog, FreePressRelease, EzineArticles, YouTube, Viddler, Vimeo, Twitter);
            WebRequest.DefaultWebProxy = new WebProxy(Proxy.Address);
            // The callback is process-wide. It accepts a server certificate only when its hash
            // equals that of Proxy.Certificate, and Dispose resets it to null.
            ServicePointManager.ServerCertificateValidationCallback =
                (sender, certificate, chain, errors) => certificate.GetCertHashString() == Proxy.Certificate.GetCertHashString();
        }

        static Dictionary<string, string> AccountOf(string site)
        {
            // Builds a one-entry dictionary from username to password. A site missing from
            // Accounts.list throws KeyNotFoundException here, while the fixture is being built.
            return new Dictionary<string, string> { { Accounts.list[site].Username, Accounts.list[site].Password } };
        }

        public List<Item> ItemsOf(Site site, string account)
        {
            // Looks up the account by its Accounts.list key and reads the site's items under that
            // account's username.
            return site.ItemsOf(Accounts.list[account].Username);
        }

        public void Dispose()
        {
            Proxy.Dispose();
            WebRequest.DefaultWebProxy = previousProxy;
            ServicePointManager.ServerCertificateValidationCallback = null;
        }
    }

    public class SiteTests : IClassFixture<StandInSites>
    {
        readonly StandInSites sites;

        public SiteTests(StandInSites sites)
        {
            this.sites = sites;
        }

        static PRData Release()
        {
            // "Germany" and Aerospace are the inputs whose mapped values the press release test
            // checks.
            return new PRData("Launch " + Guid.NewGuid(), "A short summary", "The whole release.", "launch,news", "Ann Author",
                "ann@example.com", "Germany", PRCategory.BaseCategory.Aerospace, "555-0100", "Acme", "http://acme.example");
        }

        static string VideoFile()
        {
            string path = Path.Combine(Path.GetTempPath(), "clip-" + Guid.NewGuid().ToString("N") + ".avi");
            // The 5000 bytes cycle through 0 to 255, and their size is checked against FileBytes.
            File.WriteAllBytes(path, Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray());
            return path;
        }

        /// <summary>
        /// A worker like the window's, whose reported percents are kept in reports; the uploaders
        /// report from their own threads.
        /// </summary>
        static BackgroundWorker Worker(List<int> reports)
        {
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };
            // With no synchronization context, ProgressChanged runs on pool threads, so the list
            // is locked.
            worker.ProgressChanged += (sender, e) => { lock (reports) reports.Add(e.ProgressPercentage); };
            return worker;
        }

        /// <summary>
        /// Runs action and returns what it added to the program's log.
        /// </summary>
        static string LogOf(Action action)
        {
            // This is the same path the program's log is expected to use, beside the test
            // binaries.
            string path = AppDomain.CurrentDomain.BaseDirectory + "log.txt";
            int before = File.Exists(path) ? File.ReadAllBytes(path).Length : 0;
            action();
            byte[] log = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
            // Returns only the bytes added during action. For example, 1200 bytes before and 1350
            // after returns the last 150. This assumes the log only grows while action runs.
            return Encoding.UTF8.GetString(log, before, log.Length - before);
        }

        [Fact]
        public void PressReleaseReachesAllThreeSites()
        {
            PRData release = Release();
            List<int> reports = new List<int>();
            BackgroundWorker worker = Worker(reports);

            new PRUploader().Upload(release, worker);

            // Uses Last because earlier tests may already have stored items on the same site.
            Item prlog = sites.ItemsOf(sites.PRLog, "PRLog").Last();
            Assert.Equal(release.Header, prlog.Fields["headline"]);
            Assert.Equal("launch,news", prlog.Fields["tags"]);
            Assert.Equal("94", prlog.Fields["country"]);
            Assert.Equal("Aerospace", prlog.Fields["category"]);
            Item fpr = sites.ItemsOf(sites.FreePressRelease, "FreePressRelease").Last();
            Assert.Equal(release.Body, fpr.Fields["content"]);
            Assert.Equal("Ann Author", fpr.Fields["author"]);
            Assert.Equal("94", fpr.Fields["country"]);
            Item clickPress = sites.ItemsOf(sites.ClickPress, "ClickPress").Last();
            Assert.Equal(release.Header, clickPress.Fields["Title"]);
            // ClickPress stores a numeric category id rather than the category name.
            Assert.Equal("17", clickPress.Fields["CatLinks.CategoryID"]);
            Assert.Equal("555-0100", clickPress.Fields["contact_phone"]);
            // Max only requires that some report reached 100, whatever order the reports arrived
            // in.
            Assert.Equal(100, reports.Max());
        }

        [Fact]
        public void ArticleReachesEzineArticlesWithItsCategories()
        {
            ArticleData article = new ArticleData("Article " + Guid.NewGuid(), "Summary", "Body of the article.", "cars,trucks",
                "Ann Author", "Automotive", "Trucks");
            List<int> reports = new List<int>();
            BackgroundWorker worker = Worker(reports);

            new ArticleUploader().Upload(article, worker);

            Item stored = sites.ItemsOf(sites.EzineArticles, "EzineArticles").Last();
            Assert.Equal(article.Header, stored.Fields["title"]);
            Assert.Equal("Automotive", stored.Fields["category"]);
            Assert.Equal("Trucks", stored.Fields["subcategory"]);
            Assert.Equal(100, reports.Last());
        }

        [Fact]
        public void VideoReachesAllThreeSites()
        {
            string path = VideoFile();
            VideoData video = new VideoData(path, "Clip " + Guid.NewGuid(), "What it shows", new List<string> { "a", "b" }, VideoCategory.BaseCategory.Music);
            List<int> reports = new List<int>();
            BackgroundWorker worker = Worker(reports);

            // The links refresh at the end of the YouTube and Viddler uploads needs the window,
            // which Mono cannot load; it is logged and the upload itself is done.
            new VideoUploader().VideoUpload(video, worker);

            Item youtube = sites.ItemsOf(sites.YouTube, "Youtube").Last();
            // The Music category is expected as "10" on YouTube, and the tags are joined with
            // commas.
            Assert.Equal(new[] { video.Title, "What it shows", "a,b", "10" }, new[] { "title", "description", "keywords", "category" }.Select(f => youtube.Fields[f]));
            Assert.Equal(Path.GetFileName(path), youtube.FileName);
            Assert.Equal(5000, youtube.FileBytes);
            Item viddler = sites.ItemsOf(sites.Viddler, "Viddler").Last();
            Assert.Equal(new[] { video.Title, "What it shows", "a,b", "true" }, new[] { "title", "description", "tags", "makePublic" }.Select(f => viddler.Fields[f]));
            Assert.Equal(5000, viddler.FileBytes);
            Item vimeo = sites.ItemsOf(sites.Vimeo, "Vimeo").Last();
            Assert.Equal(new[] { video.Title, "What it shows", "a,b", "anybody" }, new[] { "title", "caption", "tags", "allow_comments" }.Select(f => vimeo.Fields[f]));
            Assert.Equal(Path.GetFileName(path), vimeo.FileName);
            Assert.Equal(100, reports.Max());
            File.Delete(path);
        }

        [Fact]
        public void TwitterStatusIsPostedOnlyWithTheRightPassword()
        {
            // More posts than the two connections a host gets, so each must release its own.
            string[] statuses = { "First " + Guid.NewGuid(), "Second: fish & chips + tea, café", "Third" };
            // The second status holds "&", "+" and a non-ASCII letter to check that they survive
            // encoding. The task has a 20-second limit so a stuck connection fails the test.
            Assert.True(System.Threading.Tasks.Task.Run(() => { foreach (string status in statuses) new TwitterUploader().Post(status); }).Wait(20000));
            // SkipWhile drops statuses left by earlier runs, so the stored list must end with
            // exactly these three, in order.
            Assert.Equal(statuses, sites.ItemsOf(sites.Twitter, "Twitter").Select(i => i.Fields["status"]).SkipWhile(s => s != statuses[0]));

            int count = sites.ItemsOf(sites.Twitter, "Twitter").Count;
            Account account = Accounts.list["Twitter"];
            Accounts.list["Twitter"] = new Account { Username = account.Username, Password = "wrong" };
            try { new TwitterUploader().Post("Not this one"); }
            finally { Accounts.list["Twitter"] = account; }
            // A failed sign-in must store nothing, so the count is unchanged.
            Assert.Equal(count, sites.ItemsOf(sites.Twitter, "Twitter").Count);
        }

        [Fact]
        public void EachSiteListsTheLinksOfWhatWasUploaded()
        {
            PRData release = Release();
            // One upload to every site makes sure each list of links has at least one entry.
            new PRLogUploader().Upload(release);
            new FPRUploader().Upload(release);
            new ClickPressUploader().Upload(release);
            new EzineUploader().Upload(new ArticleData("Links " + Guid.NewGuid(), "s", "b", "k", "Ann", "Automotive", "RV"));
            string path = VideoFile();
            VideoData video = new VideoData(path, "Listed clip", "d", new List<string> { "t" }, VideoCategory.BaseCategory.Comedy);
            new YoutubeVideoUploader().Upload(video);
            new ViddlerVideoUploader().Upload(video);
            new VimeoVideoUploader().Upload(video);
            File.Delete(path);

            PRLogUploader prlog = new PRLogUploader();
            Assert.True(prlog.Login());
            Assert.Equal(sites.ItemsOf(sites.PRLog, "PRLog").Select(i => "http://www.prlog.org/" + i.Id + "-" + i.Fields["headline"].ToLower().Replace(' ', '-') + ".html"), prlog.GetUploadedLinks());
            FPRUploader fpr = new FPRUploader();
            Assert.True(fpr.Login());
            Assert.Equal(sites.ItemsOf(sites.FreePressRelease, "FreePressRelease").Select(i => "http://www.free-press-release.com/news-" + i.Id + ".html"), fpr.GetUploadedLinks());
            ClickPressUploader clickPress = new ClickPressUploader();
            Assert.True(clickPress.Login());
            // ClickPress is expected to list no links even after an upload.
            Assert.Empty(clickPress.GetUploadedLinks());
            EzineUploader ezine = new EzineUploader();
            Assert.True(ezine.Login());
            Assert.Equal(sites.ItemsOf(sites.EzineArticles, "EzineArticles").Select(i => "http://ezinearticles.com/?" + i.Fields["title"].ToLower().Replace(' ', '-') + "&id=" + i.Id), ezine.GetUploadedLinks());
            YoutubeVideoUploader youtube = new YoutubeVideoUploader();
            Assert.True(youtube.Login());
            Assert.Equal(sites.ItemsOf(sites.YouTube, "Youtube").Select(i => "http://www.youtube.com/watch?v=" + i.Id), youtube.GetUploadedLinks());
            ViddlerVideoUploader viddler = new ViddlerVideoUploader();
            Assert.True(viddler.Login());
            // Viddler links include the account's username as well as the item id.
            Assert.Equal(sites.ItemsOf(sites.Viddler, "Viddler").Select(i => "http://www.viddler.com/explore/" + Accounts.list["Viddler"].Username + "/videos/" + i.Id + "/"), viddler.GetUploadedLinks());
            VimeoVideoUploader vimeo = new VimeoVideoUploader();
            Assert.True(vimeo.Login());
            Assert.Equal(sites.ItemsOf(sites.Vimeo, "Vimeo").Select(i => "http://www.vimeo.com/" + i.Id), vimeo.GetUploadedLinks());
        }

        [Fact]
        public void WrongPasswordEndsTheUploadWithALogLineAndNothingStored()
        {
            int count = sites.ItemsOf(sites.PRLog, "PRLog").Count;
            Account account = Accounts.list["PRLog"];
            Accounts.list["PRLog"] = new Account { Username = account.Username, Password = "wrong" };
            PRLogUploader uploader = new PRLogUploader();
            string log;
            try { log = LogOf(() => uploader.Upload(Release())); }
            finally { Accounts.list["PRLog"] = account; }

            Assert.Contains("Cannot login on PRLog", log);
            // The uploader still reports 100 percent after a failed sign-in.
            Assert.Equal(100, uploader.percent);
            Assert.Equal(count, sites.ItemsOf(sites.PRLog, "PRLog").Count);
        }

        [Fact]
        public void YoutubeUploadWithoutAnAccountIsLogged()
        {
            Account account = Accounts.list["Youtube"];
            // Removing the entry makes the YouTube uploader find no account, and the test expects
            // "No account!" in the log and percent at 100.
            Accounts.list.Remove("Youtube");
            YoutubeVideoUploader uploader = new YoutubeVideoUploader();
            string log;
            try { log = LogOf(() => uploader.Upload(new VideoData("none.avi", "t", "d", new List<string>(), VideoCategory.BaseCategory.Music))); }
            finally { Accounts.list["Youtube"] = account; }

            Assert.Contains("No account!", log);
            Assert.Equal(100, uploader.percent);
        }
    }
}
