/*
 * Submits a press release to PRLog through the site's web forms, on ClickPressUploader's pattern.
 * Upload creates a new Browser, signs in with Login, reads the submission form, fills it from a
 * PRData (the country as its PRCountries code, the category as its PRCategory text), posts it and
 * checks the reply for the site's confirmation. GetUploadedLinks lists the account's releases.
 */
using System;
using System.Collections.Generic;
using MyLibrary;

namespace TrafficSoftware
{
    public class PRLogUploader : GenericUploader
    {
        public Browser b = new Browser();

        public void Upload(object _prData)
        {
            try
            {
                PRData prData = (PRData)_prData;
                b = new Browser();

                if (Login())
                {
                    UpdateProgress(20);

                    string source = b.TryGetPageBody("http://www.prlog.org/submit-press-release.html");

                    UpdateProgress(40);

                    Dictionary<string, string> form = b.GetForm(source, "submit");
                    form["headline"] = prData.Header;
                    form["summary"] = prData.Summary;
                    form["body"] = prData.Body;
                    form["tags"] = prData.Tags;
                    form["contact_name"] = prData.Author;
                    form["contact_email"] = prData.Email;
                    form["country"] = PRCountries.Countries[prData.Country];
                    form["category"] = PRCategory.Categories[prData.Category];
                    form["phone"] = prData.Phone;
                    form["company"] = prData.Company;
                    form["website"] = prData.Website;

                    UpdateProgress(60);

                    source = b.Post("http://www.prlog.org/submit-press-release.html", form);

                    if (!source.ToLower().Contains("press release submitted"))
                    {
                        FileLogger.WriteLog("Error while uploading to PRLog");
                    }
                }
                else
                {
                    FileLogger.WriteLog("Cannot login on PRLog");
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
        /// Posts the PRLog credentials with the fields of the login form; the reply offers a log
        /// out link only to a signed-in visitor.
        /// </summary>
        public bool Login()
        {
            bool result;
            try
            {
                string source = b.TryGetPageBody("https://www.prlog.org/login.html");
                Dictionary<string, string> form = b.GetForm(source, "login");
                form["email"] = Accounts.list["PRLog"].Username;
                form["password"] = Accounts.list["PRLog"].Password;
                source = b.Post("https://www.prlog.org/login.html", form);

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
        /// Reads the signed-in account's release list; each release page is a number and a
        /// name under the site root, such as /12345-my-news.html.
        /// </summary>
        internal List<string> GetUploadedLinks()
        {
            return LinksIn(b.TryGetPageBody("http://www.prlog.org/my-press-releases.html"), "href=\"(?<link>/\\d+-[^\"]*\\.html)\"", "http://www.prlog.org");
        }
    }
}
