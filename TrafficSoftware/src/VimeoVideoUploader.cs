/*
 * Uploads a video to Vimeo through its web upload form, sets the title, description, comments and
 * tags through the site's ajax endpoints, and scrapes the account's video links. Upload signs in
 * with Login on the existing Browser and reads the upload form along with its action URL. It then
 * posts the file, takes the clip id from the reply, and uses that id in two JSON payloads.
 * GetUploadedLinks follows the account's videos link from the home page and relies on the session
 * Login left in the same Browser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyLibrary;
using System.Text.RegularExpressions;

namespace TrafficSoftware
{
    public class VimeoVideoUploader : GenericUploader
    {
        /// <summary>
        /// Login, Upload and GetUploadedLinks all share this instance, and Upload keeps it instead
        /// of creating a new one.
        /// </summary>
        public Browser b = new Browser();
        public Dictionary<string, string> categories = new Dictionary<string, string>();
        public VimeoVideoUploader()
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
            string name = "";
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

                if (Login())
                {
                    UpdateProgress(10);

                    string source = b.TryGetPageBody("http://www.vimeo.com/upload/video");

                    UpdateProgress(20);

                    string uploadUrl = "";
                    // This overload also returns the form's target URL, which becomes the address
                    // for the file upload.
                    Dictionary<string, string> form = b.GetForm(source, "", out uploadUrl);
                    // The file is posted under the multipart field name file_data, together with
                    // the form's fields.
                    source = b.UploadFile(videoData.VideoFilePath, uploadUrl, form, "file_data");

                    UpdateProgress(70);

                    // A new dictionary is used so that none of the upload form's fields go into
                    // the settings request.
                    form = new Dictionary<string, string>();
                    form["title"] = videoData.Title;
                    form["caption"] = videoData.Description;
                    
                    // The clip id is the value of the first input named clip_id in the upload
                    // reply; with no match it is empty, and both later requests carry a blank id.
                    string video_id = Regex.Match(source, "<input[^>]*name=[\"']?clip_id[^>]*value=[\"']?(?<val>[^\"']*)", RegexOptions.IgnoreCase | RegexOptions.Singleline).Groups["val"].Value;
                   
                    // jdata is JSON built by hand, and the title and caption go as separate fields
                    // beside it; for clip id 123 it reads {"clip_id":"123","page":"info",...}.
                    form["jdata"] = "{\"clip_id\":\"" + video_id + "\",\"page\":\"info\",\"request_id\":false,\"allow_comments\":\"anybody\",\"group_id\":null}";

                    source = b.Post("http://www.vimeo.com/ajax/clip/settings_save", form);

                    UpdateProgress(80);

                    form = new Dictionary<string, string>();
                    // Tags are joined by commas into one string, so tags a and b give "tag":"a,b";
                    // backslashes and quotes in it are escaped for the JSON string.
                    form["jdata"] = "{\"clip_id\":\"" + video_id + "\",\"tag\":\"" + String.Join(",", videoData.Tags.ToArray()).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"}";

                    source = b.Post("http://www.vimeo.com/ajax/clip/add_tag", form);

                    UpdateProgress(100);
                }
                else
                {
                    FileLogger.WriteLog("Cannot login on vimeo");
                }
            }
            catch (Exception ex)
            {
                FileLogger.WriteException(ex);
            }
            // Reached on every path, so this uploader always ends at 100.
            UpdateProgress(100);
        }

        /// <summary>
        /// Posts the Vimeo credentials together with the fields of the form named form on the
        /// log-in page. Success means only that the reply lacks the phrase you entered do not
        /// match, so any reply without it counts as signed in; exceptions are logged and give
        /// false.
        /// </summary>
        public bool Login()
        {
            bool result;
            try
            {
                string source = b.TryGetPageBody("http://www.vimeo.com/log_in");
                Dictionary<string, string> form = b.GetForm(source, "form");


                form["sign_in[email]"] = Accounts.list["Vimeo"].Username;
                form["sign_in[password]"] = Accounts.list["Vimeo"].Password;
                source = b.Post("https://www.vimeo.com/log_in", form);

                result = !source.Contains("you entered do not match");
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

            string source = b.TryGetPageBody("http://www.vimeo.com");

            // The first anchor whose href starts with /user and ends in /videos, with no slash in
            // between, gives the account's video page; with no match the link is empty and the
            // site root is fetched instead.
            string myVideoLink = Regex.Match(source, "<a[^>]*href=\"(?<link>/user[^/]*/videos)",RegexOptions.IgnoreCase | RegexOptions.Singleline).Groups["link"].Value;

            source = b.TryGetPageBody("http://www.vimeo.com" + myVideoLink);


            // Only hrefs made of a slash followed by digits, such as /12345, count as video links;
            // each gets the host prefixed and is kept once, in first-seen order.
            Regex regNumbers = new Regex("<a[^>]*href=\"(?<link>/\\d+)\"",RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Match match = regNumbers.Match(source);
            while (match.Success)
            {
                string link = "http://www.vimeo.com" + match.Groups["link"].Value;
                if (!links.Contains(link))
                    links.Add(link);
                match = match.NextMatch();
            }
           return links;
         }
    }
}
