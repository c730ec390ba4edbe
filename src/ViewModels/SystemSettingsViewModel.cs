/*
 * Exposes the settings screen's switches as properties with no fields of their own: each get reads
 * Session, and each set writes Session and then notifies. Sort and favorites changes also
 * broadcast PrefSortChanged and PrefFavChanged, which MainViewModel uses to reload or filter its
 * list. runAtStartup also edits the current user's Run registry key.
 */
using System.Reflection;
using System.Windows.Input;
using Microsoft.Win32;
using MyToolkit.Messaging;
using CallaTro.Commands;
using CallaTro.TigerServiceReference;
using CallaTro.Utils;
using CallaTro.Utils.Messages;

namespace CallaTro.ViewModels
{
    internal class SystemSettingsViewModel : ViewModelBase
    {
        public ICommand showProtocolInfoCommand { get; private set; }
        public MainPopupViewModel mpvm { get; private set; }

        public bool tcpOverride
        {
            // Any stored value other than "tcp", including null, reads as off.
            get => Session.getPrefProtocol() == "tcp";
            set
            {
                // Off writes "udp", the same as Constants.DEFAULT_PROTOCOL.
                Session.setPrefProtocol(value ? "tcp" : "udp");
                OnPropertyChanged("tcpOverride");
            }
        }

        public bool sortAlphabetically
        {
            get => Session.getPrefSortAlphabetically();
            set
            {
                // Saved before sending, since the MainViewModel handler reloads and reads the
                // preference from Session.
                Session.setPrefSortAlphabetically(value);
                Messenger.Default.Send(new PrefSortChanged(value));
                OnPropertyChanged("sortAlphabetically");
            }
        }

        public bool favoritesFirst
        {
            get => Session.getPrefFavoritesFirst();
            set
            {
                Session.setPrefFavoritesFirst(value);
                // MainViewModel filters on true and ignores false.
                Messenger.Default.Send(new PrefFavChanged(value));
                OnPropertyChanged("favoritesFirst");
            }
        }

        public bool hideStartupBalloon
        {
            get => Session.getPrefHideStartupBalloon();
            set
            {
                Session.setPrefHideStartupBalloon(value);
                OnPropertyChanged("hideStartupBalloon");
            }
        }

        public bool showAsWindow
        {
            get => Session.getPrefShowAsWindow();
            set
            {
                Session.setPrefShowAsWindow(value);
                OnPropertyChanged("showAsWindow");
            }
        }

        public bool runAtStartup
        {
            get => Session.getPrefRunAtStartup();
            set
            {
                Session.setPrefRunAtStartup(value);
                OnPropertyChanged("runAtStartup");
                // Opened writable; the value is set or removed in step with the saved preference.
                using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true))
                {
                    if (value)
                    {
                        // The executable path is quoted so a path with spaces stays one argument,
                        // and /autostart is passed after it.
                        registryKey.SetValue("CallaTro", "\"" + Assembly.GetExecutingAssembly().Location + "\" /autostart");
                    }
                    else
                    {
                        // false means a missing value raises no exception.
                        registryKey.DeleteValue("CallaTro", false);
                    }
                }
            }
        }

        public SystemSettingsViewModel(MainPopupViewModel mpvm)
        {
            this.mpvm = mpvm;
            showProtocolInfoCommand = new DelegateCommand(delegate
            {
                Alert.show("TCP Override",
                    "Use TCP override when you are experiencing unstable and slow connections.");
            });
            AnalyticsManager.Instance.trackScreenView("SystemSettingsScreen");
        }
    }
}
