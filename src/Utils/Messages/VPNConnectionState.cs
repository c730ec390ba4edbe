/*
 * Message that VPNConnection sends when a connection comes up (CONNECTED) or ends (DISCONNECTED),
 * naming the ServerViewModel involved.
 */
using CallaTro.TigerServiceReference;
using CallaTro.ViewModels;

namespace CallaTro.Utils.Messages
{
    class VPNConnectionState
    {
        public ConnectionState connectionState { get; private set; }
        public ServerViewModel server { get; private set; }

        public VPNConnectionState(ConnectionState connectionState, ServerViewModel server)
        {
            this.connectionState = connectionState;
            this.server = server;
        }
    }
}
