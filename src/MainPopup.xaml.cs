using System.Windows;
using System.Windows.Controls;
using CallaTro.Utils;

namespace CallaTro
{
    /// <summary>
    /// Interaction logic for MainPopup.xaml
    /// </summary>
    public partial class MainPopup : UserControl
    {
        public MainPopup()
        {
            InitializeComponent();
        }

        private void Settings_Click(object sender, RoutedEventArgs e)
        {
            // This handler only signs the user out; nothing here opens a settings view.
            Session.logout();
        }
    }
}
