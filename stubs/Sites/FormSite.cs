/*
 * Stand-in web sites for the tests, not the real sites: the press-release and article sites, each a
 * login form, a submission form and the account's list of what it submitted. The submission form
 * carries a hidden key issued to the session, and a submission is stored only with that key and
 * its required fields.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Sites
{
    /// <summary>
    /// Serves one form-based site per configured instance. Handle routes by path and method: a GET
    /// of LoginPath shows the login form, and a POST checks the password, then sets the session
    /// cookie. Without a session, SubmitPath and ListPath redirect to the login page. Showing the
    /// submission form issues a fresh form_key for that user. Submit accepts a post only with the
    /// matching key and every Required field filled, then removes the key, so posting the same form
    /// again is refused. It stores each of Fields, with missing ones as empty text. Any other path
    /// gives null.
    /// </summary>
    public class FormSite : Site
    {
        public string LoginPath, LoginForm, UserField, PasswordField, SignedIn, LoginFailed;
        public string SubmitPath, SubmitForm, Submitted;
        public string[] Fields, Required;
        /// <summary>
        /// The account's list page, or null where the site has none; Link makes one entry from
        /// the item's id and a slug of its first field.
        /// </summary>
        public string ListPath, Link;

        private readonly Dictionary<string, string> keys = new Dictionary<string, string>();

        public FormSite(Dictionary<string, string> accounts, string host, string cookieDomain)
            : base(accounts, "session", cookieDomain, host)
        {
        }

        public static FormSite ClickPress(Dictionary<string, string> accounts)
        {
            return new FormSite(accounts, "www.clickpress.com", ".clickpress.com")
            {
                LoginPath = "/cgi-bin/releases/user.cgi", LoginForm = "", UserField = "Username", PasswordField = "Password",
                SignedIn = "You are logged in as {0}.", LoginFailed = "Wrong username or password.",
                SubmitPath = "/cgi-bin/releases/add.cgi", SubmitForm = "", Submitted = "News submitted: release {0} is waiting for review.",
                Fields = new[] { "Title", "Summary", "Description", "CatLinks.CategoryID", "URL", "company", "Contact_Name", "Contact_Email", "contact_phone" },
                Required = new[] { "Title", "Description", "CatLinks.CategoryID", "Contact_Email" }
            };
        }

        public static FormSite PRLog(Dictionary<string, string> accounts)
        {
            return new FormSite(accounts, "www.prlog.org", ".prlog.org")
            {
                LoginPath = "/login.html", LoginForm = "name=\"login\"", UserField = "email", PasswordField = "password",
                SignedIn = "Signed in as {0}. <a href=\"/logout.html\">Log out</a>", LoginFailed = "Wrong email or password.",
                SubmitPath = "/submit-press-release.html", SubmitForm = "id=\"submit\"", Submitted = "Press release submitted as number {0}.",
                Fields = new[] { "headline", "summary", "body", "tags", "contact_name", "contact_email", "country", "category", "phone", "company", "website" },
                Required = new[] { "headline", "body", "contact_email", "country", "category" },
                ListPath = "/my-press-releases.html", Link = "/{0}-{1}.html"
            };
        }

        public static FormSite FreePressRelease(Dictionary<string, string> accounts)
        {
            return new FormSite(accounts, "www.free-press-release.com", ".free-press-release.com")
            {
                LoginPath = "/members/login.php", LoginForm = "", UserField = "username", PasswordField = "password",
                SignedIn = "Welcome, {0}!", LoginFailed = "Invalid login.",
                SubmitPath = "/members/submit.php", SubmitForm = "", Submitted = "Thank you for your submission. Release {0} is queued.",
                Fields = new[] { "title", "summary", "content", "keywords", "author", "email", "country", "category", "phone", "company", "url" },
                Required = new[] { "title", "content", "email", "country", "category" },
                ListPath = "/members/releases.php", Link = "/news-{0}.html"
            };
        }

        public static FormSite EzineArticles(Dictionary<string, string> accounts)
        {
            return new FormSite(accounts, "ezinearticles.com", "ezinearticles.com")
            {
                LoginPath = "/members/login/", LoginForm = "name=\"login\"", UserField = "email", PasswordField = "pass",
                SignedIn = "Member area of {0}. <a href=\"/members/logout/\">Log out</a>", LoginFailed = "The email or password is wrong.",
                SubmitPath = "/members/submit/", SubmitForm = "id=\"article\"", Submitted = "Article submitted for review as number {0}.",
                Fields = new[] { "title", "summary", "body", "keywords", "author", "category", "subcategory" },
                Required = new[] { "title", "body", "author", "category" },
                ListPath = "/members/articles/", Link = "/?{1}&amp;id={0}"
            };
        }

        public override Response Handle(Request request)
        {
            string user = User(request);
            bool post = request.Method == "POST";
            if (request.Path == LoginPath && !post)
                return LoginPage("");
            if (request.Path == LoginPath)
            {
                string name = request.Form[UserField];
                if (!CheckPassword(name, request.Form[PasswordField]))
                    return LoginPage(LoginFailed);
                Response response = Response.Page("Member area", string.Format(SignedIn, name));
                SignIn(response, name);
                return response;
            }
            if (user == null && (request.Path == SubmitPath || request.Path == ListPath))
                return Response.Redirect("https://" + Hosts[0] + LoginPath);
            if (request.Path == SubmitPath && !post)
                return SubmitPage(user, "");
            if (request.Path == SubmitPath)
                return Submit(user, request.Form);
            if (request.Path == ListPath)
            {
                StringBuilder list = new StringBuilder();
                // {0} is the item's id, {1} a slug of its first field and {2} that field's encoded
                // text; for PRLog, item 7 titled "My News" gives /7-my-news.html.
                foreach (Item item in ItemsOf(user))
                    list.AppendFormat("<li><a href=\"" + Link + "\">{2}</a></li>", item.Id, Slug(item.Fields[Fields[0]]), HttpUtility.HtmlEncode(item.Fields[Fields[0]]));
                return Response.Page("Your submissions", "<ul>" + list + "</ul>");
            }
            return null;
        }

        private Response LoginPage(string message)
        {
            return Response.Page("Log in", "<p>" + message + "</p><form " + LoginForm + " method=\"post\" action=\"" + LoginPath + "\">" +
                "<input type=\"text\" name=\"" + UserField + "\"><input type=\"password\" name=\"" + PasswordField + "\">" +
                "<input type=\"submit\" value=\"Log in\"></form>");
        }

        private Response SubmitPage(string user, string message)
        {
            keys[user] = NewKey();
            StringBuilder form = new StringBuilder("<p>" + message + "</p><form " + SubmitForm + " method=\"post\" action=\"" + SubmitPath + "\">");
            form.Append("<input type=\"hidden\" name=\"form_key\" value=\"" + keys[user] + "\">");
            foreach (string field in Fields)
                form.Append("<label>" + field + "</label><input type=\"text\" name=\"" + field + "\" value=\"\">");
            return Response.Page("Submit", form + "</form>");
        }

        private Response Submit(string user, System.Collections.Specialized.NameValueCollection form)
        {
            string key;
            if (!keys.TryGetValue(user, out key) || form["form_key"] != key)
                return SubmitPage(user, "The form has expired, please send it again.");
            foreach (string field in Required)
                if (string.IsNullOrEmpty(form[field]))
                    return SubmitPage(user, "Please fill in " + field + ".");
            keys.Remove(user);
            Item item = Store(user);
            foreach (string field in Fields)
                item.Fields[field] = form[field] ?? "";
            return Response.Page("Thank you", string.Format(Submitted, item.Id));
        }

        private static string Slug(string text)
        {
            return Regex.Replace(text.ToLower(), "[^a-z0-9]+", "-").Trim('-');
        }
    }
}
