/*
 * Code-behind for the main window. On load it reads the saved skin from a key under the current
 * user's registry hive, creating the key with a default skin the first time, and applies that
 * skin. On closing it asks for confirmation while EncoderEx lists running processes, then either
 * kills those that have not exited or cancels the close. Skin buttons pass their Tag as the skin
 * to apply, and dropped files go to the ShellViewModel held in DataContext.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls;
using Microsoft.Win32;
using VideoConverter.FFMpeg;
using VideoConverter.Skin;

namespace VideoConverter.Views.Shell
{
    /// <summary>
    /// Interaction logic for ShellView.xaml
    /// </summary>
    public partial class ShellView: MetroWindow
    {
        public ShellView()
        {
            InitializeComponent();
            Loaded += WindowLoaded;
            Closing += CloseAllFFMpeg;
        }

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            RegistryKey key = null;
            // Any registry or cast failure is swallowed, leaving the window in its default look.
            // The finally block still closes the key.
            try
            {
                key = Registry.CurrentUser.OpenSubKey(@"Software\minevex\FreeMkvToAviConverter", true);
                if (key == null)
                {
                    key = Registry.CurrentUser.CreateSubKey(@"Software\minevex\FreeMkvToAviConverter");
                    // The skin is stored as an int, which the cast below unboxes back into the
                    // enum.
                    key.SetValue("Skin", (int) ApplicationSkin.LightSteelBlue);
                }

                // If the value is missing, GetValue returns null and the cast throws, which the
                // empty catch absorbs.
                var skin = (ApplicationSkin) key.GetValue("Skin");
                ApplicationSkinManager.ChangeSkin(this, skin);
            }
            catch { }
            finally
            {
                if (key != null) key.Close();
            }
        }

        private void CloseAllFFMpeg(object sender, CancelEventArgs e)
        {
            // Only the encodes that this app started are asked about and ended. Kill stops them
            // without waiting.
            var p = EncoderEx.RunningProcesses;
            if(p.Length > 0)
            {
                var result = MessageBox.Show("It looks that media conversion(s) are running.\r Are you sure you want to close?",
                                   AppConstants.ApplicationName, MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                    p.Where(x => !x.HasExited).ToList().ForEach(x => x.Kill());
                else
                {
                    // Cancelling the event keeps the window open, and the encodes continue.
                    e.Cancel = true;
                }
            }
        }

        private void ChangeSkin(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;
            // Senders that are not Buttons are ignored. A button's Tag must hold an
            // ApplicationSkin, or the cast throws.
            if(btn!=null)
            {
                ApplicationSkinManager.ChangeSkin(this, (ApplicationSkin) btn.Tag);
            }
        }

        private void DropFiles(object sender, DragEventArgs e)
        {
            var files = e.Data.GetData(DataFormats.FileDrop) as string[];
            // A drop that carries no file list yields null and is ignored. DataContext must be a
            // ShellViewModel for the cast to succeed.
            if (files != null)
                ((ShellViewModel) DataContext).AddFiles(files);
        }
    }
}
