/*
 * Stand-in web sites for the tests, not the real sites: the video site with its sign-in host. A
 * sign-in on www.google.com answers with a refresh to a one-time link on www.youtube.com, which
 * starts the session on the whole domain. An upload opens a session with the upload key of the
 * upload page, sends the file to the session's address, then posts the video's details.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;

namespace Sites
{
    public class YouTube : Site
    {
        private class Upload
        {
            public string User, FileName;
            public int Size;
        }

        private readonly Dictionary<string, string> signInLinks = new Dictionary<string, string>();
        private readonly Dictionary<string, string> uploadKeys = new Dictionary<string, string>();
        private readonly Dictionary<string, Upload> uploads = new Dictionary<string, Upload>();

        public YouTube(Dictionary<string, string> accounts)
            : base(accounts, "LOGIN_INFO", ".youtube.com", "www.google.com", "www.youtube.com", "upload.youtube.com")
        {
        }

        public override Response Handle(Request request)
        {
            string user = User(request);
            string page = request.Method + " " + request.Host + request.Path;
            switch (page)
            {
                case "GET www.google.com/accounts/ServiceLoginAuth":
                    return SignInPage("");
                case "POST www.google.com/accounts/ServiceLoginAuth":
                    string email = request.Form["Email"];
                    if (!CheckPassword(email, request.Form["Passwd"]))
                        return SignInPage("The username or password you entered is incorrect.");
                    string link = NewKey();
                    signInLinks[link] = email;
                    return Response.Page("Redirecting", "<meta http-equiv=\"refresh\" content=\"0; url='http://www.youtube.com/signin?auth=" + link + "&amp;next=%2F'\">");
                case "GET www.youtube.com/signin":
                    string auth = request.Query["auth"] ?? "";
                    if (!signInLinks.ContainsKey(auth))
                        return Response.Redirect("https://www.google.com/accounts/ServiceLoginAuth?service=youtube");
                    Response home = Response.Page("Home", "Signed in as " + signInLinks[auth]);
                    SignIn(home, signInLinks[auth]);
                    signInLinks.Remove(auth);
                    return home;
            }
            if (user == null)
                return new Response { Status = 403, Body = "Sign in first." };
            switch (page)
            {
                case "GET www.youtube.com/my_videos":
                    StringBuilder list = new StringBuilder();
                    foreach (Item item in ItemsOf(user))
                        list.Append("<li><a href=\"/watch?v=" + item.Id + "\">" + HttpUtility.HtmlEncode(item.Fields["title"]) + "</a></li>");
                    return Response.Page("My videos", "<ul>" + list + "</ul>");
                case "GET upload.youtube.com/my_videos_upload":
                    uploadKeys[user] = NewKey();
                    // The category list offers only Music, with value 10, where YouTube's upload
                    // form lists many categories.
                    return Response.Page("Upload", "<script>var upload = {\"uploadkey\": \"" + uploadKeys[user] + "\", \"sessionKey\": \"" + NewKey() + "\"};</script>" +
                        "<form id=\"upload-form\" method=\"post\" action=\"http://upload.youtube.com/my_videos_upload_json\">" +
                        "<input type=\"hidden\" name=\"video_id\" value=\"\"><input name=\"title\" value=\"\"><textarea name=\"description\"></textarea>" +
                        "<input name=\"keywords\" value=\"\"><select name=\"category\"><option value=\"10\">Music</option></select></form>");
                case "POST upload.youtube.com/upload/rupio":
                    return request.Query["upload_id"] == null ? OpenSession(user, request) : ReceiveFile(user, request);
                case "POST upload.youtube.com/my_videos_upload_json":
                    Item video = Find(user, request.Form["video_id"]);
                    if (video == null || string.IsNullOrEmpty(request.Form["title"]))
                        return new Response { Status = 400, ContentType = "application/json", Body = "{\"error\":\"no such video or no title\"}" };
                    foreach (string field in new[] { "title", "description", "keywords", "category" })
                        video.Fields[field] = request.Form[field] ?? "";
                    return new Response { ContentType = "application/json", Body = "{\"result\":\"ok\"}" };
            }
            return null;
        }

        private Response SignInPage(string message)
        {
            return Response.Page("Sign in", "<p>" + message + "</p><form id=\"gaia_loginform\" method=\"post\" action=\"/accounts/ServiceLoginAuth?service=youtube\">" +
                "<input type=\"hidden\" name=\"continue\" value=\"http://www.youtube.com/\"><input type=\"text\" name=\"Email\"><input type=\"password\" name=\"Passwd\"></form>");
        }

        /// <summary>
        /// Reads the JSON session request: the file's name and size, and the upload key, which must
        /// be the one the upload page gave this account.
        /// </summary>
        private Response OpenSession(string user, Request request)
        {
            Dictionary<string, object> json = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(request.Text);
            Upload upload = new Upload { User = user };
            string key = null;
            foreach (Dictionary<string, object> field in (IEnumerable)((Dictionary<string, object>)json["createSessionRequest"])["fields"])
            {
                if (field.ContainsKey("external"))
                {
                    Dictionary<string, object> file = (Dictionary<string, object>)field["external"];
                    upload.FileName = (string)file["filename"];
                    upload.Size = (int)file["size"];
                }
                else if ((string)((Dictionary<string, object>)field["inlined"])["name"] == "upload_key")
                    key = (string)((Dictionary<string, object>)field["inlined"])["content"];
            }
            if (!uploadKeys.ContainsKey(user) || key != uploadKeys[user] || upload.FileName == null)
                return new Response { ContentType = "application/json", Body = "{\"errorMessage\":{\"reason\":\"bad upload key\"}}" };
            string id = NewKey();
            uploads[id] = upload;
            return new Response { ContentType = "application/json", Body = "{\"sessionStatus\":{\"state\":\"OPEN\",\"upload_id\":\"" + id + "\",\"transfer\":{\"url\":\"http://upload.youtube.com/upload/rupio?upload_id=" + id + "\"}}}" };
        }

        private Response ReceiveFile(string user, Request request)
        {
            Upload upload;
            Part file;
            if (!uploads.TryGetValue(request.Query["upload_id"], out upload) || upload.User != user
                || !request.Parts().TryGetValue("Filedata", out file) || file.FileName != upload.FileName || file.Bytes.Length != upload.Size)
                return new Response { ContentType = "application/json", Body = "{\"sessionStatus\":{\"state\":\"FAILED\"}}" };
            uploads.Remove(request.Query["upload_id"]);
            Item item = Store(user);
            item.FileName = file.FileName;
            item.FileBytes = file.Bytes.Length;
            item.Fields["title"] = file.FileName;
            return new Response { ContentType = "application/json", Body = "{\"sessionStatus\":{\"state\":\"FINALIZED\",\"video_id\":\"" + item.Id + "\"}}" };
        }
    }
}
