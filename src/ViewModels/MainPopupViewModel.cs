/*
 * Navigates the popup: each command replaces CurrentViewModel with a newly built child view model
 * and passes itself in, so the child and its view can reach these commands. A null
 * CurrentViewModel stands for the main view, which showMain selects and which the constructor sets
 * last. Each switch raises the change notification for CurrentViewModel so a bound view swaps its
 * content; the previous child is simply dropped.
 */
using System.Windows.Input;
using System.Windows;
using CallaTro.Commands;
using CallaTro.Models.Responses;
using CallaTro.Utils;

namespace CallaTro.ViewModels
{
    class MainPopupViewModel : ViewModelBase
    {
        public ICommand showSettingsCommand { get; private set; }
        public ICommand showSystemSettingsCommand { get; private set; }
        public ICommand showTroubleshootingCommand { get; private set; }
        public ICommand submitReportCommand { get; private set; }
        public ICommand showAccountSettingsCommand { get; private set; }
        public ICommand showLogoutCommand { get; private set; }
        public ICommand showMainCommand { get; private set; }

        private ViewModelBase _currentViewModel;
        public ViewModelBase CurrentViewModel {
            get {
                return _currentViewModel;
            }
            // Assigning the same instance again still raises the notification, because no equality
            // check is made.
            set {
                _currentViewModel = value;
                OnPropertyChanged("CurrentViewModel");
            }
        }

        public MainPopupViewModel()
        {
            this.showSettingsCommand = new DelegateCommand((o) =>
            {
                this.showSettings();
            });

            this.showSystemSettingsCommand = new DelegateCommand((o) =>
            {
                this.showSystemSettings();
            });
            
            this.showTroubleshootingCommand = new DelegateCommand((o) =>
            {
                this.showTroubleshooting();
            });

            this.submitReportCommand = new DelegateCommand((o) =>
            {
                this.submitReport();
            });

            this.showAccountSettingsCommand = new DelegateCommand((o) =>
            {
                this.showAccountSettings();
            });

            this.showLogoutCommand = new DelegateCommand((o) =>
            {
                this.showLogout();
            });

            this.showMainCommand = new DelegateCommand((o) =>
            {
                this.showMain();
            });

            // Calling showMain here, after all commands exist, makes the popup open on the main
            // view with CurrentViewModel null.
            this.showMain();
        }

        private void submitReport()
        {
            // A new instance is built on each call, so state from an earlier visit to a screen is
            // not kept.
            CurrentViewModel = new SubmitReportViewModel(this);
        }

        private void showTroubleshooting()
        {
            CurrentViewModel = new TroubleshootingViewModel(this);
        }

        private void showAccountSettings()
        {
            CurrentViewModel = new AccountSettingsViewModel(this);
        }

        private void showLogout()
        {
            CurrentViewModel = new LogoutViewModel(this);
        }

        private void showSystemSettings()
        {
            CurrentViewModel = new SystemSettingsViewModel(this);
        }

        private void showSettings()
        {
            CurrentViewModel = new SettingsViewModel(this);
        }

        private void showMain()
        {
            CurrentViewModel = null;
        }
    }
}
