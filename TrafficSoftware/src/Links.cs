/*
 * Keeps a list of links to already-uploaded items for each site and rebuilds one site's list on
 * demand. Refresh picks a site by name and signs in with a new uploader for that site. It replaces
 * the stored list when that sign-in succeeds, then raises LinksRefreshedEvent so listeners can
 * react.
 */
using System.Collections.Generic;

namespace TrafficSoftware
{
    public static class Links
    {
        /// <summary>
        /// Keyed by site name; the static constructor starts each name in Window1.websites with an
        /// empty list.
        /// </summary>
        public static Dictionary<string, List<string>> links;

        static Links()
        {
            links = new Dictionary<string, List<string>>();

            // Add throws on a repeated name, so Window1.websites must list each site only once.
            foreach (string website in Window1.websites)
            {
                links.Add(website, new List<string>());
            }
        }

        #region YOUTUBE-VIDDLER-VIMEO
        internal static void RefreshYoutube()
        {
            YoutubeVideoUploader youtubeVideoUploader = new YoutubeVideoUploader();
            // Only a successful login replaces the list; after a failed one the previous list
            // stays.
            if (youtubeVideoUploader.Login())
                links["Youtube"] = youtubeVideoUploader.GetUploadedLinks();
        }

        internal static void RefreshViddler()
        {
            ViddlerVideoUploader viddlerVideoUploader = new ViddlerVideoUploader();
            if (viddlerVideoUploader.Login())
            {
                links["Viddler"] = viddlerVideoUploader.GetUploadedLinks();
            }
        }

        private static void RefreshVimeo()
        {
            VimeoVideoUploader vimeoVideoUploader = new VimeoVideoUploader();
            if (vimeoVideoUploader.Login())
            {
                links["Vimeo"] = vimeoVideoUploader.GetUploadedLinks();
            }
        }
#endregion

        #region PRLOG
        private static void RefreshPRLog()
        {
            PRLogUploader prLogUploader = new PRLogUploader();
            if (prLogUploader.Login())
            {
                links["PRLog"] = prLogUploader.GetUploadedLinks();
            }
        }
#endregion

        #region FPR
        private static void RefreshFreePressRelease()
        {
            FPRUploader fprUploader = new FPRUploader();
            if (fprUploader.Login())
            {
                links["FreePressRelease"] = fprUploader.GetUploadedLinks();
            }
        }
#endregion

        #region CLICKPRESS
        private static void RefreshClickPress()
        {
            ClickPressUploader clickPressUploader = new ClickPressUploader();
            if (clickPressUploader.Login())
            {
                links["ClickPress"] = clickPressUploader.GetUploadedLinks();
            }
        }
#endregion

        #region EZINE
        private static void RefreshEzineArticles()
        {
            EzineUploader ezineUploader = new EzineUploader();
            if (ezineUploader.Login())
            {
                links["EzineArticles"] = ezineUploader.GetUploadedLinks();
            }
        }
#endregion

        /// <summary>
        /// The parameter is object so this can be started as a thread, and the argument's ToString
        /// gives the site name. An unknown name returns before the event fires, so listeners only
        /// hear about the seven sites handled here.
        /// </summary>
        internal static void Refresh(object _website)
        {
            string website = _website.ToString();
            switch(website)
            {
                case "Youtube":
                    RefreshYoutube();
                    break;
                case "Viddler":
                    RefreshViddler();
                    break;
                case "Vimeo":
                    RefreshVimeo();
                    break;
                case "PRLog":
                    RefreshPRLog();
                    break;
                case "FreePressRelease":
                    RefreshFreePressRelease();
                    break;
                case "ClickPress":
                    RefreshClickPress();
                    break;
                case "EzineArticles":
                    RefreshEzineArticles();
                    break;
                default: return;
            }

            // Raised even when the login failed, in which case listeners find the old list
            // unchanged.
            OnLinksRefreshed(website);
        }

        #region EVENTS
        public delegate void LinksRefreshedDelegate(string website);
        /// <summary>
        /// Starting with an empty handler means the event is never null, so OnLinksRefreshed can
        /// raise it without a check; handlers run on the thread that called Refresh.
        /// </summary>
        public static event LinksRefreshedDelegate LinksRefreshedEvent = delegate { };
        public static void OnLinksRefreshed(string website)
        {
            LinksRefreshedEvent(website);
        }
        #endregion
    }
}
