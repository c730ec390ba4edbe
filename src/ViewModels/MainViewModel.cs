/*
 * Backs the main server screen. loadServers fetches servers through Net into allServers and keeps
 * a recommended entry at index 0; servers holds the subset on screen and is replaced by search
 * filtering, favorites filtering or a reload. Connecting saves the server in Session and hands it
 * to the VPNConnection singleton, whose state and error callbacks set connectionString, the toggle
 * and the error text. Account info is refetched on a timer, by commands and on broadcast messages,
 * and a LogoutMessage stops all three timers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Windows.Threading;
using MyToolkit.Messaging;
using CallaTro.Commands;
using CallaTro.TigerServiceReference;
using CallaTro.Utils;
using CallaTro.Utils.Messages;
using Error402 = CallaTro.Utils.Messages.Error402;

namespace CallaTro.ViewModels
{
    internal class MainViewModel : ErrorViewModel
    {
        private List<ServerViewModel> _servers;
        private bool _searchMode;
        private string _search;
        private ServerViewModel _selectedServer;
        private ServerViewModel _currentServer;
        private bool _vpnToggleChecked;
        private AccountInfoViewModel _accountInfo;
        private string _notificationText;
        public ICommand allServersCommand { get; private set; }
        public ICommand favoriteServersCommand { get; private set; }
        public ICommand toggleSearchCommand { get; private set; }
        public ICommand retryCommand { get; private set; }
        public ICommand toggleVpnConnectionCommand { get; private set; }
        public ICommand serverSelectCommand { get; private set; }
        public ICommand getMoreCommand { get; private set; }
        public ICommand refreshAccountInfoCommand { get; private set; }
        public ICommand recommendedServerInfoCommand { get; private set; }
        public ICommand cancelVpnConnectionCommand { get; private set; }

        /// <summary>
        /// Full list from the last successful load; its setter raises no change notice, so the
        /// screen follows servers instead.
        /// </summary>
        public List<ServerViewModel> allServers { get; set; }

        /// <summary>
        /// Every filter assigns a whole new list here, so this notification is what makes the view
        /// redraw.
        /// </summary>
        public List<ServerViewModel> servers
        {
            get => _servers;
            set
            {
                _servers = value;
                OnPropertyChanged("servers");
            }
        }

        public bool searchMode
        {
            get => _searchMode;
            set
            {
                _searchMode = value;
                OnPropertyChanged("searchMode");
            }
        }

        public string search
        {
            get => _search;
            set
            {
                _search = value;
                OnPropertyChanged("search");

                // Before the first load completes, the text is stored but no filtering happens.
                if (allServers == null) return;

                // Each set refilters allServers by case-insensitive substring match on name, e.g.
                // "an" keeps "Canada" and "Japan"; an empty string matches every name and so
                // restores the full list.
                servers = allServers.Where(s => s.name.IndexOf(search, StringComparison.InvariantCultureIgnoreCase) > -1)
                    .ToList();
            }
        }

        public ServerViewModel selectedServer
        {
            get => _selectedServer;
            set
            {
                _selectedServer = value;
                OnPropertyChanged("selectedServer");
            }
        }

        public ServerViewModel currentServer
        {
            get => _currentServer;
            set
            {
                _currentServer = value;
                OnPropertyChanged("currentServer");
            }
        }

        public bool vpnToggleChecked
        {
            get => _vpnToggleChecked;
            set
            {
                _vpnToggleChecked = value;
                OnPropertyChanged("vpnToggleChecked");
            }
        }

        /// <summary>
        /// Has no backing field, so the view sees a new value only when the VPN callbacks raise
        /// isConnecting.
        /// </summary>
        public bool isConnecting => VPNConnection.Instance.isConnecting;

        public AccountInfoViewModel accountInfo
        {
            get => _accountInfo;
            set
            {
                _accountInfo = value;
                OnPropertyChanged("accountInfo");
                // mustUpgrade, mustRenew and gdprAcknowledged are computed from accountInfo, so
                // they are notified along with it.
                OnPropertyChanged("mustUpgrade");
                OnPropertyChanged("mustRenew");
                OnPropertyChanged("gdprAcknowledged");
            }
        }

        public bool mustUpgrade => accountInfo != null && accountInfo.trialExpired;

        public bool mustRenew => accountInfo != null && accountInfo.accountExpired;

        /// <summary>
        /// Reads as acknowledged while account info is still null.
        /// </summary>
        public bool gdprAcknowledged => accountInfo == null || accountInfo.gdprAcknowledged;

        public string notificationText
        {
            get => _notificationText;
            set
            {
                _notificationText = value;
                OnPropertyChanged("notificationText");
            }
        }

        public GDPRViewModel gdprVm { get; private set; }

        /// <summary>
        /// Plain auto-property; the VPN callbacks raise its change notice by hand after assigning
        /// it.
        /// </summary>
        public string connectionString { get; set; } = "DISCONNECTED";

        public MainViewModel()
        {
            allServersCommand = new DelegateCommand(showAllServers);
            favoriteServersCommand = new DelegateCommand(showFavoriteServers);
            toggleSearchCommand = new DelegateCommand(toggleSearch);
            retryCommand = new DelegateCommand(delegate
            {
                loadServers();
                getAccountInfo();
            });
            toggleVpnConnectionCommand = new DelegateCommand(toggleVpnConnection);
            serverSelectCommand = new DelegateCommand(serverSelect);
            // The command parameter picks the query suffix, and null falls to the default. Each
            // suffix starts with a slash or question mark so it joins directly after the session
            // token in the opened token-login URL. Any failure to launch it is ignored.
            getMoreCommand = new DelegateCommand(delegate(object o)
            {
                string text;
                switch ((string)o)
                {
                    case "get-more":
                        text = "/trial-upgrade-windows?utm_source=WIN_App_v3&utm_medium=ServerSelectScreen&utm_campaign=Windows%20Free%20Trial%20-%20Get%20More%20Data";
                        break;
                    case "upgrade":
                        text = "/trial-upgrade-windows?utm_source=WIN_App_v3&utm_medium=Expired%20Trial&utm_campaign=Expired%20Trial%20-%20Upgrade%20Screen%20-%20Windows";
                        break;
                    default:
                        text = "?utm_source=win-app-v3";
                        break;
                }

                try
                {
                    Process.Start("https://www.callatro.example/token-login/" + Session.getToken() + text);
                }
                catch (Exception)
                {
                }
            });
            refreshAccountInfoCommand = new DelegateCommand(delegate(object o)
            {
                loadServers();
                getAccountInfo();
            });
            recommendedServerInfoCommand = new DelegateCommand(delegate(object o)
            {
                Alert.show("Recommended server",
                    "Recommended server will connect you to the fastest, most performing server based on your current location.");
            });
            cancelVpnConnectionCommand = new DelegateCommand(delegate(object o)
            {
                VPNConnection.Instance.cancelConnecting();
            });
            // Any Error402 broadcast triggers a fresh account-info fetch.
            Messenger.Default.Register(this, delegate(Error402 msg)
            {
                getAccountInfo();
            });
            // Sorting happens only inside loadServers, so a sort preference change reloads the
            // list from the server.
            Messenger.Default.Register(this, delegate(PrefSortChanged msg)
            {
                loadServers();
            });
            // Only switching favorites on filters at once; switching it off leaves the current
            // view until the next load or the all-servers command.
            Messenger.Default.Register(this, delegate(PrefFavChanged msg)
            {
                if (msg.favoritesFirst)
                {
                    showFavoriteServers(null);
                }
            });
            loadServers();
            // The server Session holds, which connect saves, becomes currentServer, so the toggle
            // can reconnect to it without a new selection.
            if (Session.getServer() != null)
            {
                currentServer = new ServerViewModel(Session.getServer());
            }

            getAccountInfo();
            // Hourly account-info refresh; this timer and the two below are locals, reachable for
            // stopping only through the logout handler.
            var aidt = new DispatcherTimer();
            aidt.Tick += delegate { getAccountInfo(); };
            aidt.Interval = TimeSpan.FromHours(1.0);
            aidt.Start();
            var tdt = new DispatcherTimer();
            // Token refresh every 12 hours, with both outcomes ignored.
            tdt.Tick += delegate { Net.Instance.refreshToken((object data)=>{},(string error)=>{}); };
            tdt.Interval = TimeSpan.FromHours(12.0);
            tdt.Start();
            var dldt = new DispatcherTimer();
            // Every five minutes the accountInfo notice is raised again for the same object, so
            // bindings re-read it.
            dldt.Tick += delegate { OnPropertyChanged("accountInfo"); };
            dldt.Interval = TimeSpan.FromMinutes(5.0);
            dldt.Start();
            Messenger.Default.Register(this, delegate(LogoutMessage o)
            {
                aidt.Stop();
                tdt.Stop();
                dldt.Stop();
            });
            // Assigned, not added: VPNConnection keeps one handler, so the most recently built
            // MainViewModel receives every state change.
            VPNConnection.Instance.onStateChange = delegate(ConnectionState state)
            {
                Console.WriteLine("VPNConnection state changed: " + state);
                switch (state)
                {
                    case ConnectionState.CONNECTED:
                        connectionString = "CONNECTED";
                        this.error = null;
                        vpnToggleChecked = true;
                        break;
                    case ConnectionState.CONNECTING:
                        connectionString = "CONNECTING...";
                        this.error = null;
                        vpnToggleChecked = true;
                        break;
                    case ConnectionState.DISCONNECTED:
                        // error is left as is here, so a message set by onError stays on screen
                        // after the disconnect.
                        connectionString = "DISCONNECTED";
                        vpnToggleChecked = false;
                        break;
                }

                OnPropertyChanged("connectionString");
                OnPropertyChanged("isConnecting");
            };
            // Treats any VPN error as a disconnect and shows its text.
            VPNConnection.Instance.onError = delegate(string error)
            {
                Console.WriteLine("VPNConnection onError");
                connectionString = "DISCONNECTED";
                vpnToggleChecked = false;
                this.error = error;
                OnPropertyChanged("connectionString");
                OnPropertyChanged("isConnecting");
            };
            gdprVm = new GDPRViewModel(acceptGdpr);
        }

        /// <summary>
        /// On success, refetches account info so gdprAcknowledged updates; a failure is ignored.
        /// </summary>
        private async void acceptGdpr(bool marketingOptIn)
        {
            await Net.Instance.acceptGdpr(marketingOptIn, delegate { getAccountInfo(); }, delegate { });
        }

        /// <summary>
        /// Takes the highlighted list entry as currentServer and connects to it; connect does
        /// nothing when that entry is null.
        /// </summary>
        private void serverSelect(object o)
        {
            getAccountInfo();
            currentServer = selectedServer;
            connect(selectedServer);
            AnalyticsManager.Instance.trackEvent("VPN", "connect");
        }

        /// <summary>
        /// With search text present, the first call only clears it and stays in search mode;
        /// otherwise it restores the full list and flips the mode. For example, text "us" needs two
        /// calls to leave search.
        /// </summary>
        private void toggleSearch(object o)
        {
            if (!string.IsNullOrEmpty(search))
            {
                search = "";
                return;
            }

            showAllServers(null);
            searchMode = !searchMode;
        }

        private void showAllServers(object o)
        {
            servers = allServers;
        }

        private void showFavoriteServers(object o)
        {
            if (allServers != null)
            {
                // The exact type check drops the recommended entry, which is a
                // RecommendedServerViewModel, even if it is marked as a favorite.
                servers = allServers
                    .Where(s => s.is_favorite && s.GetType() == typeof(ServerViewModel))
                    .ToList();
            }
        }

        private async void loadServers()
        {
            await Net.Instance.getServers(delegate(object data)
            {
                this.error = null;
                retryVisible = false;
                // The old recommended entry at index 0 unregisters its ping listener before the
                // list is replaced.
                if (allServers != null)
                {
                    ((RecommendedServerViewModel)allServers[0]).unregisterPingListener();
                }

                allServers = new List<ServerViewModel>();
                var item = new RecommendedServerViewModel(new Models.Server(), recommendedServerInfoCommand);
                ((List<Models.Server>)data).ForEach(delegate(Models.Server s)
                {
                    allServers.Add(new ServerViewModel(s));
                });
                // Names are sorted by current-culture comparison before the recommended entry is
                // inserted, so that entry always stays first.
                if (Session.getPrefSortAlphabetically())
                {
                    allServers.Sort((ServerViewModel a, ServerViewModel b) => a.name.CompareTo(b.name));
                }

                allServers.Insert(0, item);
                servers = allServers;
                // The favorites preference overrides the full list just assigned.
                if (Session.getPrefFavoritesFirst())
                {
                    showFavoriteServers(null);
                }
            }, delegate(string error)
            {
                // On failure the previous allServers stay in place and retryVisible is set.
                this.error = error;
                retryVisible = true;
            });
        }

        /// <summary>
        /// Reads vpnToggleChecked as the wanted state: off disconnects, on with a currentServer
        /// connects, and on with none just turns the toggle back off.
        /// </summary>
        private void toggleVpnConnection(object o)
        {
            if (!vpnToggleChecked)
            {
                disconnect();
                AnalyticsManager.Instance.trackEvent("VPN", "disconnect");
            }

            if (vpnToggleChecked && currentServer != null)
            {
                connect(currentServer);
                AnalyticsManager.Instance.trackEvent("VPN", "connect");
            }
            else
            {
                vpnToggleChecked = false;
            }
        }

        private void connect(ServerViewModel server)
        {
            if (server == null)
            {
                return;
            }

            // Saving first lets the constructor restore this server as currentServer on the next
            // start.
            Session.saveServer(server.model);
            VPNConnection.Instance.connect(server);
        }

        private void disconnect()
        {
            VPNConnection.Instance.disconnect();
        }

        /// <summary>
        /// A failed fetch is ignored and the last accountInfo stays.
        /// </summary>
        private async void getAccountInfo()
        {
            await Net.Instance.getAccountInfo(delegate(object data)
            {
                accountInfo = new AccountInfoViewModel((Models.AccountInfo)data);
            }, delegate { });
        }
    }
}
