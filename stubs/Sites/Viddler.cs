/*
 * Stand-in web sites for the tests, not the real sites: the video site whose sign-in form is on its
 * home page and whose uploads go to a second host, which answers with a redirect to the new video.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Sites
{
    public class Viddler : Site
    {
        private readonly Dictionary<string, string> uploadTokens = new Dictionary<string, string>();

        public Viddler(Dictionary<string, string> accounts)
            : base(accounts, "JSESSIONID", ".viddler.com", "www.viddler.com", "uploads1.viddler.com")
        {
        }

        public override Response Handle(Request request)
        {
            string user = User(request);
            string page = request.Method + " " + request.Host + request.Path;
            if (page == "GET www.viddler.com/")
                return Response.Page("Viddler", user != null ? "Hello " + user : LoginForm(""));
            if (page == "POST www.viddler.com/j_security_check")
            {
                string name = request.Form["j_username"];
                if (!CheckPassword(name, request.Form["j_password"]))
                    return Response.Page("Viddler", LoginForm("Invalid username or password."));
                Response response = Response.Page("Viddler", "<a href=\"/explore/" + name + "/friends/\">Friends</a>");
                SignIn(response, name);
                return response;
            }
            if (user == null)
                return Response.Page("Viddler", LoginForm("Please sign in."));

            if (request.Method == "GET" && request.Host == "www.viddler.com" && request.Path.EndsWith("/simpleupload/"))
            {
                uploadTokens[user] = NewKey();
                return Response.Page("Upload", "<form id=\"simpleupload\" method=\"post\" enctype=\"multipart/form-data\" action=\"http://uploads1.viddler.com/viddler_upload/upload/uploadvideo\">" +
                    "<input type=\"hidden\" name=\"uploadToken\" value=\"" + uploadTokens[user] + "\"><input name=\"title\" value=\"\"><textarea name=\"description\"></textarea>" +
                    "<input name=\"tags\" value=\"\"><input type=\"checkbox\" name=\"makePublic\"><input type=\"checkbox\" name=\"sendEmail\"><input type=\"file\" name=\"file\"></form>");
            }
            if (page == "POST uploads1.viddler.com/viddler_upload/upload/uploadvideo")
            {
                Dictionary<string, Part> parts = request.Parts();
                Part file;
                string token;
                if (!uploadTokens.TryGetValue(user, out token) || !parts.ContainsKey("uploadToken") || parts["uploadToken"].Text != token
                    || !parts.ContainsKey("title") || parts["title"].Text == "" || !parts.TryGetValue("file", out file) || file.Bytes.Length == 0)
                    return new Response { Status = 400, Body = "Upload refused." };
                uploadTokens.Remove(user);
                Item item = Store(user);
                foreach (string field in new[] { "title", "description", "tags", "makePublic" })
                    item.Fields[field] = parts.ContainsKey(field) ? parts[field].Text : "";
                item.FileName = file.FileName;
                item.FileBytes = file.Bytes.Length;
                return Response.Redirect("http://www.viddler.com/explore/" + user + "/videos/" + item.Id + "/");
            }
            if (page == "GET www.viddler.com/logged/lists/movies.action")
            {
                StringBuilder list = new StringBuilder();
                foreach (Item item in ItemsOf(user))
                    list.Append("<li><a href=\"/explore/" + user + "/videos/" + item.Id + "/\">" + HttpUtility.HtmlEncode(item.Fields["title"]) + "</a></li>");
                return Response.Page("My videos", "<ul>" + list + "</ul>");
            }
            Match video = Regex.Match(request.Path, "^/explore/(?<user>[^/]+)/videos/(?<id>\\d+)/$");
            Item shown = video.Success && request.Method == "GET" ? Find(video.Groups["user"].Value, video.Groups["id"].Value) : null;
            return shown == null ? null : Response.Page(shown.Fields["title"], "Video " + shown.Id);
        }

        private static string LoginForm(string message)
        {
            return "<p>" + message + "</p><form name=\"login\" method=\"post\" action=\"https://www.viddler.com/j_security_check\">" +
                "<input type=\"hidden\" name=\"_sourcePage\" value=\"/\"><input type=\"text\" name=\"j_username\"><input type=\"password\" name=\"j_password\"></form>";
        }
    }
}
