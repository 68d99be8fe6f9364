/*
 * Submits a press release to ClickPress through the site's web forms. Upload creates a new
 * Browser, signs in with Login, and reads the submission form. It fills the form from a PRData,
 * turns the release category into a ClickPress category id, posts it, and checks the reply for a
 * confirmation phrase. Login retries up to three times on the same Browser, and GetUploadedLinks
 * always returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyLibrary;

namespace TrafficSoftware
{
    public class ClickPressUploader : GenericUploader
    {
        /// <summary>
        /// Session cookies from Login travel on this Browser into the submission requests.
        /// </summary>
        public Browser b = new Browser();
        /// <summary>
        /// Maps ClickPress category names to the numeric ids the form expects, and every name
        /// GetCategoryName returns is a key here.
        /// </summary>
        public Dictionary<string, string> categories = new Dictionary<string, string>();
        private Random rand = new Random();
        private System.Globalization.CultureInfo info = new System.Globalization.CultureInfo("en-US");
        public ClickPressUploader()
        {
            categories.Add("Advertising & Marketing", "1");
            categories.Add("Agriculture", "2");
            categories.Add("Automotive", "3");
            categories.Add("Banking, Finance & Investment", "4");
            categories.Add("Business", "22");
            categories.Add("Computers & Internet", "6");
            categories.Add("Consumer", "7");
            categories.Add("Education", "8");
            categories.Add("Entertainment", "9");
            categories.Add("Environment", "10");
            categories.Add("Food & Beverage", "11");
            categories.Add("Government", "12");
            categories.Add("Health", "13");
            categories.Add("Media", "14");
            categories.Add("Public Relations & Investor Relations", "15");
            categories.Add("Real Estate", "16");
            categories.Add("Science", "17");
            categories.Add("Sports", "18");
            categories.Add("Technology", "19");
            categories.Add("Telecommunications", "20");
            categories.Add("Travel & Tourism", "21");

        }

        /// <summary>
        /// Several release categories share one ClickPress name, so Accounting, AffiliateProgram
        /// and Apparel all become Business. A category without a case is logged and also falls back
        /// to Business, so the id lookup in Upload always finds a key.
        /// </summary>
        private string GetCategoryName(PRCategory.BaseCategory category)
        {
            switch (category)
            {
                case PRCategory.BaseCategory.Accounting :return "Business";
                case PRCategory.BaseCategory.Advertising :return "Advertising & Marketing";
                case PRCategory.BaseCategory.Aerospace :return "Science";
                case PRCategory.BaseCategory.AffiliateProgram :return "Business";
                case PRCategory.BaseCategory.Agriculture :return "Agriculture";
                case PRCategory.BaseCategory.Apparel :return "Business";
                case PRCategory.BaseCategory.Architecture :return "Real Estate";
                case PRCategory.BaseCategory.Arts :return "Entertainment";
                case PRCategory.BaseCategory.Automotive:return "Automotive";
                case PRCategory.BaseCategory.Banking :return "Banking, Finance & Investment";
                case PRCategory.BaseCategory.Beauty :return "Health";
                case PRCategory.BaseCategory.Biotech :return "Science";
                case PRCategory.BaseCategory.Books :return "Media";
                case PRCategory.BaseCategory.Business :return "Business";
                case PRCategory.BaseCategory.Computers :return "Technology";
                case PRCategory.BaseCategory.Construction :return "Real Estate";
                case PRCategory.BaseCategory.Consumer :return "Consumer";
                default: 
                    FileLogger.WriteLog("Wrong ClickPress category "+category.ToString());
                    return "Business";
            }
        }

        public void Upload(object _prData)
        {
            try
            {
                PRData prData = (PRData)_prData;
                b = new Browser();

                if (Login())
                {
                    UpdateProgress(20);

                    string source = b.TryGetPageBody("http://www.clickpress.com/cgi-bin/releases/add.cgi");

                    UpdateProgress(40);

                    Dictionary<string, string> form = b.GetForm(source, "");
                    form["Title"] = prData.Header;
                    form["Summary"] = prData.Summary;
                    form["Description"] = prData.Body;
                    // For example, Aerospace maps to Science, whose id is "17".
                    form["CatLinks.CategoryID"] = categories[GetCategoryName(prData.Category)];
                    form["URL"] = prData.Website;
                    if (string.IsNullOrEmpty(form["URL"])) form["URL"] = "http://";
                    form["company"] = prData.Company;
                    form["Contact_Name"] = prData.Author;
                    form["Contact_Email"] = prData.Email;
                    form["contact_phone"] = prData.Phone;

                    UpdateProgress(60);

                    source = b.Post("http://www.clickpress.com/cgi-bin/releases/add.cgi", form);

                    UpdateProgress(100);

                    // Success is judged by a case-insensitive search of the reply for news
                    // submitted; when the phrase is missing, this is only logged and nothing is
                    // thrown.
                    if (!source.ToLower().Contains("news submitted"))
                    {
                        FileLogger.WriteLog("Error while uploading to ClickPress");
                    }
                }
                else
                {
                    FileLogger.WriteLog("Cannot login on yt");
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
        /// Fetches the login page, fills its form with the ClickPress credentials and login=1, and
        /// posts it. This repeats until the reply mentions logged in or three attempts are used up.
        /// All attempts share one Browser, so cookies from earlier tries carry forward, and an
        /// exception in any attempt ends the loop with false.
        /// </summary>
        public bool Login()
        {
            bool result;
            try
            {
                bool loggedIn = false;
                int tryCount = 0;
                string source = "";
                // tryCount limits the loop to three posts, even when no reply contains the phrase.
                while (!loggedIn && tryCount< 3)
                {
                    tryCount++;
                    source = b.TryGetPageBody("http://www.clickpress.com/cgi-bin/releases/user.cgi");
                    Dictionary<string, string> form = b.GetForm(source, "");
                    form["Username"] = Accounts.list["ClickPress"].Username;
                    form["Password"] = Accounts.list["ClickPress"].Password;
                    form["login"] = "1";
                    source = b.Post("https://www.clickpress.com/cgi-bin/releases/user.cgi", form);

                    if (source.ToLower().Contains("logged in"))
                        loggedIn = true;
                }
                result = loggedIn;
            }
            catch (Exception ex)
            {
                FileLogger.WriteException(ex);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Makes no request and returns a new empty list on every call.
        /// </summary>
        internal List<string> GetUploadedLinks()
        {
            return new List<string>();
         }
    }
}
