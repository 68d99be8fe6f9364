/*
 * Stand-in web sites for the tests, not the real sites: the requests and replies that pass through
 * the stand-in proxy.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Sites
{
    /// <summary>
    /// One part of a multipart/form-data body; a file part has a FileName and its raw Bytes.
    /// </summary>
    public class Part
    {
        public string Name;
        public string FileName;
        public byte[] Bytes;
        public string Text { get { return Encoding.UTF8.GetString(Bytes); } }
    }

    public class Request
    {
        public string Method;
        public string Host;
        public string Path;
        public NameValueCollection Query;
        public NameValueCollection Headers = new NameValueCollection(StringComparer.OrdinalIgnoreCase);
        public byte[] Body = new byte[0];

        /// <summary>
        /// Reads one request from the stream: the request line, the headers, then Content-Length
        /// bytes of body. The target is either absolute (http://host/path) or a path on host.
        /// Returns null when the stream ends first.
        /// </summary>
        public static Request Read(Stream stream, string host)
        {
            string line = ReadLine(stream);
            if (string.IsNullOrEmpty(line))
                return null;
            string[] words = line.Split(' ');
            Request request = new Request { Method = words[0], Host = host };
            while (!string.IsNullOrEmpty(line = ReadLine(stream)))
            {
                int colon = line.IndexOf(':');
                request.Headers.Add(line.Substring(0, colon).Trim(), line.Substring(colon + 1).Trim());
            }
            string target = words[1];
            if (target.StartsWith("http://"))
            {
                Uri uri = new Uri(target);
                request.Host = uri.Host;
                target = uri.PathAndQuery;
            }
            else if (request.Host == null)
                request.Host = target.Split(':')[0];
            int query = target.IndexOf('?');
            request.Path = query < 0 ? target : target.Substring(0, query);
            request.Query = HttpUtility.ParseQueryString(query < 0 ? "" : target.Substring(query + 1));

            // Only a Content-Length body is read. A chunked body, which HTTP/1.1 allows, is not
            // decoded here, unlike a real HTTP server.
            int length = int.Parse(request.Headers["Content-Length"] ?? "0");
            request.Body = new byte[length];
            for (int read = 0, n; read < length; read += n)
                if ((n = stream.Read(request.Body, read, length - read)) <= 0)
                    throw new EndOfStreamException();
            return request;
        }

        private static string ReadLine(Stream stream)
        {
            StringBuilder line = new StringBuilder();
            int c;
            while ((c = stream.ReadByte()) >= 0 && c != '\n')
                if (c != '\r')
                    line.Append((char)c);
            return c < 0 && line.Length == 0 ? null : line.ToString();
        }

        public string Text { get { return Encoding.UTF8.GetString(Body); } }

        /// <summary>
        /// The body is parsed as URL-encoded whatever its Content-Type is. ASP.NET's Request.Form
        /// parses only form content types.
        /// </summary>
        public NameValueCollection Form { get { return HttpUtility.ParseQueryString(Text); } }

        public string Cookie(string name)
        {
            Match match = Regex.Match(Headers["Cookie"] ?? "", "(^|;)\\s*" + name + "=(?<value>[^;]*)");
            return match.Success ? match.Groups["value"].Value : null;
        }

        /// <summary>
        /// Splits a multipart/form-data body at its boundary into named parts.
        /// </summary>
        public Dictionary<string, Part> Parts()
        {
            Dictionary<string, Part> parts = new Dictionary<string, Part>();
            // A quoted boundary keeps its quotes here, so its parts are not found. A multipart
            // parser following the standard accepts quoted boundaries.
            string boundary = "--" + Regex.Match(Headers["Content-Type"] ?? "", "boundary=(?<b>[^;]+)").Groups["b"].Value;
            // Latin-1 keeps one character a byte, so file bytes survive the split unchanged.
            Encoding latin1 = Encoding.GetEncoding(28591);
            string[] chunks = latin1.GetString(Body).Split(new[] { boundary }, StringSplitOptions.None);
            for (int i = 1; i < chunks.Length; i++)
            {
                int headerEnd = chunks[i].IndexOf("\r\n\r\n");
                if (headerEnd < 0)
                    continue;
                string headers = chunks[i].Substring(0, headerEnd);
                string content = chunks[i].Substring(headerEnd + 4);
                if (content.EndsWith("\r\n"))
                    content = content.Substring(0, content.Length - 2);
                Match filename = Regex.Match(headers, "filename=\"(?<f>[^\"]*)\"");
                Part part = new Part
                {
                    Name = Regex.Match(headers, " name=\"(?<n>[^\"]*)\"").Groups["n"].Value,
                    FileName = filename.Success ? filename.Groups["f"].Value : null,
                    Bytes = latin1.GetBytes(content)
                };
                parts[part.Name] = part;
            }
            return parts;
        }
    }

    public class Response
    {
        public int Status = 200;
        public string ContentType = "text/html; charset=utf-8";
        public NameValueCollection Headers = new NameValueCollection();
        public string Body = "";
        /// <summary>
        /// A binary body, such as an image, sent instead of Body.
        /// </summary>
        public byte[] Bytes;

        public static Response Page(string title, string content)
        {
            return new Response { Body = "<html><head><title>" + title + "</title></head><body>" + content + "</body></html>" };
        }

        public static Response Redirect(string location)
        {
            Response response = new Response { Status = 302 };
            response.Headers["Location"] = location;
            return response;
        }

        public void Write(Stream stream, bool head)
        {
            byte[] body = Bytes ?? Encoding.UTF8.GetBytes(Body);
            StringBuilder text = new StringBuilder();
            text.Append("HTTP/1.1 " + Status + " " + HttpWorkerRequest.GetStatusDescription(Status) + "\r\n");
            text.Append("Content-Type: " + ContentType + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n");
            foreach (string name in Headers)
                foreach (string value in Headers.GetValues(name))
                    text.Append(name + ": " + value + "\r\n");
            text.Append("\r\n");
            byte[] header = Encoding.ASCII.GetBytes(text.ToString());
            stream.Write(header, 0, header.Length);
            if (!head)
                stream.Write(body, 0, body.Length);
            stream.Flush();
        }
    }
}
