/*
 * Submits a press release to FreePressRelease through the site's member forms, on
 * ClickPressUploader's pattern. Upload creates a new Browser, signs in with Login, reads the
 * submission form, fills it from a PRData (the country as its PRCountries code, the category as
 * its PRCategory text), posts it and checks the reply for the site's confirmation.
 * GetUploadedLinks lists the account's releases.
 */
using System;
using System.Collections.Generic;
using MyLibrary;

namespace TrafficSoftware
{
    public class FPRUploader : GenericUploader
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

                    string source = b.TryGetPageBody("http://www.free-press-release.com/members/submit.php");

                    UpdateProgress(40);

                    Dictionary<string, string> form = b.GetForm(source, "");
                    form["title"] = prData.Header;
                    form["summary"] = prData.Summary;
                    form["content"] = prData.Body;
                    form["keywords"] = prData.Tags;
                    form["author"] = prData.Author;
                    form["email"] = prData.Email;
                    form["country"] = PRCountries.Countries[prData.Country];
                    form["category"] = PRCategory.Categories[prData.Category];
                    form["phone"] = prData.Phone;
                    form["company"] = prData.Company;
                    form["url"] = prData.Website;

                    UpdateProgress(60);

                    source = b.Post("http://www.free-press-release.com/members/submit.php", form);

                    if (!source.ToLower().Contains("thank you for your submission"))
                    {
                        FileLogger.WriteLog("Error while uploading to FreePressRelease");
                    }
                }
                else
                {
                    FileLogger.WriteLog("Cannot login on FreePressRelease");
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
        /// Posts the FreePressRelease credentials with the fields of the login form; the reply
        /// greets a signed-in member by name.
        /// </summary>
        public bool Login()
        {
            bool result;
            try
            {
                string source = b.TryGetPageBody("http://www.free-press-release.com/members/login.php");
                Dictionary<string, string> form = b.GetForm(source, "");
                form["username"] = Accounts.list["FreePressRelease"].Username;
                form["password"] = Accounts.list["FreePressRelease"].Password;
                source = b.Post("https://www.free-press-release.com/members/login.php", form);

                result = source.Contains("Welcome, " + Accounts.list["FreePressRelease"].Username);
            }
            catch (Exception ex)
            {
                FileLogger.WriteException(ex);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Reads the signed-in member's release list; each release page is /news-NUMBER.html.
        /// </summary>
        internal List<string> GetUploadedLinks()
        {
            return LinksIn(b.TryGetPageBody("http://www.free-press-release.com/members/releases.php"), "href=\"(?<link>/news-\\d+\\.html)\"", "http://www.free-press-release.com");
        }
    }
}
