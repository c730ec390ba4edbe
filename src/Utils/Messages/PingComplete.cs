/*
 * Message pairing a measured ping value with the Server it was measured against.
 */
using CallaTro.Models;

namespace CallaTro.Utils.Messages
{
    class PingComplete
    {
        public long ping { get; private set; }
        public Server server { get; private set; }

        public PingComplete(long ping, Server server)
        {
            this.ping = ping;
            this.server = server;
        }
    }
}
