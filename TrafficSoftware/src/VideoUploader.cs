/*
 * Runs the YouTube, Viddler and Vimeo uploaders for one video on three threads at once and reports
 * their averaged progress through a BackgroundWorker.
 */
using System.Linq;
using System.Threading;
using System.ComponentModel;

namespace TrafficSoftware
{
    public class VideoUploader
    {
        private BackgroundWorker worker = null;
        /// <summary>
        /// Blocks the calling thread until all three uploads finish, and every uploader gets the
        /// same VideoData instance.
        /// </summary>
        public void VideoUpload(VideoData videoData, BackgroundWorker _worker)
        {
            worker = _worker;

            youtubeVideoUploader = new YoutubeVideoUploader();
            youtubeVideoUploader.UpdateProgressEvent += new GenericUploader.UpdateProgressDelegate(UpdateProgressEvent);
            Thread youtube = new Thread(youtubeVideoUploader.Upload);

            viddlerVideoUploader = new ViddlerVideoUploader();
            viddlerVideoUploader.UpdateProgressEvent += new GenericUploader.UpdateProgressDelegate(UpdateProgressEvent);
            Thread viddler = new Thread(viddlerVideoUploader.Upload);

            vimeoVideoUploader = new VimeoVideoUploader();
            vimeoVideoUploader.UpdateProgressEvent += new GenericUploader.UpdateProgressDelegate(UpdateProgressEvent);
            Thread vimeo = new Thread(vimeoVideoUploader.Upload);
            // The threads start once all three fields are set, as the progress handler reads them all.
            youtube.Start(videoData);
            viddler.Start(videoData);
            vimeo.Start(videoData);

            youtube.Join();
            viddler.Join();
            vimeo.Join();
        }

        private YoutubeVideoUploader youtubeVideoUploader = null;
        private ViddlerVideoUploader viddlerVideoUploader = null;
        private VimeoVideoUploader vimeoVideoUploader = null;

        /// <summary>
        /// Called on the uploader threads. The percent argument is ignored, and the average of the
        /// three percent fields is reported instead, using integer division: 100, 50 and 10 give
        /// 53.
        /// </summary>
        private void UpdateProgressEvent(int percent)
        {
            int progress = (youtubeVideoUploader.percent+viddlerVideoUploader.percent+vimeoVideoUploader.percent)/3;

            // ReportProgress throws unless the worker has WorkerReportsProgress set.
            worker.ReportProgress(progress);
        }
    }
}
