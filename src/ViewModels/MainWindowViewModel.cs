/*
 * Drives the top-level window's screen switching. CurrentViewModel holds the screen shown, and
 * each show command swaps in a new login, register, intro or password-reset view model. The
 * commands are handed to those view models so they can move between screens themselves, and every
 * switch builds a fresh instance, dropping the previous screen's state.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using CallaTro.Commands;
using CallaTro.TigerServiceReference;
using CallaTro.Utils;

namespace CallaTro.ViewModels
{
    public class MainWindowViewModel : ViewModelBase
    {
        private ViewModelBase _currentViewModel;
        public ICommand showLoginCommand { get; private set; }
        public ICommand showRegisterCommand { get; private set; }
        public ICommand showIntroCommand { get; private set; }
        public ICommand showPasswordResetCommand { get; private set; }

        public ViewModelBase CurrentViewModel
        {
            get => _currentViewModel;
            set
            {
                _currentViewModel = value;
                OnPropertyChanged("CurrentViewModel");
            }
        }

        public MainWindowViewModel()
        {
            AnalyticsManager.Instance.trackScreenView("MainScreen");
            showLoginCommand = new DelegateCommand(delegate { showLogin(); });
            showRegisterCommand = new DelegateCommand(delegate { showRegister(); });
            // The intro screen gets only the register command, and the reset screen gets only the
            // login command.
            showIntroCommand = new DelegateCommand(delegate { CurrentViewModel = new IntroViewModel(showRegisterCommand); });
            showPasswordResetCommand = new DelegateCommand(delegate { CurrentViewModel = new PasswordResetViewModel(showLoginCommand); });
            // Runs last because StartViewModel is given the login and register commands, which
            // must already be assigned.
            showStart();
        }

        private void showStart()
        {
            CurrentViewModel = new StartViewModel(showLoginCommand, showRegisterCommand);
        }

        private void showLogin()
        {
            CurrentViewModel = new LoginViewModel(showRegisterCommand, showPasswordResetCommand, showIntroCommand);
        }

        private void showRegister()
        {
            CurrentViewModel = new RegisterViewModel(showLoginCommand, showIntroCommand);
        }
    }
}
