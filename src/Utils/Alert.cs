/*
 * Shows a blocking OK message box with an information icon, owned by a hidden, transparent,
 * borderless window that stays out of the taskbar; that window is closed once the box is
 * dismissed.
 */
using System.Windows;
using System.Windows.Media;

namespace CallaTro.Utils
{
    internal class Alert
    {
        public static void show(string title, string message)
        {
            Window window = new Window
            {
                Visibility = Visibility.Hidden,
                AllowsTransparency = true,
                Background = Brushes.Transparent,
                WindowStyle = WindowStyle.None,
                ShowInTaskbar = false
            };
            window.Show();
            MessageBox.Show(window, message, title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            window.Close();
        }
    }
}
