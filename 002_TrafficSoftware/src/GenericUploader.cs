/*
 * Base of every site uploader: keeps the upload's last percent and raises UpdateProgressEvent each
 * time it changes, so PRUploader, ArticleUploader and VideoUploader can read percent in their
 * handlers.
 */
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
    }
}
