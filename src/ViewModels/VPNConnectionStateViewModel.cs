/*
 * Holds a connected flag and a server name for display, each raising a change notice when set. The
 * constructor assigns through the properties, so those notices fire before any view can have
 * subscribed.
 */
namespace CallaTro.ViewModels
{
    internal class VPNConnectionStateViewModel : ViewModelBase
    {
        private bool _isConnected;
        private string _serverName;

        public bool isConnected
        {
            get => _isConnected;
            set
            {
                _isConnected = value;
                OnPropertyChanged("isConnected");
            }
        }

        public string serverName
        {
            get => _serverName;
            set
            {
                _serverName = value;
                OnPropertyChanged("serverName");
            }
        }

        public VPNConnectionStateViewModel(bool isConnected, string serverName)
        {
            this.isConnected = isConnected;
            this.serverName = serverName;
        }
    }
}
