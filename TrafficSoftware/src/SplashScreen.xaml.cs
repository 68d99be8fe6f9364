/*
 * Loads the window's XAML, then, only if data/splash.jpg exists under the program's base folder,
 * shows it and sizes the window to it; without the file the image stays empty.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.IO;

namespace TrafficSoftware
{
    /// <summary>
    /// SplashScreen.xaml の相互作用ロジック
    /// </summary>
    public partial class SplashScreen : Window
    {
        public SplashScreen()
        {
            this.InitializeComponent();

            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "data/splash.jpg"))
            {
                Uri uriSource = new Uri(AppDomain.CurrentDomain.BaseDirectory + "data/splash.jpg", UriKind.RelativeOrAbsolute);
                BitmapFrame bitmapFrame = BitmapFrame.Create(uriSource);
                SplashImage.Source = bitmapFrame;

                // Width and Height are in device-independent units, so a 600×400 image saved at
                // 192 DPI yields a 300×200 window.
                this.Width = bitmapFrame.Width;
                this.Height = bitmapFrame.Height;

            }

        }
    }
}
