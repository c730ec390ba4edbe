/*
 * Drives the login form: doLoginCommand clears the previous error, checks that both fields are
 * filled and posts email and password to the server. On success the credentials go into Session
 * and a LoginSuccess message carrying the Auth response is broadcast. The other commands are
 * passed in by the owner for switching screens.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using CallaTro.Commands;
using CallaTro.Models.Responses;
using CallaTro.Utils;
using MyToolkit.Messaging;
using CallaTro.Utils.Messages;

namespace CallaTro.ViewModels
{
    class LoginViewModel : ErrorViewModel
    {
        public ICommand showRegisterCommand { get; private set; }
        public ICommand showPasswordResetCommand { get; private set; }
        public ICommand showIntroCommand { get; private set; }
        public ICommand doLoginCommand { get; private set; }

        public string email { get; set; }
        public string password { get; set; }

        public LoginViewModel(ICommand showRegisterCommand, ICommand showPasswordResetCommand, ICommand showIntroCommand)
        {
            this.showRegisterCommand = showRegisterCommand;
            this.showPasswordResetCommand = showPasswordResetCommand;
            this.showIntroCommand = showIntroCommand;

            this.doLoginCommand = new DelegateCommand((o) =>
            {
                doLogin();
            });

            AnalyticsManager.Instance.trackScreenView("LoginScreen");
        }

        private async void doLogin()
        {
            this.error = null;

            // Validate required fields
            if (string.IsNullOrEmpty(this.email) || string.IsNullOrEmpty(this.password))
            {
                // An empty or null field stops here with a message, and no request is sent.
                this.error = "Please fill in required fields.";
                return;
            }

            var requestData = new List<KeyValuePair<string, string>>() {
                new KeyValuePair<string, string>("email", this.email),
                new KeyValuePair<string, string>("password", this.password)
            };

            await Net.Instance.login(requestData, (data) => 
            {
                #region
                
                Session.saveCredentials(this.email, this.password);

                // The success payload is cast to Auth, so the login callback must deliver that
                // type or this cast throws.
                Messenger.Default.Send(new LoginSuccess((Auth)data));

                #endregion
            }, (error) => 
            {
                #region

                this.error = error;
                // Credentials are saved even in this error case so the intro screen, which reads
                // the e-mail from Session, can show it and resend to it; the error text also stays
                // set.
                if(error.StartsWith("Please check your mailbox"))
                {
                    Session.saveCredentials(this.email, this.password);
                    this.showIntroCommand.Execute(null);
                }

                #endregion
            });

            return;
        }
    }
}
