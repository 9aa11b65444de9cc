using System.Windows;
using System.Windows.Media;
using MahApps.Metro;
using Microsoft.Win32;

namespace VideoConverter.Skin
{
    /// <summary>
    /// Colour themes available for the application window.
    /// </summary>
    public enum ApplicationSkin
    {
        Red,
        Blue,
        Green,
        Orange,
        Purple,
        LightSteelBlue
    }

    public static class ApplicationSkinManager
    {
        /// <summary>
        /// The skin that windows opened later apply when they load.
        /// </summary>
        public static ApplicationSkin CurrentSkin { get; private set; } = ApplicationSkin.LightSteelBlue;

        /// <summary>
        /// Paints the window in the colour that the skin is named after and stores the skin for
        /// the next start.
        /// </summary>
        public static void ChangeSkin(Window window, ApplicationSkin skin)
        {
            window.Background = new SolidColorBrush((Color) ColorConverter.ConvertFromString(skin.ToString()));
            CurrentSkin = skin;
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\minevex\FreeMkvToAviConverter"))
                key.SetValue("Skin", (int) skin);
        }
    }
}
