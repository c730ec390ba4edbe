/*
 * Feeds the settings screen with the application version and exposes the parent popup view model
 * in mpvm for the view's bindings.
 */
using CallaTro.Commands;
using CallaTro.Models.Responses;
using CallaTro.Utils;

namespace CallaTro.ViewModels
{
    class SettingsViewModel : ViewModelBase
    {
        public SettingsViewModel(MainPopupViewModel mpvm)
        {
            this.mpvm = mpvm;
            AnalyticsManager.Instance.trackScreenView("SettingsScreen");
        }

        public MainPopupViewModel mpvm { get; private set; }

        public string version
        {
            get
            {
                return Constants.APP_VERSION;
            }
        }
    }
}
