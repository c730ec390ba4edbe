/*
 * Exposes the stored email to the account settings screen and reads it from Session on every get.
 * It keeps the MainPopupViewModel it is given and logs a screen view when it is built.
 */
using CallaTro.Utils;

namespace CallaTro.ViewModels
{
    class AccountSettingsViewModel : ViewModelBase
    {
        public MainPopupViewModel mpvm { get; private set; }

        public string email
        {
            get
            {
                return Session.getEmail();
            }
        }

        public AccountSettingsViewModel(MainPopupViewModel mpvm)
        {
            this.mpvm = mpvm;
            AnalyticsManager.Instance.trackScreenView("AccountSettingsScreen");
        }
    }
}
