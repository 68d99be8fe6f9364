/*
 * Fetches pages, images and raw streams over HTTP, extracts HTML form fields, and sends
 * url-encoded, XML/SOAP and multipart POST requests. Every request shares one CookieContainer, so
 * cookies set by an earlier call go out with later ones. Page text always flows through
 * HttpWebResponseBody, which reads the body as UTF-8 and HTML-decodes it before it is returned. A
 * typical sequence is: fetch a page, pass its body to GetForm to get the field dictionary and
 * action, change values, then send them with Post or UploadFile, which url-encode or
 * multipart-encode the dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Net;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web;

namespace MyLibrary
{
	/// <summary>
	/// Holds per-instance session state in its public fields, so separate Browser instances keep
	/// separate cookie sets.
	/// </summary>
	public class Browser
	{
		/// <summary>
		/// Assigned as the CookieContainer of every request, so cookies from any response are
		/// replayed on later requests to matching domains; UpdateCookies also adds to it by hand.
		/// </summary>
		public CookieContainer cookie = new CookieContainer();
		/// <summary>
		/// Sent as the User-Agent header by most requests, but not by the first GetImage overload.
		/// </summary>
		public string useragent =
		      		"Mozilla/5.0 (Windows; U; Windows NT 6.0; ru; rv:1.9.0.3) Gecko/2008092417 Firefox/3.0.3";
		/// <summary>
		/// Read by the GET methods and the SOAP/XML posts; the url-encoded Post overloads always
		/// follow redirects, and UploadFile never follows them automatically.
		/// </summary>
		public bool autoRedirect = true;
		/// <summary>
		/// Used by GetPageBody, GetPageBody2, the proxy TryGetPageBody overloads and UploadFile's
		/// redirect requests; other methods set KeepAlive to a fixed value.
		/// </summary>
		public bool keepAlive = false;
		/// <summary>
		/// Set only by TryGetPageBody(url, attemptsNumber), to the final address after any
		/// redirects, so it is stale after any other call.
		/// </summary>
		public string currentUrl = "";

		public Browser()
		{
			// ServicePointManager is static, so this turns off the Expect: 100-continue handshake
			// for every HttpWebRequest in the application domain, not only this instance; POST
			// bodies are then sent without waiting for an interim 100 reply.
			ServicePointManager.Expect100Continue = false;
		}

		/// <summary>
		/// Splits a combined Set-Cookie header value into one match per cookie, with named groups
		/// name, value and an optional domain.
		/// </summary>
		public static MatchCollection GetCookies(string cookiesstr)
		{
			// Expires attributes contain a comma inside the date, and the cookie pattern below
			// uses commas to separate cookies, so they are removed first along with the trailing
			// GMT and an optional semicolon.
			string delExpires = Regex.Replace(cookiesstr, "\\s?expires=(.*?)GMT;?", "", RegexOptions.Compiled | RegexOptions.IgnoreCase);

			// Example: for "a=1; domain=.x.com; path=/" the first match gives name "a", value "1"
			// and domain ".x.com". The [^,]* parts keep a match inside one comma-separated cookie,
			// and a cookie without a domain attribute leaves the domain group empty.
			Regex regx = new Regex("(?<name>[^=]+)=(?<value>[^;]*);([^,]*domain=(?<domain>[^;]+);)?[^,]*,?", RegexOptions.Compiled | RegexOptions.IgnoreCase);
			return regx.Matches(delExpires);

		}

		/// <summary>
		/// Copies cookies from a response's Set-Cookie header into the shared container; it does
		/// nothing when the header is absent. Every cookie is stored with path "/", whatever path
		/// the header gave.
		/// </summary>
		public void UpdateCookies(HttpWebRequest wrequest, HttpWebResponse wresponse)
		{
			if (wresponse.Headers["Set-Cookie"] != null)
			{
				MatchCollection coll = GetCookies(wresponse.Headers["Set-Cookie"]);
				foreach (Match m in coll)
				{
					GroupCollection cg = m.Groups;
					string domain = string.Empty;
					// A cookie without a domain attribute is scoped to the host of the request
					// that received it.
					if (cg["domain"].Value == string.Empty)
						domain = wrequest.RequestUri.Host;
					else
                        domain = cg["domain"].Value;

					// When the parsed domain is exactly this literal, the cookie is also added for
					// the two literal subdomains below, in addition to the normal add.
					if (domain == ".domain.com")
					{
						cookie.Add(new Cookie(cg["name"].Value, cg["value"].Value, "/", ".sub.domain.com"));
						cookie.Add(new Cookie(cg["name"].Value, cg["value"].Value, "/", ".test.sub.domain.com"));
					}

					// This add happens for every cookie, including those copied to the extra
					// domains above.
					cookie.Add(new Cookie(cg["name"].Value, cg["value"].Value, "/", domain));
				}
			}
		}

		/// <summary>
		/// Single GET that sends the URL itself as Referer and waits at most 10 seconds. No
		/// exceptions are caught, so timeouts and HTTP error statuses propagate to the caller.
		/// </summary>
		public string GetPageBody(string url)
		{
			HttpWebRequest sitereq = (HttpWebRequest)WebRequest.Create(url);
			sitereq.Method = "GET";
			sitereq.ContentType = "application/x-www-form-urlencoded";
			sitereq.AllowAutoRedirect = autoRedirect;
			sitereq.CookieContainer = cookie;
			sitereq.Referer = url;
			sitereq.Accept = "text/xml,application/xml,application/xhtml+xml,text/html;q=0.9,text/plain;q=0.8,image/png,*/*;q=0.5";
			sitereq.Headers.Add("Accept-Language", "en-us,en;q=0.5");
			sitereq.Headers.Add("Accept-Charset", "ISO-8859-1,utf-8;q=0.7,*;q=0.7");
			sitereq.UserAgent = useragent;
			sitereq.Timeout = 10000;
			sitereq.KeepAlive = keepAlive;

			// The response is read and HTML-decoded by HttpWebResponseBody before it is closed.
			HttpWebResponse sitersp = (HttpWebResponse)sitereq.GetResponse();
			string body = HttpWebResponseBody(sitersp);
			sitersp.Close();

			return body;
		}

		/// <summary>
		/// Downloads an image with only cookies set, decodes it with System.Drawing and re-encodes
		/// it as JPEG, so the bytes are JPEG whatever the source format was. Any failure, including
		/// data that is not an image, goes to FileLogger.WriteException and returns null.
		/// </summary>
		public byte[] GetImage(string url)
		{
			byte[] body = null;
			try
			{
				HttpWebRequest sitereq = (HttpWebRequest)HttpWebRequest.Create(url);
				sitereq.Method = "GET";
				sitereq.CookieContainer = cookie;

				using (HttpWebResponse sitersp = (HttpWebResponse)sitereq.GetResponse())
				{
					Stream stream = sitersp.GetResponseStream();
					MemoryStream ms = new MemoryStream();
					// Image.FromStream needs the whole response to decode, so a truncated download
					// fails here and ends in the catch, with the response closed on the way.
					using (Image image = Image.FromStream(stream))
						image.Save(ms, ImageFormat.Jpeg);
					body = ms.ToArray();
				}
			}
			catch (Exception ex)
			{
				FileLogger.WriteException(ex);
			}
			return body;
		}

		/// <summary>
		/// Same as GetImage(url), but sends browser-like Accept, language, charset, user-agent and
		/// the given Referer. The result is still re-encoded as JPEG, and null is returned on any
		/// failure.
		/// </summary>
		public byte[] GetImage(string url, string referer)
		{
			byte[] body = null;
			try
			{
				HttpWebRequest sitereq = (HttpWebRequest)HttpWebRequest.Create(url);
				sitereq.Method = "GET";
				sitereq.Accept = "image/png,image/*;q=0.8,*/*;q=0.5";
				sitereq.Headers.Add("Accept-Language", "en-us,en;q=0.5");
				sitereq.Headers.Add("Accept-Charset", "ISO-8859-1,utf-8;q=0.7,*;q=0.7");
				sitereq.UserAgent = useragent;
				sitereq.Referer = referer;
				sitereq.CookieContainer = cookie;

				using (HttpWebResponse sitersp = (HttpWebResponse)sitereq.GetResponse())
				{
					Stream stream = sitersp.GetResponseStream();
					MemoryStream ms = new MemoryStream();
					using (Image image = Image.FromStream(stream))
						image.Save(ms, ImageFormat.Jpeg);
					body = ms.ToArray();
				}
			}
			catch (Exception ex)
			{
				FileLogger.WriteException(ex);
			}
			return body;
		}

		/// <summary>
		/// Returns the live response stream instead of reading it. The caller owns it and must read
		/// and close it; cookies set by this response land in the shared container.
		/// </summary>
		public Stream GetStream(string link)
		{
			Uri uri = new Uri(link);
			HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(uri);
			webRequest.CookieContainer = cookie;
			webRequest.Method = "GET";
			webRequest.Accept = "image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, application/x-shockwave-flash, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, application/xaml+xml, application/vnd.ms-xpsdocument, application/x-ms-xbap, application/x-ms-application, */*";
			webRequest.UserAgent = useragent;
			webRequest.KeepAlive = false;

			HttpWebResponse resp = (HttpWebResponse)webRequest.GetResponse();
			return resp.GetResponseStream();
		}		

		/// <summary>
		/// Finds one form in the HTML and returns its fields, with the form's action attribute in
		/// the out parameter. With no formId, it takes the first form whose method is post,
		/// otherwise the first form at all. With a formId, it takes the form whose id or name
		/// equals it in double quotes. formId goes into the patterns without escaping, so
		/// characters such as '.' act as regex syntax.
		/// </summary>
		public Dictionary<string, string> GetForm(string body, string formId, out string action)
		{
			string formStr = "";
			// Lazy .*? with Singleline stops at the first </form> after the opening tag, so nested
			// or later forms are not included.
			if (string.IsNullOrEmpty(formId))
			{
				formStr = Regex.Match(body, "(?<form><form[^>]*method[^=]*=[\"']?post.*?</form>)", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups["form"].Value;
				if (string.IsNullOrEmpty(formStr))
					formStr = Regex.Match(body, "(?<form><form.*?</form>)", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups["form"].Value;
			}
			else
				formStr = Regex.Match(body, "(?<form><form[^>]*(id|name)=\"" + formId + "\".*?</form>)", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups["form"].Value;

			// Fallback for both branches: a form whose action contains formId. With an empty
			// formId, this matches the first form with an action attribute. If nothing matches,
			// formStr stays empty, the dictionary is empty and action is "".
			if (string.IsNullOrEmpty(formStr))
				formStr = Regex.Match(body, "(?<form><form[^>]*action=[\"']?[^\"']*" + formId + ".*?</form>)", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups["form"].Value;
			Dictionary<string, string> form = GetInputFields(formStr);

			// Only a quoted action is captured; an unquoted or missing action yields "".
			action = Regex.Match(formStr, "<form[^>]*action[^=]*=[\"'](?<action>[^\"']*)", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups["action"].Value;

			return form;
		}

		/// <summary>
		/// Same form selection as the overload above, without returning the action. The POST
		/// literal matches the same way as post because of IgnoreCase.
		/// </summary>
		public Dictionary<string, string> GetForm(string body, string formId)
		{
			string formStr = "";
			if (string.IsNullOrEmpty(formId))
			{
				formStr = Regex.Match(body, "(?<form><form[^>]*method[^=]*=[\"']?POST.*?</form>)", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups["form"].Value;
				if (string.IsNullOrEmpty(formStr))
					formStr = Regex.Match(body, "(?<form><form.*?</form>)", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups["form"].Value;
			}
			else
				formStr = Regex.Match(body, "(?<form><form[^>]*(id|name)=\"" + formId + "\".*?</form>)", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups["form"].Value;

			if (string.IsNullOrEmpty(formStr))
				formStr = Regex.Match(body, "(?<form><form[^>]*action=[\"']?[^\"']*" + formId + ".*?</form>)", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups["form"].Value;

			Dictionary<string, string> form = GetInputFields(formStr);

			return form;
		}

		/// <summary>
		/// Builds a name-to-value map from a form's HTML in several passes. An earlier pass wins
		/// because later passes add a key only if it is absent, so pass order sets priority. Values
		/// come from already HTML-decoded text when the body came from HttpWebResponseBody.
		/// </summary>
		public Dictionary<string, string> GetInputFields(string formBody)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			// First pass: inputs with a quoted name before a quoted value. [^>]* keeps both inside
			// one tag, so <input type="hidden" name="t" value="42"> gives t=42.
			Regex rx = new Regex("<input[^>]*name=['\"](?<name>[^\"']*)[^>]*value=['\"](?<value>[^'\"]*)", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			Match match = rx.Match(formBody);
			while (match.Success)
			{
				string name = match.Groups["name"].Value;
				string value = match.Groups["value"].Value;
				if (!form.ContainsKey(name))
					form.Add(name, value);
				match = match.NextMatch();
			}

			// Textareas take their inner text, which may span lines, as the value.
			rx = new Regex("<textarea[^>]*name=['\"](?<name>[^\"']*)[^>]*>(?<value>.*?)</textarea>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			match = rx.Match(formBody);
			while (match.Success)
			{
				string name = match.Groups["name"].Value;
				string value = match.Groups["value"].Value;
				if (!form.ContainsKey(name))
					form.Add(name, value);
				match = match.NextMatch();
			}

			// Inputs whose value attribute comes before the name, such as <input value="5"
			// name="n">, which the first pass cannot match.
			rx = new Regex("<input[^>]*value=['\"](?<value>[^'\"]*)[^>]*name=['\"](?<name>[^\"']*)", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			match = rx.Match(formBody);
			while (match.Success)
			{
				string name = match.Groups["name"].Value;
				string value = match.Groups["value"].Value;
				if (!form.ContainsKey(name))
					form.Add(name, value);
				match = match.NextMatch();
			}

			// Any remaining named input, such as a checkbox with no value, gets an empty value so
			// the field is still sent.
			rx = new Regex("<input[^>]*name=['\"](?<name>[^\"']*)", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			match = rx.Match(formBody);
			while (match.Success)
			{
				string name = match.Groups["name"].Value;

				if (!form.ContainsKey(name))
					form.Add(name, "");
				match = match.NextMatch();
			}
			// Selects are added with an empty value; their options are never read, so callers must
			// set the chosen value themselves.
			rx = new Regex("<select[^>]*name=[\"']?(?<name>[^\"']*)", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			match = rx.Match(formBody);
			while (match.Success)
			{
				string name = match.Groups["name"].Value;
				if (!form.ContainsKey(name))
					form.Add(name, "");
				match = match.NextMatch();
			}

			// Inputs identified only by id. The value is optional and stops at whitespace or a
			// quote, so <input id="q" value="z"> gives q=z.
			rx = new Regex("(?<input><input[^>]*id=['\"]?(?<id>[^\"'\\s]*)([^>]*value=['\"]?(?<value>[^\"'\\s]*))?[^>]*)", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			match = rx.Match(formBody);
			while (match.Success)
			{
				// Skips inputs that have a name attribute, since earlier passes already keyed them
				// by name.
				if (!match.Groups["input"].Value.Contains("name="))
				{
					string id = match.Groups["id"].Value;
					string value = match.Groups["value"].Value;
					if (!form.ContainsKey(id))
						form.Add(id, value);
				}

				match = match.NextMatch();
			}

			return form;
		}

		/// <summary>
		/// Returns the quoted action of the form whose id attribute equals formId; a name attribute
		/// does not count here. It returns "" when no such form exists. formId is used unescaped in
		/// the pattern.
		/// </summary>
		public string GetPostActionUrl(string body, string formId)
		{
			string formStr = Regex.Match(body, "(?<form><form[^>]*id=\"" + formId + "\".*?</form>)", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups["form"].Value;
			return Regex.Match(formStr, "action=['\"](?<postAction>[^'\"]*)", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups["postAction"].Value;
		}

		public string TryGetPageBody(string url)
		{
			return TryGetPageBody(url, 3);
		}

		/// <summary>
		/// Retries a GET up to attemptsNumber times, swallowing every exception. It returns the
		/// first body obtained, or "" after all attempts fail. When attemptsNumber is zero or less,
		/// no request is made and "" is returned.
		/// </summary>
		public string TryGetPageBody(string url, int attemptsNumber)
		{
			bool success = false;
			int attempt = 0;
			// The loop ends through the return inside the try on success, or when attempt reaches
			// attemptsNumber.
			while (!success && attempt < attemptsNumber)
			{
				attempt++;
				try
				{
					HttpWebRequest sitereq = (HttpWebRequest)WebRequest.Create(url);
					sitereq.Method = "GET";
					sitereq.ContentType = "application/x-www-form-urlencoded";
					sitereq.AllowAutoRedirect = autoRedirect;
					sitereq.CookieContainer = cookie;
					sitereq.Accept = "text/xml,application/xml,application/xhtml+xml,text/html;q=0.9,text/plain;q=0.8,image/png,*/*;q=0.5";
					sitereq.Headers.Add("Accept-Language", "en-us,en;q=0.5");
					sitereq.Headers.Add("Accept-Charset", "ISO-8859-1,utf-8;q=0.7,*;q=0.7");
					sitereq.UserAgent = useragent;
					sitereq.Timeout = 10000;
					sitereq.KeepAlive = true;

					HttpWebResponse sitersp = (HttpWebResponse)sitereq.GetResponse();
					string body = HttpWebResponseBody(sitersp);
					// ResponseUri reflects any redirects followed, so currentUrl holds where the
					// page actually came from.
					currentUrl = sitersp.ResponseUri.AbsoluteUri;
					sitersp.Close();

					return body;
				}
				catch
				{
				}

			}
			// An empty string is indistinguishable from a real empty page, so callers cannot tell
			// failure from an empty body.
			return "";
		}

		/// <summary>
		/// One attempt through the given proxy with an explicit Referer and a 20-second timeout.
		/// Any exception is swallowed and "" is returned.
		/// </summary>
		public string TryGetPageBody(string url, WebProxy proxy, string referer)
		{
			bool success = false;
			int attempt = 0;

			string body = "";
			HttpWebResponse sitersp = null;
			// The limit of 1 means the loop body runs once; success only stops a further pass that
			// cannot happen.
			while (!success && attempt < 1)
			{
				attempt++;
				try
				{
					HttpWebRequest sitereq = (HttpWebRequest)WebRequest.Create(url);
					sitereq.Method = "GET";
					sitereq.Proxy = proxy;
					sitereq.ContentType = "application/x-www-form-urlencoded";
					sitereq.AllowAutoRedirect = autoRedirect;
					sitereq.CookieContainer = cookie;
					sitereq.Referer = referer;
					sitereq.Accept = "text/xml,application/xml,application/xhtml+xml,text/html;q=0.9,text/plain;q=0.8,image/png,*/*;q=0.5";
					sitereq.Headers.Add("Accept-Language", "en-us,en;q=0.5");
					sitereq.Headers.Add("Accept-Charset", "ISO-8859-1,utf-8;q=0.7,*;q=0.7");
					sitereq.UserAgent = useragent;
					sitereq.Timeout = 20000;
					sitereq.KeepAlive = keepAlive;
					sitersp = (HttpWebResponse)sitereq.GetResponse();
					body = HttpWebResponseBody(sitersp);
					sitersp.Close();
					success = true;
				}
				catch { }

			}
			return body;
		}

		/// <summary>
		/// Up to two GET attempts through the given proxy. An attempt counts as unsuccessful if it
		/// throws or if its body contains the text checked below.
		/// </summary>
		public string TryGetPageBody(string url, WebProxy proxy)
		{
			bool success = false;
			int attempt = 0;

			string body = "";
			HttpWebResponse sitersp = null;
			while (!success && attempt < 2)
			{
				attempt++;
				try
				{
					HttpWebRequest sitereq = (HttpWebRequest)WebRequest.Create(url);
					sitereq.Method = "GET";
					sitereq.Proxy = proxy;
					sitereq.ContentType = "application/x-www-form-urlencoded";
					sitereq.AllowAutoRedirect = autoRedirect;
					sitereq.CookieContainer = cookie;
					sitereq.Accept = "text/xml,application/xml,application/xhtml+xml,text/html;q=0.9,text/plain;q=0.8,image/png,*/*;q=0.5";
					sitereq.Headers.Add("Accept-Language", "en-us,en;q=0.5");
					sitereq.Headers.Add("Accept-Charset", "ISO-8859-1,utf-8;q=0.7,*;q=0.7");
					sitereq.UserAgent = useragent;
					sitereq.Timeout = 20000;
					sitereq.KeepAlive = keepAlive;
					sitersp = (HttpWebResponse)sitereq.GetResponse();
					body = HttpWebResponseBody(sitersp);
					sitersp.Close();
					// The case-insensitive check means a body containing "codeen" in any case
					// triggers the second attempt.
					if (!body.ToLower().Contains("codeen"))
						success = true;
				}
				catch (Exception)
				{
				}

			}
			// If both attempts return the marked body, that body is still returned; "" comes back
			// only when the last attempt threw before any body was read.
			return body;
		}

		/// <summary>
		/// Same request and error behaviour as GetPageBody.
		/// </summary>
		public string GetPageBody2(string url)
		{
			HttpWebRequest sitereq = (HttpWebRequest)WebRequest.Create(url);
			sitereq.Method = "GET";
			sitereq.ContentType = "application/x-www-form-urlencoded";
			sitereq.AllowAutoRedirect = autoRedirect;
			sitereq.CookieContainer = cookie;
			sitereq.Referer = url;
			sitereq.Accept = "text/xml,application/xml,application/xhtml+xml,text/html;q=0.9,text/plain;q=0.8,image/png,*/*;q=0.5";
			sitereq.Headers.Add("Accept-Language", "en-us,en;q=0.5");
			sitereq.Headers.Add("Accept-Charset", "ISO-8859-1,utf-8;q=0.7,*;q=0.7");
			sitereq.UserAgent = useragent;
			sitereq.Timeout = 10000;
			sitereq.KeepAlive = keepAlive;

			HttpWebResponse sitersp = (HttpWebResponse)sitereq.GetResponse();
			string body = HttpWebResponseBody(sitersp);
			sitersp.Close();

			return body;
		}

		/// <summary>
		/// Reads the whole response as UTF-8 and HTML-decodes it, so "&amp;amp;" becomes "&amp;"
		/// and "&amp;quot;" becomes a quote before any regex parsing. The response's declared
		/// charset is not consulted.
		/// </summary>
		private string HttpWebResponseBody(HttpWebResponse res)
		{
			String retString = "";
			using (Stream stream = res.GetResponseStream())
			{
				retString = Stream2String(stream);
				stream.Close();
			}

            // Decoding is done once here for every page method, so form values extracted later are
            // already plain text and ConvertToPost can url-encode them without double encoding.
            retString = HttpUtility.HtmlDecode(retString);

			return retString;
		}

		private string Stream2String(Stream input)
		{
			String result = "";
			// UTF-8 is forced; a BOM in the stream can still override it because StreamReader
			// detects byte-order marks by default.
			using (StreamReader stream = new StreamReader(input, UnicodeEncoding.UTF8))
			{
				result = stream.ReadToEnd();
			}
			return result;
		}

		/// <summary>
		/// Sends a HEAD request to a fixed public site through the proxy and reports whether it
		/// answered within timeoutSeconds. 200, 301 and 302 count as working. Any exception,
		/// including a timeout, a refused connection or an HTTP error status that GetResponse turns
		/// into a WebException, returns false.
		/// </summary>
		public bool CheckProxy(WebProxy proxy, int timeoutSeconds)
		{
			HttpWebRequest sitereq = (HttpWebRequest)WebRequest.Create("http://www.google.com");
			sitereq.Method = "HEAD";
			sitereq.CookieContainer = cookie;
			// Redirects are not followed, so a 301 or 302 from the site is seen and accepted
			// directly instead of causing a second request.
			sitereq.AllowAutoRedirect = false;
			sitereq.UserAgent = useragent;
			sitereq.Timeout = 1000 * timeoutSeconds;
			sitereq.Proxy = proxy;
			HttpWebResponse sitersp = null;
			try
			{
				sitersp = (HttpWebResponse)sitereq.GetResponse();
				// Other success statuses such as 204 reach the else branch and return false.
				if (sitersp.StatusCode == HttpStatusCode.OK || sitersp.StatusCode == HttpStatusCode.Found || sitersp.StatusCode == HttpStatusCode.MovedPermanently)
				{
					sitersp.Close();
					return true;
				}
				else
				{
					sitersp.Close();
					return false;
				}
			}
			catch
			{
				// sitersp is null when GetResponse itself threw, which is the usual path into this
				// catch.
				if (sitersp != null)
					sitersp.Close();
				return false;
			}
		}

		/// <summary>
		/// Url-encoded form POST with up to two attempts. Any exception moves to the next attempt,
		/// and "" is returned after two failures. The headers ask for Russian and windows-1251, but
		/// the body is still read as UTF-8.
		/// </summary>
		public string Post(string url, Dictionary<string, string> form)
		{
			bool success = false;
			int attempt = 0;
			// success is set only just before the return, so the loop exits through that return or
			// when attempt reaches 2.
			while (!success && attempt < 2)
			{
				attempt++;
				try
				{
					HttpWebRequest sitereq = (HttpWebRequest)WebRequest.Create(url);
					sitereq.Method = "POST";
					sitereq.ContentType = "application/x-www-form-urlencoded";
					sitereq.AllowAutoRedirect = true;
					sitereq.Accept = "text/xml,application/xml,application/xhtml+xml,text/html;q=0.9,text/plain;q=0.8,image/png,*/*;q=0.5";
					sitereq.Headers.Add("Accept-Language", "ru,en-us;q=0.7,en;q=0.3");
					sitereq.Headers.Add("Accept-Charset", "windows-1251,utf-8;q=0.7,*;q=0.7");
					sitereq.CookieContainer = cookie;
					sitereq.UserAgent = useragent;
					sitereq.Timeout = 20000;
					sitereq.KeepAlive = true;

					byte[] outData = ConvertToPost(form);
					sitereq.ContentLength = outData.Length;
					Stream outStream = sitereq.GetRequestStream();
					outStream.Write(outData, 0, outData.Length);
					outStream.Close();

					HttpWebResponse sitersp = (HttpWebResponse)sitereq.GetResponse();

					success = true;
					string body = HttpWebResponseBody(sitersp);
					sitersp.Close();

					return body;
				}
				catch (Exception)
				{
					// A failed attempt builds a fresh request, because an HttpWebRequest cannot be
					// reused after GetResponse.
					continue;
				}

			}
			// Reached only when both attempts threw.
			return "";
		}

        /// <summary>
        /// Posts form fields and one file as multipart/form-data, then follows redirects by hand
        /// and returns the final page. Fields are written first, then the file part. Any exception
        /// is logged through FileLogger.WriteException and "" is returned. With an empty filePath,
        /// an empty file part is still sent under fileInputName.
        /// </summary>
        public string UploadFile(string filePath, string actionUrl, Dictionary<string, string> form, string fileInputName)
		{
		    try
		    {
		        HttpWebRequest rq = (HttpWebRequest)WebRequest.Create(actionUrl);
                rq.Method = "POST";
                rq.CookieContainer = cookie;
		        rq.UserAgent = useragent;
                // No timeout, so large uploads are not cut off while the request waits for a
                // response.
                rq.Timeout = System.Threading.Timeout.Infinite;
                rq.KeepAlive = false;
                rq.AllowAutoRedirect = false;
                rq.Headers.Add("Accept-Language", "en-us,en;q=0.5");
                rq.Headers.Add("Accept-Charset", "ISO-8859-1,utf-8;q=0.7,*;q=0.7");

		        string lineFeed = "\r\n";
		        // A GUID without dashes gives a 32-hex-character boundary that is very unlikely to
		        // appear in the field values or file bytes.
		        string boundary = Guid.NewGuid().ToString().Replace("-", "");


                rq.ContentType = "multipart/form-data; boundary=" + boundary;
		        string formData = "";
		        if(form != null)
		        {
		            foreach (var pair in form)
		            {
                        // The file field is written separately below, so any entry under the same
                        // name is skipped to avoid sending it twice.
                        if (pair.Key == fileInputName)
                            continue;
                        formData += "--" + boundary + lineFeed;
                        // Each part is: --boundary CRLF, a Content-Disposition line, a blank line,
                        // the value, CRLF.
                        formData += string.Format("Content-Disposition: form-data; name=\"{0}\"" + lineFeed + lineFeed + "{1}" + lineFeed, pair.Key, pair.Value);
                    }
		        }

		        if (!string.IsNullOrEmpty(filePath))
		        {
		            using (FileStream stream = File.OpenRead(filePath))
		            {
		                // The trailer's leading CRLF ends the file bytes, then --boundary-- closes
		                // the body.
		                string trailer = string.Format("{1}--{0}--{1}", boundary, lineFeed);

		                formData += "--" + boundary + lineFeed;
		                formData += string.Format("Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"" + lineFeed,
		                                          fileInputName,
		                                          Path.GetFileName(filePath));

		                // The extension test is case-sensitive: ".jpg" and ".jpeg" give
		                // image/jpeg, and any other extension, including ".JPG" or none, gives
		                // image/gif. TrimStart drops the dot.
		                formData +=
		                        "Content-Type: image/" + ((Path.GetExtension(filePath).TrimStart('.') == "jpg" ||
		                                                   Path.GetExtension(filePath).TrimStart('.') == "jpeg") ?
                                               "jpeg" : "gif") + lineFeed + lineFeed;


		                byte[] bytesFormData = Encoding.UTF8.GetBytes(formData);
		                byte[] bytesTrailer = Encoding.UTF8.GetBytes(trailer);

		                // ContentLength must equal the exact number of bytes written next: field
		                // headers plus file size plus trailer. For 200 header bytes, a 10,000-byte
		                // file and a 38-byte trailer it is 10,238.
		                rq.ContentLength = bytesFormData.Length + stream.Length + bytesTrailer.Length;
		                using (Stream requestStream = rq.GetRequestStream())
		                {
		                    requestStream.Write(bytesFormData, 0, bytesFormData.Length);

		                    // Copies the file in 4 KB chunks so the whole file is never held in
		                    // memory.
		                    byte[] buff = new byte[1024*4];
		                    int bytesRead = 0;

		                    while ((bytesRead = stream.Read(buff, 0, buff.Length)) > 0)
		                    {
		                        requestStream.Write(buff, 0, bytesRead);
		                    }
		                    requestStream.Write(bytesTrailer, 0, bytesTrailer.Length);
		                    requestStream.Flush();
		                    requestStream.Close();
		                }
		            }
		        }
		        else
		        {
                    // Same layout as the file branch with no file bytes between the part headers
                    // and the trailer.
                    string trailer = string.Format("{1}--{0}--{1}", boundary, lineFeed);

                    formData += "--" + boundary + lineFeed;
                    formData += string.Format("Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"" + lineFeed,
                                              fileInputName,
                                              "");

                    formData += "Content-Type: application/octet-stream" + lineFeed + lineFeed;


                    byte[] bytesFormData = Encoding.UTF8.GetBytes(formData);
                    byte[] bytesTrailer = Encoding.UTF8.GetBytes(trailer);

                    // No file length here, so ContentLength covers only the header and trailer
                    // bytes.
                    rq.ContentLength = bytesFormData.Length + bytesTrailer.Length;
                    using (Stream requestStream = rq.GetRequestStream())
                    {
                        requestStream.Write(bytesFormData, 0, bytesFormData.Length);

                        requestStream.Write(bytesTrailer, 0, bytesTrailer.Length);
                        requestStream.Flush();
                        requestStream.Close();
                    }
		        }

                HttpWebResponse sitersp = (HttpWebResponse)rq.GetResponse();

                // AllowAutoRedirect is false, so each Location header is followed here with a GET
                // that reuses the shared cookies. The loop stops at the first response without a
                // Location header.
                while (!string.IsNullOrEmpty(sitersp.Headers["Location"]))
                {
                    string relurl = sitersp.Headers["Location"];
                    if (relurl.StartsWith("http"))
                    {
                        if (!relurl.Contains("//www."))
                            relurl = relurl.Insert(relurl.IndexOf("://") + 3, "www.");
                    }
                    else
                    {
                        relurl = new Uri(sitersp.ResponseUri, relurl).AbsoluteUri;
                    }
                    // Closing each hop frees its connection; left open, later requests wait for one.
                    sitersp.Close();
		            
                    HttpWebRequest sitereq = (HttpWebRequest)WebRequest.Create(relurl);
                    sitereq.Method = "GET";
                    sitereq.ContentType = "application/x-www-form-urlencoded";
                    // Each hop is followed by hand as well, so the loop sees every Location
                    // header.
                    sitereq.AllowAutoRedirect = false;
                    sitereq.CookieContainer = cookie;
                    sitereq.Accept = "text/xml,application/xml,application/xhtml+xml,text/html;q=0.9,text/plain;q=0.8,image/png,*/*;q=0.5";
                    sitereq.Headers.Add("Accept-Language", "en-us,en;q=0.5");
                    sitereq.Headers.Add("Accept-Charset", "ISO-8859-1,utf-8;q=0.7,*;q=0.7");
                    sitereq.UserAgent = useragent;
                    sitereq.Timeout = 10000;
                    sitereq.KeepAlive = keepAlive;

                    sitersp = (HttpWebResponse)sitereq.GetResponse();
                }

                string body = HttpWebResponseBody(sitersp);
                return body;
		    }
		    catch(Exception ex)
		    {
		        // Errors from any step, including file access, the upload itself and redirect
		        // requests, end here.
		        FileLogger.WriteException(ex);
		    }
            return "";

		}

        /// <summary>
        /// Same as UploadFile but discards the returned page.
        /// </summary>
        public void UploadImage(string path, string url, Dictionary<string, string> form, string imageInputName)
		{
			UploadFile(path, url, form, imageInputName);
		}

		/// <summary>
		/// Url-encoded POST with an explicit Referer, and only one attempt: the catch rethrows, so
		/// any network or HTTP error reaches the caller. Argument order separates it from Post(url,
		/// referer, form).
		/// </summary>
		public string Post(string url, Dictionary<string, string> form, string referer)
		{
			bool success = false;
			int attempt = 0;
			while (!success && attempt < 1)
			{
				attempt++;
				try
				{
					HttpWebRequest sitereq = (HttpWebRequest)WebRequest.Create(url);
					sitereq.Method = "POST";
					sitereq.ContentType = "application/x-www-form-urlencoded";
					sitereq.AllowAutoRedirect = true;
					sitereq.Accept = "text/xml,application/xml,application/xhtml+xml,text/html;q=0.9,text/plain;q=0.8,image/png,*/*;q=0.5";
					sitereq.Headers.Add("Accept-Language", "ru,en-us;q=0.7,en;q=0.3");
					sitereq.Headers.Add("Accept-Charset", "windows-1251,utf-8;q=0.7,*;q=0.7");
					sitereq.CookieContainer = cookie;
					sitereq.UserAgent = useragent;
					sitereq.Referer = referer;
					sitereq.Timeout = 20000;
					sitereq.KeepAlive = true;

					byte[] outData = ConvertToPost(form);
					sitereq.ContentLength = outData.Length;
					Stream outStream = sitereq.GetRequestStream();
					outStream.Write(outData, 0, outData.Length);
					outStream.Close();

					HttpWebResponse sitersp = (HttpWebResponse)sitereq.GetResponse();

					success = true;
					string body = HttpWebResponseBody(sitersp);
					sitersp.Close();

					return body;
				}
				catch
				{
					throw;
				}

			}
			return "";
		}

		/// <summary>
		/// Sends a raw XML string as a SOAP request. The SOAPAction header is the fixed prefix plus
		/// action, the default Windows credentials are attached, and exceptions propagate.
		/// </summary>
		public string Post(string url, string form, string action)
		{
			bool success = false;
			int attempt = 0;
			while (!success && attempt < 1)
			{
				attempt++;
				try
				{
					HttpWebRequest sitereq = (HttpWebRequest)WebRequest.Create(url);
					sitereq.Method = "POST";
					sitereq.ContentType = "text/xml; charset=utf-8";
					sitereq.Accept = "text/xml,application/xml,application/xhtml+xml,text/html;q=0.9,text/plain;q=0.8,image/png,*/*;q=0.5";
					// The server uses this header to pick the operation, so action must match the
					// method name it expects under that namespace.
					sitereq.Headers.Add("SOAPAction", "http://tempuri.org/" + action);
					sitereq.Headers.Add("Accept-Language", "en-us,en;q=0.5");
					sitereq.Headers.Add("Accept-Charset", "ISO-8859-1,utf-8;q=0.7,*;q=0.7");
					sitereq.AllowAutoRedirect = autoRedirect;
					sitereq.CookieContainer = cookie;
					sitereq.UserAgent = useragent;
					sitereq.Referer = url;
					sitereq.Timeout = 20000;
					sitereq.KeepAlive = false;
					sitereq.Credentials = CredentialCache.DefaultCredentials;
					byte[] outData = ConvertToPost(form);
					sitereq.ContentLength = outData.Length;
					Stream outStream = sitereq.GetRequestStream();
					outStream.Write(outData, 0, outData.Length);
					outStream.Close();

					HttpWebResponse sitersp = (HttpWebResponse)sitereq.GetResponse();

					success = true;
					string body = HttpWebResponseBody(sitersp);
					sitersp.Close();

					return body;
				}
				catch
				{
					throw;
				}

			}
			return "";
		}

		/// <summary>
		/// Posts a raw XML string with no SOAPAction header. The Referer is the target URL, and
		/// exceptions propagate to the caller.
		/// </summary>
		public string Post(string url, string form)
		{
			bool success = false;
			int attempt = 0;
			while (!success && attempt < 1)
			{
				attempt++;
				try
				{
					HttpWebRequest sitereq = (HttpWebRequest)WebRequest.Create(url);
					sitereq.Method = "POST";
					sitereq.ContentType = "text/xml; charset=utf-8";
					sitereq.Accept = "text/xml,application/xml,application/xhtml+xml,text/html;q=0.9,text/plain;q=0.8,image/png,*/*;q=0.5";
					sitereq.Headers.Add("Accept-Language", "en-us,en;q=0.5");
					sitereq.Headers.Add("Accept-Charset", "ISO-8859-1,utf-8;q=0.7,*;q=0.7");
					sitereq.AllowAutoRedirect = autoRedirect;
					sitereq.CookieContainer = cookie;
					sitereq.UserAgent = useragent;
					sitereq.Referer = url;
					sitereq.Timeout = 20000;
					sitereq.KeepAlive = false;
					sitereq.Credentials = CredentialCache.DefaultCredentials;
					byte[] outData = ConvertToPost(form);
					sitereq.ContentLength = outData.Length;
					Stream outStream = sitereq.GetRequestStream();
					outStream.Write(outData, 0, outData.Length);
					outStream.Close();

					HttpWebResponse sitersp = (HttpWebResponse)sitereq.GetResponse();

					success = true;
					string body = HttpWebResponseBody(sitersp);
					sitersp.Close();

					return body;
				}
				catch
				{
					throw;
				}

			}
			return "";
		}

		/// <summary>
		/// Url-encoded POST with Referer and English Accept headers.
		/// </summary>
		public string Post(string url, string referer, Dictionary<string, string> form)
		{
			bool success = false;
			int attempt = 0;
			// The catch rethrows, so the first failure leaves the method and the loop never
			// reaches a second attempt.
			while (!success && attempt < 3)
			{
				attempt++;
				try
				{
					HttpWebRequest sitereq = (HttpWebRequest)WebRequest.Create(url);
					sitereq.Method = "POST";
					sitereq.ContentType = "application/x-www-form-urlencoded";
					sitereq.Accept = "text/xml,application/xml,application/xhtml+xml,text/html;q=0.9,text/plain;q=0.8,image/png,*/*;q=0.5";
					sitereq.Headers.Add("Accept-Language", "en-us,en;q=0.5");
					sitereq.Headers.Add("Accept-Charset", "ISO-8859-1,utf-8;q=0.7,*;q=0.7");
					sitereq.AllowAutoRedirect = true;
					sitereq.CookieContainer = cookie;
					sitereq.UserAgent = useragent;
					sitereq.Referer = referer;
					sitereq.Timeout = 20000;
					sitereq.KeepAlive = false;
					sitereq.Credentials = CredentialCache.DefaultCredentials;
					byte[] outData = ConvertToPost(form);
					sitereq.ContentLength = outData.Length;
					Stream outStream = sitereq.GetRequestStream();
					outStream.Write(outData, 0, outData.Length);
					outStream.Close();

					HttpWebResponse sitersp = (HttpWebResponse)sitereq.GetResponse();

					success = true;
					string body = HttpWebResponseBody(sitersp);
					sitersp.Close();

					return body;
				}
				catch
				{
					throw;
				}

			}
			return "";
		}

		/// <summary>
		/// Joins DictionaryEntry items as key=value&amp; without url-encoding and appends CRLF. An
		/// entry with key a and value 1 gives "a=1&amp;\r\n". Items that are not DictionaryEntry
		/// make the foreach cast throw.
		/// </summary>
		public byte[] ConvertToPost(ArrayList formFields)
		{
			string postDataStr = "";
			foreach (DictionaryEntry de in formFields)
			{
				postDataStr += string.Format("{0}={1}&", de.Key, de.Value);
			}
			// The CRLF becomes part of the body and is counted in ContentLength by callers.
			postDataStr += "\r\n";
			return Encoding.UTF8.GetBytes(postDataStr);
		}

		/// <summary>
		/// Url-encodes each key and value and joins them with &amp;. Example: {a: "x y", b:
		/// "1&amp;2"} gives "a=x+y&amp;b=1%262". An empty dictionary gives an empty body.
		/// </summary>
		public byte[] ConvertToPost(Dictionary<string, string> formFields)
		{
			string postDataStr = "";
			foreach (var de in formFields)
			{
				postDataStr += string.Format("{0}={1}&", HttpUtility.UrlEncode(de.Key), HttpUtility.UrlEncode(de.Value));
			}

			// Drops the trailing & left by the loop; the Length check keeps Remove from failing on
			// an empty dictionary.
			if (postDataStr.Length > 0)
				postDataStr = postDataStr.Remove(postDataStr.Length - 1);

			return Encoding.UTF8.GetBytes(postDataStr);
		}

		/// <summary>
		/// Sends the string as UTF-8 with no encoding or separators added, which the XML posts
		/// depend on.
		/// </summary>
		public byte[] ConvertToPost(string postData)
		{
			return Encoding.UTF8.GetBytes(postData);
		}
	}
}
