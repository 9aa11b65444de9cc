/*
 * Code-behind for the options dialog. After the window has loaded, it applies the application's
 * current skin to the dialog.
 */
using System.Windows;

namespace VideoConverter.Views.ConvertDialog
{
    /// <summary>
    /// Interaction logic for OptionDialogView.xaml
    /// </summary>
    public partial class OptionDialogView
    {
        public OptionDialogView()
        {
            InitializeComponent();
            Loaded += WindowLoaded;
        }

        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            Skin.ApplicationSkinManager.ChangeSkin(this, Skin.ApplicationSkinManager.CurrentSkin);
        }
    }
}
