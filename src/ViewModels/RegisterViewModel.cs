/*
 * Backs the sign-up form. An embedded GDPR view model reports the user's choice through a
 * callback, and doRegisterCommand validates the fields and posts them with the consent flags. On
 * success the credentials are stored in Session and the intro command runs, as the login screen
 * does for its mailbox error; on failure the server's message lands in error.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using CallaTro.Commands;
using CallaTro.Models.Responses;
using CallaTro.Utils;

namespace CallaTro.ViewModels
{
    class RegisterViewModel : ErrorViewModel
    {
        public ICommand showLoginCommand { get; private set; }
        public ICommand showIntroCommand { get; private set; }
        public ICommand doRegisterCommand { get; private set; }

        public string email { get; set; }
        public string password { get; set; }
        public GDPRViewModel gdprVm { get; private set; }

        private bool _gdprAcknowledged;
        public bool gdprAcknowledged
        {
            get
            {
                return _gdprAcknowledged;
            }
            set
            {
                _gdprAcknowledged = value;
                OnPropertyChanged("gdprAcknowledged");
            }
        }
        /// <summary>
        /// Set only by the GDPR callback, so it stays false until that callback runs.
        /// </summary>
        public bool marketingOptIn { get; private set; }

        public RegisterViewModel(ICommand showLoginCommand, ICommand showIntroCommand)
        {
            this.showLoginCommand = showLoginCommand;
            this.showIntroCommand = showIntroCommand;

            this.doRegisterCommand = new DelegateCommand((o) =>
            {
                doRegister();
            });

            AnalyticsManager.Instance.trackScreenView("RegisterScreen");

            // The callback marks the acknowledgement and records the opt-in choice passed to it.
            this.gdprVm = new GDPRViewModel((marketingOptIn) =>
            {
                gdprAcknowledged = true;
                this.marketingOptIn = marketingOptIn;
            });
        }

        private async void doRegister()
        {
            this.error = null;

            // Validate required fields
            if (string.IsNullOrEmpty(this.email) || string.IsNullOrEmpty(this.password))
            {
                // An empty or null e-mail or password stops here, and nothing is sent.
                this.error = "Please fill in required fields.";
                return;
            }

            // The acknowledgement field is sent as the literal "true", while the opt-in bool maps
            // to "true" or "false".
            var requestData = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("email", this.email),
                new KeyValuePair<string, string>("password", this.password),
                new KeyValuePair<string, string>("gdpr_acknowledged", "true"),
                new KeyValuePair<string, string>("gdpr_marketing_opt_in", this.marketingOptIn ? "true" : "false")
            };

            await Net.Instance.register(requestData, (data) =>
            {
                #region

                // Saving first lets the intro screen read this e-mail from Session when it opens.
                Session.saveCredentials(this.email, this.password);
                this.showIntroCommand.Execute(null);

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
