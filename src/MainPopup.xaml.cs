using System.Windows;
using System.Windows.Controls;
using CallaTro.Utils;
using CallaTro.ViewModels;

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
            DataContext = new MainPopupViewModel();
            mainScreen.Content = new MainViewModel();
        }

        private void Settings_Click(object sender, RoutedEventArgs e)
        {
            // Opens the settings screen; signing out is the logout screen's.
            ((MainPopupViewModel)DataContext).showSettingsCommand.Execute(null);
        }
    }
}
