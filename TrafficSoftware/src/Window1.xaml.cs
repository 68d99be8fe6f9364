/*
 * The main window: one tab per job. Each upload runs its uploader on a BackgroundWorker that
 * reports progress into the tab's progress bar; the links tab refreshes one site with
 * Links.Refresh on a thread and lists Links.links for it when LinksRefreshedEvent arrives.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace TrafficSoftware
{
    public partial class Window1 : Window
    {
        /// <summary>
        /// The sites whose published links Links keeps and refreshes.
        /// </summary>
        public static string[] websites = { "Youtube", "Viddler", "Vimeo", "PRLog", "FreePressRelease", "ClickPress", "EzineArticles" };

        private SplashScreen splash = new SplashScreen();

        public Window1()
        {
            // The splash is shown before InitializeComponent, so it stays up while the window
            // builds; it closes only when Loaded fires.
            splash.Show();
            InitializeComponent();
            Title = SettingsReader.GetProgramName();
            Loaded += delegate { splash.Close(); };

            PRCountry.ItemsSource = PRCountries.Countries.Keys;
            PRCategoryBox.ItemsSource = PRCategory.Categories.Values;
            ArticleCategoryBox.ItemsSource = ArticleCategory.Categories.Keys.OrderBy(name => name);
            VideoCategoryBox.ItemsSource = VideoCategory.Categories.Values;
            LinksSite.ItemsSource = websites;
            // Index 0 selects the first entry of every list. Without it, each SelectedItem would
            // be null until the user picks one, and the click handlers below would cast that null.
            PRCountry.SelectedIndex = PRCategoryBox.SelectedIndex = ArticleCategoryBox.SelectedIndex = VideoCategoryBox.SelectedIndex = LinksSite.SelectedIndex = 0;

            // LinksRefreshed is called for whichever site finished refreshing. It checks the site
            // itself, so several refreshes can run at once.
            Links.LinksRefreshedEvent += LinksRefreshed;
        }

        /// <summary>
        /// Runs work on a BackgroundWorker and shows each reported percent in bar.
        /// </summary>
        private void RunUpload(ProgressBar bar, Action<BackgroundWorker> work)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.DoWork += delegate { work(worker); };
            // BackgroundWorker raises ProgressChanged on the thread that created it. Because
            // RunUpload runs on the window's thread, setting bar.Value here is allowed, while the
            // worker thread could not touch the bar.
            worker.ProgressChanged += delegate(object sender, ProgressChangedEventArgs e) { bar.Value = e.ProgressPercentage; };
            // The bar is reset to 0 before the run, so a second upload on the same tab does not
            // start from the last run's percent.
            bar.Value = 0;
            worker.RunWorkerAsync();
        }

        private void PRUpload_Click(object sender, RoutedEventArgs e)
        {
            // Every control value is read here, on the window's thread, when the button is
            // clicked. The worker lambda captures only prData, because WPF controls cannot be read
            // from the worker thread.
            PRData prData = new PRData(PRHeader.Text, PRSummary.Text, PRBody.Text, PRTags.Text, PRAuthor.Text, PREmail.Text,
                (string)PRCountry.SelectedItem, PRCategory.GetBaseCategory((string)PRCategoryBox.SelectedItem),
                PRPhone.Text, PRCompany.Text, PRWebsite.Text);
            RunUpload(PRProgress, worker => new PRUploader().Upload(prData, worker));
        }

        private void ArticleCategory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Categories maps a category name to its subcategory list. Each change of category
            // replaces the subcategory list and selects its first entry.
            ArticleSubcategory.ItemsSource = ArticleCategory.Categories[(string)ArticleCategoryBox.SelectedItem];
            ArticleSubcategory.SelectedIndex = 0;
        }

        private void ArticleUpload_Click(object sender, RoutedEventArgs e)
        {
            ArticleData articleData = new ArticleData(ArticleHeader.Text, ArticleSummary.Text, ArticleBody.Text, ArticleKeywords.Text,
                ArticleAuthor.Text, (string)ArticleCategoryBox.SelectedItem, (string)ArticleSubcategory.SelectedItem);
            RunUpload(ArticleProgress, worker => new ArticleUploader().Upload(articleData, worker));
        }

        private void VideoBrowse_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            if (dialog.ShowDialog(this) == true)
                VideoFile.Text = dialog.FileName;
        }

        private void VideoUpload_Click(object sender, RoutedEventArgs e)
        {
            // Commas split the tags, and blanks are trimmed. Empty entries are dropped, so "a,
            // b,,c " gives a, b and c.
            List<string> tags = VideoTags.Text.Split(',').Select(tag => tag.Trim()).Where(tag => tag.Length > 0).ToList();
            VideoData videoData = new VideoData(VideoFile.Text, VideoTitle.Text, VideoDescription.Text, tags,
                VideoCategory.GetBaseCategory((string)VideoCategoryBox.SelectedItem));
            RunUpload(VideoProgress, worker => new VideoUploader().VideoUpload(videoData, worker));
        }

        private void TwitterPost_Click(object sender, RoutedEventArgs e)
        {
            // The text is copied before the thread starts, since the new thread may not read
            // TextBox.Text.
            string status = TwitterStatus.Text;
            new Thread(delegate() { new TwitterUploader().Post(status); }).Start();
        }

        private void LinksRefresh_Click(object sender, RoutedEventArgs e)
        {
            // Start passes the selected site name to Links.Refresh as its object argument. With
            // nothing selected no refresh runs.
            if (LinksSite.SelectedItem != null)
                new Thread(Links.Refresh).Start(LinksSite.SelectedItem);
        }

        /// <summary>
        /// Raised on the refreshing thread, so the list is filled on the window's own thread.
        /// </summary>
        private void LinksRefreshed(string website)
        {
            // Invoke blocks the refreshing thread until the list has been set on the window's
            // thread.
            Dispatcher.Invoke(new Action(delegate
            {
                // If the user has picked another site since the refresh began, the shown list is
                // left alone. The other site's links are still kept in Links.links.
                if (website == (string)LinksSite.SelectedItem)
                    LinksList.ItemsSource = Links.links[website];
            }));
        }
    }
}
