/*
 * Drives Browser against a Recorder site, which is reached through a local proxy set as the
 * default for WebRequest. Every request the Browser sends lands in Recorder.Requests and is
 * answered by whatever delegate the test has set. One Recorder serves all the tests of the class,
 * and the BrowserTests constructor clears its requests and resets its answer before each test.
 * Some tests point the default proxy at a port with no listener to force connection failures, and
 * put the Recorder's proxy back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using MyLibrary;
using Sites;
using Xunit;

namespace TrafficSoftware.Tests
{
    /// <summary>
    /// A site for the Browser tests behind the stand-in proxy: it keeps every request and answers
    /// with whatever the test sets.
    /// </summary>
    public class Recorder : Site, IDisposable
    {
        /// <summary>
        /// Holds requests in arrival order. Tests index into this list by position, so each test
        /// must start with it empty.
        /// </summary>
        public readonly List<Request> Requests = new List<Request>();
        /// <summary>
        /// The default answer is a page whose body holds an encoded ampersand. Tests can then tell
        /// a decoded body ("a &amp; b") from raw text ("a &amp;amp; b").
        /// </summary>
        public Func<Request, Response> Answer = request => Response.Page("Test", "a &amp; b");
        public readonly Proxy Proxy;
        public readonly WebProxy WebProxy;
        /// <summary>
        /// This is read in the field initializer, before the constructor replaces the default
        /// proxy, so Dispose can restore the earlier value.
        /// </summary>
        private readonly IWebProxy previousProxy = WebRequest.DefaultWebProxy;

        /// <summary>
        /// The accounts dictionary is empty, so CheckPassword can never succeed on this site.
        /// Recorder never calls SignIn, so the cookie name and domain go unused.
        /// </summary>
        public Recorder() : base(new Dictionary<string, string>(), "session", "www.test.example", "www.test.example", "www.google.com")
        {
            Proxy = new Proxy(this);
            WebProxy = new WebProxy(Proxy.Address);
            // From here on, any WebRequest that does not set its own proxy goes through Proxy.
            // This includes the Browser's requests.
            WebRequest.DefaultWebProxy = WebProxy;
        }

        public override Response Handle(Request request)
        {
            // The request is recorded before Answer runs. Answer can therefore read Requests.Count
            // to treat the nth request differently, as the retry tests do.
            Requests.Add(request);
            return Answer(request);
        }

        public void Dispose()
        {
            Proxy.Dispose();
            // Puts back the proxy captured at construction, so requests made after the fixture is
            // gone no longer aim at the disposed proxy.
            WebRequest.DefaultWebProxy = previousProxy;
        }
    }

    /// <summary>
    /// xUnit builds one Recorder for the class but a new BrowserTests for each test, so the reset
    /// in the constructor runs before every test.
    /// </summary>
    public class BrowserTests : IClassFixture<Recorder>
    {
        const string Url = "http://www.test.example/page";
        readonly Recorder server;
        readonly Browser b = new Browser();

        public BrowserTests(Recorder server)
        {
            this.server = server;
            server.Requests.Clear();
            server.Answer = request => Response.Page("Test", "a &amp; b");
        }

        /// <summary>
        /// Binds a listener to a free loopback port, reads the port number and stops listening. A
        /// proxy aimed at that port then fails to connect.
        /// </summary>
        static WebProxy ClosedPort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return new WebProxy("http://127.0.0.1:" + port + "/");
        }

        [Fact]
        public void PagesComeBackDecodedWithTheirReferer()
        {
            Assert.Contains("a & b", b.GetPageBody(Url));
            Assert.Contains("a & b", b.GetPageBody2(Url));
            // Each fetch sends the page's own URL as its Referer.
            Assert.All(server.Requests, request => Assert.Equal(Url, request.Headers["Referer"]));

            // Only "/old" is redirected. The test expects the body of the new page and expects
            // currentUrl to follow the redirect.
            server.Answer = request => request.Path == "/old" ? Response.Redirect("http://www.test.example/new") : Response.Page("New", "moved");
            Assert.Contains("moved", b.TryGetPageBody("http://www.test.example/old"));
            Assert.Equal("http://www.test.example/new", b.currentUrl);
        }

        [Fact]
        public void TryGetPageBodyRetriesAndGivesEmptyAfterItsAttempts()
        {
            // Count already includes the current request. The first two calls see 1 and 2 and get
            // 500, and the third sees 3 and gets the page, which is why exactly three requests are
            // made.
            server.Answer = request => server.Requests.Count < 3 ? new Response { Status = 500 } : Response.Page("Up", "third time");
            Assert.Contains("third time", b.TryGetPageBody(Url));
            Assert.Equal(3, server.Requests.Count);

            // With zero attempts nothing is sent, the count stays at 3 and the result is an empty
            // string.
            Assert.Equal("", b.TryGetPageBody(Url, 0));
            Assert.Equal(3, server.Requests.Count);
            // With an unreachable proxy both attempts fail, and the result is "" rather than an
            // exception.
            WebRequest.DefaultWebProxy = ClosedPort();
            try { Assert.Equal("", b.TryGetPageBody(Url, 2)); }
            finally { WebRequest.DefaultWebProxy = server.WebProxy; }
        }

        [Fact]
        public void ProxyCallsGoThroughTheGivenProxy()
        {
            Assert.Contains("a & b", b.TryGetPageBody(Url, server.WebProxy, "http://from.example/"));
            Assert.Equal("http://from.example/", server.Requests.Last().Headers["Referer"]);

            // A page marked by the CoDeeN network counts as a failed try, and the second is kept.
            server.Answer = request => Response.Page("Proxy", server.Requests.Count == 2 ? "CoDeeN notice" : "second");
            // One request already exists from the first call in this test. The first try here sees
            // count 2 and gets the CoDeeN page, and the retry sees 3 and gets "second", which
            // leaves three requests in total.
            Assert.Contains("second", b.TryGetPageBody(Url, server.WebProxy));
            Assert.Equal(3, server.Requests.Count);
            Assert.Equal("", b.TryGetPageBody(Url, ClosedPort(), "http://from.example/"));

            // CheckProxy probes with a HEAD request. It is true for the default 200 page, and the
            // test expects false for a 204 answer and for an unreachable proxy.
            Assert.True(b.CheckProxy(server.WebProxy, 5));
            Assert.Equal("HEAD", server.Requests.Last().Method);
            Assert.False(b.CheckProxy(ClosedPort(), 5));
            server.Answer = request => new Response { Status = 204 };
            Assert.False(b.CheckProxy(server.WebProxy, 5));
        }

        [Fact]
        public void ImagesComeBackAsJpeg()
        {
            // Builds a small PNG in memory. The test then expects GetImage to return bytes whose
            // decoded format is JPEG, for both overloads.
            MemoryStream png = new MemoryStream();
            new Bitmap(4, 3).Save(png, ImageFormat.Png);
            server.Answer = request => new Response { ContentType = "image/png", Bytes = png.ToArray() };

            foreach (byte[] jpeg in new[] { b.GetImage(Url), b.GetImage(Url, "http://from.example/") })
                using (Image image = Image.FromStream(new MemoryStream(jpeg)))
                    Assert.Equal(ImageFormat.Jpeg.Guid, image.RawFormat.Guid);
            Assert.Equal("http://from.example/", server.Requests.Last().Headers["Referer"]);

            server.Answer = request => Response.Page("Not", "an image");
            // A body that is not an image gives null.
            Assert.Null(b.GetImage(Url));
        }

        [Fact]
        public void GetStreamGivesTheLiveBody()
        {
            // Unlike GetPageBody, the stream gives the body as sent, with the entity still
            // encoded.
            using (StreamReader reader = new StreamReader(b.GetStream(Url)))
                Assert.Contains("a &amp; b", reader.ReadToEnd());
        }

        [Fact]
        public void FormPostsSendTheEncodedFieldsAndHandleFailures()
        {
            var form = new Dictionary<string, string> { { "a", "x y" }, { "b", "1&2" } };
            Assert.Contains("a & b", b.Post(Url, form));
            Assert.Contains("a & b", b.Post(Url, form, "http://from.example/one"));
            Assert.Contains("a & b", b.Post(Url, "http://from.example/two", form));
            // All three overloads send the same URL-encoded body, with spaces as "+" and "&"
            // escaped as "%26".
            Assert.All(server.Requests, request => Assert.Equal("a=x+y&b=1%262", request.Text));
            // The referer argument sits in a different position in the two three-argument
            // overloads. The two-argument overload sends no Referer at all.
            Assert.Equal(new[] { null, "http://from.example/one", "http://from.example/two" }, server.Requests.Select(r => r.Headers["Referer"]));

            server.Requests.Clear();
            server.Answer = request => new Response { Status = 500 };
            // On a 500 answer, the overload without a referer returns "" after two requests. The
            // overloads with a referer throw WebException instead.
            Assert.Equal("", b.Post(Url, form));
            Assert.Equal(2, server.Requests.Count);
            Assert.Throws<WebException>(() => b.Post(Url, form, "http://from.example/"));
            Assert.Throws<WebException>(() => b.Post(Url, "http://from.example/", form));
        }

        [Fact]
        public void XmlAndSoapPostsSendTheRawText()
        {
            Assert.Contains("a & b", b.Post(Url, "<x>1</x>"));
            Assert.Contains("a & b", b.Post(Url, "<y>2</y>", "DoIt"));
            Assert.Equal(new[] { "<x>1</x>", "<y>2</y>" }, server.Requests.Select(r => r.Text));
            // Both XML posts carry the text unchanged. Only the overload with an action name adds
            // SOAPAction, prefixed with the tempuri namespace.
            Assert.Equal("text/xml; charset=utf-8", server.Requests[0].Headers["Content-Type"]);
            Assert.Null(server.Requests[0].Headers["SOAPAction"]);
            Assert.Equal("http://tempuri.org/DoIt", server.Requests[1].Headers["SOAPAction"]);
        }

        [Fact]
        public void UploadsSendTheFileAndFollowRedirects()
        {
            string path = Path.Combine(Path.GetTempPath(), "upload-" + Guid.NewGuid().ToString("N") + ".jpg");
            // The bytes cycle through (i*7) truncated to a byte, so the content is not uniform and
            // a byte-for-byte comparison means something.
            File.WriteAllBytes(path, Enumerable.Range(0, 10000).Select(i => (byte)(i * 7)).ToArray());
            // A POST gets a redirect and the following GET gets the page, so each upload leaves
            // two requests. Index 0 is the first upload, 1 is its GET of /done, 2 is the image
            // upload and 4 is the upload with an empty path.
            server.Answer = request => request.Method == "POST" ? Response.Redirect("http://www.test.example/done") : Response.Page("Done", "uploaded");

            // Each redirect hop must free its connection, or the third upload waits forever.
            string[] pages = new string[2];
            // Running on a task with a 30-second limit makes a hang fail the test instead of
            // blocking the run.
            Assert.True(System.Threading.Tasks.Task.Run(() =>
            {
                // The "skipped" value under "file" is expected to give way to the file itself,
                // sent under the same field name.
                pages[0] = b.UploadFile(path, Url, new Dictionary<string, string> { { "title", "T" }, { "file", "skipped" } }, "file");
                b.UploadImage(path, Url, null, "image");
                // An empty path still sends a "file" part, with an empty file name and no bytes.
                pages[1] = b.UploadFile("", Url, null, "file");
            }).Wait(30000));
            Assert.Equal(new[] { true, true }, pages.Select(page => page.Contains("uploaded")));
            Dictionary<string, Part> parts = server.Requests[0].Parts();
            Assert.Equal(File.ReadAllBytes(path), parts["file"].Bytes);
            Assert.Equal(Path.GetFileName(path), parts["file"].FileName);
            Assert.Equal("T", parts["title"].Text);
            Assert.Equal("/done", server.Requests[1].Path);

            // UploadImage sends all 10000 bytes under the field name it is given.
            Assert.Equal(10000, server.Requests[2].Parts()["image"].Bytes.Length);
            Assert.Equal("", server.Requests[4].Parts()["file"].FileName);
            Assert.Empty(server.Requests[4].Parts()["file"].Bytes);

            // A file name without an extension, and a Location relative to the upload's folder.
            string bare = Path.ChangeExtension(path, null);
            File.Move(path, bare);
            server.Answer = request => request.Method == "POST" ? Response.Redirect("done") : Response.Page("Done", "at " + request.Path);
            // The relative Location "done", resolved against /up/load, gives /up/done.
            Assert.Contains("at /up/done", b.UploadFile(bare, "http://www.test.example/up/load", null, "file"));
            File.Delete(bare);
        }

        [Fact]
        public void CookiesFromAReplyGoOutWithTheNextRequest()
        {
            // A single header holds two cookies joined by a comma, even though the expires date
            // also contains a comma. The test expects exactly "a" and "b".
            MatchNames(Browser.GetCookies("a=1; expires=Wed, 01-Jan-2031 00:00:00 GMT; domain=.x.com; path=/,b=2; path=/"));

            server.Answer = request => { Response r = Response.Page("C", ""); r.Headers["Set-Cookie"] = "token=abc; path=/"; return r; };
            HttpWebRequest cookieRequest = (HttpWebRequest)WebRequest.Create(Url);
            // The cookie comes from a response fetched outside the Browser. UpdateCookies hands it
            // over, and the next Browser request must carry "token=abc".
            using (HttpWebResponse response = (HttpWebResponse)cookieRequest.GetResponse())
                b.UpdateCookies(cookieRequest, response);
            server.Answer = request => Response.Page("C", "");
            b.GetPageBody("http://www.test.example/next");
            Assert.Equal("abc", server.Requests.Last().Cookie("token"));
        }

        static void MatchNames(System.Text.RegularExpressions.MatchCollection cookies)
        {
            // The parse must expose named groups "name", "value" and "domain" for each cookie.
            Assert.Equal(new[] { "a", "b" }, cookies.Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups["name"].Value));
            Assert.Equal(new[] { "1", "2" }, cookies.Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups["value"].Value));
            Assert.Equal(".x.com", cookies[0].Groups["domain"].Value);
        }
    }
}
