/*
 * Base of every site uploader: keeps the upload's last percent and raises UpdateProgressEvent each
 * time it changes, so PRUploader, ArticleUploader and VideoUploader can read percent in their
 * handlers.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace TrafficSoftware
{
    public class GenericUploader
    {
        public delegate void UpdateProgressDelegate(int percent);

        public event UpdateProgressDelegate UpdateProgressEvent = delegate { };

        public int percent = 0;

        protected void UpdateProgress(int _percent)
        {
            percent = _percent;
            UpdateProgressEvent(percent);
        }

        /// <summary>
        /// The site address plus each distinct "link" group that pattern finds in a listing page,
        /// in first-seen order.
        /// </summary>
        protected static List<string> LinksIn(string source, string pattern, string site)
        {
            List<string> links = new List<string>();
            Match match = Regex.Match(source, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            while (match.Success)
            {
                string link = site + match.Groups["link"].Value;
                if (!links.Contains(link))
                    links.Add(link);
                match = match.NextMatch();
            }
            return links;
        }
    }
}
