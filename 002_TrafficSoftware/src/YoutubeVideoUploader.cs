/*
 * Uploads a video to YouTube by driving the site's web forms through a scraping Browser, and lists
 * the watch links already on the signed-in account. Upload creates a new Browser and signs in
 * through Login. It then makes a fixed chain of requests: two file uploads, a completion call
 * built from a token and upload id taken from the reply, a processing call, and two posts to the
 * edit page that set the metadata. GetUploadedLinks uses whatever session the shared Browser field
 * holds, so Login must first succeed on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MyLibrary;
using System.Text.RegularExpressions;

namespace TrafficSoftware
{
    public class YoutubeVideoUploader : GenericUploader
    {
        /// <summary>
        /// One Browser carries the cookies from Login into every later request, and Upload replaces
        /// it so each upload starts a new session.
        /// </summary>
        public Browser b = new Browser();

        public YoutubeVideoUploader() { }

        /// <summary>
        /// The parameter is object so this can be a thread start target; an argument that is not a
        /// VideoData throws on the cast, and the catch below logs it.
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

                    // The upload page supplies the hidden fields of upload_form that the first
                    // file post sends along.
                    string source = b.TryGetPageBody("http://www.youtube.com/upload");
                    Dictionary<string, string> form = b.GetForm(source, "upload_form");
                    source = b.UploadFile(videoData.VideoFilePath, "http://upload.youtube.com/my_videos_upload?action_upload=1&ajax=1", form);

                    UpdateProgress(30);

                    // The form is read again from the first upload's reply, because the second
                    // post sends the fields the server returned there.
                    form = b.GetForm(source, "upload_form");

                    form["upload_target"] = "i_frame";
                    form["upload_form_type"] = "file";
                    form["file_start_upload_request"] = "1";
                    form["action_upload"] = "1";        
                    
                    source = b.UploadFile(videoData.VideoFilePath, "http://upload.youtube.com/my_videos_upload?", form);

                    UpdateProgress(50);

                    // Only the first script block of the reply is searched, and the token and
                    // upload_id are expected inside it as "name": "value" pairs.
                    Match match = Regex.Match(source, "<script[^>]*>(?<val>.*?)</script", RegexOptions.IgnoreCase | RegexOptions.Singleline);

                    var ret = Regex.Match(match.Groups["val"].Value, "(\"token\"\\s*:\\s*\"(?<token>.[^\"]*))");
                    var upload_id = Regex.Match(match.Groups["val"].Value, "(\"upload_id\"\\s*:\\s*\"(?<id>.[^\"]*))");
                    // %22 is a URL-encoded double quote, so data becomes [["<id>",true]]; if
                    // either regex found nothing, its group is empty and the call still goes out
                    // with a blank value.
                    source = b.TryGetPageBody("http://www.youtube.com/upload_video_gne?action_upload_complete=1&token=" + ret.Groups["token"] + "&data=[[%22" + upload_id.Groups["id"] + "%22,true]]");

                    UpdateProgress(60);

                    source = b.TryGetPageBody("http://www.youtube.com/browse_ajax?action_processing=1&video_ids=" + upload_id.Groups["id"]);

                    UpdateProgress(80);

                    source = b.TryGetPageBody("http://www.youtube.com/my_videos_edit?action_step1=1&video_ids=" + upload_id.Groups["id"]);

                    UpdateProgress(90);

                    form = b.GetForm(source, "");

                    form["video_ids"] = upload_id.Groups["id"].Value;
                    form["action_step1"] = "1";
                    form["content_source"] = "";

                    source = b.Post("http://www.youtube.com/my_videos_edit?action_step1=1&video_ids=" + upload_id.Groups["id"], form);

                    form = b.GetForm(source, "");
                    form["video_ids"] = upload_id.Groups["id"].Value;

                    // The += reads form["video_keywords"] first, so the fetched form must already
                    // hold that field or the Dictionary indexer throws into the catch below; every
                    // tag gets a trailing separator, so tags a and b give "a, b, ".
                    foreach (string x in videoData.Tags) form["video_keywords"] += x + ", ";
                    form["video_description"] = videoData.Description;
                    form["video_title"] = videoData.Title;
                    form["video_category"] = videoData.Category.ToString();
                    form["publish_to_ytg"] = "0";
                    form["video_privacy"] = "public";

                    form["audience_restriction_age_value"] = "";
                    form["date_time_hour"] = "00";
                    form["date_time_minute"] = "00";
                    form["date_time_month"] = "1";
                    form["date_time_day"] = "1";
                    // The scheduled date is 1 January of next year at 00:00; in year Y the form
                    // gets Y+1.
                    form["date_time_year"] = (DateTime.Now.Year + 1).ToString();
                    form["embed_privacy"] = "allowed";
                    form["iv_license"] = "Standard";
                    form["iv_privacy"] = "allowed";
                    form["license"] = "Standard";
                    form["responses_privacy"] = "allowed";
                    form["return_url"] = "http%3A%2F%2Fwww.youtube.com%2Fmy_videos";
                    form["upsell_module"] = "none";
                    form["video_location_privacy"] = "public";

                    // publish_to_ytg is set above but removed here, so the save post never sends
                    // it.
                    form.Remove("publish_to_ytg");
                    source = b.Post("http://www.youtube.com/my_videos_edit?action_save_info=1", form);

                    UpdateProgress(100);
                }
                else
                {
                    FileLogger.WriteLog("Cannot login on youtube");
                }
            }
            catch (Exception ex)
            {
                FileLogger.WriteException(ex);
            }
            // Runs after success, a failed login or an exception alike, so this uploader always
            // ends at 100 and the combined average can finish.
            UpdateProgress(100);
        }

        /// <summary>
        /// Posts the stored Youtube credentials to the Google sign-in endpoint together with the
        /// fields of gaia_loginform. The login counts as successful only when the reply contains
        /// the username followed directly by "&amp;", and any exception gives false.
        /// </summary>
        public bool Login()
        {
            bool result;
            try
            {
                string source = b.TryGetPageBody("http://www.youtube.com/signup?next=/upload");
                Dictionary<string, string> form = b.GetForm(source, "gaia_loginform");


                form["Email"] = Accounts.list["Youtube"].Username;
                form["Passwd"] = Accounts.list["Youtube"].Password;
                source = b.Post("https://www.google.com/accounts/ServiceLoginAuth?service=youtube", form);

                result = source.Contains(Accounts.list["Youtube"].Username + "&");
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        internal List<string> GetUploadedLinks()
        {
            List<string> links = new List<string>();

            // Each anchor with id username on my_videos leads to that user's /videos page, and the
            // /watch?v= links on that page are gathered.
            string source = b.TryGetPageBody("http://www.youtube.com/my_videos");

            var loginMatch = Regex.Match(source, "<a[^>]*id=\"username\"[^>]*href=\"(?<link>/user/[^\"]+)\"[^>]*>(?<val>.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

            while (loginMatch.Success)
            {
                string login = loginMatch.Groups["val"].Value.ToString().Trim();

                source = b.TryGetPageBody("http://www.youtube.com" + loginMatch.Groups["link"].Value + "/videos");

                // The link group stops at & or a quote, so href="/watch?v=abc&feature=x" gives
                // /watch?v=abc and the variants of one video become a single entry.
                var videoMatch = Regex.Match(source, "<a[^>]*href=\"(?<link>/watch\\?v=[^&\"]+)\"[^>]*>(?<val>.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

                while (videoMatch.Success)
                {
                    string link = "http://www.youtube.com" + videoMatch.Groups["link"].Value;
                    // Keeps first-seen order; Contains scans the whole list, so the cost grows
                    // with the square of the number of links.
                    if (!links.Contains(link))
                        links.Add(link);
                    videoMatch = videoMatch.NextMatch();
                }
                loginMatch = loginMatch.NextMatch();
            }
            return links;
        }
    }
}
