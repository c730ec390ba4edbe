/*
 * Sends a password reset request for the typed e-mail and reports the outcome through two bindable
 * texts: error from the base class and success defined here.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using CallaTro.Commands;
using CallaTro.Utils;

namespace CallaTro.ViewModels
{
    class PasswordResetViewModel : ErrorViewModel
    {
        public ICommand showLoginCommand { get; private set; }
        public ICommand doPasswordResetCommand { get; private set; }

        public string email { get; set; }

        public PasswordResetViewModel(ICommand showLoginCommand)
        {
            this.showLoginCommand = showLoginCommand;

            this.doPasswordResetCommand = new DelegateCommand((o) =>
            {
                doPasswordReset();
            });
        }

        private string _success;
        public string success
        {
            get
            {
                return _success;
            }
            set
            {
                _success = value;
                OnPropertyChanged("success");
            }
        }


        private async void doPasswordReset()
        {
            // Both messages are cleared first, so only the outcome of the latest attempt is shown
            // and never a stale message next to a new one.
            this.error = null;
            this.success = null;

            // Validate required fields
            if (string.IsNullOrEmpty(this.email))
            {
                // An empty or null e-mail sets error and returns before any network call.
                this.error = "Please fill in email field.";
                return;
            }

            var requestData = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("email", this.email)
            };

            // Only the e-mail is posted. On success a fixed instruction text appears; on failure
            // the server's message goes into error while success stays null.
            await Net.Instance.passwordReset(requestData, (data) =>
            {
                #region

                this.success = "Please follow instructions sent via e-mail, in order to complete the process.";

                #endregion
            }, (error) =>
            {
                #region

                this.error = error;

                #endregion
            });
        }
    }
}
