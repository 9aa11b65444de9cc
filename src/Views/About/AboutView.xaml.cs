/*
 * Code-behind for the About window. It applies the current skin once the window has loaded, and
 * its two handlers pass a mailto address and a web address to Process.Start.
 */
using System.Diagnostics;
using System.Windows;
using VideoConverter.Skin;

namespace VideoConverter.Views.About
{
    /// <summary>
    ///     Interaction logic for AboutView.xaml
    /// </summary>
    public partial class AboutView
    {
        public AboutView()
        {
            InitializeComponent();
            // The skin is applied on Loaded, after InitializeComponent has built the window's
            // content.
            Loaded += WindowLoaded;
        }

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            ApplicationSkinManager.ChangeSkin(this, ApplicationSkinManager.CurrentSkin);
        }

        private void OpenEmailClient(object sender, RoutedEventArgs e)
        {
            Process.Start("mailto:support@minevex.example");
        }

        private void OpenWebSite(object sender, RoutedEventArgs e)
        {
            Process.Start("http://www.minevex.example");
        }
    }
}
