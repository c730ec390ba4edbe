using System;
using System.IO;
using System.Windows.Threading;
using MyToolkit.Messaging;
using CallaTro.Models.Responses;
using CallaTro.TigerServiceReference;
using CallaTro.Utils.Messages;
using CallaTro.ViewModels;

namespace CallaTro.Utils
{
    /// <summary>
    /// Singleton that connects through TigerService, the local Windows service that runs OpenVPN,
    /// and asks it for the state each second. The handlers run on the UI thread.
    /// </summary>
    internal class VPNConnection
    {
        private static VPNConnection _instance;

        public delegate void OnStateChange(ConnectionState state);

        public delegate void OnError(string error);

        public const string ERROR_SERVICE = "The VPN service does not answer. Please restart the app.";
        public const string ERROR_TIMEOUT = "Connecting took too long. Please retry.";
        private static readonly TimeSpan CONNECT_TIMEOUT = TimeSpan.FromSeconds(30);

        public OnStateChange onStateChange { get; set; }
        public OnError onError { get; set; }
        public bool isConnecting { get; private set; }

        /// <summary>
        /// The server of the connection that is up or being made; null when there is none.
        /// </summary>
        private ServerViewModel server;
        /// <summary>
        /// Raised at every connect and every end, so that what Net returns for an earlier attempt
        /// is dropped.
        /// </summary>
        private int attempt;
        private DateTime connectStarted;
        private DispatcherTimer timer;
        private Log log;

        public static VPNConnection Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new VPNConnection();
                }
                return _instance;
            }
        }

        private VPNConnection()
        {
            log = new Log(Constants.TIGER_LOG, false);
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(1.0);
            timer.Tick += delegate { askState(); };
        }

        public void connect(ServerViewModel server)
        {
            if (this.server != null)
            {
                disconnect();
            }

            this.server = server;
            int attempt = ++this.attempt;
            isConnecting = true;
            onStateChange?.Invoke(ConnectionState.CONNECTING);

            Net.OnError failed = delegate (string error)
            {
                if (attempt == this.attempt)
                {
                    fail(error);
                }
            };
            Net.Instance.getCertificate(delegate (object certificate)
            {
                if (attempt != this.attempt)
                {
                    return;
                }
                Net.Instance.getConfiguration(server.short_name, delegate (object configuration)
                {
                    if (attempt == this.attempt)
                    {
                        startService((string)certificate, (string)configuration);
                    }
                }, failed);
            }, failed);
        }

        /// <summary>
        /// Writes the certificate, the VPN credentials and the configuration that names both, and
        /// hands the configuration to the service.
        /// </summary>
        private void startService(string certificate, string configuration)
        {
            try
            {
                File ca = new File("ca.crt");
                ca.write(certificate);

                Auth auth = Session.getAuth();
                File authFile = new File("auth.txt");
                authFile.write(auth.vpn_username + "\n" + auth.vpn_password + "\n");

                File config = new File("config.ovpn");
                config.write(configuration + "\nca \"" + ca.getEscapedFilePath() + "\"\nauth-user-pass \"" + authFile.getEscapedFilePath() + "\"\n");

                TigerServiceClient client = new TigerServiceClient();
                client.connect(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OpenVPN", "openvpn.exe"), config.getFilePath());
                client.Close();
            }
            catch (Exception ex)
            {
                log.write("VPN connect exception: " + ex.Message);
                fail(ERROR_SERVICE);
                return;
            }

            connectStarted = DateTime.Now;
            timer.Start();
        }

        private void askState()
        {
            ConnectionState state;
            try
            {
                TigerServiceClient client = new TigerServiceClient();
                state = client.getVPNConnectionState();
                client.Close();
            }
            catch (Exception ex)
            {
                log.write("VPN state exception: " + ex.Message);
                fail(ERROR_SERVICE);
                return;
            }

            if (isConnecting && state == ConnectionState.CONNECTED)
            {
                isConnecting = false;
                onStateChange?.Invoke(ConnectionState.CONNECTED);
                Messenger.Default.Send(new VPNConnectionState(ConnectionState.CONNECTED, server));
            }
            else if (isConnecting && DateTime.Now - connectStarted > CONNECT_TIMEOUT)
            {
                fail(ERROR_TIMEOUT);
            }
            else if (!isConnecting && state == ConnectionState.DISCONNECTED)
            {
                // The connection dropped.
                disconnect();
            }
        }

        public void disconnect()
        {
            end();
            onStateChange?.Invoke(ConnectionState.DISCONNECTED);
        }

        public void cancelConnecting()
        {
            if (isConnecting)
            {
                disconnect();
            }
        }

        /// <summary>
        /// A failed attempt ends as disconnect does, but tells onError instead of onStateChange.
        /// </summary>
        private void fail(string error)
        {
            log.write("VPN connection failed: " + error);
            end();
            onError?.Invoke(error);
        }

        /// <summary>
        /// Stops asking. Where a connection was up or being made, tells the service to disconnect
        /// and the app that it ended; otherwise leaves the service alone, since another instance
        /// may own its tunnel.
        /// </summary>
        private void end()
        {
            ServerViewModel server = this.server;
            this.server = null;
            attempt++;
            timer.Stop();
            isConnecting = false;
            if (server == null)
            {
                return;
            }
            try
            {
                TigerServiceClient client = new TigerServiceClient();
                client.disconnect();
                client.Close();
            }
            catch (Exception ex)
            {
                log.write("VPN disconnect exception: " + ex.Message);
            }
            Messenger.Default.Send(new VPNConnectionState(ConnectionState.DISCONNECTED, server));
        }
    }
}
