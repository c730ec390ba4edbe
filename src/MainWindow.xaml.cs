using System.Windows;
using System.Windows.Controls;
using MyToolkit.Messaging;
using CallaTro.Utils.Messages;
using CallaTro.ViewModels;

namespace CallaTro
{
    /// <summary>
    /// The sign-in window. It closes on LoginSuccess, and Application then opens the app window or
    /// the tutorial; closed by the user before signing in, it shuts the app down.
    /// </summary>
    public partial class MainWindow : Window
    {
        private bool signedIn = false;

        public MainWindow()
        {
            InitializeComponent();
            DataContext = new MainWindowViewModel();

            Messenger.Default.Register<LoginSuccess>(this, (LoginSuccess msg) =>
            {
                signedIn = true;
                Messenger.Default.Deregister<LoginSuccess>(this);
                Close();
            });

            Closed += delegate
            {
                if (!signedIn)
                {
                    System.Windows.Application.Current.Shutdown();
                }
            };
        }

        /// <summary>
        /// A PasswordBox offers no binding, so its text is handed to the screen's view model here.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            PasswordBox box = (PasswordBox)sender;
            if (box.DataContext is LoginViewModel login)
            {
                login.password = box.Password;
            }
            else if (box.DataContext is RegisterViewModel register)
            {
                register.password = box.Password;
            }
        }
    }
}
