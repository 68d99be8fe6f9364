/*
 * Uploads a video to Viddler through the site's simple upload form and scrapes the links on the
 * account's video list. Upload creates a new Browser, signs in with Login, and reads the form on
 * the upload page. It fills in the title, description, tags and visibility, posts the file, and
 * then asks Links to rebuild the Viddler list, which signs in again with a separate uploader.
 * GetUploadedLinks depends on the session that Login left in the same Browser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyLibrary;
using System.Text.RegularExpressions;

namespace TrafficSoftware
{
    public class ViddlerVideoUploader : GenericUploader
    {
        /// <summary>
        /// Holds the session cookies between Login and the requests that follow it.
        /// </summary>
        public Browser b = new Browser();
        public Dictionary<string, string> categories = new Dictionary<string, string>();
        public ViddlerVideoUploader()
        {
            categories.Add("Autos & Vehicles", "2");
            categories.Add("Comedy", "23");
            categories.Add("Education", "27");
            categories.Add("Entertainment", "24");
            categories.Add("Film & Animation", "1");
            categories.Add("Gaming", "20");
            categories.Add("Howto & Style", "26");
            categories.Add("Music", "10");
            categories.Add("News & Politics", "25");
            categories.Add("Nonprofits & Activism", "29");
            categories.Add("People & Blogs", "22");
            categories.Add("Pets & Animals", "15");
            categories.Add("Science & Technology", "28");
            categories.Add("Sports", "17");
            categories.Add("Travel & Events", "19");
        }

        private string GetCategoryName(VideoCategory.BaseCategory category)
        {
            string name= "";
            switch (category)
            {
                case VideoCategory.BaseCategory.AutosAndVehicles: name = "Autos & Vehicles"; break;
                case VideoCategory.BaseCategory.Comedy: name = "Comedy"; break;
                case VideoCategory.BaseCategory.Education: name = "Education"; break;
                case VideoCategory.BaseCategory.Entertainment: name = "Entertainment"; break;
                case VideoCategory.BaseCategory.FilmAndAnimation: name = "Film & Animation"; break;
                case VideoCategory.BaseCategory.Gaming: name = "Gaming"; break;
                case VideoCategory.BaseCategory.HowtoAndStyle: name = "Howto & Style"; break;
                case VideoCategory.BaseCategory.Music: name = "Music"; break;
                case VideoCategory.BaseCategory.NewsAndPolitics: name = "News & Politics"; break;
                case VideoCategory.BaseCategory.NonprofitsAndActivism: name = "Nonprofits & Activism"; break;
                case VideoCategory.BaseCategory.PeopleAndBlogs: name = "People & Blogs"; break;
                case VideoCategory.BaseCategory.PetsAndAnimals: name = "Pets & Animals"; break;
                case VideoCategory.BaseCategory.ScienceAndTechnology: name = "Science & Technology"; break;
                case VideoCategory.BaseCategory.Sports: name = "Sports"; break;
                case VideoCategory.BaseCategory.TravelAndEvents: name = "Travel & Events"; break;
            }
            return name;
        }

        /// <summary>
        /// The parameter is object so this can run as a thread start; an argument that is not a
        /// VideoData throws on the cast, and the catch logs it.
        /// </summary>
        public void Upload(object _videoData)
        {
            try
            {
                VideoData videoData = (VideoData)_videoData;
                b = new Browser();

                if (Login())
                {
                    UpdateProgress(10);

                    string source = b.TryGetPageBody("http://www.viddler.com/cysaren/simpleupload/");

                    UpdateProgress(30);

                    // The form is found by the name viddler_upload/upload/uploadvideo on the
                    // upload page, and its hidden fields are sent along with the file.
                    Dictionary<string, string> form = b.GetForm(source, "viddler_upload/upload/uploadvideo");
                    form["title"] = videoData.Title;
                    form["description"] = videoData.Description;
                    // Tags are joined with commas and no spaces, so tags a and b give "a,b".
                    form["tags"] = String.Join(",", videoData.Tags.ToArray());
                    form["makePublic"]  = "true";
                    form["sendEmail"] = "false";

                    // The file goes to a separate upload host under the multipart field name file.
                    source = b.UploadFile(videoData.VideoFilePath, "http://uploads1.viddler.com/viddler_upload/upload/uploadvideo", form,"file");

                    UpdateProgress(100);

                    // Runs on this same thread, so Upload returns only after the links refresh and
                    // LinksRefreshedEvent have finished.
                    Links.Refresh("Viddler");
                }
                else
                {
                     FileLogger.WriteLog("Cannot login on viddler");
                }
            }
            catch (Exception ex)
            {
                FileLogger.WriteException(ex);
            }
            // Reached on every path, so a failed login or an exception still leaves this uploader
            // at 100.
            UpdateProgress(100);
        }

        /// <summary>
        /// Posts the Viddler credentials to j_security_check together with the fields of the login
        /// form. The login counts as successful only when the reply contains the username followed
        /// by /friends; exceptions are logged and give false.
        /// </summary>
        public bool Login()
        {
            bool result;
            try
            {
                string source = b.TryGetPageBody("http://www.viddler.com");
                Dictionary<string, string> form = b.GetForm(source, "login");


                form["j_username"] = Accounts.list["Viddler"].Username;
                form["j_password"] = Accounts.list["Viddler"].Password;
                source = b.Post("https://www.viddler.com/j_security_check", form);

                result = source.Contains(Accounts.list["Viddler"].Username + "/friends");
            }
            catch (Exception ex) 
            {
                FileLogger.WriteException(ex);
                result = false;
            }
            return result;
        }

        internal List<string> GetUploadedLinks()
        {
            List<string> links = new List<string>();

            // Reads the logged-in movie list page using the session that Login set up on this
            // Browser.
            string source = b.TryGetPageBody("http://www.viddler.com/logged/lists/movies.action");

            // Matches href values that start with /explore/<segment>/videos, up to the closing
            // quote, and prefixes the site host; duplicates are skipped and first-seen order is
            // kept.
            Regex regLinks = new Regex("href=\"(?<link>/explore/[^/]*/videos[^\"]*)",RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match match = regLinks.Match(source);
            while (match.Success)
            {
                string link = "http://www.viddler.com" + match.Groups["link"].Value;
                if (!links.Contains(link))
                    links.Add(link);
                match = match.NextMatch();
            }
           return links;
        }
    }
}
