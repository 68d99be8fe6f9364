/*
 * Carries one video's file path and metadata from the caller to each uploader thread.
 */
using System.Collections.Generic;

namespace TrafficSoftware
{
    public class VideoData
    {
        public string VideoFilePath = "";
        public string Title = "";
        public string Description = "";
        public List<string> Tags = new List<string>();
        public VideoCategory.BaseCategory Category = VideoCategory.BaseCategory.Sports;

        public VideoData(string videoFilePath, string title, string description, List<string> tags,VideoCategory.BaseCategory category)
        {
            VideoFilePath = videoFilePath;
            Title = title;
            Description = description;
            // Keeps the caller's own list instance, so later changes to that list show up here.
            Tags = tags;
            Category = category;
        }
    }
}
