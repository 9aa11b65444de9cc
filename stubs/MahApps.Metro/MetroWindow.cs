// Stand-in for MahApps.Metro's MetroWindow (the package is not served here): a plain WPF Window,
// so that the views build. On Windows the real MahApps.Metro package takes its place.
using System.Windows;

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
    }
}
