/*
 * Shows the signed-in e-mail and, through doLogoutCommand, ends the session, disconnects the VPN
 * and broadcasts a LogoutMessage; the parent popup view model is kept in mpvm for the view.
 */
using System.Windows.Input;
using CallaTro.Commands;
using CallaTro.Utils;
using MyToolkit.Messaging;
using CallaTro.Utils.Messages;

namespace CallaTro.ViewModels
{
    class LogoutViewModel : ViewModelBase
    {
        public MainPopupViewModel mpvm { get; private set; }
        public ICommand doLogoutCommand { get; private set; }

        public string email
        {
            get
            {
                return Session.getEmail();
            }
        }

        public LogoutViewModel(MainPopupViewModel mpvm)
        {
            this.mpvm = mpvm;
            doLogoutCommand = new DelegateCommand((o) =>
            {
                doLogout();
            });

            AnalyticsManager.Instance.trackScreenView("LogoutScreen");
        }

        /// <summary>
        /// The message is sent last, so listeners see a session that is already cleared and a VPN
        /// that has already been told to disconnect.
        /// </summary>
        private void doLogout()
        {
            // Destroy session
            Session.logout();

            // Disconnect from VPN
            VPNConnection.Instance.disconnect();

            // Let MainPopup know that session ended
            Messenger.Default.Send(new LogoutMessage());
        }
    }
}
