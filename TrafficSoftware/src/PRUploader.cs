/*
 * Sends one press release to three distribution sites at the same time and turns their separate
 * progress into a single percentage for a BackgroundWorker. Upload creates three uploaders and
 * subscribes each to the same progress handler. It starts each uploader on its own thread with the
 * same PRData, then waits until all three threads have finished. The handler runs on whichever
 * uploader thread raises the event. It reads the percent field of all three uploaders stored in
 * this instance and reports their average to the worker.
 */
using System.Linq;
using System.Net.NetworkInformation;

using MyLibrary;
using System.Threading;
using System.ComponentModel;

namespace TrafficSoftware
{
    public class PRUploader
    {
        /// <summary>
        /// Blocks the calling thread, normally the worker's DoWork thread, until all three uploads
        /// have returned. The worker is kept in a field because the progress handler has no other
        /// way to reach it.
        /// </summary>
        public void Upload(PRData prData, BackgroundWorker _worker)
        {
            worker = _worker;

            prlogUploader = new PRLogUploader();
            prlogUploader.UpdateProgressEvent += new GenericUploader.UpdateProgressDelegate(UpdateProgressEvent);
            Thread prlogThread = new Thread(prlogUploader.Upload);

            fprUploader = new FPRUploader();
            fprUploader.UpdateProgressEvent += new GenericUploader.UpdateProgressDelegate(UpdateProgressEvent);
            Thread fprThread = new Thread(fprUploader.Upload);

            clickPressUploader = new ClickPressUploader();
            clickPressUploader.UpdateProgressEvent += new GenericUploader.UpdateProgressDelegate(UpdateProgressEvent);
            Thread clickPressThread = new Thread(clickPressUploader.Upload);
            // The threads start once all three fields are set, as the progress handler reads them all.
            prlogThread.Start(prData);
            fprThread.Start(prData);
            clickPressThread.Start(prData);

            // The joins can run in any order, because Upload returns only after the slowest of the
            // three threads has ended.
            fprThread.Join();
            prlogThread.Join();
            clickPressThread.Join();
        }

        /// <summary>
        /// Ignores its argument and recomputes the total from all three uploaders, so a call from
        /// any single uploader reports the combined figure. Integer division truncates the result:
        /// 100, 50 and 0 give 150 / 3 = 50, and 100, 100 and 99 give 299 / 3 = 99.
        /// </summary>
        private void UpdateProgressEvent(int percent)
        {
            int overall_percent = (prlogUploader.percent + fprUploader.percent + clickPressUploader.percent) / 3;

            worker.ReportProgress(overall_percent);
        }


        BackgroundWorker worker = null;

        PRLogUploader prlogUploader = null;

        FPRUploader fprUploader = null;

        ClickPressUploader clickPressUploader = null;
    }
}
