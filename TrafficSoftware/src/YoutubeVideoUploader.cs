/*
 * Signs in to the stored "Youtube" account by posting the web login form, then uploads a video in
 * three requests: a JSON call that opens an upload session, a file send to the session URL, and a
 * post of the upload page's form carrying the new video id and metadata. Every request goes
 * through the shared field b, so Login must run on the same Browser instance as the requests after
 * it. Upload reports progress at fixed steps and always finishes at 100. GetUploadedLinks scrapes
 * the account's video page through whatever b currently holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Text.RegularExpressions;
using System.IO;
using MyLibrary;
using System.Web;

namespace TrafficSoftware
{
    public class YoutubeVideoUploader : GenericUploader
    {
        /// <summary>
        /// Upload replaces this instance on every call; before any Upload, GetUploadedLinks uses
        /// this initial instance, on which Login has not been called.
        /// </summary>
        public Browser b = new Browser();

        /// <summary>
        /// Maps a display name to the numeric id sent in the form's category field; keys must match
        /// GetCategoryName's strings exactly, or the lookup in Upload throws.
        /// </summary>
        public Dictionary<string, string> categories = new Dictionary<string, string>();
        public YoutubeVideoUploader()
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
        /// <summary>
        /// Translates the enum into a key of categories, for example Music gives "Music", which
        /// maps to "10". A value with no case returns "", which is not a key, so Upload's lookup
        /// throws KeyNotFoundException and its catch logs it.
        /// </summary>
        private string GetCategoryName(VideoCategory.BaseCategory category)
        {
            string categoryName = "";
            switch (category)
            {
                case VideoCategory.BaseCategory.AutosAndVehicles:
                    categoryName = "Autos & Vehicles";
                    break;
                case VideoCategory.BaseCategory.Comedy:
                    categoryName = "Comedy";
                    break;
                case VideoCategory.BaseCategory.Education:
                    categoryName = "Education";
                    break;
                case VideoCategory.BaseCategory.Entertainment:
                    categoryName = "Entertainment";
                    break;
                case VideoCategory.BaseCategory.FilmAndAnimation:
                    categoryName = "Film & Animation";
                    break;
                case VideoCategory.BaseCategory.Gaming:
                    categoryName = "Gaming";
                    break;
                case VideoCategory.BaseCategory.HowtoAndStyle:
                    categoryName = "Howto & Style";
                    break;
                case VideoCategory.BaseCategory.Music:
                    categoryName = "Music";
                    break;
                case VideoCategory.BaseCategory.NewsAndPolitics:
                    categoryName = "News & Politics";
                    break;
                case VideoCategory.BaseCategory.NonprofitsAndActivism:
                    categoryName = "Nonprofits & Activism";
                    break;
                case VideoCategory.BaseCategory.PeopleAndBlogs:
                    categoryName = "People & Blogs";
                    break;
                case VideoCategory.BaseCategory.PetsAndAnimals:
                    categoryName = "Pets & Animals";
                    break;
                case VideoCategory.BaseCategory.ScienceAndTechnology:
                    categoryName = "Science & Technology";
                    break;
                case VideoCategory.BaseCategory.Sports:
                    categoryName = "Sports";
                    break;
                case VideoCategory.BaseCategory.TravelAndEvents:
                    categoryName = "Travel & Events";
                    break;
            }

            return categoryName;
        }
        /// <summary>
        /// Casts the argument to VideoData, so any other type throws InvalidCastException, which
        /// the catch below logs. Every failure path, logged or silent, still ends with progress at
        /// 100.
        /// </summary>
        public void Upload(object _videoData)
        {
            try
            {
                // Login reads Accounts.list["Youtube"] without checking, so the key must exist
                // before it is called.
                if (Accounts.list.ContainsKey("Youtube"))
                {
                    VideoData data = (VideoData)_videoData;
                    // A fresh Browser for each upload means the login below starts from a new
                    // session.
                    b = new Browser();

                    if (Login())
                    {
                        UpdateProgress(10);

                        // The size goes into the session request; a missing file throws here when
                        // Length is read and the upload is abandoned.
                        var fileInfo = new FileInfo(data.VideoFilePath);
                        string body = b.TryGetPageBody("http://upload.youtube.com/my_videos_upload?restrict=html_form");

                        UpdateProgress(20);

                        // Kept for the final metadata post, where video_id, title, description,
                        // keywords and category are overwritten on it.
                        var form = b.GetForm(body, "http://upload.youtube.com/my_videos_upload_json");

                        // Declares the file name and byte size and copies the uploadkey and
                        // sessionKey values scraped from the upload page; a pattern that finds
                        // nothing yields an empty string, which is sent as empty content.
                        string param =
                                "{\"protocolVersion\":\"0.7\",\"createSessionRequest\":{\"fields\":[{\"external\":{\"name\":\"file\",\"filename\":\"" + Path.GetFileName(data.VideoFilePath) + "\",\"formPost\":{},\"size\":" + fileInfo.Length + "}},{\"inlined\":{\"name\":\"return_address\",\"content\":\"upload.youtube.com\",\"contentType\":\"text/plain\"}},{\"inlined\":{\"name\":\"upload_key\",\"content\":\"" + Regex.Match(body, "[\"']uploadkey[\"'][^:]*:[^\"']*[\"'](?<val>[^\"']*)", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups["val"].Value + "\",\"contentType\":\"text/plain\"}},{\"inlined\":{\"name\":\"action_postvideo\",\"content\":\"1\",\"contentType\":\"text/plain\"}},{\"inlined\":{\"name\":\"live_thumbnail_id\",\"content\":\"" + Regex.Match(body, "[\"']sessionKey[\"'][^:]*:[^\"']*[\"'](?<val>[^\"']*)", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups["val"].Value + "\",\"contentType\":\"text/plain\"}},{\"inlined\":{\"name\":\"parent_video_id\",\"content\":\"\",\"contentType\":\"text/plain\"}},{\"inlined\":{\"name\":\"allow_offweb\",\"content\":\"True\",\"contentType\":\"text/plain\"}},{\"inlined\":{\"name\":\"uploader_type\",\"content\":\"Web_Flash\",\"contentType\":\"text/plain\"}},{\"inlined\":{\"name\":\"json_reply\",\"content\":\"1\",\"contentType\":\"text/plain\"}},{\"inlined\":{\"name\":\"ismultiflash\",\"content\":\"1\",\"contentType\":\"text/plain\"}}]},\"clientId\":\"scotty flash\"}";

                        body = b.Post("http://upload.youtube.com/upload/rupio",
                            param);

                        UpdateProgress(30);

                        // Only an OPEN session continues; any other reply ends the upload without
                        // a log entry.
                        if (body.Contains("\"state\":\"OPEN\""))
                        {
                            // Takes the first url value in the reply as the target for the file
                            // bytes.
                            string url = Regex.Match(body, "[\"']url[\"'][^:]*:[^\"']*[\"'](?<val>[^\"']*)", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups["val"].Value;

                            body = b.UploadFile(data.VideoFilePath,
                                url,
                                null,
                                "Filedata");

                            UpdateProgress(80);

                            // Metadata is posted only after the server reports the upload
                            // FINALIZED.
                            if (body.Contains("FINALIZED"))
                            {

                                form["video_id"] = Regex.Match(body, "[\"']video_id[\"'][^:]*:[^\"']*[\"'](?<val>[^\"']*)", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups["val"].Value;
                                // An empty id means the reply had no video_id, so no metadata is
                                // sent.
                                if (!string.IsNullOrEmpty(form["video_id"]))
                                {
                                    form["title"] = data.Title;
                                    form["description"] = data.Description;
                                    // Tags are comma-joined, so ["a", "b"] becomes "a,b".
                                    form["keywords"] = string.Join(",", data.Tags.ToArray());
                                    form["category"] = categories[GetCategoryName(data.Category)];

                                    body = b.Post("http://upload.youtube.com/my_videos_upload_json", form);

                                    // Refreshes the stored "Youtube" links only after the metadata
                                    // post has been sent.
                                    Links.Refresh("Youtube");
                                }
                            }
                        }
                    }
                    else
                    {
                        FileLogger.WriteLog("Cannot login on yt");
                    }
                }
                else
                {
                    FileLogger.WriteLog("No account!");
                }
            }
            catch (Exception ex)
            {
                FileLogger.WriteException(ex);
            }

            // Runs after success, failure or a caught exception alike.
            UpdateProgress(100);
        }
        /// <summary>
        /// Returns true once the login reply carries a meta refresh URL and that URL has been
        /// fetched; a missing account, a form lookup or a request that throws is logged and returns
        /// false.
        /// </summary>
        public bool Login()
        {
            try
            {
                string body = b.TryGetPageBody("https://www.google.com/accounts/ServiceLoginAuth?service=youtube");
                var form = b.GetForm(body, "gaia_loginform");
                form["Email"] = Accounts.list["Youtube"].Username;
                form["Passwd"] = Accounts.list["Youtube"].Password;

                body = b.Post("https://www.google.com/accounts/ServiceLoginAuth?service=youtube",
                    form);

                // Decoding turns entities such as &amp; in the refresh URL back into & before it
                // is requested.
                body = HttpUtility.HtmlDecode(body);

                string newUrl = Regex.Match(body, "<meta[^>]*url=[\"'](?<link>[^\"']*)", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups["link"].Value;
                if (string.IsNullOrEmpty(newUrl))
                    return false;

                // Following the redirect completes the sign-in on b; its body is not examined.
                body = b.TryGetPageBody(newUrl);

                return true;
            }
            catch(Exception ex)
            {
                FileLogger.WriteException(ex);
            }

            return false;
        }

        public List<string> GetUploadedLinks()
        {
            List<string> links = new List<string>();

            // ps=1000 is sent as the page-size query value.
            string body = b.TryGetPageBody("http://www.youtube.com/my_videos?ps=1000");

            var match = new Regex("href=\"(?<link>/watch\\?v=[^\"]*)", RegexOptions.Singleline | RegexOptions.IgnoreCase).Match(body);

            while (match.Success)
            {
                string link = "http://www.youtube.com"+match.Groups["link"].Value;

                // Duplicate hrefs on the page are dropped by this linear check.
                if (!links.Contains(link))
                    links.Add(link);

                match = match.NextMatch();
            }
            
            return links;
        }
    }
}
