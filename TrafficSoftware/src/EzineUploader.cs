/*
 * Submits an article to EzineArticles through the site's member forms, on ClickPressUploader's
 * pattern. Upload creates a new Browser, signs in with Login, reads the submission form, fills it
 * from an ArticleData with its category and subcategory, posts it and checks the reply for the
 * site's confirmation. GetUploadedLinks lists the account's articles.
 */
using System;
using System.Collections.Generic;
using MyLibrary;

namespace TrafficSoftware
{
    public class EzineUploader : GenericUploader
    {
        public Browser b = new Browser();

        public void Upload(object _articleData)
        {
            try
            {
                ArticleData articleData = (ArticleData)_articleData;
                b = new Browser();

                if (Login())
                {
                    UpdateProgress(20);

                    string source = b.TryGetPageBody("http://ezinearticles.com/members/submit/");

                    UpdateProgress(40);

                    Dictionary<string, string> form = b.GetForm(source, "article");
                    form["title"] = articleData.Header;
                    form["summary"] = articleData.Summary;
                    form["body"] = articleData.Body;
                    form["keywords"] = articleData.Keywords;
                    form["author"] = articleData.Author;
                    form["category"] = articleData.Category;
                    form["subcategory"] = articleData.Subcategory;

                    UpdateProgress(60);

                    source = b.Post("http://ezinearticles.com/members/submit/", form);

                    if (!source.ToLower().Contains("article submitted"))
                    {
                        FileLogger.WriteLog("Error while uploading to EzineArticles");
                    }
                }
                else
                {
                    FileLogger.WriteLog("Cannot login on EzineArticles");
                }
            }
            catch (Exception ex)
            {
                FileLogger.WriteException(ex);
            }
            // Reached on every path, so progress always ends at 100.
            UpdateProgress(100);
        }

        /// <summary>
        /// Posts the EzineArticles credentials with the fields of the login form; the reply
        /// offers a log out link only to a signed-in member.
        /// </summary>
        public bool Login()
        {
            bool result;
            try
            {
                string source = b.TryGetPageBody("https://ezinearticles.com/members/login/");
                Dictionary<string, string> form = b.GetForm(source, "login");
                form["email"] = Accounts.list["EzineArticles"].Username;
                form["pass"] = Accounts.list["EzineArticles"].Password;
                source = b.Post("https://ezinearticles.com/members/login/", form);

                result = source.ToLower().Contains("log out");
            }
            catch (Exception ex)
            {
                FileLogger.WriteException(ex);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Reads the signed-in member's article list; each article page is /?Title&amp;id=NUMBER.
        /// </summary>
        internal List<string> GetUploadedLinks()
        {
            return LinksIn(b.TryGetPageBody("http://ezinearticles.com/members/articles/"), "href=\"(?<link>/\\?[^\"]*&id=\\d+)\"", "http://ezinearticles.com");
        }
    }
}
