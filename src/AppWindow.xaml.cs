/*
 * Main app window that stays alive for the whole session: closing it only hides it, so the tray
 * icon can bring it back.
 */
using System.Windows;
using System.Windows.Controls;

namespace CallaTro
{
    /// <summary>
    /// Interaction logic for AppWindow.xaml
    /// </summary>
    public partial class AppWindow : System.Windows.Window
    {
        public AppWindow()
        {
            InitializeComponent();

            this.Closing += AppWindow_Closing;
        }

        private void AppWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling keeps this same instance usable by the tray icon's left-click command.
            e.Cancel = true;
            this.Hide();
        }

    }
}
