/*
 * Backs the intro screen: it shows the e-mail stored in Session, tracks the visible intro step and
 * offers a command that asks the server to resend the e-mail. The resend also reads the address
 * from Session, so credentials must already be saved, as the login and register flows here do
 * before running their intro command.
 */
using System;
using System.Windows;
using System.Windows.Input;
using CallaTro.Commands;
using CallaTro.Utils;

namespace CallaTro.ViewModels
{
    class IntroViewModel : ErrorViewModel
    {
        public ICommand showRegisterCommand { get; private set; }
        public ICommand resendEmailCommand { get; private set; }

        public string email 
        { 
            get { 
                return Session.getEmail();
            } 
        }

        private int _currentStep;
        public int CurrentStep 
        {
            get
            {
                return _currentStep;
            }
            set
            {
                // Both notifications are needed because isFinalStep is derived from this same
                // field; without the second, a view bound to it would not update.
                _currentStep = value;
                OnPropertyChanged("CurrentStep");
                OnPropertyChanged("isFinalStep");
            }
        }

        public bool isFinalStep
        {
            get
            {
                // Step 2 is the last one, so setting CurrentStep to 2 makes this true and any
                // other value makes it false.
                return _currentStep == 2;
            }
        }

        public IntroViewModel(ICommand showRegisterCommand)
        {
            this.showRegisterCommand = showRegisterCommand;

            resendEmailCommand = new DelegateCommand((o) =>
            {
                doResendEmail();
            });

            AnalyticsManager.Instance.trackScreenView("IntroScreen");
        }

        private async void doResendEmail()
        {
            // Success shows a confirmation box; failure puts the server's message into error for
            // the view.
            await Net.Instance.resendEmail(Session.getEmail(), (success) => {
                MessageBox.Show("Email sent! Please check your inbox.");
            }, (error) => {
                this.error = error;
            });
        }
    }
}
