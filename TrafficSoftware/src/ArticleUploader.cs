/*
 * Sends one article to a single article directory on a separate thread and passes that uploader's
 * progress straight on to a BackgroundWorker. Upload subscribes the handler, starts the thread
 * with the ArticleData, and blocks until the thread ends. The handler reads the uploader's percent
 * field and reports it unchanged. ArticleData carries the article fields, with the category and
 * subcategory kept as plain strings rather than as a PRCategory member.
 */
using System.Linq;
using System.Net.NetworkInformation;

using MyLibrary;
using System.Threading;
using System.ComponentModel;

namespace TrafficSoftware
{
    public class ArticleUploader
    {
        /// <summary>
        /// Blocks until the single upload thread returns. The worker is stored first because the
        /// progress handler, running on the upload thread, reads it from the field.
        /// </summary>
        public void Upload(ArticleData articleData, BackgroundWorker _worker)
        {
            worker = _worker;

            ezineUploader = new EzineUploader();
            ezineUploader.UpdateProgressEvent += new GenericUploader.UpdateProgressDelegate(UpdateProgressEvent);
            Thread myThread = new Thread(ezineUploader.Upload);
            myThread.Start(articleData);

            myThread.Join();
        }

        private void UpdateProgressEvent(int percent)
        {
            // With only one uploader there is nothing to average. The reported value is that
            // uploader's own percent, and the handler's argument goes unused.
            int overall_percent = ezineUploader.percent;

            worker.ReportProgress(overall_percent);
        }


        BackgroundWorker worker = null;

        /// <summary>
        /// This field is public, unlike the uploader fields in PRUploader, so other code can read
        /// the uploader that the last Upload call created.
        /// </summary>
        public EzineUploader ezineUploader = null;
    }

    public class ArticleData
    {
        public string Header = "";
        public string Summary = "";
        public string Body = "";
        public string Keywords = "";
        public string Author = "";
        public string Category = "";
        public string Subcategory = "";

        /// <summary>
        /// Assigns every field from its arguments, so the empty-string initialisers above are
        /// always replaced, and a null argument is stored as null.
        /// </summary>
        public ArticleData(string header, string summary, string body, string keywords
            , string author, string category, string subcategory)
        {
            Header = header;
            Summary = summary;
            Body = body;
            Keywords = keywords;
            Author = author;
            Category = category;
            Subcategory = subcategory;
        }

    }
}
