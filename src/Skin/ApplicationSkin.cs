using System.Windows;
using MahApps.Metro;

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
        Purple
    }
}
