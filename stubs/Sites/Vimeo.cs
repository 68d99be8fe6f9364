/*
 * Stand-in web sites for the tests, not the real sites: the video site whose upload form gives a
 * one-time ticket in its action, answers a file with the new clip's id, and takes the clip's
 * details and tags as JSON posts.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Script.Serialization;

namespace Sites
{
    public class Vimeo : Site
    {
        private readonly Dictionary<string, string> tickets = new Dictionary<string, string>();
        private readonly List<string> users = new List<string>();

        public Vimeo(Dictionary<string, string> accounts)
            : base(accounts, "vimeo", ".vimeo.com", "www.vimeo.com")
        {
            // Account page numbers come from the order of the accounts passed in here, whereas
            // Vimeo's user numbers are its own account ids.
            users.AddRange(accounts.Keys);
        }

        public override Response Handle(Request request)
        {
            string user = User(request);
            string page = request.Method + " " + request.Path;
            if (page == "GET /log_in")
                return LoginPage("");
            if (page == "POST /log_in")
            {
                string email = request.Form["sign_in[email]"];
                if (!CheckPassword(email, request.Form["sign_in[password]"]))
                    return LoginPage("The email and password you entered do not match.");
                Response response = Response.Page("Vimeo", "Welcome back.");
                SignIn(response, email);
                return response;
            }
            if (user == null)
                return Response.Redirect("https://www.vimeo.com/log_in");

            // Each account's pages are under /user + its number among the site's accounts.
            string home = "/user" + (users.IndexOf(user) + 1) + "/videos";
            if (page == "GET /")
                return Response.Page("Vimeo", "<a href=\"" + home + "\">My videos</a>");
            if (page == "GET " + home)
            {
                StringBuilder list = new StringBuilder();
                foreach (Item item in ItemsOf(user))
                    list.Append("<li><a href=\"/" + item.Id + "\">" + HttpUtility.HtmlEncode(item.Fields.ContainsKey("title") ? item.Fields["title"] : item.FileName) + "</a></li>");
                return Response.Page("Videos", "<ul>" + list + "</ul>");
            }
            if (page == "GET /upload/video")
            {
                tickets[user] = NewKey();
                return Response.Page("Upload", "<form method=\"post\" enctype=\"multipart/form-data\" action=\"http://www.vimeo.com/upload/file?ticket=" + tickets[user] + "\">" +
                    "<input type=\"hidden\" name=\"upload_type\" value=\"web\"><input type=\"file\" name=\"file_data\"></form>");
            }
            if (page == "POST /upload/file")
            {
                Part file;
                if (!tickets.ContainsKey(user) || tickets[user] != request.Query["ticket"] || !request.Parts().TryGetValue("file_data", out file) || file.Bytes.Length == 0)
                    return new Response { Status = 400, Body = "Upload refused." };
                tickets.Remove(user);
                Item item = Store(user);
                item.FileName = file.FileName;
                item.FileBytes = file.Bytes.Length;
                return Response.Page("Uploaded", "<form><input type=\"hidden\" name=\"clip_id\" value=\"" + item.Id + "\"></form>");
            }
            if (page == "POST /ajax/clip/settings_save" || page == "POST /ajax/clip/add_tag")
            {
                Dictionary<string, object> json = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(request.Form["jdata"] ?? "{}");
                Item clip = Find(user, json.ContainsKey("clip_id") ? (string)json["clip_id"] : "");
                if (clip == null)
                    return new Response { ContentType = "application/json", Body = "{\"success\":false}" };
                if (json.ContainsKey("tag"))
                    clip.Fields["tags"] = (string)json["tag"];
                else
                {
                    clip.Fields["title"] = request.Form["title"];
                    clip.Fields["caption"] = request.Form["caption"];
                    clip.Fields["allow_comments"] = (string)json["allow_comments"];
                }
                return new Response { ContentType = "application/json", Body = "{\"success\":true}" };
            }
            return null;
        }

        private static Response LoginPage(string message)
        {
            return Response.Page("Log in", "<p>" + message + "</p><form id=\"form\" method=\"post\" action=\"/log_in\">" +
                "<input type=\"hidden\" name=\"action\" value=\"login\"><input type=\"text\" name=\"sign_in[email]\"><input type=\"password\" name=\"sign_in[password]\"></form>");
        }
    }
}
